/*
 * Shows a list of brigades taken from _d, which must be set before Start runs. Start wires the
 * buttons, creates one row per entry in _d.DataS, sorts the rows by level and selects the first
 * one. The _ggs row array is shared by sorting, selection, joining and search. Each sort reorders
 * the array with a descending comparer, and reset_sort restacks the rows in the new order. Joining
 * acts on the selected row after time, power and member-count checks. Search reuses the first row
 * to show one result.
 */
using UnityEngine;
using System;
using System.Collections;
using DataType;

public class msgbox_league : msgbox_base
{
	/// <summary>
	/// Start reads DataS from this to build the rows, so it must be assigned before Start.
	/// </summary>
	public RNet_BrigadeList _d;

	/// <summary>
	/// Rows in display order, with index 0 at the top; on_click clears every row's selection before
	/// selecting one.
	/// </summary>
	itemLengue[] _ggs;

	public msgbox_league()
	{
	}

	// Use this for initialization
	void Start ()
	{
		UIButton k = transform.FindChild("X_BT").GetComponent<UIButton>();
		UIEventListener.Get(k.gameObject).onClick = ButtonClose;

		k = transform.FindChild("button_01").GetComponent<UIButton>();
		UIEventListener.Get(k.gameObject).onClick = ButtonNo;
		k.gameObject.SetActive(false);

		k = transform.FindChild("BT_S").FindChild("button_01").GetComponent<UIButton>();
		UIEventListener.Get(k.gameObject).onClick = ButtonRefresh;

		k = transform.FindChild("BT_S").FindChild("button_01 (1)").GetComponent<UIButton>();
		UIEventListener.Get(k.gameObject).onClick = ButtonFind;

		k = transform.FindChild("BT_S").FindChild("button_01 (4)").GetComponent<UIButton>();
		UIEventListener.Get(k.gameObject).onClick = ButtonCreate;

		k = transform.FindChild("BT_S").FindChild("button_01 (5)").GetComponent<UIButton>();
		UIEventListener.Get(k.gameObject).onClick = ButtonAdd;

		Transform r = transform.FindChild("info_Bar").FindChild("ToggleBT_1");
		UIEventListener.Get(r.gameObject).onClick = ButtonSortLV;

		r = transform.FindChild("info_Bar").FindChild("ToggleBT_2");
		UIEventListener.Get(r.gameObject).onClick = ButtonSortID;

		r = transform.FindChild("info_Bar").FindChild("ToggleBT_3");
		UIEventListener.Get(r.gameObject).onClick = ButtonSortPlayer;

		r = transform.FindChild("info_Bar").FindChild("ToggleBT_4");
		UIEventListener.Get(r.gameObject).onClick = ButtonSortPower;

		UILabel uu = transform.FindChild("info_Bar").FindChild("ToggleBT_2").FindChild("Check01_Label").GetComponent<UILabel>();
		uu.text = "ID";

		UIScrollView u = transform.FindChild("INFO_01").FindChild("Scroll View_1").GetComponent<UIScrollView>();
		u.GetComponent<UIPanel>().depth = Plane() + 3;
		r = u.FindChild("Sprite");

		RNet_BrigadeList w = _d;
		GameObject f = (GameObject)bundle_loader.LoadUI("obj_lengue_a");
		GameObject qq;
		// Rows stack downward at y = -58 * i; for example, the third row (i = 2) sits at -116.
		int nn = -58;

		_ggs = new itemLengue[w.DataS.Length];
		// With no entries, _ggs stays an empty array rather than null, so the later loops do
		// nothing and ButtonAdd finds no selection.
		if( w.DataS.Length > 0 )
		{
			for( int i = 0 ; i < w.DataS.Length ; i++ )
			{
				qq = GameObject.Instantiate(f) as GameObject;
				qq.transform.parent = r;
				qq.transform.localPosition = new Vector3(0f,(nn*i),1f);
				qq.transform.localScale = new Vector3(1f,1f,1f);
				_ggs[i] = qq.GetComponent<itemLengue>();
				_ggs[i]._d = w.DataS[i];
				_ggs[i]._parent = this;
			}
			// 일단 기본적으로 레벨 순서
			ButtonSortLV(null);
			// Runs after the sort, so the row selected first is the one with the highest level.
			on_click(_ggs[0]);
		}
		else
		{
			//sys_err 27 근처 여단이 없습니다. 직접 여단을 생성하시겠습니까?
			game_global._string.NetError(this,"sys_err",27);
		}
	}

