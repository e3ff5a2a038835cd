/*
 * Drives the main screen's HUD: it binds the buttons, fills the player labels, shows "new" badges
 * and lays out a horizontal row of feature items. Awake binds click handlers by fixed child paths.
 * Start builds the IconUpdate poller, creates eight items from one template and orders them by a
 * server-supplied list, then lays them out and fills the labels. Update runs the poller every
 * frame. Dialog close callbacks, network replies and OnComa commands call update_update to refresh
 * the labels. Because _icon and _va1 are set in Start, update_update does nothing before Start has
 * run.
 */
using System;
using UnityEngine;
using System.Security;

public class UI_Main : UIBase
{
	/// <summary>
	/// Periodic poller run through the base class's Loop, which UI_Main.Update calls every frame;
	/// OnStart passes 0.25 to set_time, and OnRun does the badge and exp bar work.
	/// </summary>
	class IconUpdate : game_global.TimeCallBack	
	{
		public GameObject _new_mail ;
		public GameObject _new_friend ;
		public GameObject _new_dayReward;
		public UISprite _expBar;
				
		override protected void OnStart() 
		{
			set_time(0.25f);
		}
		
		override protected void OnRun() 
		{
			// The network flags are reset to zero here, so each notification turns its badge on
			// once; the badge then stays on until the matching button handler hides it.
			if( NetManage._code_001_101 != 0 ) {
				NetManage._code_001_101 = 0;
				_new_mail.SetActive(true);
			}
            if (NetManage._code_001_102 != 0)
            {
                NetManage._code_001_102 = 0;
                _new_friend.SetActive(true);
            }
			// The day-reward badge is set again from IsNewAchieve on every run, so it is not
			// latched like the mail and friend badges.
			_new_dayReward.gameObject.SetActive(game_data.IsNewAchieve());
			update_hpBar();
		}
		
		public void update_hpBar() 
		{
			if( _expBar != null ) {
				float ratio;
				// Zero exp gives an empty bar and skips the level table lookup.
				if (PlayerData.Exp == 0)
				{
					ratio = 0;
				}
				else
				{
					try
					{
						// Dividing by 1.0f makes this a float division; for example 50 exp against
						// a level value of 200 gives 0.25. The ratio is not clamped.
						ratio = PlayerData.Exp / (Char_Grow.Data(PlayerData.Lv).Exp / 1.0f);
					}
					catch
					{
						// Any exception from the level lookup shows a full bar.
						ratio = 1.0f;
					}
				}			
				// Only the x scale changes, so the bar's width shows the ratio.
				_expBar.transform.localScale = new Vector3(ratio, 1.0f, 1.0f);
			}
		}
	}
	
