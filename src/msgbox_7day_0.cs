/*
 * Runs a seven-day event dialog with three tabbed views. Start wires the close and tab buttons,
 * hides tabs 2 and 3 once CreateDay reaches 7, and formats the remaining-time text into
 * _spareTime. It then builds one page object per view, and each page copies that text into its own
 * label. Page 1 lays out seven daily reward rows from WeekReward._Lists; its claim button sends
 * one request per unclaimed reward and redraws the rows on success. Page 3 lists Shop_Week entries
 * as rows whose buy button works only once the day is reached and the item is not yet bought. View
 * 2 is opened first.
 */
using UnityEngine;
using DataType;

public class msgbox_7day_0 : msgbox_base
{
	/// <summary>
	/// Base for the three views. Set transform and parent before calling start, because the
	/// overrides of on_start read both transform and parent._spareTime.
	/// </summary>
	private class page_0
	{
		public Transform transform;
		public GameObject gameObject;
		public msgbox_7day_0 parent;

		public void start()
		{
			gameObject = transform.gameObject;
			on_start();
		}
		protected virtual void on_start()
		{

		}
	}

	/// <summary>
	/// Filled in Start before any page is built, so the pages always copy the formatted text and
	/// never the empty field.
	/// </summary>
	public string _spareTime;
	// Use this for initialization
	void Start ()
	{
		UIButton _Close = transform.FindChild("X_BT").GetComponent<UIButton>();
		UIEventListener.Get(_Close.gameObject).onClick = ButtonClose;

		GameObject button;

		button = transform.FindChild("ToggleBT_3").gameObject;
		UIEventListener.Get( button).onClick = ButtonPage3;
		if(PlayerData.CreateDay >= 7)
		{
			button.SetActive(false);
		}

		button = transform.FindChild("ToggleBT_2").gameObject;
		UIEventListener.Get( button).onClick = ButtonPage2;
		if(PlayerData.CreateDay >= 7)
		{
			button.SetActive(false);
		}

		button = transform.FindChild("ToggleBT_1").gameObject;
		UIEventListener.Get( button).onClick = ButtonPage1;


		// Example: CreateDay 2 at server hour 15 gives spare_day 4 and hour 9. Past day 6 both
		// values clamp to 0. At hour 0 the hour value is 24.
		int spare_day = 6 - PlayerData.CreateDay;
		int hour = 24 - PlayerData.Init().ServerTime.Hour;
		if(spare_day < 0)
		{
			spare_day = 0;
			hour = 0;
		}
		// The localized template is formatted with two arguments, the remaining days and the
		// remaining hours.
		_spareTime = game_global._string.Flog("600");
		_spareTime = string.Format(_spareTime, spare_day, hour);

		// The msgbox_7day component under View_2 gets a back reference to this dialog through
		// _ppa.
		msgbox_7day _7day = transform.FindChild("View_2/Source_3/mb_000").GetComponent<msgbox_7day>();
		_7day._ppa = this;
		{
			page_0 _page =  new page1();
			_page.transform = transform.FindChild("View_1");
			_page.parent = this;
			_page.start();
		}
		{
			page_0 _page =  new page2();
			_page.transform = transform.FindChild("View_2");
			_page.parent = this;
			_page.start();
		}
		{
			page_0 _page =  new page3();
			_page.transform = transform.FindChild("View_3");
			_page.parent = this;
			_page.start();
		}
		// View_2 is opened at start even when its tab button was hidden above.
		ButtonPage2(null);
	}

	#region Button
	private void ButtonPage1(GameObject button)
	{
		all_view_hide();
		transform.FindChild("View_1").gameObject.SetActive(true);
	}
	
	private void ButtonPage2(GameObject button)
	{
		all_view_hide();
		transform.FindChild("View_2").gameObject.SetActive(true);
	}

	private void ButtonPage3(GameObject button)
	{
		all_view_hide();
		transform.FindChild("View_3").gameObject.SetActive(true);
	}

