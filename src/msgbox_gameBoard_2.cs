/*
 * Builds a tabbed event board inside a message box: a fixed notice tab plus one tab for each
 * active server event whose ID maps to a handler class. Start filters the event list from
 * NetManage and clones a template toggle button for each kept event. It then sets each handler's
 * parent and calls init, optionally reorders the tabs by an act list from bundle_loader, lays the
 * buttons out in a row and opens the first tab. Each a_a subclass fills its own page from the
 * event payload, and clicking any tab hides every page before showing its own. Some pages share
 * layout helpers (mb_act12, mb_act4), and a_act11 runs a purchase flow through NetManage.
 */
using System;
using UnityEngine;
using System.Security;



public class msgbox_gameBoard_2 : msgbox_base
{
	#region public function.

	/// <summary>
	/// Base for one tab. btn_transform is the tab button, transform is the page it shows, _rsa is
	/// the event (null for the notice tab) and parent is the owning box. parent must be set before
	/// init, because set_transform finds the page through it.
	/// </summary>
	private class a_a
	{
		#region public variable.

		public Transform btn_transform;
		public Transform transform;
		public RNet_ServerActive _rsa;
		public msgbox_gameBoard_2 parent;

		#endregion

		#region public function.

		/// <summary>
		/// Formats the time left until the event's end against the server clock. UiString("189")
		/// receives days, hours and minutes in that order, so a span of 1 day 3 hours 20 minutes
		/// passes 1, 3, 20. Returns empty for the notice tab, which has no event.
		/// </summary>
		public string SpanTimeString()
		{
			if (_rsa == null)
				return string.Empty;

			TimeSpan span = _rsa.EndDate - PlayerData.Init().ServerTime;
			string s = string.Format(game_global._string.UiString("189"), span.Days, span.Hours, span.Minutes);
			return s;
		}

		/// <summary>
		/// Runs the subclass setup first, so the page transform and caption exist, then routes the
		/// tab button's clicks to click. Assigning onClick replaces any handler already attached.
		/// </summary>
		public virtual void init()
		{
			on_init();
			UIEventListener.Get(btn_transform.gameObject).onClick = this.click;
		}
		public virtual void on_init()
		{}
		public virtual void on_click()
		{}

		public void click(GameObject button)
		{
			// Hides the page of every tab, skipping handlers whose page was never found, so only
			// this tab's page is shown afterwards.
			for (int i = 0; i < parent._aa.Length; ++i)
			{
				if (parent._aa[i].transform == null)
					continue;
				parent._aa[i].transform.gameObject.SetActive(false);
			}

			// A handler without a page leaves all pages hidden and skips on_click.
			if (transform == null)
				return;
			transform.gameObject.SetActive(true);
			on_click();
		}

		#endregion

		#region protected function.

		/// <summary>
		/// Looks the page up by child name under the owning box. a_board and a_act5 both use
		/// "act_0", so they show the same page.
		/// </summary>
		public void set_transform(string s)
		{
			this.transform = parent.FindChild(s);
		}

		public void setpos_button(int x, int y)
		{
			btn_transform.localPosition = new Vector3(x, y, 0);
		}
		/// <summary>
		/// Writes the tab caption into the Check01_Label under the button's Animation child.
		/// </summary>
		public void settext_button(string s)
		{
			UILabel l = btn_transform.FindChild("Animation").FindChild("Check01_Label").GetComponent<UILabel>();
			l.text = s;
		}

		/// <summary>
		/// Maps an event ID to its handler: 4 through 12 each get their own class, and anything
		/// else gives null, which Start uses to drop events no handler covers. The new handler has
		/// no button, event or parent yet; Start fills those in.
		/// </summary>
		public static a_a get_class(RNet_ServerActive rsa)
		{
			if (rsa.ID == 4)
				return new a_act4();
			if (rsa.ID == 5)
				return new a_act5();
			if (rsa.ID == 6)
				return new a_act6();
			if (rsa.ID == 7)
				return new a_act7();
			if (rsa.ID == 8)
				return new a_act8();
			if (rsa.ID == 9)
				return new a_act9();
			if (rsa.ID == 10)
				return new a_act10();
			if (rsa.ID == 11)
				return new a_act11();
			if (rsa.ID == 12)
				return new a_act12();

			return null;
		}

		#endregion
	};

	#endregion


	#region private variable.

	/// <summary>
	/// Tab handlers in button order. Index 0 is always the notice tab built in Start, and the event
	/// tabs follow it.
	/// </summary>
	a_a[] _aa;

	#endregion

	/// <summary>
	/// Shared page layout for events 7, 8, 9 and 12: a top label with a store button, a top banner,
	/// and a list image on which a mark is cloned for each claimed row. Initialize needs transform
	/// and parent set first, and raises the list panel to one above the box's Plane() value.
	/// </summary>
	class mb_act12
	{
		public Transform transform;
		public a_a parent;

		public UILabel _txt1;
		public UIButton _btn1;
		public UITexture _pic1;
		public UITexture _pic2;

