/*
 * Shows the player's brigade in a dialog: a header with bulletin, level, experience progress,
 * member count and ID, a scrollable member list that can be re-sorted, and buttons that open
 * related dialogs or send network requests. Start reads the leader and sub roles, wires every
 * button by child name, fills the header from PlayerData.BrigadeInfo and the level table row, and
 * builds one row per member into _ggs. The array order of _ggs is the display order: each sort
 * button reorders it in place and reset_sort then moves the rows to match. Network replies come
 * back through the _on_ callbacks, which either refresh the header, open a follow-up dialog or
 * close this one.
 */
using UnityEngine;
using System.Collections;

public class msgbox_league_info : msgbox_base 
{
	/// <summary>
	/// Member rows in the order they are laid out; filled once in Start, then only reordered by the
	/// sort buttons.
	/// </summary>
	itemLenmem[] _ggs;
	public bool _isLeader;
	public bool _isSub;

	/// <summary>
	/// Sorts by level, highest first: with x.Lv 5 and y.Lv 3 the test x &lt; y is false, so -1 puts
	/// x first. sort_rank, sort_power and sort_contr use the same descending pattern on their own
	/// fields.
	/// </summary>
	public class sort_lv : System.Collections.IComparer 
	{
		public int Compare(object x, object y) 
		{
			// Equal keys return 0, and Array.Sort is not a stable sort, so rows with equal values
			// may change relative order between sorts.
			if (((itemLenmem)x)._d.Lv == ((itemLenmem)y)._d.Lv) return 0;
			return ((itemLenmem)x)._d.Lv < ((itemLenmem)y)._d.Lv ? 1 : -1;
		}
	}
	
	public class sort_rank : System.Collections.IComparer 
	{
		public int Compare(object x, object y) 
		{
			if (((itemLenmem)x)._d.Rank == ((itemLenmem)y)._d.Rank) return 0;
			return ((itemLenmem)x)._d.Rank < ((itemLenmem)y)._d.Rank ? 1 : -1;
		}
	}
	
	public class sort_power : System.Collections.IComparer 
	{
		public int Compare(object x, object y) 
		{
			if (((itemLenmem)x)._d.Power == ((itemLenmem)y)._d.Power) return 0;
			return ((itemLenmem)x)._d.Power < ((itemLenmem)y)._d.Power ? 1 : -1;
		}
	}
	
	public class sort_contr : System.Collections.IComparer 
	{
		public int Compare(object x, object y) 
		{
			if (((itemLenmem)x)._d.T_Contribution == ((itemLenmem)y)._d.T_Contribution) return 0;
			return ((itemLenmem)x)._d.T_Contribution < ((itemLenmem)y)._d.T_Contribution ? 1 : -1;
		}
	}
	
	/// <summary>
	/// Unlike the other comparers this sorts ascending by LogoutTime: a logout at 10:00 compares
	/// below one at 12:00 and is placed first.
	/// </summary>
	public class sort_status : System.Collections.IComparer 
	{
		public int Compare(object x, object y) 
		{
			System.DateTime dtX = ((itemLenmem)x)._d.LogoutTime;
			System.DateTime dtY = ((itemLenmem)y)._d.LogoutTime;
			
			// A LogoutTime equal to this fixed date is replaced by the current UTC time, so those
			// members compare as the latest and go to the end.
			System.DateTime dt = new System.DateTime(1899,12,30);
			if(dtX == dt) dtX = System.DateTime.UtcNow;
			if(dtY == dt) dtY = System.DateTime.UtcNow;
			
			if (dtX > dtY) { return 1; }
			else if (dtX < dtY) { return -1; }
			else {         return 0;       }
		}
	}
	
