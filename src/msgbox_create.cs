/*
 * Runs the custom-equipment crafting dialog, which shows one of the PlayerData.CustomItemS entries
 * (0 to 2) selected by three tabs. update_update fills the preview cell, name, stats, sockets,
 * material cost and refresh cost for the selected entry and stores it in _src and _index. Enter
 * sends a craft request after checking materials, the daily limit and bag space, and Refresh sends
 * a reroll request; both replies re-render the current index. Opening the black market sets a
 * callback that calls UpdateAll when that box updates. Start selects the first tab and starts the
 * tutorial.
 */
using UnityEngine;
using DataType;

public class msgbox_create : msgbox_base
{
	/// <summary>
	/// The entry last rendered by update_update.
	/// </summary>
	private RItemOrEQ		_src;
	
	/// <summary>
	/// Single preview cell for the selected entry.
	/// </summary>
	private itemGrid		_grid;
	/// <summary>
	/// Four socket cells, updated in update_update from the equipment's slots.
	/// </summary>
	private itemDrill[]		_drill;
	private int				_index; //對應第幾個客製化裝
	
	
	public msgbox_create() {
	}
	
	private void Start ()
	{
		UIButton btn;
		btn = transform.FindChild ("X_BT").GetComponent <UIButton> ();
		UIEventListener.Get (btn.gameObject).onClick = ButtonClose;
		
		GameObject btn_item;
		btn_item = transform.FindChild ("UI_ToggleBT_1").gameObject as GameObject;
		UIEventListener.Get (btn_item).onClick = ButtonItem1;
		btn_item = transform.FindChild ("UI_ToggleBT_2").gameObject as GameObject;
		UIEventListener.Get (btn_item).onClick = ButtonItem2;
		btn_item = transform.FindChild ("UI_ToggleBT_3").gameObject as GameObject;
		UIEventListener.Get (btn_item).onClick = ButtonItem3;

		GameObject grid = Object.Instantiate (bundle_loader.LoadUI ("obj_item")) as GameObject;
		grid.transform.parent = transform;
		grid.transform.localPosition = new Vector3 (102f, -291f, 1f);
		grid.transform.localScale = new Vector3 (1.00f, 1.00f, 1f);
		_grid = grid.GetComponent<itemGrid> ();
		_grid.update_depth (6);		

		// Socket cells form a row starting at (79, -593), 67 units apart; for example, cell 3 sits
		// at x 79 + 3 × 67 = 280.
		Vector2 pos = new Vector2 (79.00f, -593.00f);
		Vector3 xy = new Vector3 (67.00f, 0f, 0f);
		GameObject drill = bundle_loader.LoadUI ("obj_drill") as GameObject;		
		_drill = new itemDrill[4];
		for (int i=0; i<_drill.Length; i++) {
			grid = Object.Instantiate (drill) as GameObject;
			grid.transform.parent = transform;
			grid.transform.localPosition = new Vector3 (pos.x + xy.x * i, pos.y, 1f);
			grid.transform.localScale = new Vector3 (1.00f, 1.00f, 1f);
			itemDrill l = grid.GetComponent<itemDrill> ();
			l.update_depth (6);
			_drill [i] = l;
		}

		btn = transform.FindChild ("INFO_button_M").GetComponent <UIButton> ();
		UIEventListener.Get ( btn.gameObject ).onClick = ButtonRefresh;
		UILabel lb;
		lb = btn.FindChild ("R_Label").GetComponent <UILabel> ();
		// The initial refresh-cost text; update_update overwrites this same label with template
		// "128", showing 0 while free refreshes remain.
		lb.text = string.Format ( game_global._string.UiString ( "2523" ) , PlayerData.ReflashCustomItemNeedCash );
		
		btn = transform.FindChild ("INFO_button_R").GetComponent <UIButton> ();
		UIEventListener.Get ( btn.gameObject ).onClick = ButtonEnter;

		btn = transform.FindChild ("UI_BK_button").GetComponent <UIButton> ();
		UIEventListener.Get ( btn.gameObject ).onClick = ButtonBlackMarket;
		
		// Selects the first entry; it must come after the preview and socket cells exist, since
		// update_update uses them.
		ButtonItem1 (null);

		game_global._teach.Start ( gameObject.name , this );
	}