		public void Initialize()
		{
			_txt1 = transform.FindChild("Top_info").FindChild("info_2").GetComponent<UILabel>();
			_txt1.text = string.Empty;

			_btn1 = transform.FindChild("Top_info").FindChild("info_2").FindChild("button_01").GetComponent<UIButton>();
			_pic1 = transform.FindChild("Top_info").FindChild("Texture").GetComponent<UITexture>();
			_pic2 = transform.FindChild("Info_List_10713").FindChild("Texture").GetComponent<UITexture>();

			transform.FindChild("Info_List_10713").GetComponent<UIPanel>().depth = parent.parent.Plane() + 1;
		}

		/// <summary>
		/// Clones the hidden template mark and places it relative to the list image, x to the right
		/// and y downward, since y is subtracted. For a_act12 row 2, x=72 and y=78+156*2=390, so
		/// the mark lands at image x+72, image y-390.
		/// </summary>
		public void AddPic(float x, float y)
		{
			GameObject prefab = transform.FindChild("Info_List_10713").FindChild("sym").gameObject;
			GameObject clone = (GameObject)GameObject.Instantiate(prefab);
			clone.transform.parent = prefab.transform.parent;
			clone.transform.localScale = prefab.transform.localScale;
			clone.transform.localPosition = new UnityEngine.Vector3(_pic2.transform.localPosition.x + x,_pic2.transform.localPosition.y - y, 0.0f);
			clone.gameObject.SetActive(true);
		}

		/// <summary>
		/// Loads the list image, sizes the widget to the texture and fits its 2D collider over it.
		/// The offset of half the width and minus half the height, e.g. (150, -250) for a 300x500
		/// texture, spans the image right and down from its pivot. Width and height are ints, so
		/// odd sizes round down when halved.
		/// </summary>
		public void AttachPic(string pic_path)
		{
			_pic2.mainTexture = (Texture)bundle_loader.LoadEtc(pic_path);
			_pic2.SetDimensions(_pic2.mainTexture.width, _pic2.mainTexture.height);
			var bc = _pic2.GetComponent<BoxCollider2D>();
			bc.size = new Vector2(_pic2.mainTexture.width, _pic2.mainTexture.height);
			bc.offset = new Vector2(_pic2.mainTexture.width / 2, (_pic2.mainTexture.height / 2) * -1);
		}
	}


	/// <summary>
	/// Page for event 12, whose payload is a TAE_FristBuyCash. It shows the banner, time left, cash
	/// limit and purchases left, and opens the store value box from its button. It also marks each
	/// reward row whose permanent flag is set.
	/// </summary>
	class a_act12 : a_a
	{
		TAE_FristBuyCash _ps;
		mb_act12 _pb;

		public override void on_init()
		{
			_ps = (TAE_FristBuyCash)_rsa.Event.Item;

			settext_button(_ps.Title);
			set_transform("act_12");

			_pb = new mb_act12();
			_pb.transform = this.transform;
			_pb.parent = this;
			_pb.Initialize();

			string s;
			s = string.Format("board_{0}_01", _rsa.ID);
			_pb._pic1.mainTexture = (Texture)bundle_loader.LoadEtc(s);

			_pb._btn1.gameObject.SetActive(true);
			UIEventListener.Get(_pb._btn1.gameObject).onClick = this._open_storeValue;


			TAE_FristBuyCash p = _ps;

			// 상점 아이템 구매 가능한 보유 캐쉬한도와 (선취)노획품구매 가능한시간 표기
			string to = game_global._string.UiString("2705");
			int max;
			int used;
			max = PlayerData.FlagS_Temporary(p.Flag_T_BuyCash);
			// Negative flag values are shown as 0.
			if (max < 0)
				max = 0;
			used = PlayerData.FlagS_Temporary(p.Flag_T_BuyTime);
			if (used < 0)
				used = 0;
			// Purchases left are 2 minus the used count, floored at 0. A stored value of 1 shows
			// 1, a value of 3 shows 0, and a negative or zero value shows 2.
			used = 2 - used;
			if (used < 0)
				used = 0;
			to = string.Format(to, max, used);
			// NGUI markup colours the time red, and [-] ends the colour.
			s = string.Format("[FF0000]{0}[-]", SpanTimeString());
			_pb._txt1.text = s + "\n" + to;


			s = string.Format("board_{0}_02", _rsa.ID);
			_pb.AttachPic(s);

			Vector2 vec;
			Vector2 off;
			vec = new UnityEngine.Vector2(72.0f, 78.0f);
			off = new Vector2(0.0f, 156.0f);

			// Rows are spaced 156 units apart, and a null Info list shows no marks.
			if (p.Info != null)
			{
				for (int i = 0; i < p.Info.Length; ++i)
				{
					if (PlayerData.FlagS_Infinity(p.Info[i].Flag_I))
						_pb.AddPic(vec.x, vec.y + off.y * i);
				}
			}
		}

		private void _open_storeValue(UnityEngine.GameObject button)
		{
			UI_Msgbox.MsgBox_StoreValue(parent);
		}
	}

	/// <summary>
	/// One row in the event 11 list. Attach(Transform) binds the row widgets and its click, and
	/// Attach(item) binds the sale entry and refreshes the label. With no item bound, gift_image,
	/// price and already_buy_number return fixed placeholder values.
	/// </summary>
	class Gift_l
	{
		private Transform _tf;
		private UILabel _lab;

		public TAE_BuyElit.RAE_BuyElit_Item _r;
		public a_act11 _parent;