	void Start () 
	{
		// Read once here; ButtonAdmin's visibility and ButtonExit's branch both depend on these
		// values.
		_isLeader = game_data.LengueLeader();
		_isSub = game_data.LengueSub();
		
		int i = 0;
		UIButton btn = null;
		Transform trans;

		btn = transform.FindChild("X_BT").GetComponent<UIButton>();
		UIEventListener.Get(btn.gameObject).onClick = ButtonClose;
		
		btn = transform.FindChild("button_01").GetComponent<UIButton>();
		UIEventListener.Get(btn.gameObject).onClick = ButtonNos ;
		
		btn = transform.FindChild("button_02").GetComponent<UIButton>();
		UIEventListener.Get(btn.gameObject).onClick = ButtonExit ;
		
		btn = transform.FindChild("Down_info_1").FindChild("button_03").GetComponent<UIButton>();
		UIEventListener.Get(btn.gameObject).onClick = ButtonFort ;

		btn = transform.FindChild("Down_info_2").FindChild("button_03").GetComponent<UIButton>();
		UIEventListener.Get(btn.gameObject).onClick = ButtonHegemony ;

		btn = transform.FindChild("BT_S").FindChild("button_01").GetComponent<UIButton>();
		UIEventListener.Get(btn.gameObject).onClick = ButtonCheckin ;
		
		btn = transform.FindChild("BT_S").FindChild("button_01 (1)").GetComponent<UIButton>();
		UIEventListener.Get(btn.gameObject).onClick = ButtonAlms ;
		
		btn = transform.FindChild("BT_S").FindChild("button_01 (3)").GetComponent<UIButton>();
		UIEventListener.Get(btn.gameObject).onClick = ButtonSkill ;
		
		btn = transform.FindChild("BT_S").FindChild("button_01 (4)").GetComponent<UIButton>();
		UIEventListener.Get(btn.gameObject).onClick = ButtonShop ;
		
		// btn still holds the shop button at this point, so this relabels the shop button.
		btn.FindChild("button_Label").GetComponent<UILabel>().text = game_global._string.Flog("080");
		
		btn = transform.FindChild("BT_S").FindChild("button_01 (5)").GetComponent<UIButton>();
		UIEventListener.Get(btn.gameObject).onClick = ButtonAdmin ;
		// The admin button is shown only when the player is leader or sub.
		btn.gameObject.SetActive(_isLeader || _isSub);
		
		trans = transform.FindChild("info_Bar").FindChild("ToggleBT_1");
		UIEventListener.Get(trans.gameObject).onClick = ButtonSortLV;
		
		trans = transform.FindChild("info_Bar").FindChild("ToggleBT_2");
		UIEventListener.Get(trans.gameObject).onClick = ButtonSortRank;
		
		trans = transform.FindChild("info_Bar").FindChild("ToggleBT_3");
		UIEventListener.Get(trans.gameObject).onClick = ButtonSortPower;
		
		trans = transform.FindChild("info_Bar").FindChild("ToggleBT_4");
		UIEventListener.Get(trans.gameObject).onClick = ButtonSortContribution;
		
		trans = transform.FindChild("info_Bar").FindChild("ToggleBT_5");
		UIEventListener.Get(trans.gameObject).onClick = ButtonSortStatus;



		string str1 = string.Format( "{0}\n{1}" , game_global._string.UiString("2571") , PlayerData.BrigadeInfo.Bulletin );
		UILabel lab = transform.FindChild("Top_info").FindChild("info_1").GetComponent<UILabel>();
		lab.text = str1 ;

		lab = transform.FindChild("Title_base 1").FindChild("title_Label").GetComponent<UILabel>();
		lab.text = PlayerData.BrigadeInfo.Name;


		str1 = string.Format( "{0} {1}" , game_global._string.UiString("2572") , PlayerData.BrigadeInfo.Lv );
		lab = transform.FindChild("Top_info").FindChild("Reach_1").GetComponent<UILabel>();
		lab.text = str1;

		// Level-table row for the current brigade level; its Exp is the experience target and its
		// N1 is shown as the member limit. The level is cast to byte for the lookup.
		Brigade_Main.RData d = Brigade_Main.Data( (byte)PlayerData.BrigadeInfo.Lv );

		str1 = string.Format( "{0} {1}/{2}" , game_global._string.UiString("252") , PlayerData.BrigadeInfo.Exp , d.Exp );
		lab = transform.FindChild("Top_info").FindChild("Reach_2").GetComponent<UILabel>();
		lab.text = str1;

		str1 = string.Format( "{0} {1}/{2}" , game_global._string.UiString("2573") , PlayerData.BrigadeInfo.MemberS.Length , d.N1 );
		lab = transform.FindChild("Top_info").FindChild("Reach_3").GetComponent<UILabel>();
		lab.text = str1;

		str1 = string.Format( "{0} {1}" , game_global._string.UiString("2574") , PlayerData.BrigadeInfo.ID );
		lab = transform.FindChild("Top_info").FindChild("Reach_4").GetComponent<UILabel>();
		lab.text = str1;
		

		// The bar's x-scale is experience over the target: Exp 300 of 1200 gives 0.25. A target of
		// 0 leaves a full bar, and ratios above 1 are clamped to 1.
		float vipBar = 1.0f;
		if( d.Exp != 0 )
		{	
			vipBar =( (float)PlayerData.BrigadeInfo.Exp / (float)d.Exp );
		}
		
		if( vipBar > 1.0f ) vipBar = 1.0f;
		UISprite __sprite = transform.FindChild("Top_info").FindChild("VIP_BarBase").FindChild("VIP_Bar").GetComponent<UISprite>();
		__sprite.transform.localScale = new Vector3( vipBar , 1 , 1);




		lab = transform.FindChild("Down_info_1").FindChild("info_1").GetComponent<UILabel>();
		lab.text = game_global._string.UiString("2703");
		
		str1 = game_global._string.UiString("2704");
		str1 = game_global.update_new_line( str1 );
		lab = transform.FindChild("Down_info_1").FindChild("info_2").GetComponent<UILabel>();
		lab.text = str1;




		lab = transform.FindChild("Down_info_2").FindChild("info_1").GetComponent<UILabel>();
		lab.text = game_global._string.UiString("273.1");

		lab = transform.FindChild("Down_info_2").FindChild("info_2").GetComponent<UILabel>();
		str1 = game_global._string.UiString("2621");
		str1 = game_global.update_new_line( str1 );
		lab.text = str1;


		UIScrollView scroll = transform.FindChild("INFO_01").FindChild("Scroll View_1").GetComponent<UIScrollView>();
		// Sets the list panel's depth 3 above the value from Plane(), so the list is drawn over
		// lower-depth panels.
		scroll.GetComponent<UIPanel>().depth = Plane() + 3;

		
		trans = transform.FindChild("INFO_01").FindChild("Scroll View_1").FindChild("Sprite");
		// Row spacing of -58 units, so row i sits at y = -58 * i (row 3 at -174); reset_sort uses
		// the same spacing and the two must stay equal.
		int len = -62+4;
		GameObject _prefab = (GameObject)bundle_loader.LoadUI("obj_lenmem_a");
		
		_ggs = new itemLenmem[ PlayerData.BrigadeInfo.MemberS.Length  ];
		for( i = 0; i < PlayerData.BrigadeInfo.MemberS.Length  ; i++ )
		{
			GameObject _go = Object.Instantiate(_prefab) as GameObject;
			_go.transform.parent = trans;
			_go.transform.localPosition = new Vector3(0, len* i , 1 );
			_go.transform.localScale = new Vector3(1,1,1);
			
			// Each row gets its member record and a back-reference to this dialog, whose public
			// on_click takes a row to select.
			_ggs[i] = _go.GetComponent<itemLenmem>();
			_ggs[i]._d = PlayerData.BrigadeInfo.MemberS[i];
			_ggs[i]._parent = this;
		}

		// Selects the first row when the brigade has members; an empty list creates no rows and
		// selects nothing.
		if (_ggs.Length != 0)
			on_click(_ggs [0]);
	}

