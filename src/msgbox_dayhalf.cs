/*
 * Builds a two-page dialog: page one shows the daily shop items as a grid of buy cards priced in
 * diamonds, and page two shows activity rewards with progress and a claim button. Start fills
 * labels from the string table, clones one template card per data entry, and then shows page one.
 * Each card object keeps a reference back to the dialog. Buy and claim requests go to the server
 * through NetManage, and on success their reply callbacks re-run on_init so the cards redraw from
 * the PlayerData flags. Switching pages hides both views and then shows one.
 */
using UnityEngine;
public class msgbox_dayhalf : msgbox_base {
	private UIScrollView _uv1;
	private UIScrollView _uv2;
	private page1_obj[] _p1;
	private page2_obj[] _p2;

	void Start () {
		UIButton button = transform.FindChild ("X_BT").GetComponent<UIButton> ();
		UIEventListener.Get (button.gameObject).onClick = ButtonClose;
		UILabel label;

		label = transform.FindChild("Title_base 1").FindChild("Info_title").GetComponent<UILabel>();
		label.text = game_global._string.Flog ("700");
		label = transform.FindChild ("UI_1171_topbutton").FindChild ("UI_ToggleBT_1").FindChild ("Animation").FindChild ("Check01_Label").GetComponent<UILabel> ();
		label.text = game_global._string.Flog ("701");
		label = transform.FindChild ("UI_1171_topbutton").FindChild ("UI_ToggleBT_2").FindChild ("Animation").FindChild ("Check01_Label").GetComponent<UILabel> ();
		label.text = game_global._string.Flog ("702");
		label = transform.FindChild ("UI_1171_view01").FindChild ("Top_info_1").FindChild ("info_1").GetComponent<UILabel> ();
		label.text = game_global._string.Flog ("703");
		label = transform.FindChild ("UI_1171_view01").FindChild ("UI_button_2").FindChild ("CO_Label").GetComponent<UILabel> ();
		label.text = game_global._string.Flog ("705");

		_uv1 = transform.FindChild ("UI_1171_view01").FindChild ("Scroll View01").GetComponent<UIScrollView> ();
		// Both scroll panels are drawn one depth above the value returned by Plane(), so their
		// clipped content sits on top of the dialog's own panel.
		_uv1.GetComponent<UIPanel> ().depth = Plane() + 1;
		_uv2 = transform.FindChild ("UI_1171_view02").FindChild ("view02").GetComponent<UIScrollView> ();
		_uv2.GetComponent<UIPanel> ().depth = Plane() + 1;

		GameObject gobj = transform.FindChild("UI_1171_topbutton").FindChild("UI_ToggleBT_1").gameObject;
		UIEventListener.Get (gobj).onClick = ButtonPage1;
		gobj = transform.FindChild("UI_1171_topbutton").FindChild("UI_ToggleBT_2").gameObject;
		UIEventListener.Get (gobj).onClick = ButtonPage2;
		gobj = transform.FindChild ("UI_1171_view01").FindChild ("UI_button_2").gameObject;
		UIEventListener.Get (gobj).onClick = ButtonAllBuy;

		gobj = transform.FindChild ("UI_1171_view01").FindChild ("Scroll View01").FindChild ("Sale_01").gameObject;
		// Slot 0 reuses the template card already in the scene. Every other slot is a clone placed
		// under the same parent with the same scale, so ItemIdS needs at least one entry.
		page1_obj[] objs = new page1_obj[PlayerData.Shop_Daily.ItemIdS.Length];
		objs [0] = new page1_obj ();
		objs [0].transform = gobj.transform;
		for (int i = 1; i < PlayerData.Shop_Daily.ItemIdS.Length; i++) {
			objs[i] = new page1_obj();
			objs[i].transform = ((GameObject)GameObject.Instantiate(gobj)).transform;
			objs[i].transform.parent = gobj.transform.parent;
			objs[i].transform.localScale = gobj.transform.localScale;
		}
		for (int i = 0; i < PlayerData.Shop_Daily.ItemIdS.Length; i++) {
			// Cards are laid out three per row, 195 units apart across and 285 down. For i = 4 the
			// column is 1 and the row is 1, which gives (310, -359).
			objs[i].transform.localPosition = new Vector3(115 + 195 * (i % 3), -74 + -285 * (i / 3), 0);
			objs[i].parent = this;
			// The index is also the card's position in the purchase flags and in the buy request,
			// so it must match the entry's position in ItemIdS.
			objs[i]._index = i;
			objs[i]._ref = Shop_Daily.Data (PlayerData.Shop_Daily.ItemIdS [i]);
			objs[i].on_init();
		}
		_p1 = objs;

		label = transform.FindChild ("UI_1171_view02").FindChild ("Top_info_1").FindChild ("info_1").GetComponent<UILabel> ();
		label.text = game_global._string.Flog ("708");

		gobj = transform.FindChild ("UI_1171_view02").FindChild ("view02").FindChild ("obj_career_1").gameObject;
		// Page two uses the same template scheme: the existing obj_career_1 becomes entry 0 and
		// the other entries are clones.
		page2_obj[] obj2s = new page2_obj[GoodActive_Main._DatasList.Count];
		obj2s [0] = new page2_obj ();
		obj2s [0].transform = gobj.transform;
		for (int i = 1; i < GoodActive_Main._DatasList.Count; i++) {
			obj2s[i] = new page2_obj();
			obj2s[i].transform = ((GameObject)GameObject.Instantiate(gobj)).transform;
			obj2s[i].transform.parent = gobj.transform.parent;
			obj2s[i].transform.localScale = gobj.transform.localScale;
		}
		for (int i = 0; i < GoodActive_Main._DatasList.Count; i++) {
			// Reward rows stack in a single column 150 units apart, so row 2 sits at y = -80 - 300
			// = -380.
			obj2s[i].transform.localPosition = new Vector3(0, -80 + -150 * i, 0);
			obj2s[i].parent = this;
			obj2s[i]._ref = GoodActive_Main._DatasList[i];
			obj2s[i].on_init();
		}
		_p2 = obj2s;

		// The cash line is filled before page one is shown, since page one is the view visible
		// when the dialog opens.
		update_update ();
		ButtonPage1 (null);
	}