		public string gift_image()
		{
			if (_r == null)
				return "board_11_02_1";
			return string.Format("board_11_02_{0}", _r.GiftNo);
		}

		public int price()
		{
			if (_r == null)
				return 9999;

			return _r.Price;
		}

		public int already_buy_number()
		{
			if (_r == null)
				return 99;

			return PlayerData.FlagS_Temporary(_r.Flag_T);
		}

		/// <summary>
		/// Purchases left are the item's MaxTime minus the count stored in its temporary flag,
		/// floored at 0. MaxTime 5 with 2 bought gives 3, and with 7 bought gives 0.
		/// </summary>
		public int spare_buy_number()
		{
			int n = _r.MaxTime - already_buy_number();
			if (n < 0)
				n = 0;
			return n;
		}

		public void Attach(TAE_BuyElit.RAE_BuyElit_Item r)
		{
			_r = r;

			// 상점 아이템 [000], 구매한도 [000]
			string s = game_global._string.UiString("2682");
			s = game_global.update_new_line(s);
			// Without an item, the label gets a fixed name and 99. Otherwise it shows the gift's
			// Note from GiftMgr and the purchases left.
			if (null == _r)
				s = string.Format(s, "爽爽包", 99);
			else {
				TGift g = GiftMgr.Data(_r.GiftNo);
				s = string.Format(s, g.Note, spare_buy_number());
			}

			_lab.text = s;
		}

		/// <summary>
		/// Must run before Attach(item), view and enable, since those use _tf and _lab. It hides
		/// List_black and sends row clicks to the owning a_act11.
		/// </summary>
		public void Attach(Transform tf)
		{
			_tf = tf;
			_tf.FindChild("List_black").gameObject.SetActive(false);
			UIEventListener.Get(_tf.gameObject).onClick = this.on_click;

			_lab = _tf.FindChild("P_Label").GetComponent<UILabel>();
		}

		private void on_click(GameObject button)
		{
			_parent.click_gift(this);
		}

		public void view(bool b)
		{ _tf.gameObject.SetActive(b); }

		/// <summary>
		/// Selected rows are tinted RGB (148, 255, 14), and other rows (255, 100, 0).
		/// </summary>
		public void enable(bool b)
		{
				_tf.GetComponent<UISprite>().color = b ? new Color(148.0f / 255.0f, 255.0f / 255.0f, 14.0f / 255.0f) : new Color(1.0f, 100.0f / 255.0f, 0);
		}
	}

	/// <summary>
	/// Page for event 11, a TAE_BuyElit sale list. It builds ten row slots and fills one per item,
	/// and selecting a row shows that item's description and picture. The buy button sends the
	/// selected row through request 070_020. _f holds the selected row, which _buy and the refresh
	/// after a purchase both use.
	/// </summary>
	class a_act11 : a_a
	{
		TAE_BuyElit _src; // 원본 복사자료.
		TAE_BuyElit _ps;
		Gift_l[] _gl;

		Gift_l _f;

		public override void on_init()
		{
			_ps = (TAE_BuyElit)_rsa.Event.Item;
			_src = _ps;

			settext_button(_ps.Title);
			set_transform("act_11");

			string s;
			s = string.Format("board_{0}_01", _rsa.ID);
			Transform tf = transform.FindChild("top_info");
			tf.FindChild("Texture").GetComponent<UITexture>().mainTexture = (Texture)bundle_loader.LoadEtc(s);
			// 상점 이동 버튼
			UIButton b = transform.FindChild("top_info").FindChild("info_2").FindChild("button_01").GetComponent<UIButton>();
			UIEventListener.Get(b.gameObject).onClick = this._open_storeValue;

			// 목록
			UIScrollView scr = transform.FindChild("Info_List_10717").FindChild("Info_List").GetComponent<UIScrollView>();
			// The list panel is drawn one above the box's Plane() value.
			scr.gameObject.GetComponent<UIPanel>().depth = parent.Plane() + 1;
			// Ten slots are bound to the fixed children "List_01 (0)" to "List_01 (9)" and stay
			// hidden until update_update fills them.
			_gl = new Gift_l[10];
			for (int i = 0; i < 10; ++i)
			{
				s = string.Format("List_01 ({0})", i);
				_gl[i] = new Gift_l();
				_gl[i]._parent = this;
				_gl[i].Attach(scr.FindChild("Grid").FindChild(s));
				_gl[i].view(false);
			}

			// 구매 버튼
			UIButton b2 = transform.FindChild("Info_List_10717").FindChild("List_right_3-5").FindChild("Button_01").GetComponent<UIButton>();
			UIEventListener.Get(b2.gameObject).onClick = this._buy;


			// Rows are filled before the auto-selection, because click_gift reads the row's bound
			// item.
			update_update();


			// 첫 목록은 자동 선택해줌.
			if (_src.Info.Length != 0)
				click_gift(_gl[0]);
		}

		/// <summary>
		/// Refreshes the header with the time left and current cash. It then binds each item in
		/// _src.Info to the slot of the same index, shows that slot and clears its highlight; slots
		/// past the item count keep their previous state.
		/// </summary>
		private void update_update()
		{
			UILabel lab;
			// 결제 가능성
			lab = transform.FindChild("top_info").FindChild("info_2").GetComponent<UILabel>();
			string x = string.Format("[FF0000]{0}[-]", SpanTimeString());
			string y = game_global._string.UiString("2510");
			y = string.Format(y, PlayerData.Cash);
			lab.text = x + "\n" + y;


			for (int i = 0; i < _src.Info.Length; ++i)
			{
				_gl[i].Attach(_src.Info[i]);
				_gl[i].view(true);
				_gl[i].enable(false);
			}
		}