	/// <summary>
	/// Reply to the craft request: res 6 shows a message box, other failures are ignored, and
	/// success logs a message and re-renders the current entry.
	/// </summary>
	private void _on_020_008 ( int res , object o ) {
		if ( res != 0 ) {
			switch( res ) {
				case 6:
					UI_Msgbox.MsgBox_Text (this, game_global._string.UiString ("319"), game_global._string.UiString ("336"));
					break;
			}
		} else {
			game_global.fast_log ( game_global._string.Flog ("020") );
			update_update ( _index );
		}
	}

	private void ButtonBlackMarket ( GameObject button )
	{
		msgbox_base box = UI_Msgbox.MsgBox_BlackMarket (this);
		box.__update__ = dlg_update;
	}
	
	private void dlg_update (msgbox_base g) {
		UpdateAll ();
	}

	private void ButtonEnter ( GameObject button )
	{
		// The material needed depends on the selected entry index.
		if (PlayerData.Material < PlayerData.MakeCustomItemNeedMaterial ((byte)_index)) {
			UI_Msgbox.MsgBox_Text (null, game_global._string.UiString ("319"), game_global._string.UiString ("320"));
			return;
		}

		// 限制製作裝備次數
		string fast_log;
		// For the third entry, crafting stops once the day flag read through
		// DayFlagS_Temporary(30017) reaches 2.
		if (_index == 2 && PlayerData.DayFlagS_Temporary (30017) >= 2) {
			fast_log = game_global._string.Flog ("075");
			game_global.fast_log (fast_log, 1, 0, 0f);
			return;
		}
		
		// Refuses when the equipment count already fills MaxEquipBoxNum.
		if ( game_data.GetEquipCpunt () >= PlayerData.MaxEquipBoxNum ) {
			fast_log = game_global._string.UiString ("336");
			game_global.fast_log (fast_log, 1, 0, 0f);
			return;			
		}

		NetManage.Init ().SendMsg_020_008 ( _on_020_008 , (byte)_index );
	}

	private void _on_020_009 ( int res , object o ) {
		// Re-renders whatever the result code is.
		update_update ( _index );
	}

	private void ButtonRefresh ( GameObject button )
	{
		// Allowed when free refreshes remain, or otherwise when cash covers the refresh cost.
		if (PlayerData.FreeReflashCustomItemTime == 0 && PlayerData.Cash < PlayerData.ReflashCustomItemNeedCash) {
			UI_Msgbox.MsgBox_Text (null, game_global._string.UiString ("319"), game_global._string.UiString ("321"));
			return;
		}
		NetManage.Init ().SendMsg_020_009 ( _on_020_009 , (byte)_index );
	}
	
	private void ButtonItem1 ( GameObject button )
	{
		update_update ( 0 );
	}
	
	private void ButtonItem2 ( GameObject button )
	{
		update_update ( 1 );
	}
	
	private void ButtonItem3 ( GameObject button )
	{
		update_update ( 2 );
	}
	
	private void Update ()
	{
	}
	