	void update_update() {
		// String 704 is formatted with PlayerData.Cash as its only argument. This runs again after
		// each successful purchase.
		string str = game_global._string.Flog ("704");
		str = string.Format (str, PlayerData.Cash);
		UILabel label = transform.FindChild ("UI_1171_view01").FindChild ("Top_info_1").FindChild ("info_2").GetComponent<UILabel> ();
		label.text = str;
	}

	void hideView() {
		// Hides both views so each page button can then enable only its own.
		transform.FindChild ("UI_1171_view02").gameObject.SetActive (false);
		transform.FindChild ("UI_1171_view01").gameObject.SetActive (false);
	}

	void ButtonPage1(GameObject button) {
		hideView ();
		transform.FindChild ("UI_1171_view01").gameObject.SetActive (true);
	}

	void ButtonPage2(GameObject button) {
		hideView ();
		transform.FindChild ("UI_1171_view02").gameObject.SetActive (true);
	}

	void ButtonAllBuy(GameObject button) {
		// Each card goes through its own ButtonBuy. Cards already bought return early, and each
		// remaining card sends a separate buy request.
		for (int i = 0; i < PlayerData.Shop_Daily.ItemIdS.Length; i++) {
			_p1[i].ButtonBuy (null);
		}
	}

	/// <summary>
	/// Handles the reply to a buy request. A non-zero result leaves the screen unchanged; otherwise
	/// the cash line and every card are redrawn from the updated PlayerData.
	/// </summary>
	public void _on_025_060(int res, object o) {
		if (res != 0)
			return;
		update_update ();
		for (int i = 0; i < PlayerData.Shop_Daily.ItemIdS.Length; i++) {
			_p1[i].on_init();
		}
	}

	void Update () {
	
	}

	/// <summary>
	/// One reward row, holding its transform and the RData entry it shows. It redraws itself from
	/// the day flags each time on_init runs.
	/// </summary>
	class page2_obj {
		public Transform transform;
		public msgbox_dayhalf parent;
		public GoodActive_Main.RData _ref;