		/// <summary>
		/// Handles the purchase reply, ignoring any nonzero result. On success it finds the event
		/// with the same ID in NetManage's current list and swaps in its payload so purchase counts
		/// update. It then redraws the rows and reselects the row that was bought, since
		/// update_update clears every highlight.
		/// </summary>
		private void _on_070_020(int res, System.Object o)
		{
			if (res != 0)
				return;

			// 상점 아이템 구매에 성공하였습니다.
			string s = game_global._string.Flog("057");
			game_global.fast_log(s, 0.0f, 1.0f, 0.0f);

			// 스페셜 아이템 구매는 상점 갱신이 필요.
			RNet_ServerActive[] rs = NetManage.Init()._001_103_d;
			for (int i = 0; i < rs.Length; ++i)
				if (rs[i].ID == _rsa.ID)
				{
					_rsa = rs[i];
					_src = (TAE_BuyElit)_rsa.Event.Item;
					update_update();
					click_gift(_f);
					break;
				}
		}

		/// <summary>
		/// Does nothing without a selection. It shows a red log and stops when the price exceeds
		/// current cash or no purchases are left; otherwise it sends the selected item's ID.
		/// </summary>
		private void _buy(GameObject button)
		{
			string s;

			if (_f == null)
				return;

			// [캐쉬 보유 한도 초과, 더이상 구입하실 수 없습니다.]
			if (_f.price() > PlayerData.Cash)
			{
				s = game_global._string.Flog("078");
				game_global.fast_log(s, 1.0f, 0.0f, 0.0f);
				return;
			}

			// [This item is sold out.]
			if (_f.spare_buy_number() == 0)
			{
				s = game_global._string.Flog("094");
				game_global.fast_log(s, 1.0f, 0.0f, 0.0f);
				return;
			}

			NetManage.Init().SendMsg_070_020(this._on_070_020, _f._r.ID);
		}



		/// <summary>
		/// Clears every highlight, then highlights p, so one row is highlighted at a time. The
		/// description joins UiString keys "2707.&lt;GiftNo&gt;" and "2708.&lt;GiftNo&gt;", e.g.
		/// "2707.3" and "2708.3" for GiftNo 3. Storing p in _f last makes it the target of the buy
		/// button.
		/// </summary>
		public void click_gift(Gift_l p)
		{
			for (int i = 0; i < _gl.Length; ++i)
				_gl[i].enable(false);

			p.enable(true);

			UILabel lab;
			string s;
			string x;
			
			// 설명서
			lab = transform.FindChild("Info_List_10717").FindChild("List_right_3-5").FindChild("info_Label").GetComponent<UILabel>();
			x = string.Format("2707.{0}", p._r.GiftNo);
			s = game_global._string.UiString(x);
			s = game_global.update_new_line(s);
			x = string.Format("2708.{0}", p._r.GiftNo);
			x = game_global._string.UiString(x);
			x = game_global.update_new_line(x);
			lab.text = s + "\n" + x;

			UITexture n;
			// 사진
			n = transform.FindChild("Info_List_10717").FindChild("List_right_3-5").FindChild("Texture").GetComponent<UITexture>();
			n.mainTexture = (Texture)bundle_loader.LoadEtc(p.gift_image());

			_f = p;
		}

		private void _open_storeValue(UnityEngine.GameObject button)
		{
			UI_Msgbox.MsgBox_StoreValue(parent);
		}
	}


	/// <summary>
	/// Layout for event 10's page: two banner images, a list image with cloned marks, a text label
	/// and a button with its own caption. SetEnable toggles the mark on the second banner.
	/// </summary>
	class mb_act10
	{
		public Transform transform;
		public a_a parent;

		public UITexture _pic1;
		public UITexture _pic2;
		public UITexture _pic3;
		public UILabel _txt;
		public UIButton _btn;
		public UILabel _btn_txt;

		public void Initialize()
		{
			_pic1 = transform.FindChild("UI_10719_1").FindChild("Texture").GetComponent<UITexture>();
			_pic2 = transform.FindChild("Texture").GetComponent<UITexture>();
			_pic3 = transform.FindChild("Info_List_10713").FindChild("Texture").GetComponent<UITexture>();
			_txt = transform.FindChild("info_2 (1)").GetComponent<UILabel>();
			_btn = transform.FindChild("info_2 (1)").FindChild("button_01").GetComponent<UIButton>();
			_btn_txt = _btn.FindChild("Save_Label").GetComponent<UILabel>();

			transform.FindChild("Info_List_10713").GetComponent<UIPanel>().depth = parent.parent.Plane() + 1;
		}

		public void SetEnable(bool b)
		{ transform.FindChild("Texture").FindChild("sym").gameObject.SetActive(b); }