	/// <summary>
	/// Sorts in descending order. For levels 3 and 5, Compare(3,5) returns 1, which puts 5 first.
	/// Equal values return 0, and Array.Sort is not stable, so tied rows can change order between
	/// sorts.
	/// </summary>
	public class sort_lv : System.Collections.IComparer
	{
		public int Compare(System.Object x, System.Object y)
		{
			if (((itemLengue)x)._d.Lv == ((itemLengue)y)._d.Lv) return 0;
			return ((itemLengue)x)._d.Lv <= ((itemLengue)y)._d.Lv ? 1 : -1;
		}
	}

	/// <summary>
	/// Uses the same descending rule as sort_lv, applied to ID; sort_member and sort_power apply it
	/// to MemberCount and LimitPower.
	/// </summary>
	public class sort_id : System.Collections.IComparer
	{
		public int Compare(System.Object x, System.Object y)
		{
			if (((itemLengue)x)._d.ID == ((itemLengue)y)._d.ID) return 0;
			return ((itemLengue)x)._d.ID <= ((itemLengue)y)._d.ID ? 1 : -1;
		}
	}

	public class sort_member : System.Collections.IComparer
	{
		public int Compare(System.Object x, System.Object y)
		{
			if (((itemLengue)x)._d.MemberCount == ((itemLengue)y)._d.MemberCount) return 0;
			return ((itemLengue)x)._d.MemberCount <= ((itemLengue)y)._d.MemberCount ? 1 : -1;
		}
	}

	public class sort_power : System.Collections.IComparer
	{
		public int Compare(System.Object x, System.Object y)
		{
			if (((itemLengue)x)._d.LimitPower == ((itemLengue)y)._d.LimitPower) return 0;
			return ((itemLengue)x)._d.LimitPower <= ((itemLengue)y)._d.LimitPower ? 1 : -1;
		}
	}

	/// <summary>
	/// Array.Sort only reorders the references, so each position is rewritten from its new index;
	/// ResetPosition then scrolls the view back to its start.
	/// </summary>
	void reset_sort()
	{
		// 좌표를 강제로 정렬 시킴
		int nn = -58;
		for( int i = 0 ; i < _ggs.Length ; i++ )
		{
			_ggs[i].transform.localPosition = new Vector3(0f,(nn*i),1f);
		}
		UIScrollView u = transform.FindChild("INFO_01").FindChild("Scroll View_1").GetComponent<UIScrollView>();
		u.ResetPosition();
	}

	public void on_click(itemLengue a)
	{
		// A null argument returns before any selection is cleared.
		if( a == null )return;
		for( int i = 0 ; i < _ggs.Length ; i++ )
		{
			_ggs[i].set_select(false);
		}
		a.set_select(true);
	}

	void ButtonSortLV(GameObject button)
	{
		sort_lv qq = new sort_lv();
		System.Array.Sort(_ggs,qq);	
		reset_sort();
	}

	void ButtonSortID(GameObject button)
	{
		sort_id qq = new sort_id();
		System.Array.Sort(_ggs,qq);	
		reset_sort();
	}

	void ButtonSortPlayer(GameObject button)
	{
		sort_member qq = new sort_member();
		System.Array.Sort(_ggs,qq);	
		reset_sort();
	}


	void ButtonSortPower(GameObject button)
	{
		sort_power qq = new sort_power();
		System.Array.Sort(_ggs,qq);	
		reset_sort();
	}

	/// <summary>
	/// A non-zero res shows a red log and leaves the list open; success shows a green log and
	/// closes.
	/// </summary>
	void _on_065_020(int res , object o )
	{
		string s;
		if( res != 0 )
		{
			s = game_global._string.Flog("055");
			game_global.fast_log(s,1f,0,0);
		
			return;
		}
		s = game_global._string.Flog("044");
		game_global.fast_log(s,0f,1f,0f);
		ButtonClose(null);
	}

