/*
 * Shows an item detail popup. Detail builds the item grid once and looks up the labels and three
 * buttons under this object; each set_object overload then fills the title, name and help text and
 * sets up the buttons. set_button turns a color code into a sprite and a function code into a
 * click handler. Most handlers send a network request for the item held in _grid._src2, and their
 * response callbacks report the result and usually close the popup. When _callback is set, the
 * store and honor overloads hide the outer buttons and send the middle one through ButtonCustom.
 */
using UnityEngine;
using DataType;

public class msgbox_itemInfo : msgbox_base
{
	public itemGrid _grid;
	public UILabel _title;
	public UILabel _name;
	public UILabel _help;
	public UILabel _help2;
	public UIButton[] _btn;

	// shop 전용 callback
	public delegate void on_item_info(msgbox_itemInfo dlg); 
	/// <summary>
	/// Must be assigned before a set_object call: set_shopButton only rewires the buttons while
	/// this is non-null, so assigning it afterwards does not change them.
	/// </summary>
	public on_item_info _callback;

	public msgbox_itemInfo()
	{
	}

	/// <summary>
	/// A non-null _grid means setup already ran, so the calls from each set_object and from Start
	/// build the grid only once. Every child path must match the prefab hierarchy, because the
	/// chained FindChild and GetComponent calls have no null checks.
	/// </summary>
	public void Detail()
	{
		if( _grid != null )return;
		GameObject r = (GameObject)bundle_loader.LoadUI("obj_item");
		GameObject q = GameObject.Instantiate(r) as GameObject;
		
		q.transform.parent = transform;
		q.transform.localPosition = new Vector3(-220f,-164f,1f);
		q.transform.localScale = new Vector3(1f,1f,1f);
		_grid = q.GetComponent<itemGrid>();
		_grid.update_depth(2);

		_title = transform.FindChild("Title_base 1").FindChild("title_Label").GetComponent<UILabel>();
		_name = transform.FindChild("icon_INFO 1").FindChild("item_name").GetComponent<UILabel>();
		_help = transform.FindChild("icon_INFO 1").FindChild("item_info").GetComponent<UILabel>();
		_help2 = transform.FindChild("icon_INFO 2").FindChild("item_info_1").GetComponent<UILabel>();

		// Index 1 is the button that the callback path wires to ButtonCustom; set_button always
		// receives the buttons in this order.
		_btn = new UIButton[3];
		_btn[0] = transform.FindChild("INFO_button_1").GetComponent<UIButton>();
		_btn[1] = transform.FindChild("INFO_button_2").GetComponent<UIButton>();
		_btn[2] = transform.FindChild("INFO_button_3").GetComponent<UIButton>();
	}

	/// <summary>
	/// The callback runs before ButtonClose, so it still sees this dialog and the current _grid
	/// contents.
	/// </summary>
	void ButtonCustom(GameObject button)
	{
		if( _callback != null )_callback(this);
		ButtonClose(null);
	}

	/// <summary>
	/// _grid.initialize fills either _src or _src2. A non-zero _src.Item_ID selects the equipment
	/// text; otherwise a non-zero _src2.Item_ID selects the plain description. If both IDs are 0,
	/// _name and _help keep whatever text they had before.
	/// </summary>
	public void set_object(RStoreItem p)
	{
		Detail();

		_grid.initialize(p);
		_title.text = game_global._string.UiString("2554");
		if( _grid._src.Item_ID != 0 )
		{
			_name.text = game_data.object_name(_grid._src);

			string sz = game_data.object_equip_only(p.ItemID);
			// For example, a restriction text A and a kind text B become "A(B)", and a newline and
			// the main help are appended after it.
			sz = string.Format("{0}({1})",sz,game_data.object_Kind_name_item(p.ItemID));
			sz += "\n";
			sz += game_data.GetEquipMainHelp(_grid._src);
			sz += "\n";
			// The color line is added only for a non-zero Color, so an item with Color 0 goes
			// straight from the main help to the star attributes.
			if( _grid._src.Color != 0 )
			{
				sz += string.Format(game_global._string.UiString("213"),_grid._src.Color);
				sz += "\n";
			}
			sz += game_data.object_starAttr(_grid._src);
			_help.text = sz;
		}
		else if( _grid._src2.Item_ID != 0 )
		{
			_name.text = game_data.object_name(_grid._src2);
			_help.text = game_data.object_discription(p.ItemID);
		}
		string s;
		// PriceKind 0 uses string 121 for the middle word and any other value uses 122; label 226
		// comes before it and the price comes after it.
		if( p.PriceKind == 0 )
			s = string.Format("{0} {1} {2}",game_global._string.UiString("226"),game_global._string.UiString("121"),p.Price);
		else 
			s = string.Format("{0} {1} {2}",game_global._string.UiString("226"),game_global._string.UiString("122"),p.Price);
		_help2.text = s;

		set_shopButton();
	}