		/// <summary>
		/// Places marks the same way as mb_act12.AddPic, relative to _pic3. Event 10 passes x=71
		/// and y=74+155*i.
		/// </summary>
		public void AddPic(float x, float y)
		{
			GameObject prefab = transform.FindChild("Info_List_10713").FindChild("sym").gameObject;
			GameObject clone = (GameObject)GameObject.Instantiate(prefab);
			clone.transform.parent = prefab.transform.parent;
			clone.transform.localScale = prefab.transform.localScale;
			clone.transform.localPosition = new UnityEngine.Vector3(_pic3.transform.localPosition.x + x, _pic3.transform.localPosition.y - y, 0.0f);
			clone.gameObject.SetActive(true);
		}

		public void AttachPic(string pic_path)
		{
			_pic3.mainTexture = (Texture)bundle_loader.LoadEtc(pic_path);
			_pic3.SetDimensions(_pic3.mainTexture.width, _pic3.mainTexture.height);
			var bc = _pic3.GetComponent<BoxCollider2D>();
			bc.size = new Vector2(_pic3.mainTexture.width, _pic3.mainTexture.height);
			bc.offset = new Vector2(_pic3.mainTexture.width / 2, (_pic3.mainTexture.height / 2) * -1);
		}
	}




	/// <summary>
	/// Page for event 10, a TAE_LvUpFund, showing three images, the time left, the player level and
	/// a purchase button. When the fund's own flag is set, it shows the purchased mark plus a mark
	/// for each reward row whose flag is set. Otherwise it returns before drawing any marks.
	/// </summary>
	class a_act10 : a_a
	{
		TAE_LvUpFund _ps;
		mb_act10 _pb;

		public override void on_init()
		{
			_ps = (TAE_LvUpFund)_rsa.Event.Item;
			
			settext_button(_ps.Title);
			set_transform("act_10");

			_pb = new mb_act10();
			_pb.transform = this.transform;
			_pb.parent = this;
			_pb.Initialize();

			string s;
			s = string.Format("board_{0}_01", _rsa.ID);
			_pb._pic1.mainTexture = (Texture)bundle_loader.LoadEtc(s);

			s = string.Format("board_{0}_02", _rsa.ID);
			_pb._pic2.mainTexture = (Texture)bundle_loader.LoadEtc(s);

			s = string.Format("board_{0}_03", _rsa.ID);
			_pb.AttachPic(s);

			s = string.Format("[FF0000]{0}[-]", SpanTimeString());
			string k = game_global._string.UiString("2670");
			k = string.Format(k, PlayerData.Lv);
			_pb._txt.text = s + "\n" + k;

			_pb._btn_txt.text = game_global._string.UiString("2679");
			UIEventListener.Get(_pb._btn.gameObject).onClick = this._open_storeValue;

			TAE_LvUpFund p = _ps;
			if (!PlayerData.FlagS_Infinity(p.Flag_I))
				return;

			_pb.SetEnable(true);

			Vector2 vec;
			Vector2 off;
			vec = new UnityEngine.Vector2(71.0f, 74.0f);
			off = new Vector2(0.0f, 155.0f);

			if (p.Info != null)
			{
				for (int i = 0; i < p.Info.Length; ++i)
				{
					if (PlayerData.FlagS_Infinity(p.Info[i].Flag_I))
						_pb.AddPic(vec.x, vec.y + off.y * i);
				}
			}
		}

		/// <summary>
		/// Button handler. If the fund is already bought, it shows a red log. If the VIP level is
		/// below VIP_Limit, it opens the store value box with a text box over it. Otherwise it asks
		/// for confirmation showing Price, and confirming calls the overload with no parameters.
		/// </summary>
		private void _open_storeValue(UnityEngine.GameObject button)
		{
			TAE_LvUpFund p = _ps;
			if (PlayerData.FlagS_Infinity(p.Flag_I))
			{
				// 이미 구입하였습니다.
				string s = game_global._string.Flog("089");
				game_global.fast_log(s, 1.0f, 0.0f, 0.0f);
			}
			else if (PlayerData.VIP < p.VIP_Limit)
			{
				msgbox_base mb;
				mb = UI_Msgbox.MsgBox_StoreValue(parent);
				// 성장 기금은 VIP1 이상만 구입 가능합니다.
				string s = game_global._string.UiString("2680");
				UI_Msgbox.MsgBox_Text(mb, string.Empty, s, null);
			}
			else if (!PlayerData.FlagS_Infinity(p.Flag_I))
			{
				// [102196, 57] 성장 기금은 한번 결제하면 해당 서버최대등급을 1클 초과할때 마다 일정한 원옵이 주어집니다. [000]캐쉬가 소모됩니다.
				string s = game_global._string.UiString("2681");
				s = string.Format(s, p.Price);
				UI_Msgbox.MsgBox_Talk(parent, string.Empty, s, _open_storeValue);
			}
		}

		/// <summary>
		/// Confirmation callback. It rereads the payload from _rsa and stops with a red log when
		/// cash is below Price. Otherwise it logs the success message, sends request 070_010 with
		/// no callback and closes the board.
		/// </summary>
		private void _open_storeValue()
		{
			TAE_LvUpFund p = (TAE_LvUpFund)_rsa.Event.Item;

			if (PlayerData.Cash < p.Price)
			{
				// 캐쉬가 부족합니다.
				string s = game_global._string.Flog("078");
				game_global.fast_log(s, 1.0f, 0.0f, 0.0f);
				return;
			}

			// 상점 구매에 성공하였습니다.
			string k = game_global._string.Flog("057");
			game_global.fast_log(k, 0.0f, 1.0f, 0.0f);

			NetManage.Init().SendMsg_070_010(null);
			parent.ButtonClose(null);
		}
	}
	/// <summary>
	/// Page for event 9, a TAE_CashDay, on the mb_act12 layout. It shows the points stored in
	/// Flag_T_Point and marks claimed rows 154 units apart, starting at x=78, y=97.
	/// </summary>
	class a_act9 : a_a
	{
		TAE_CashDay _ps;