	/// <summary>
	/// Every tab handler calls this first, so only the chosen view stays active.
	/// </summary>
	private void all_view_hide()
	{
		transform.FindChild("View_1").gameObject.SetActive(false);
		transform.FindChild("View_2").gameObject.SetActive(false);
		transform.FindChild("View_3").gameObject.SetActive(false);
	}
	#endregion
	void Update ()
	{
	
	}

	#region page_2
	/// <summary>
	/// Builds the seven daily reward rows and keeps them in _rs for the claim button and the server
	/// callback.
	/// </summary>
	class page1 : page_0
	{
		private page1_reward[] _rs;

		protected override void on_start()
		{
			GameObject button;
			button = transform.FindChild("check_button_3").gameObject;
			UIEventListener.Get( button).onClick = ButtonGet;


			UILabel _time = transform.FindChild("View_Label_01").GetComponent<UILabel>();
			_time.text = parent._spareTime;


			UIScrollView _scrollview = transform.FindChild("Source_3").GetComponent<UIScrollView>();
			_scrollview.GetComponent<UIPanel>().depth = parent.Plane()+3;
			GameObject example = _scrollview.FindChild("Grid").FindChild("List_01").gameObject;


			// Row 0 reuses the List_01 template, and rows 1 to 6 are clones under the same parent
			// with the same scale. Rows are spaced 195 units apart, so row 3 sits at y = -585.
			page1_reward[] items = new page1_reward[7];
			items[0] = new page1_reward();
			items[0].transform = example.transform;
			for(int i=1; i<items.Length; ++i)
			{
				items[i] = new page1_reward();
				items[i].transform = GameObject.Instantiate( example ).transform;
				items[i].transform.parent = example.transform.parent;
				items[i].transform.localScale = example.transform.localScale;
			}
			for(int i=0; i<items.Length; ++i)
			{
				items[i].transform.localPosition = new Vector3(0, -195*i, 0);
				items[i].parent = this;
				items[i]._day = i+1;
				items[i].on_init();
			}
			// Each reward goes into row Day-1, so RData.Day must be 1 to 7 to land in a row.
			for( int i=0; i<WeekReward._Lists.Count; ++i)
			{
				WeekReward.RData _rd = WeekReward._Lists[i];
				items[_rd.Day - 1].append(_rd);
			}
			// Drawing waits until every reward has been appended, because on_start reads the
			// filled _ref slots.
			for(int i=0; i<items.Length; ++i)
			{
				items[i].on_start();
			}
			_rs = items;
		}
		#region function
		private void ButtonGet(GameObject button)
		{
			for(int i=0; i<_rs.Length; ++i)
			{
				_rs[i].get();
			}
		}





		/// <summary>
		/// Response to a claim request. A nonzero res is ignored. On success every row redraws and
		/// reads the reward flags again.
		/// </summary>
		public void _on_025_040(int res, object o)
		{
			if( res != 0)
				return ;
			for(int i=0; i<_rs.Length; ++i)
			{
				_rs[i].on_start();
			}
		}
		#endregion
	}
	/// <summary>
	/// One day row holding up to four rewards, stored in the order they arrive.
	/// </summary>
	class page1_reward
	{
		public Transform transform;

		public WeekReward.RData[] _ref;
		public bool on_get;
		public int _day;
		public page1 parent;