	/// <summary>
	/// Without a callback the buttons keep their current state. With one, buttons 0 and 2 get
	/// function code 0 and are hidden. Button 1 gets color 4 and code -1, which clears its handler
	/// so that ButtonCustom can be installed next.
	/// </summary>
	void set_shopButton()
	{
		if( _callback != null )
		{
			// shop 전용
			set_button(_btn[0],string.Empty,0,0);
			set_button(_btn[1],game_global._string.UiString("211"),4,-1);
			set_button(_btn[2],string.Empty,0,0);
			UIEventListener.Get(_btn[1].gameObject).onClick = ButtonCustom;
		}
	}

	/// <summary>
	/// Same layout as the RItem overload, but the lower label shows string 228 followed by the
	/// honor value, and the buttons come from set_shopButton instead of the item's function table.
	/// </summary>
	public void set_object_honor(RItem p,int honor)
	{
		Detail();

		_grid.initialize(p);
		_title.text = game_global._string.UiString("2554");
		_name.text = game_data.object_name(p);
		Item_function.RData d = Item_function.Data(p.Item_ID);
		_help.text = game_data.object_discription(p.Item_ID);
		_help2.text = string.Format("{0} {1}",game_global._string.UiString("228"),honor);
		set_shopButton();
	}

	/// <summary>
	/// Each button takes its label, color code and function code from the Item_function row for
	/// this item's ID; a function code of 0 hides that button.
	/// </summary>
	public void set_object(RItem p)
	{
		Detail();

		_grid.initialize(p);
		_title.text = game_global._string.UiString("2554");
		_name.text = game_data.object_name(p);
		Item_function.RData d = Item_function.Data(p.Item_ID);
		_help.text = game_data.object_discription(p.Item_ID);
		_help2.text = string.Empty;
		set_button(_btn[0],d.Button1,d.Color_1,d.Function1);
		set_button(_btn[1],d.Button2,d.Color_2,d.Function2);
		set_button(_btn[2],d.Button3,d.Color_3,d.Function3);
	}

	/// <summary>
	/// The grid is built from the ID string with a count of 1, and labels and colors come from the
	/// fixed row 2010001. Buttons 0 and 2 are passed function 0 and are always hidden, so only
	/// button 1 uses the row's second function.
	/// </summary>
	public void set_object(int itemid)
	{
		Detail();

		_grid.initialize_custom(itemid.ToString(),1);
		_title.text = game_global._string.UiString("2554");
		_name.text = game_data.object_name(itemid);
		Item_function.RData d = Item_function.Data(2010001);
		_help.text = game_data.object_discription(itemid);
		_help2.text = string.Empty;
		set_button(_btn[0],d.Button1,d.Color_1,0);
		set_button(_btn[1],d.Button2,d.Color_2,d.Function2);
		set_button(_btn[2],d.Button3,d.Color_3,0);
	}

	//Item_function.cs
	void set_button(UIButton b,string name,int color,int funi)
	{
		// color 0 - blue 1 - green 2-red 3-yellow 4-green2
		if( funi == 0 )
		{
			// Code 0 returns before the label, sprite or handler is touched.
			b.gameObject.SetActive(false);
			return;
		}
		b.gameObject.SetActive(true);
		b.FindChild("R_Label").GetComponent<UILabel>().text = name;
		// A color code outside 0 to 4 leaves the current sprite unchanged.
		if( color == 0 )
		{
			b.GetComponent<UISprite>().spriteName = "count_45_blue";
		}
		else if( color == 1 )
		{
			b.GetComponent<UISprite>().spriteName = "Green_BT";
		}
		else if( color == 2 )
		{
			b.GetComponent<UISprite>().spriteName = "count_RED";
		}
		else if( color == 3 )
		{
			b.GetComponent<UISprite>().spriteName = "count_45_yellow";
		}
		else if( color == 4 )
		{
			b.GetComponent<UISprite>().spriteName = "count_GREEN";
		}

		// Code -1 clears the handler. Any code other than -1 to 8 leaves the previously assigned
		// handler in place.
		if( funi == -1 )
			UIEventListener.Get(b.gameObject).onClick = null;
		else if( funi == 1 )
			UIEventListener.Get(b.gameObject).onClick = ButtonClose;
		else if( funi == 2 )
			UIEventListener.Get(b.gameObject).onClick = ButtonCtrlUp;
		else if( funi == 3 )
			UIEventListener.Get(b.gameObject).onClick = ButtonSkillGet;
		else if( funi == 4 )
			UIEventListener.Get(b.gameObject).onClick = ButtonOpenOne;
		else if( funi == 5 )
			UIEventListener.Get(b.gameObject).onClick = ButtonOpenTen;
		else if( funi == 6 )
			UIEventListener.Get(b.gameObject).onClick = ButtonUseItem;
		else if( funi == 7 )
			UIEventListener.Get(b.gameObject).onClick = ButtonMakeElit;
		else if( funi == 8 )
			UIEventListener.Get(b.gameObject).onClick = ButtonBreakDown;
	}