	/// <summary>
	/// Non-null while the shop dialog is open; ButtonShop checks it to block a second shop, and
	/// close_call clears it.
	/// </summary>
	private msgbox_shop _mboxShop; 
	private IconUpdate _icon = null;
	/// <summary>
	/// Items in display order, built in Start and read by reset_aa_view.
	/// </summary>
	private item_main_va[] _vv = null;
	/// <summary>
	/// Kept so update_update can check this item's timer.
	/// </summary>
	private item_main_va1  _va1 = null;
	private UIScrollView _uv = null;
	//---------------------------------------------------------------------------------
	protected override void Awake()
	{
		base.Awake();
		UIButton button;
		// Each lookup follows a fixed child path; if a node is renamed, FindChild returns null and
		// the next call fails with a null reference.
		button = transform.FindChild("top_base").FindChild("Coin_bsae").FindChild("UI_Add_Button").GetComponent<UIButton>();
		UIEventListener.Get(button.gameObject).onClick = ButtonBuyGameGold;

		button = transform.FindChild("top_base").FindChild("Mark_bsae").FindChild("UI_Add_Button").GetComponent<UIButton>();
		UIEventListener.Get(button.gameObject).onClick = ButtonStoreValue;

		button = transform.FindChild("top_base").FindChild("UI_Vip_button").GetComponent<UIButton>();
		UIEventListener.Get(button.gameObject).onClick = ButtonVip;

		button = transform.FindChild("top_base").FindChild("UI_Buff_button").GetComponent<UIButton>();
		UIEventListener.Get(button.gameObject).onClick = ButtonBuff;

		// The job menu entries are bound on their GameObjects without a UIButton lookup.
		UIEventListener.Get(transform.FindChild("Job_menu").FindChild("Job_menu_01").gameObject).onClick = ButtonGroup;
		UIEventListener.Get(transform.FindChild("Job_menu").FindChild("Job_menu_02").gameObject).onClick = ButtonShop;
		UIEventListener.Get(transform.FindChild("Job_menu").FindChild("Job_menu_03").gameObject).onClick = ButtonBreak;
        UIEventListener.Get(transform.FindChild("Job_menu").FindChild("Job_menu_04").gameObject).onClick = ButtonEx;
		UIEventListener.Get(transform.FindChild("Job_menu").FindChild("Job_menu_05").gameObject).onClick = ButtonVS;
		UIEventListener.Get(transform.FindChild("Job_menu").FindChild("Job_menu_06").gameObject).onClick = ButtonSky;

		button = transform.FindChild("Middle_menu").FindChild("Middle_BT01").GetComponent<UIButton>();
		UIEventListener.Get(button.gameObject).onClick = ButtonBoard;

		button = transform.FindChild("Middle_menu").FindChild("Middle_BT02").GetComponent<UIButton>();
		UIEventListener.Get(button.gameObject).onClick = ButtonAchieve;

		button = transform.FindChild("Middle_menu").FindChild("Middle_BT03").GetComponent<UIButton>();
		UIEventListener.Get(button.gameObject).onClick = ButtonMail;

		button = transform.FindChild("Middle_menu").FindChild("Middle_BT04").GetComponent<UIButton>();
		UIEventListener.Get(button.gameObject).onClick = ButtonSort;

		button = transform.FindChild("Middle_menu").FindChild("Middle_BT05").GetComponent<UIButton>();
		UIEventListener.Get(button.gameObject).onClick = ButtonFriend ;
		
		button = transform.FindChild("Middle_menu").FindChild("Middle_BT06").GetComponent<UIButton>();
		// This button and the add button next to the cash amount both open the store value dialog.
		UIEventListener.Get(button.gameObject).onClick = ButtonStoreValue;
		
		button = transform.FindChild("Middle_menu").FindChild("Middle_BT07").GetComponent<UIButton>();
		UIEventListener.Get(button.gameObject).onClick = ButtonMore ;
	}
	//---------------------------------------------------------------------------------
	void Start () 
	{
		UISprite[] x_icon3 = new UISprite[3];
		x_icon3[0] = transform.FindChild("top_base").FindChild("UI_job").FindChild("UI_job_01").GetComponent<UISprite>();
		x_icon3[0].gameObject.SetActive(false);
		x_icon3[1] = transform.FindChild("top_base").FindChild("UI_job").FindChild("UI_job_02").GetComponent<UISprite>();
		x_icon3[1].gameObject.SetActive(false);
		x_icon3[2] = transform.FindChild("top_base").FindChild("UI_job").FindChild("UI_job_03").GetComponent<UISprite>();
		x_icon3[2].gameObject.SetActive(false);
		// PlayerData.Occupation is expected to be 1 to 3. Only that icon is shown, but all three
		// get the click handler below.
		x_icon3[PlayerData.Occupation - 1].gameObject.SetActive(true);

		for (int i = 0; i < x_icon3.Length; i++)
		{
			UIEventListener.Get(x_icon3[i].gameObject).onClick = ButtonCharInfo;
		}

		_icon = new IconUpdate();
		// All three badges start hidden; IconUpdate.OnRun turns them on.
		_icon._new_dayReward = transform.FindChild("Middle_menu").FindChild("Middle_BT02").FindChild("new").gameObject;
		_icon._new_dayReward.gameObject.SetActive(false);

		_icon._new_mail = transform.FindChild("Middle_menu").FindChild("Middle_BT03").FindChild("new").gameObject;
		_icon._new_mail.gameObject.SetActive(false);

		_icon._new_friend = transform.FindChild("Middle_menu").FindChild("Middle_BT05").FindChild("new").gameObject;
		_icon._new_friend.gameObject.SetActive(false);

		_icon._expBar = transform.FindChild("top_base").FindChild("SP_BASE").FindChild("SP_Bar").GetComponent<UISprite>();

		//- Item 줄세우기 ------------------------------
		UIScrollView uv = transform.FindChild("aa View").GetComponent<UIScrollView>();
		uv.GetComponent<UIPanel>().depth = 1;

		// vv[0] is applied to the scroll view's "obj" node, and each of the other seven is applied
		// to the result of vv[0].Clone().
		item_main_va[] vv = new item_main_va[8];
		vv[0] = new item_main_va0();
		vv[0].Apply(uv.FindChild("obj"));

		vv[1] = new item_main_va1();
		vv[1].Apply(vv[0].Clone());
		_va1 = vv[1] as item_main_va1;

		vv[2] = new item_main_va2();
		vv[2].Apply(vv[0].Clone());

		vv[3] = new item_main_va3();
		vv[3].Apply(vv[0].Clone());

		vv[4] = new item_main_va4();
		vv[4].Apply(vv[0].Clone());

		vv[5] = new item_main_va5(); 
		vv[5].Apply(vv[0].Clone());

		vv[6] = new item_main_va6();
		vv[6].Apply(vv[0].Clone());

		vv[7] = new item_main_va7();
		vv[7].Apply(vv[0].Clone());

		//문서에 기록된 순서를 따른다
		{
			item_main_va[] ww = null;
			var main = bundle_loader._server_etc._main;
			int n = 0;
			// The server list sets the order. For example, if its tags match vv[3] and then vv[0],
			// ww becomes vv[3], vv[0], vv[1], vv[2], vv[4] and so on.
			if( main != null && main.Children != null ) {
				ww = new item_main_va[vv.Length];
				for (int i = 0; i < main.Children.Count; i++)
				{
					// An unknown tag gives null and leaves n as it was, so the next match writes
					// over that slot.
					ww[n] = item_main_va.Get(vv, (main.Children[i] as SecurityElement).Tag);
					if( ww[n] != null ) {
						n++;
					}
				}
				// Items the server list did not name are added after the listed ones, in their
				// original order.
				for (int i = 0; i < vv.Length; i++)
				{
					item_main_va u = item_main_va.Get(ww, vv[i].Name());
					if( u != null ) continue;
					// Stops before ww is overfilled, for example when the server list repeats a
					// tag.
					if( n >= ww.Length ) break;
					ww[n] = vv[i];
					n++;
				}
			}else {
				// With no server list the items keep the order they were built in.
				ww = vv;
			}
			_vv = ww ;
			_uv = uv ;
		}

		// Runs after _vv, _uv, _va1 and _icon are set, because both methods read them.
		reset_aa_view();
		update_update();
	}
	//- Mail ----------------------------------------------------------------------------
	void _on_045_001(int res,object o)
	{
		if( res != 0 ) return ;
		UI_Msgbox.MsgBox_Mail(null);
	}
	//---------------------------------------------------------------------------------------------------------
	public void initialize_update()
	{
		update_update();
	}
	//------------------------------------------------------------	------------------------------
	private void update_update()
	{
		// Returns early before Start has created _icon, so early callbacks do nothing.
		if( _icon == null ) return ;
		UILabel label;
		label = transform.FindChild("top_base").FindChild("UI_Vip_button").FindChild("info_01_Label").GetComponent<UILabel>();
		label.text = string.Format("VIP{0}", PlayerData.VIP);		

		label = transform.FindChild("top_base").FindChild("job_base").FindChild("Label").GetComponent<UILabel>();
		label.text = PlayerData.Nick;

		label = transform.FindChild("top_base").FindChild("Coin_bsae").FindChild("Label").GetComponent<UILabel>();
		label.text = PlayerData.GameGold.ToString();

		label = transform.FindChild("top_base").FindChild("Location").GetComponent<UILabel>();
		label.text = game_data.current_map_name();

		label = transform.FindChild("top_base").FindChild("LV_base").FindChild("Label").GetComponent<UILabel>();
		label.text = string.Format("LV {0}", PlayerData.Lv);

		label = transform.FindChild("top_base").FindChild("Mark_bsae").FindChild("Label").GetComponent<UILabel>();
		label.text = PlayerData.Cash.ToString();

		string ws = game_global._string.UiString("037");//승률 %d%% 입니다.
		// The "%d" in the UI string is replaced with the victory ratio.
		ws = ws.Replace("%d", PlayerData.VictoryRatio.ToString());

		label = transform.FindChild("top_base").FindChild("win").GetComponent<UILabel>();
		label.text = ws;

		DateTime now = PlayerData.Init().ServerTime;
		// UI string "200" is used as a format string, with hour, minute and second as arguments 0,
		// 1 and 2.
		ws = string.Format(game_global._string.UiString("200"), now.Hour, now.Minute, now.Second);
		label = transform.FindChild("top_base").FindChild("time").GetComponent<UILabel>();
		label.text = ws;
		_icon.update_hpBar();
		// When _va1's own time is zero but the player's treasure bowl time is not, _va1 is applied
		// again and the row is laid out again, so its visibility can change.
		if( game_data.TimeIsZero(_va1._ct) && !game_data.TimeIsZero(PlayerData.TreasureBowlTime) ) {
			_va1.ReApply();
			reset_aa_view();
		}
	}
	//------------------------------------------------------------	------------------------------
	private void reset_aa_view()
	{
		// Valid items are placed left to right from x = -416, 105 apart. For example, the third
		// visible item (n = 2) lands at x = -206, y = 30.
		Vector2 st = new Vector2(-416.0f,30.0f);
		Vector2 vv = new Vector2(105.0f,0.0f);
		int n = 0;
		for( int i = 0 ; i < _vv.Length; i++ ) {
			if( _vv[i] == null ) continue;
			// Null or invalid items are skipped and n does not advance, so no gap is left.
			if( !_vv[i].IsValid() ) continue;
			_vv[i].Instance().localPosition = new Vector3(st.x + vv.x * n, st.y, 1.0f);
			n++;
		}
		// Resets the scroll view after the items have moved.
		_uv.ResetPosition();
	}
	//--------------------------------------------------------------------------------
	void ButtonStoreValue(GameObject button)
	{
		UI_Msgbox.MsgBox_StoreValue(null);
	}
	//-- 내 정보 보기 ---------------------------------------------------------------
    void ButtonCharInfo(GameObject button)
    {
        UI_Msgbox.MsgBox_myInfo(null);
    }
	//--------------------------------------------------------------------------------
	void ButtonMore(GameObject button)
    {
        UI_Msgbox.MsgBox_More(null);
    }
	//-- 출석보기 ----------------------------------------------------------------------------
    void ButtonAchieve(GameObject button)
    {
		msgbox_base b = UI_Msgbox.MsgBox_Achieve(null);
		// The labels are refreshed when the dialog closes.
		b.__close__ = dlg_close ;
		// Hiding this lasts only until the next poll, which turns it on again if IsNewAchieve is
		// still true.
		_icon._new_dayReward.gameObject.SetActive(false);
    }
	//-- league