		public void on_init()
		{
			// Must run before append, which fills this array.
			_ref = new WeekReward.RData[4];
		}
		/// <summary>
		/// Occupation 0 means the reward is for any class. Rewards for another class are skipped. A
		/// fifth matching reward finds no empty slot and is dropped.
		/// </summary>
		public void append( WeekReward.RData a)
		{
			if( a.Occupation != 0 && a.Occupation != PlayerData.Occupation)
				return ;
			for(int i=0; i<_ref.Length; ++i)
			{
				if(_ref[i] == null)
				{
					_ref[i] = a;
					break;
				}
			}
		}
		public void on_start()
		{
			string _msg = game_global._string.Flog("601");
			_msg = string.Format(_msg, _day);

			UILabel _lbl = transform.FindChild("Day_01").GetComponent<UILabel>();
			_lbl.text = _msg;

			itemGrid[] _items = new itemGrid[]{
				transform.FindChild("obj_item").GetComponent<itemGrid>(),
				transform.FindChild("obj_item (1)").GetComponent<itemGrid>(),
				transform.FindChild("obj_item (2)").GetComponent<itemGrid>(),
				transform.FindChild("obj_item (3)").GetComponent<itemGrid>(),
			};
			// All four slots are shown first. Filling stops at the first empty slot, and the
			// remaining slots are hidden.
			for(int i=0; i<_ref.Length; ++i)
			{
				_items[i].gameObject.SetActive(true);
			}
			int on = 0;
			for(; on<_ref.Length; ++on)
			{
				if(_ref[on] == null)
					break;
				_items[on].initialize_weekReward( _ref[on]);
			}
			for(int i=on; i<_ref.Length; ++i)
			{
				_items[i].gameObject.SetActive(false);
			}
			_msg = string.Empty;
			on_get = false;
			// A day is open when CreateDay+1 >= _day, so CreateDay 0 opens day 1 only. on_get
			// becomes true if any filled slot's flag is unset. Empty slots throw inside the try
			// and are passed over.
			if(PlayerData.CreateDay + 1 >= _day)
			{
				for(int i=0; i<_ref.Length; ++i)
				{
					try
					{
						if( PlayerData.FlagS_Infinity((ushort)_ref[i].Flag_I) == false)
						{
							on_get = true;
						}
					}
					catch
					{
					}
				}
				if(on_get)
				{
					_msg = game_global._string.Flog("603");
				}
				else
				{
					_msg = game_global._string.Flog("604");
				}
			}
			else
			{
				_msg = game_global._string.Flog("602");
			}
			_lbl = transform.FindChild("Day_01/Label").GetComponent<UILabel>();
			_lbl.text = _msg;
		}

		/// <summary>
		/// For each filled slot whose flag is unset, sends a claim request with the reward ID. Each
		/// reply goes to the page's _on_025_040. Empty slots end in the catch.
		/// </summary>
		public void get()
		{
			for(int i=0; i<_ref.Length; ++i)
			{
				try
				{
					if( PlayerData.FlagS_Infinity((ushort)_ref[i].Flag_I) == false)
					{
						NetManage.Init().SendMsg_025_040(parent._on_025_040, _ref[i].ID);
					}
				}
				catch
				{
				}
			}
		}
	}


	/// <summary>
	/// Only shows the shared remaining-time text.
	/// </summary>
	class page2 : page_0
	{
		protected override void on_start()
		{
			UILabel _time = transform.FindChild("Source_3/mb_000/View_Label_01").GetComponent<UILabel>();
			_time.text = parent._spareTime;
		}
	}
	#endregion

	#region page_3
	/// <summary>
	/// Shows the time and cash labels and builds one purchasable row per Shop_Week entry.
	/// </summary>
	class page3 : page_0
	{
		protected override void on_start()
		{
			UILabel _time = transform.FindChild("View_Label_01").GetComponent<UILabel>();
			_time.text = parent._spareTime;

			update_info();

			UIScrollView _scrollview = transform.FindChild("Source_1").GetComponent<UIScrollView>();
			_scrollview.GetComponent<UIPanel>().depth = parent.Plane()+3;

			GameObject example = _scrollview.FindChild("Sprite01/list_INFO_1").gameObject;

			// The array is sized by the shop list, and row 0 reuses the template. The list must
			// hold at least one entry, or items[0] is out of range.
			page3_reward[] items = new page3_reward[Shop_Week._DatasList.Count];
			items[0] = new page3_reward();
			items[0].transform = example.transform;
			for(int i=1; i<Shop_Week._DatasList.Count; ++i)
			{
				items[i] = new page3_reward();
				items[i].transform = GameObject.Instantiate( example ).transform;
				items[i].transform.parent = example.transform.parent;
				items[i].transform.localScale = example.transform.localScale;
			}
			for(int i=0; i<Shop_Week._DatasList.Count; ++i)
			{
				// Rows are 152 units apart, so row 2 sits at y = -304.
				items[i].transform.localPosition = new Vector3(0, -152*i, 0);
				items[i]._ref = Shop_Week._DatasList[i];
				items[i].parent = this;
				items[i].on_init();
			}
		}