	/// <summary>
	/// Repeats the header part of Start, called after the check-in reply. The title, the functions
	/// text and the member rows are not refreshed here.
	/// </summary>
	void update_update()
	{
		string str1 = string.Format( "{0}\n{1}" , game_global._string.UiString("2571") , PlayerData.BrigadeInfo.Bulletin );
		UILabel lab = transform.FindChild("Top_info").FindChild("info_1").GetComponent<UILabel>();
		lab.text = str1 ;
		
		
		str1 = string.Format( "{0} {1}" , game_global._string.UiString("2572") , PlayerData.BrigadeInfo.Lv );
		lab = transform.FindChild("Top_info").FindChild("Reach_1").GetComponent<UILabel>();
		lab.text = str1;
		
		Brigade_Main.RData d = Brigade_Main.Data( (byte)PlayerData.BrigadeInfo.Lv );
		
		str1 = string.Format( "{0} {1}/{2}" , game_global._string.UiString("252") , PlayerData.BrigadeInfo.Exp , d.Exp );
		lab = transform.FindChild("Top_info").FindChild("Reach_2").GetComponent<UILabel>();
		lab.text = str1;
		
		str1 = string.Format( "{0} {1}/{2}" , game_global._string.UiString("2573") , PlayerData.BrigadeInfo.MemberS.Length , d.N1 );
		lab = transform.FindChild("Top_info").FindChild("Reach_3").GetComponent<UILabel>();
		lab.text = str1;
		
		str1 = string.Format( "{0} {1}" , game_global._string.UiString("2574") , PlayerData.BrigadeInfo.ID );
		lab = transform.FindChild("Top_info").FindChild("Reach_4").GetComponent<UILabel>();
		lab.text = str1;
		
		
		float vipBar = 1.0f;
		if( d.Exp != 0 )
		{	
			vipBar =( (float)PlayerData.BrigadeInfo.Exp / (float)d.Exp );
		}
		
		if( vipBar > 1.0f ) vipBar = 1.0f;
		UISprite __sprite = transform.FindChild("Top_info").FindChild("VIP_BarBase").FindChild("VIP_Bar").GetComponent<UISprite>();
		__sprite.transform.localScale = new Vector3( vipBar , 1 , 1);
	}