	void _on_065_060(int res,object o)
	{
		// Only a zero result is handled; other results are ignored.
		if( res != 0 ) return ;
		if( PlayerData.BrigadeInfo != null ) {
			UI_Msgbox.MsgBox_LeagueInfo(null);
		}else {
			msgbox_base temp = UI_Msgbox.MsgBox_League(null);
			// With no brigade, the reply object is cast to RNet_BrigadeList and given to the
			// league list dialog.
			temp.GetComponent<msgbox_league>()._d = (RNet_BrigadeList)o;
		}
	}
	//--------------------------------------------------------------
	public void ButtonGroup(GameObject button)
	{
		// Below level 12, system error 10 is shown and no request is sent.
		if( PlayerData.Lv < 12 ) {
			game_global._string.NetError(null, "sys_err", 10);
			return ;
		}
		// The reply arrives in _on_065_060.
		NetManage.Init().SendMsg_065_060(new NetManage.on_message(_on_065_060));
	}
	//--------------------------------------------------------------
	void ButtonEx(GameObject button) {
		// Below level 50, system error 17 is shown.
		if( PlayerData.Lv < 50 ) {
			game_global._string.NetError(null,"sys_err",17);
			return ;
		}
		UI_Msgbox.MsgBox_ActExt(null);
	}