	// join
	void ButtonAdd(GameObject button)
	{
		// Both join and create are blocked while server time is before JoinBrigadeLimitTime. The
		// remaining span supplies hours and minutes to string 405, so 2 hours 30 minutes left
		// shows 2 and 30.
		if( PlayerData.JoinBrigadeLimitTime > PlayerData.Init().ServerTime )
		{
			TimeSpan l = PlayerData.JoinBrigadeLimitTime - PlayerData.Init().ServerTime;
			//Item_function 284 - 여단 가입

			//obj_mailText_8 A ui 284 여단 가입제안
			//obj_mailText_9 A ui 285 여단 가입제안 이미 여단에 가입하였습니다.
			// message 405 {N0}시간 {1}분동안 여단가입 또는 생성이 불가능합니다.
			string s = string.Format(game_global._string.UiString("405"),l.Hours,l.Minutes);
			UI_Msgbox.MsgBox_Text(this,game_global._string.UiString("406"),s,null);
			return; 
		}
		if( _ggs == null )return;
		itemLengue hh = null;
		int i = 0;
		// Finds the first selected row; if no row is selected, the loop ends with i equal to the
		// length and nothing is sent.
		for( ; i < _ggs.Length ; i++ )
		{
			hh = _ggs[i];
			if( hh.is_select() == true )break;
		}
		if( i == _ggs.Length )return;
		if( hh._d.LimitPower > PlayerData.Power )
		{
			//msg_682 A status_log 25 전투력이 부족하여 여단 가입이 불가능합니다.
			game_global._string.NetError(this,"sys_err",25);
			return;
		}
		// The brigade level, cast to byte, selects a Brigade_Main row whose N1 is compared with
		// MemberCount; a count equal to N1 is already refused.
		Brigade_Main.RData q = Brigade_Main.Data((byte)hh._d.Lv);
		if( hh._d.MemberCount >= q.N1 )
		{
			//최대 여단원수를 초과하러았습니다\n확장시켜야 합니다
			game_global._string.NetError(this,"sys_err",28);
			return;
		}
		NetManage.Init().SendMsg_065_020(_on_065_020,hh._d.ID);
	}

	/// <summary>
	/// Runs when the search dialog closes. A null _data changes nothing, and an empty result shows
	/// a red log. Otherwise every row is hidden and row 0 shows the first match; if the list was
	/// empty, a single row is created for it.
	/// </summary>
	void find_close(msgbox_base g )
	{
		if( g._data == null )return;
		RNet_BrigadeList w = (RNet_BrigadeList)g._data;
		if( w.DataS.Length == 0 )
		{
			game_global.fast_log(game_global._string.Flog("054"),1f,0f,0f);
			return;
		}
		if( _ggs == null || _ggs.Length == 0 )
		{
			UIScrollView u = transform.FindChild("INFO_01").FindChild("Scroll View_1").GetComponent<UIScrollView>();
			Transform r = u.FindChild("Sprite");
			GameObject f = (GameObject)bundle_loader.LoadUI("obj_lengue_a");
			GameObject qq;
			qq = GameObject.Instantiate(f) as GameObject;
			qq.transform.parent = r;
			qq.transform.localPosition = new Vector3(0f,0f,1f);
			qq.transform.localScale = new Vector3(1f,1f,1f);
			_ggs = new itemLengue[1];
			_ggs[0] = qq.GetComponent<itemLengue>();
			_ggs[0]._parent = this;
		}

		for( int z = 0 ; z < _ggs.Length ; z++ )
		{
			_ggs[z].gameObject.SetActive(false);
		}

		itemLengue cc = _ggs[0];
		cc.gameObject.SetActive(true);
		cc._d = w.DataS[0];
		cc.update_update();
		on_click(cc);

	}

	// find
	void ButtonFind(GameObject button)
	{
		// modify_nick ui
		msgbox_base p = UI_Msgbox.MsgBox_ModifyNick(this);
		// Opens the shared name-entry dialog with _type 3 and routes its close to find_close,
		// which reads the result from _data.
		p.GetComponent<msgbox_modifyNick>()._type = 3;
		p.__close__ = find_close;
	}

	void dlg_close(msgbox_base g )
	{
		ButtonClose(null);
	}

	// 여단생성
	void ButtonCreate(GameObject button)
	{
		if( PlayerData.JoinBrigadeLimitTime > PlayerData.Init().ServerTime )
		{
			TimeSpan l = PlayerData.JoinBrigadeLimitTime - PlayerData.Init().ServerTime;
			//message_log_value_4 obj_mailText_4
			// message 404 여단을\n모두 탈퇴한 유저는\n
			// message 405 {N0}시간 {1}분동안 여단가입 또는 생성이 불가능합니다.
			string s = string.Format(game_global._string.UiString("405"),l.Hours,l.Minutes);
			UI_Msgbox.MsgBox_Text(this,game_global._string.UiString("407"),s,null);
			return;
		}

		msgbox_base g = UI_Msgbox.MsgBox_ModifyNick(this);
		// Uses the same dialog with _type 2; this list closes whenever that dialog closes,
		// whatever the result.
		g.GetComponent<msgbox_modifyNick>()._type = 2;
		g.__close__ = dlg_close;
	}

	void ButtonRefresh(GameObject button)
	{
		// Refreshing closes this dialog and passes "open league" with 0.3f to UIBase.addComa,
		// instead of rebuilding the rows in place.
		ButtonClose(null);
		UIBase.addComa("open league",0.3f);
	}

	void ButtonNo(GameObject button)
	{
		game_global._string.NetError(this,"sys_err",3);
	}

	// Update is called once per frame
	void Update ()
	{
	
	}
}