	/// <summary>
	/// Set as the admin dialog's __close__ in ButtonAdmin. Closing that dialog therefore also
	/// closes this one and passes "open league" with a 0.2 delay to UIBase.addComa.
	/// </summary>
	void dlg_close(msgbox_base g)
	{
		ButtonClose(null);
		UIBase.addComa("open league", 0.2f);
	}
	
	/// <summary>
	/// Must run after every sort: Array.Sort only reorders _ggs, and this moves each row to the
	/// position of its new index and scrolls the view back to its start.
	/// </summary>
	void reset_sort()
	{
		int len = -62+4;
		
		for( int i = 0; i < _ggs.Length  ; i++ )
		{
			_ggs[i].transform.localPosition = new Vector3(0, len* i , 1 );
		}

		UIScrollView scroll = transform.FindChild("INFO_01").FindChild("Scroll View_1").GetComponent<UIScrollView>();
		scroll.ResetPosition();
	}
	
	
	/// <summary>
	/// Keeps a single selection: every row is cleared before the given one is marked. A null row
	/// changes nothing.
	/// </summary>
	public void on_click( itemLenmem a )
	{
		if (a == null) return ;
		
		for( int i = 0; i < _ggs.Length; i++ )
		{
			_ggs[i].set_select( false );
		}
		
		a.set_select( true );
	}

	void ButtonSortLV( GameObject button)
	{
		msgbox_league_info.sort_lv item_class = new msgbox_league_info.sort_lv();
		System.Array.Sort(_ggs , item_class );
		reset_sort();
	}
	
	void ButtonSortRank( GameObject button)
	{
		msgbox_league_info.sort_rank item_class = new msgbox_league_info.sort_rank();
		System.Array.Sort(_ggs , item_class );
		reset_sort();
	}
	
	void ButtonSortPower( GameObject button)
	{
		msgbox_league_info.sort_power item_class = new msgbox_league_info.sort_power();
		System.Array.Sort(_ggs , item_class );
		reset_sort();
	}
	
	void ButtonSortContribution( GameObject button)
	{
		msgbox_league_info.sort_contr item_class = new msgbox_league_info.sort_contr();
		System.Array.Sort(_ggs , item_class );
		reset_sort();
	}
	
	void ButtonSortStatus( GameObject button)
	{
		msgbox_league_info.sort_status item_class = new msgbox_league_info.sort_status();
		System.Array.Sort(_ggs , item_class );
		reset_sort();
	}

	/// <summary>
	/// A "close" notification closes the dialog; other messages are ignored.
	/// </summary>
	protected override void OnNotify(string msg, object o)
	{
		if (msg == "close")
		{
			ButtonClose(null);
		}
	}

	void Update () 
	{
	
	}
	

	void ButtonNos( GameObject button)
	{
		// The reply arrives in _on_001_220.
		NetManage.Init().SendMsg_001_220(_on_001_220, 7 );
	}

	void _on_001_220( int res , object o )
	{
		// The reply object is an object array whose sixth element holds the ranking list.
		object[]  objs = (object[])o;
		RNet_BrigadeRankS dd = (RNet_BrigadeRankS)objs[5];

		// Reuses the custom sort dialog as a read-only ranking view: three of its buttons are
		// hidden and its title and info texts are replaced.
		msgbox_base g = UI_Msgbox.MsgBox_SortCustom( this );
		
		msgbox_customSort win = g.GetComponent<msgbox_customSort>();
		win.Detail();
		win._btn[0].gameObject.SetActive( false );
		win._btn[1].gameObject.SetActive( false );
		win._btn[2].gameObject.SetActive( false );
		win._title.text = game_global._string.UiString("2764");
		win._info[0].text = game_global._string.UiString("2768");
		win._info[1].text = string.Empty ;

		itemSortCustom[] _gs ;
		_gs = null;
		_gs = new itemSortCustom[ dd.Data.Length ];
		for( int i = 0; i < dd.Data.Length ; i++ )
		{
			RNet_BrigadeRank rf = dd.Data[i];
			// One item per ranking entry, built by game_data.new_league_user and parented to the
			// dialog before the array is assigned to win._item.
			itemSortCustom cc = game_data.new_league_user( rf );
			_gs[i] = cc;
		}
		
		if( _gs != null )
		{
			for( int i = 0; i < _gs.Length ; i++ )
			{
				_gs[i]._parent = win;
			}
		}

		win._item = _gs;
	}