		mb_act12 _pb;



		public override void on_init()
		{
			_ps = (TAE_CashDay)_rsa.Event.Item;


			settext_button(_ps.Title);
			set_transform("act_9");

			_pb = new mb_act12();
			_pb.transform = this.transform;
			_pb.parent = this;
			_pb.Initialize();

			string s;
			s = string.Format("board_{0}_01", _rsa.ID);
			_pb._pic1.mainTexture = (Texture)bundle_loader.LoadEtc(s);

			_pb._btn1.gameObject.SetActive(true);
			UIEventListener.Get(_pb._btn1.gameObject).onClick = this._open_storeValue;


			TAE_CashDay p = _ps;

			string to = game_global._string.UiString("2672");
			int max;
			max = PlayerData.FlagS_Temporary(p.Flag_T_Point);
			to = string.Format(to, max);
			s = string.Format("[FF0000]{0}[-]", SpanTimeString());
			_pb._txt1.text = s + "\n" + to;


			s = string.Format("board_{0}_02", _rsa.ID);
			_pb.AttachPic(s);

			Vector2 vec;
			Vector2 off;
			vec = new UnityEngine.Vector2(78.0f, 97.0f);
			off = new Vector2(0.0f, 154.0f);

			if (p.Info != null)
			{
				for (int i = 0; i < p.Info.Length; ++i)
				{
					if (PlayerData.FlagS_Infinity(p.Info[i].Flag_I))
						_pb.AddPic(vec.x, vec.y + off.y * i);
				}
			}
		}

		private void _open_storeValue(UnityEngine.GameObject button)
		{
			UI_Msgbox.MsgBox_StoreValue(parent);
		}
	}
	/// <summary>
	/// Page for event 8, a TAE_FullCash, on the mb_act12 layout. It works like event 9 but shows
	/// the value of Flag_T_Cash and starts its marks at x=80.
	/// </summary>
	class a_act8 : a_a
	{
		TAE_FullCash _ps;
		
		mb_act12 _pb;


		public override void on_init()
		{
			_ps = (TAE_FullCash)_rsa.Event.Item;


			settext_button(_ps.Title);
			set_transform("act_8");

			_pb = new mb_act12();
			_pb.transform = this.transform;
			_pb.parent = this;
			_pb.Initialize();

			string s;
			s = string.Format("board_{0}_01", _rsa.ID);
			_pb._pic1.mainTexture = (Texture)bundle_loader.LoadEtc(s);

			_pb._btn1.gameObject.SetActive(true);
			UIEventListener.Get(_pb._btn1.gameObject).onClick = this._open_storeValue;


			TAE_FullCash p = _ps;

			string to = game_global._string.UiString("2671");
			to = string.Format(to, PlayerData.FlagS_Temporary(p.Flag_T_Cash));
			s = string.Format("[FF0000]{0}[-]", SpanTimeString());
			_pb._txt1.text = s + "\n" + to;


			s = string.Format("board_{0}_02", _rsa.ID);
			_pb.AttachPic(s);

			Vector2 vec;
			Vector2 off;
			vec = new UnityEngine.Vector2(80.0f, 97.0f);
			off = new Vector2(0.0f, 154.0f);

			if (p.Info != null) {
				for (int i = 0; i < p.Info.Length; ++i) {
					if (PlayerData.FlagS_Infinity(p.Info[i].Flag_I))
						_pb.AddPic(vec.x, vec.y + off.y * i);
				}
			}
		}
		private void _open_storeValue(UnityEngine.GameObject button)
		{
			UI_Msgbox.MsgBox_StoreValue(parent);
		}
	}
	/// <summary>
	/// Page for event 7, a TAE_LvUpGo, on the mb_act12 layout with the store button hidden. It
	/// shows the player level and marks each row whose flag is set, 155 units apart.
	/// </summary>
	class a_act7 : a_a
	{
		TAE_LvUpGo _ps;
		mb_act12 _pb;

		public override void on_init()
		{
			_ps = (TAE_LvUpGo)_rsa.Event.Item;

			settext_button(_ps.Title);
			set_transform("act_7");

			_pb = new mb_act12();
			_pb.transform = this.transform;
			_pb.parent = this;
			_pb.Initialize();

			string s;
			s = string.Format("board_{0}_01", _rsa.ID);
			_pb._pic1.mainTexture = (Texture)bundle_loader.LoadEtc(s);

			_pb._btn1.gameObject.SetActive(false);


			string oo;

			oo = game_global._string.UiString("2670");
			oo = string.Format(oo, PlayerData.Lv);

			s = string.Format("[FF0000]{0}[-]", SpanTimeString());
			_pb._txt1.text = s + "\n" + oo;


			s = string.Format("board_{0}_02", _rsa.ID);
			_pb.AttachPic(s);


			Vector2 vec;
			Vector2 off;
			vec = new UnityEngine.Vector2(58.0f, 95.0f);
			off = new Vector2(0.0f, 155.0f);
			
			TAE_LvUpGo p = _ps;
			for (int i = 0; i < p.Info.Length; ++i)
			{
				if (PlayerData.FlagS_Infinity(p.Info[i].Flag_I))
					_pb.AddPic(vec.x, vec.y + off.y * i);
			}
		}
	}