	void ButtonNotOpen(GameObject button)
	{
		game_global._string.NetError(null,"sys_err",3);
	}
	//--------------------------------------------------------------
	public void ButtonVS(GameObject button)
	{
		msgbox_base a = UI_Msgbox.MsgBox_VS(null);
		a.__close__ = dlg_close ;
	}
	//--------------------------------------------------------------
	void ButtonFriend(GameObject button)
	{
		UI_Msgbox.MsgBox_Friend(null);
		_icon._new_friend.SetActive(false);
	}
	//---------------------------------------------------------------
	void ButtonBreak(GameObject button)
	{
		msgbox_base b = UI_Msgbox.MsgBox_Break(null);
	}
	//----------------------------------------------------------------------
	void Update ()
	{
		// Runs the poller every frame.
		_icon.Loop() ;			
	}
	//---------------------------------------------------------------------
	void close_call(msgbox_base g) 
	{
		// Clearing the reference lets ButtonShop open the shop again.
		_mboxShop = null ;
		update_update();
	}
	//---------------------------------------------------------------------
	public void ButtonShop(GameObject button)
	{
		if( _mboxShop != null ) return ;
		msgbox_base b = UI_Msgbox.MsgBox_Shop(null);
		_mboxShop = b.GetComponent<msgbox_shop>();
		// The shop is opened with type 0.
		_mboxShop._type = 0 ;
		_mboxShop.__close__ = close_call ;
	}
	//------------------------------------------------------
	void ButtonBuff(GameObject button)
	{
		UI_Msgbox.MsgBox_Buff(null);
	}
	//------------------------------------------------------
	void ButtonMail(GameObject button)
	{
		// The reply handler opens the mail box only when the result is zero. The badge is hidden
		// right away and does not wait for the reply.
		NetManage.Init().SendMsg_045_001(_on_045_001);
		_icon._new_mail.SetActive(false);
	}
	//--
	void ButtonBoard(GameObject button)
	{
		UI_Msgbox.MsgBox_GameBoard(null);
	}
	//---
	void ButtonSort(GameObject button)
	{
		UI_Msgbox.MsgBox_Sort(null);
	}
	//-- 하늘섬 가오리고~~~ ------------------
	public void ButtonSky(GameObject button)
	{
		// Below level 40, system error 8 is shown.
		if( PlayerData.Lv < 40 ) {
			game_global._string.NetError(null,"sys_err",8);
			return ;
		}
		UI_Msgbox.MsgBox_SkyMission(null);
	}
	//-------------------------------------------
	void ButtonBuyCash(GameObject button)
	{
		NetManage.Init().SendMsg_255_001(_on_255_001);
	}
	//-------------------------------------------
	void ButtonVip(GameObject button)
	{
		UI_Msgbox.MsgBox_vip(null);
	}
	//----------------------------------
	void _on_255_001(int res,object o)
	{
		// Refreshes the labels whatever the result is.
		update_update();
	}	
	//---------------------------------------------
	void ButtonBuyGameGold(GameObject button)
	{		
		msgbox_base temp = UI_Msgbox.MsgBox_MarkToGold(null);
		temp.__close__ = dlg_close;
	}
	//---------------------------------
	void dlg_close(msgbox_base g) 
	{
		update_update();
	}
	//----------------------------------------------------------------
	public override void OnComa(coma a)
	{
		// Commands are matched by exact string, and unknown commands are ignored. "notify update
		// 2" refreshes both the HUD and an open shop's player data.
		if( a._com == "notify update 2" ) {//현재의 캐릭터 정보를 갱신한다. 캐릭터 선택화면이 아니다.
			update_update();
			if( _mboxShop != null ) {
				_mboxShop.update_player_data();
			}
		}else if( a._com == "notify update 5" ) {
			update_update();
		}else if( a._com == "notify update 18" ) {
			// "notify update 18" refreshes only an open shop.
			if( _mboxShop != null ) {
				_mboxShop.update_update();
			}
		}else if( a._com == "open league" ) {
			// The button argument is not used, so commands pass null.
			ButtonGroup(null);
		}else if( a._com == "open store value" ) {
			ButtonStoreValue(null);
		}
	}//----------------------------------------------------
}