		public void on_init() {
			UILabel label;
			label = transform.FindChild("item_info_1").GetComponent<UILabel>();
			label.text = _ref.Name;
			string select = game_global._string.Flog ("709");
			select = string.Format (select, _ref.Cash);
			label = transform.FindChild("item_info_2").GetComponent<UILabel>();
			label.text = select;

			// now is the progress counter read from the temporary day flag named by the entry. The
			// goal is Param1, which is used both in the progress line and as the description's
			// format argument.
			int now = PlayerData.DayFlagS_Temporary (_ref.D_Flag_T);
			select = game_global._string.Flog ("710"); 
			select = string.Format (select, now, _ref.Param1);
			string content = string.Format (_ref.Discription, _ref.Param1);
			label = transform.FindChild("item_info_3").GetComponent<UILabel>();
			label.text = select + "\n" + content;

			// The button, its child Sh_G (1), its click handler and the stamp are all reset first,
			// so a later on_init on the same row starts from a clean state.
			GameObject gobj = transform.FindChild ("check_button_1").gameObject;
			gobj.FindChild ("Sh_G (1)").gameObject.SetActive (false);
			gobj.gameObject.SetActive (false);
			UIEventListener.Get (gobj).onClick = null;
			label = gobj.FindChild ("check_Label").GetComponent<UILabel> ();
			GameObject Stamp = transform.FindChild ("Stamp").gameObject;
			Stamp.gameObject.SetActive (false);

			// There are three outcomes. If the goal is reached and the permanent flag D_Flag_I is
			// set, only the stamp shows. If the goal is reached and the flag is unset, a
			// warning-styled claim button shows. If the goal is not reached, a disabled button
			// with no handler shows; for example, Param1 = 5 and now = 3 gives this case.
			if(now >= _ref.Param1) {
				bool b = PlayerData.DayFlagS_Infinity (_ref.D_Flag_I);
				if (b == true) {
					Stamp.gameObject.SetActive (true);
				} else {
					game_data.setButton_warning (gobj.GetComponent<UIButton> ());
					UIEventListener.Get (gobj).onClick = ButtonGet;
					gobj.gameObject.SetActive (true);
					label.text = game_global._string.Flog ("712");
				}
			} else {
				game_data.setButton_disable (gobj.GetComponent<UIButton> ());
				gobj.gameObject.SetActive (true);
				label.text = game_global._string.Flog ("711");
			}
		}

		void ButtonGet(GameObject button) {
			// Claims the reward by ActiveNo. The reply redraws only this row.
			NetManage.Init ().SendMsg_025_070 (new NetManage.on_message (_on_025_070), _ref.ActiveNo);
		}

		void _on_025_070(int res, object o) {
			if (res != 0)
				return;
			on_init ();
		}
	}

	/// <summary>
	/// One daily shop card bound to a Shop_Daily entry. Its bought state is the permanent day flag
	/// numbered 50 plus _index.
	/// </summary>
	class page1_obj {
		public Transform transform;
		public msgbox_dayhalf parent;
		public Shop_Daily.RData _ref;
		public int _index; //db內的順序

		public void on_init() {
			// The discount and GOLD icons are hidden and the mark icon is shown beside the
			// Price_Diamond label.
			transform.FindChild ("discount_1").gameObject.SetActive (false);
			transform.FindChild ("money_info_1").FindChild ("GOLD").gameObject.SetActive (false);
			transform.FindChild ("money_info_1").FindChild ("mark").gameObject.SetActive (true);

			UILabel label;
			label = transform.FindChild ("money_info_1").GetComponent<UILabel> ();
			label.text = _ref.Price_Diamond.ToString ();

			itemGrid grid = transform.FindChild ("obj_item").GetComponent<itemGrid> ();
			grid.initialize_custom (_ref.Equip_ID.ToString (), _ref.Quantity);
			GameObject gobj = transform.FindChild ("UI_INFO_01_button").gameObject;

			//抓取是否已經買過了
			bool overhistory = PlayerData.DayFlagS_Infinity ((ushort)(50 + _index));
			label = gobj.FindChild ("info_01_Label").GetComponent<UILabel> ();
			// The handler is cleared before the branch, so a bought card keeps no handler after a
			// redraw.
			UIEventListener.Get (gobj).onClick = null;
			if(overhistory == false) {
				UIEventListener.Get (gobj).onClick = ButtonBuy;
				label.text = game_global._string.Flog ("706");
				game_data.setButton_blue(gobj.GetComponent<UIButton>());
			} else {
				label.text = game_global._string.Flog ("707");
				game_data.setButton_disable(gobj.GetComponent<UIButton>());
			}
		}

		public void ButtonBuy(GameObject button) {
			// The flag is checked again here because ButtonAllBuy calls this method directly,
			// whatever the card's click handler is.
			bool overhistory = PlayerData.DayFlagS_Infinity ((ushort)(50 + _index));
			if (overhistory == true)
				return;
			// The reply goes to the dialog rather than to the card, because the dialog redraws the
			// cash line and all cards.
			NetManage.Init ().SendMsg_025_060 (new NetManage.on_message (parent._on_025_060), (byte)_index);
		}
	}
}