	/// <summary>
	/// Renders entry index_ into every label and cell and records it as the current selection,
	/// which the buttons and reply handlers reuse.
	/// </summary>
	private void update_update ( int index_ ) {
		
		_src = PlayerData.CustomItemS [index_];
		_index = index_;
		REquip equip = _src.EQ;
		// A missing EQ becomes an empty REquip, so the reads of star, year and slots below work
		// for item entries too.
		if (equip == null) {
			equip = new REquip ();
		}

		// Kind 1 shows the item and Kind 2 the equipment; any other kind leaves the preview cell
		// unchanged.
		if (_src.Kind == 1) {
			_grid.initialize (_src.Item);
		} else if ( _src.Kind == 2 ) {
			_grid.initialize (equip);
		}
		
		UILabel lb;

		// 道具名稱
		lb = transform.FindChild ("Base01").FindChild ("item_name").GetComponent <UILabel> ();
		lb.text = string.Empty;
		if (_src.Kind == 1) {
			lb.text = game_data.object_name (_src.Item.Item_ID);
		} else if (_src.Kind == 2) {
			lb.text = game_data.object_name (equip);
		}
		
		// 道具LV
		lb = transform.FindChild ("Base01").FindChild ("LV 4").GetComponent <UILabel> ();
		lb.text = string.Empty;
		if (_src.Kind == 2) {
			lb.text = game_data.GetEquipMainHelp (equip);
		}
		
		// 道具主屬性
		lb = transform.FindChild ("Base01").FindChild ("item_info_1").GetComponent <UILabel> ();
		lb.text = string.Empty;
		if (_src.Kind == 2) {
			lb.text = game_data.object_equip_only (equip);
		}
		
		// 道具副屬性
		string ss;
		string ss1 = string.Empty;
		string ss2 = string.Empty;
		// Sub-attributes are split on line breaks: the first two lines go to Info01Text and the
		// rest to Info02Text, each ending with "\n"; for example, 5 lines become 2 and 3.
		if( _src.Kind == 2 ) {
			ss = game_data.object_sub_para ( equip );
			string[] dd = ss.Split ( '\n' );
			for ( int i = 0 ; i < 2 && i < dd.Length ; ++i ) {
				ss1 += dd[i];
				ss1 += "\n";
			}
			for ( int i = 2 ; i < dd.Length ; ++i ) {
				ss2 += dd[i];
				ss2 += "\n";
			}
		}

		lb = transform.FindChild ( "Base02" ).FindChild ( "Info01Text" ).GetComponent <UILabel> ();
		lb.text = ss1;
		
		lb = transform.FindChild ( "Base02" ).FindChild ( "Info02Text" ).GetComponent <UILabel> ();
		lb.text = ss2;

		
		// 道具年分
		lb = transform.FindChild ( "Base03" ).FindChild ( "Info03Text" ).GetComponent <UILabel> ();
		lb.text = string.Format ( game_global._string.UiString ( "2520" ) , equip.Elit_Star );
		
		// 道具實際星星屬性
		lb = transform.FindChild ( "Base03" ).FindChild ( "Info04Text" ).GetComponent <UILabel> ();
		lb.text = game_data.object_starAttr (equip);

		// 處理鑲嵌
		for (int i=0; i<_drill.Length; i++) {
			// Open slots show their content, and only empty ones (0) are set to Enable; slots at
			// or past Slot_open are set to NotEnable.
			if (i < equip.Slot_open) {
				_drill [i].SetItem (equip.Slot [i]);
				if( equip.Slot[i] == 0 )
					_drill[i].SetMode ( itemDrill.Mode.Enable );
			}
			else {
				_drill [i].SetMode ( itemDrill.Mode.NotEnable );
			}
		}

		// 所需素材/擁有素材/沙漏次數/可更新時間
		int nt;

		nt = PlayerData.MakeCustomItemNeedMaterial ( (byte)index_ );
		lb = transform.FindChild ( "Base05" ).FindChild ( "Info05Text" ).GetComponent <UILabel> ();
		ss = string.Format ( game_global._string.UiString ( "2524" ) , PlayerData.Material );
		ss += "     ";
		ss2 = string.Format ( game_global._string.UiString ( "2527" ) , nt );
		// When the owned material is short, the needed-amount text is wrapped in an NGUI colour
		// tag.
		if (PlayerData.Material < nt) {
			ss2 = string.Format ("[e60012]{0}[-]",ss2);
		}
		ss += ss2;

		lb.text = ss;



		lb = transform.FindChild ("Base05").FindChild ("Info05Text (1)").GetComponent<UILabel> ();
		ss = string.Format(game_global._string.UiString ("2522"), PlayerData.FreeReflashCustomItemTime);
		lb.text = ss;
		// The cost on the refresh button is 0 while free refreshes remain, and the cash price
		// otherwise.
		if (PlayerData.FreeReflashCustomItemTime != 0) {
			nt = 0;
		} else {
			nt = PlayerData.ReflashCustomItemNeedCash;
		}

		lb = transform.FindChild ( "INFO_button_M" ).FindChild ( "R_Label" ).GetComponent <UILabel> ();
		lb.text = string.Format ( game_global._string.UiString ( "128" ) , nt );
	}

}