	/// <summary>
	/// On a non-zero res this returns silently and the popup stays open. On success it logs each
	/// newly added entry with a non-zero Capacity as its name plus " * count", then closes.
	/// </summary>
	void _on_020_019(int res,object o)
	{
		if( res != 0 )return;
		for( int k = 0 ; k < PlayerData.Record_ItemBox.NewAddList.Count ; k++ )
		{
			string s;
			DataType.RItem m = PlayerData.Record_ItemBox.NewAddList[k];
			if( m.Capacity == 0 )continue;

			s = string.Format(game_global._string.Flog("031"),game_data.object_name(m));
			s += string.Format(" * {0}",m.Capacity);
			game_global.fast_log(s,0f,1f,0f);			
		}
		ButtonClose(null);
	}

	/// <summary>
	/// res is not checked; the item is read again by the grid's Item_ID. If the item is gone or its
	/// Capacity is 0 the popup closes; otherwise the grid is refreshed with the remaining stack.
	/// </summary>
	void _on_020_022(int res,object o)
	{
		RItem i = game_data.get_ritem(_grid._src2.Item_ID);
		if( i == null || i.Capacity == 0 )
		{
			ButtonClose(null);
			return;
		}
		_grid.initialize(i);
	}

	void ButtonBreakDown(GameObject button)
	{
		NetManage.Init().SendMsg_020_022(_on_020_022,_grid._src2.Ind);
	}

	void ButtonOpenTen(GameObject button)
	{
		// The stack is checked locally: with a Capacity of 9 a red log is shown and nothing is
		// sent; with 10 or more, a request to open 10 is sent.
		if( _grid._src2.Capacity < 10 )
		{
			string s = game_global._string.Flog("084");
			game_global.fast_log(s,1f,0f,0f);
			return;
		}
		NetManage.Init().SendMsg_020_019(_on_020_019,_grid._src2.Ind,10);
	}

	void ButtonOpenOne(GameObject button)
	{
		NetManage.Init().SendMsg_020_019(_on_020_019,_grid._src2.Ind,1);
	}

	/// <summary>
	/// Success shows a green log and closes; a non-zero res goes to NetError with "020_020", and
	/// the popup stays open. _on_020_021 follows the same pattern.
	/// </summary>
	void _on_020_020( int res , object o )
	{
		if( res == 0 )
		{
			game_global.fast_log(game_global._string.Flog("030"),0f,1f,0f);
			ButtonClose(null);
		}
		else
		{
			game_global._string.NetError(this,"020_020",res);
		}
	}

	void _on_020_021( int res , object o )
	{
		if( res == 0 )
		{
			string s = game_global._string.Flog("071");
			game_global.fast_log(s,0f,1f,0f);
			ButtonClose(null);
		}
		else
		{
			game_global._string.NetError(this,"020_021",res);
		}
	}

	void ButtonSkillGet(GameObject button)
	{
		NetManage.Init().SendMsg_020_020(_on_020_020,_grid._src2.Ind);
	}

	void ButtonUseItem(GameObject button)
	{
		NetManage.Init().SendMsg_020_021(_on_020_021,_grid._src2.Ind);
	}

	void ButtonMakeElit(GameObject button)
	{
		// Uses the same threshold of 10 as ButtonOpenTen but reports a shortfall in a message box
		// titled with the equipment name. Once the threshold is met, it sends the same request as
		// ButtonUseItem.
		if( _grid._src2.Capacity < 10 )
		{
			// 영롱한장비
			//stone_stack_min A status_log 415 {N0}개 이상이 필요합니다. {1}
			string s = string.Format(game_global._string.UiString("415"),10,Equip_Main.Data(_grid._src2.Item_ID).Name);
			UI_Msgbox.MsgBox_Text(this,Equip_Main.Data(_grid._src2.Item_ID).Name,s,null);
			return;
		}
		NetManage.Init().SendMsg_020_021(_on_020_021,_grid._src2.Ind);
	}

	void ButtonCtrlUp(GameObject button)
	{
		// The gem dialog receives this popup's grid, and its __close__ is set to dlg_close, so
		// this popup closes together with it.
		msgbox_base p = UI_Msgbox.MsgBox_GemUp(this);
		p.__close__ = dlg_close;
		p.GetComponent<msgbox_gemup>().Attach(_grid);
	}

	void dlg_close(msgbox_base b)
	{
		ButtonClose(null);
	}

	// Use this for initialization
	void Start ()
	{
		// Detail runs here in case no set_object call came first. The X button is wired only here.
		Detail();

		UIButton l = transform.FindChild("X_BT").GetComponent<UIButton>();
		UIEventListener.Get(l.gameObject).onClick = ButtonClose;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