		/// <summary>
		/// Shows the player's cash. Called again after each purchase.
		/// </summary>
		public void update_info()
		{
			string _msg = game_global._string.Flog("605");
			_msg = game_global.update_new_line(_msg);
			_msg = string.Format(_msg, PlayerData.Cash);

			UILabel _lbl = transform.FindChild("View_Label_02").GetComponent<UILabel>();
			_lbl.text = _msg;

		}

	}
	/// <summary>
	/// One shop row. on_init draws it and runs again after a successful purchase.
	/// </summary>
	class page3_reward
	{
		public Transform transform;
		public Shop_Week.RData _ref;
		public page3 parent;

		public void on_init()
		{
			itemGrid _grid = transform.FindChild("obj_item").GetComponent<itemGrid>();
			_grid.update_depth(10);
			// The icon's count comes from the first nonzero field among Gold, Item.ID and
			// FashionChip.Color. If all three are zero, the grid is not initialized.
			if(_ref.Gold != 0)
			{
				_grid.initialize_custom(_ref.ICON.ToString(), _ref.Gold);
			}
			else if(_ref.Item.ID != 0)
			{
				_grid.initialize_custom(_ref.ICON.ToString(), _ref.Item.Num);
			}
			else if(_ref.FashionChip.Color != 0)
			{
				_grid.initialize_custom(_ref.ICON.ToString(), _ref.FashionChip.Num);
			}
			UILabel _lbl = transform.FindChild("item_info_1").GetComponent<UILabel>();
			_lbl.text = _ref.EquipName;
			
			string _msg = game_global._string.Flog("606");
			_msg = string.Format(_msg, _ref.Cash);
			_lbl = transform.FindChild("item_info_2").GetComponent<UILabel>();
			_lbl.text = _msg;

			UIButton _button = transform.FindChild("check_button_1").GetComponent<UIButton>();
			// The click handler is cleared first, so only the purchasable branch below leaves one
			// attached.
			UIEventListener.Get(_button.gameObject).onClick = null;
			_lbl = _button.FindChild("check_Label").GetComponent<UILabel>();
			// Example: an item for Day 3 with CreateDay 1 gives 3 > 2, so the item is still
			// locked.
			if(_ref.Day > PlayerData.CreateDay+1)
			{ // 還不能買
				_lbl.text = game_global._string.Flog("607");
				game_data.setButton_disable(_button);
				return ;
			}

			if(PlayerData.FlagS_Infinity((ushort)_ref.Falg_I))
			{ // 已經買過該商品
				_lbl.text = game_global._string.Flog("608");
				game_data.setButton_disable(_button);
			}
			else
			{
				_lbl.text = game_global._string.Flog("609");
				
				game_data.setButton_warning(_button);
				UIEventListener.Get(_button.gameObject).onClick = ButtonClick;
			}
		}

		#region action
		/// <summary>
		/// Checks the bought flag and cash again at click time. Example: with Cash 50 and a price
		/// of 80, a message is shown and no request is sent.
		/// </summary>
		private void ButtonClick(GameObject button)
		{
			if(PlayerData.FlagS_Infinity((ushort)_ref.Falg_I))
			{ // 已經買過該商品
				return ;
			}
			if(PlayerData.Cash < _ref.Cash)
			{ // 錢不夠
				string _msg = game_global._string.UiString("321");
				game_global.fast_log( _msg, 1, 0, 0);
				return ;
			}

			NetManage.Init().SendMsg_025_050(_on_025_050, _ref.ID);
		}

		/// <summary>
		/// On success, redraws this row from the current flag and refreshes the cash label on the
		/// page.
		/// </summary>
		private void _on_025_050(int res, object o)
		{
			if(res != 0)
				return ;
			on_init();
			parent.update_info();
		}
		#endregion
	}
	#endregion
}