	/// <summary>
	/// Minimal layout of a banner, a time label and a button, shared by events 4 and 6.
	/// </summary>
	class mb_act4
	{
		public Transform transform;
		public a_a parent;

		public UILabel _time;
		public UITexture _texture;
		public UIButton _btn;

		public void Initialize()
		{
			_texture = transform.FindChild("Texture").GetComponent<UITexture>();
			_btn = transform.FindChild("button_01").GetComponent<UIButton>();
			_time = transform.FindChild("Label").GetComponent<UILabel>();
		}
	}

	/// <summary>
	/// Page for event 6, a TAE_MonthCard: a banner, the time left, and a button that opens the
	/// store value box.
	/// </summary>
	class a_act6 : a_a
	{
		TAE_MonthCard _ps;
		mb_act4 _pb;

		public override void on_init()
		{
			_ps = (TAE_MonthCard)_rsa.Event.Item;
			
			settext_button(_ps.Title);
			set_transform("act_6");

			_pb = new mb_act4();
			_pb.transform = this.transform;
			_pb.parent = this;
			_pb.Initialize();

			string s;
			s = string.Format("board_{0}_01", _rsa.ID);
			_pb._texture.mainTexture = (Texture)bundle_loader.LoadEtc(s);

			_pb._time.text = SpanTimeString();

			UIEventListener.Get(_pb._btn.gameObject).onClick = this._open_storeValue;
		}

		private void _open_storeValue(UnityEngine.GameObject button)
		{
			UI_Msgbox.MsgBox_StoreValue(parent);
		}
	}

	/// <summary>
	/// Event 5 has no page of its own. It shows the shared "act_0" page, which holds the notice
	/// text, and its click opens the VIP box over it.
	/// </summary>
	class a_act5 : a_a
	{
		TAE_Vip _ps;

		public override void on_init()
		{
			_ps = (TAE_Vip)_rsa.Event.Item;
			
			settext_button(_ps.Title);
			set_transform("act_0");
		}

		public override void on_click()
		{
			UI_Msgbox.MsgBox_vip(parent);
		}
	}

	/// <summary>
	/// Page for event 4, a TAE_FristAddCash, with the same layout and store button as event 6.
	/// </summary>
	class a_act4 : a_a
	{
		TAE_FristAddCash _ps;
		mb_act4 _pb;

		public override void on_init()
		{
			_ps = (TAE_FristAddCash)_rsa.Event.Item;
			
			settext_button(_ps.Title);
			set_transform("act_4");

			_pb = new mb_act4();
			_pb.transform = this.transform;
			_pb.parent = this;
			_pb.Initialize();
			
			string s;
			s = string.Format("board_{0}_01", _rsa.ID);
			_pb._texture.mainTexture = (Texture)bundle_loader.LoadEtc(s);

			_pb._time.text = SpanTimeString();

			UIEventListener.Get(_pb._btn.gameObject).onClick = this._open_storeValue;
		}

		private void _open_storeValue(UnityEngine.GameObject button)
		{
			UI_Msgbox.MsgBox_StoreValue(parent);
		}
	}
	/// <summary>
	/// Notice tab at index 0, with its caption from UiString("2571") and its text from
	/// bundle_loader.GetGameBoard(). The label grows in height with its text, and its collider
	/// height is set to 3000 while keeping its width.
	/// </summary>
	class a_board : a_a
	{
		public override void on_init()
		{
			settext_button(game_global._string.UiString("2571"));
			set_transform("act_0");

			UIScrollView scr = transform.GetComponent<UIScrollView>();
			scr.GetComponent<UIPanel>().depth = parent.Plane() + 1;

			UILabel lab;
			lab = transform.FindChild("Label").GetComponent<UILabel>();
			lab.text = bundle_loader.GetGameBoard();
			lab.overflowMethod = UILabel.Overflow.ResizeHeight;

			BoxCollider2D bc2;
			bc2 = lab.GetComponent<BoxCollider2D>();
			bc2.size = new Vector2(bc2.size.x, 3000.0f);
		}
	}
	#region MonoBehaviour functions.