	/// <summary>
	/// Closes the dialog once the leave request is answered, whatever res holds.
	/// </summary>
	void _on_065_030 (int res, object o)
	{
		ButtonClose(null);
	}

	void _on_exit ()
	{
		NetManage.Init().SendMsg_065_030 (_on_065_030);
	}

	void ButtonExit (GameObject button)
	{
		// A leader only gets a text box. Other members get a confirmation box whose callback
		// _on_exit sends the leave request.
		if ( _isLeader )
		{
			//不能解散
			UI_Msgbox.MsgBox_Text( this, string.Empty, game_global._string.UiString("2581"), null);
		}
		else
		{
			UI_Msgbox.MsgBox_Talk( this, string.Empty, game_global._string.UiString("2580"), _on_exit);
		}
	}

	void ButtonFort (GameObject button)
	{
		UI_Msgbox.MsgBox_pve( this );
	}

	void ButtonHegemony (GameObject button)
	{
		// Brigades below level 2 get a message and no request is sent.
		if( PlayerData.BrigadeInfo.Lv < 2 )
		{
			string str = game_global._string.UiString("2730");
			game_global.fast_log( str , 1.0f , 0, 0);
			return ;
		}

		NetManage.Init().SendMsg_067_010 (_on_067_010);
	}

	//test
	void _test_open_heg()
	{
		RNet_BrigadePVP rf = new RNet_BrigadePVP();
		rf.IsOpen = true;
		rf.IsSignUp = true;
		rf.InspireMaxHP = 0;
		rf.InspireMaxDMG = 0;
		rf.Schedule = new DataType.RSchedule();
		rf.Schedule._4 = new DataType.RSchedule_Data();
		rf.Schedule._4._Start = System.DateTime.Now;
		rf.Schedule._4._End = rf.Schedule._4._Start.AddHours(3);

		PlayerData.BrigadeInfo.Lv = 2;
		_on_067_010(0 , rf);
	}

	void _on_067_010 (int res , object o)
	{
		// A nonzero result is shown to the player through the format string, with res filling its
		// placeholder.
		if (res != 0)
		{
			//not open
			string str = game_global._string.Flog("098");
			str = string.Format(str, res);
			game_global.fast_log( str , 1.0f , 0, 0);
			return ;
		}

		// On success the reply is handed to the opened dialog as _src, which requires
		// MsgBox_LeagueSuper to return a msgbox_league_super.
		RNet_BrigadePVP rf = (RNet_BrigadePVP)o;
		msgbox_base ww = UI_Msgbox.MsgBox_LeagueSuper (this);
		((msgbox_league_super)ww)._src = rf;
	}

	/// <summary>
	/// The check-in reply refreshes only the header values.
	/// </summary>
	void _on_065_050(int res, object o)
	{
		update_update();
	}

	void ButtonCheckin (GameObject button)
	{
		// When day flag 6 is set, a message is shown and no check-in request is sent.
		if (PlayerData.DayFlagS_Infinity(6))
		{
			string str = "404";
			str = game_global._string.UiString(str);
			game_global.fast_log(str, 1.0f, 0, 0);
			return;
		}
		
		//check
		NetManage.Init().SendMsg_065_050(_on_065_050);
	}

	void ButtonAlms (GameObject button)
	{
		UI_Msgbox.MsgBox_Alms( this );
	}

	void ButtonSkill (GameObject button)
	{
		UI_Msgbox.MsgBox_LeagueSkill( this );
	}

	void ButtonShop (GameObject button)
	{
		msgbox_base ww = UI_Msgbox.MsgBox_Shop( this);
		// Type 2 is set on the shop right after it opens.
		ww.GetComponent<msgbox_shop>()._type = 2;
	}

	void ButtonAdmin (GameObject button)
	{
		msgbox_base g = UI_Msgbox.MsgBox_LeagueAdmin (this);

		g.__close__ = dlg_close;
	}
}