	/// <summary>
	/// Builds all tabs. Handlers need their button, event and parent before init, and the
	/// reordering looks up handlers in _aa after they are built, so the steps must run in this
	/// order.
	/// </summary>
	void Start()
	{
		UIButton b;
		b = transform.FindChild("X_BT").GetComponent<UIButton>();
		UIEventListener.Get(b.gameObject).onClick = this.ButtonClose;

		UIScrollView scr;
		scr = transform.FindChild("Scroll View_title").GetComponent<UIScrollView>();
		// The title scroll panel sits three above the box's Plane(), above the page panels at one
		// above.
		scr.GetComponent<UIPanel>().depth = this.Plane() + 3;

		// 서버 활성 이벤트
		RNet_ServerActive[] ra;
		// 동맹 서버의 전체 활성 이벤트
		ra = NetManage.Init()._001_103_d;
		// A missing event list counts as empty, which leaves only the notice tab.
		if (null == ra)
			ra = new RNet_ServerActive[0];

		int k;
		int j;
		#region
		// Two passes keep only events with an ID above 3 that have a handler: the first counts
		// them, the second copies them. IDs 2, 4, 5 and 13, for example, keep 4 and 5.
		k = 0;
		for (int i = 0; i < ra.Length; ++i)
		{
			if (ra[i].ID <= 3 || a_a.get_class(ra[i]) == null)
				continue;
			++k;
		}
		RNet_ServerActive[] rb;
		rb = new RNet_ServerActive[k];
		j = 0;
		for (int i = 0; i < ra.Length; ++i)
		{
			if (ra[i].ID <= 3 || a_a.get_class(ra[i]) == null)
				continue;
			rb[j++] = ra[i];
		}
		ra = rb;
		#endregion

		GameObject tb = scr.FindChild("UI_ToggleBT_1").gameObject;


		// 버튼을 생성한다.
		_aa = new a_a[1 + ra.Length];

		// Slot 0 reuses the template button for the notice tab. Each kept event gets a clone under
		// the same parent with the same scale.
		_aa[0] = new a_board();
		_aa[0].btn_transform = tb.transform;

		for (int i = 0; i < ra.Length; ++i)
		{
			Transform tf;
			tf = (Instantiate(tb) as GameObject).transform;
			tf.transform.parent = tb.transform.parent;
			tf.transform.localScale = tb.transform.localScale;

			_aa[i + 1] = a_a.get_class(ra[i]);
			_aa[i + 1].btn_transform = tf;
			_aa[i + 1]._rsa = ra[i];
		}

		for (int i = 0; i < _aa.Length; ++i)
		{
			// parent is set for each tab just before its init, since init looks up pages through
			// it.
			_aa[i].parent = this;
			_aa[i].init();
		}

		// 유효한 이벤트 버튼들로 재정렬 해본다.
		a_a[] ab = new a_a[ra.Length];
		// ab, sized to the number of kept events, collects event tabs in their new order, and ab_n
		// counts the filled slots.
		int ab_n = 0;


		// 정식 정렬을 위해 직접 만들어준 리스트는 정렬해야 함
		SecurityElement se_act = bundle_loader._server_etc._acts;
		if (se_act != null && se_act.Children != null)
		{
			// First pass follows the order of id attributes in the act list. It skips ids that
			// don't parse, ids game_data has no event for, and ids with no built tab.
			for (j = 0; j < se_act.Children.Count; ++j)
			{
				SecurityElement se = (SecurityElement)se_act.Children[j];
				int act;
				if (int.TryParse(se.Attribute("id"), out act) == false)
					continue;

				RNet_ServerActive rsa = game_data.get_rsa(act);
				if (rsa == null)
					continue;

				if (ab_n >= ab.Length)
					break;
				ab[ab_n] = get_class(act);
				// 구현 preload가 없다. 임시 로딩이니까. 없으면 넘어가
				if (ab[ab_n] == null)
					continue;
				++ab_n;
				if (ab_n >= ab.Length)
					break;
			}

			// Second pass appends kept events not yet placed, in their original order. The inner
			// loop ending with k2 below ab.Length means the ID was already found.
			for (j = 0; j < ra.Length; ++j)
			{
				int id = ra[j].ID;
				if (id == 0)
					continue;

				// 이미 체크된 이벤트는 넘어간다.
				int k2;
				for (k2 = 0; k2 < ab.Length; ++k2)
				{
					if (ab[k2] == null)
						continue;
					if (ab[k2]._rsa.ID == id)
						break;
				}
				if (k2 < ab.Length)
					continue;

				if (ab_n >= ab.Length)
					break;
				ab[ab_n] = get_class(id);
				++ab_n;
			}




			// Copies the ordered tabs into _aa from index 1, after the notice tab, and sets any
			// leftover slots to null.
			j = 1;
			for (int i = 0; i < ab.Length; ++i)
			{
				if (ab[i] == null)
					continue;
				_aa[j++] = ab[i];
			}
			for (int i = j; i < _aa.Length; ++i)
				_aa[i] = null;
		}





		// 버튼들을 특정 방식으로 정렬 한다.
		for (int i = 0; i < _aa.Length; ++i)
			_aa[i].setpos_button(103 + i * 178, -43);

		// Tabs were laid out 178 units apart from x=103 at y=-43, so three tabs sit at 103, 281
		// and 459. The scroll view is then reset to fit them.
		scr.ResetPosition();

		// Opens the notice tab by default. click never reads its button argument, so null is
		// passed.
		_aa[0].click(null);
	}

	/// <summary>
	/// Returns the built tab whose event has this ID, or null. The notice tab has no event and is
	/// skipped.
	/// </summary>
	private a_a get_class(int id)
	{
		for (int i = 0; i < _aa.Length; ++i)
		{
			if (_aa[i]._rsa == null)
				continue;
			if (_aa[i]._rsa.ID == id)
				return _aa[i];
		}

		return null;
	}

	void Update()
	{ }

	#endregion
}
