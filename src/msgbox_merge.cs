/*
 * Runs a dialog that feeds up to six equipment items into a target item held in _src to raise its
 * elite star level. Start spawns one display cell for the target and six material cells, then
 * wires the buttons. update_ext redraws the target's labels and experience bar and empties the six
 * cells, while update_select fills them from a candidate list that comes either from the auto
 * button or, through dlg_update, from the change dialog. ButtonEnter sends the filled cells' Ind
 * values to the server, and _on_020_013 swaps in the returned item and redraws. Attach has to run
 * before Start, because Start reads _src at once.
 */
using UnityEngine;

public class msgbox_merge : msgbox_base {

	private itemGrid[] _grid;
	private itemGrid _focus;

	//
	private DataType.REquip _src;

	public override object GetSource() {
		return _src;
	}

	public void Attach(DataType.REquip src) {
		_src = src;
	}

	// Use this for initialization
	void Start () {

		//今後拡張しやすくするためにやや冗長
		UIButton _close;
		GameObject _obj;
		GameObject _item;

		_close = transform.FindChild ("X_BT").GetComponent<UIButton> ();
		UIEventListener.Get (_close.gameObject).onClick = ButtonClose;

		_item = (GameObject)bundle_loader.LoadUI ("obj_item");

		_obj = GameObject.Instantiate (_item) as GameObject;
		_obj.transform.parent=transform;
		_obj.transform.localPosition = new Vector3( -191 , -155 , 1.0f);
		_obj.transform.localScale = new Vector3 (1.0f,1.0f,1.0f);
		_focus = _obj.GetComponent<itemGrid> ();
		_focus.initialize (_src);

		// These are six fixed local positions in two rows of three, and cell n uses entry n, so
		// this array must stay at least as long as _grid.
		Vector2 [] _ofs = new Vector2[]{
				new Vector2 (-153f,-335f),
				new Vector2 (-3f,-335f),
				new Vector2 (147f,-335f),
				new Vector2 (-153f,-468f),
				new Vector2 (-3f,-468f),
				new Vector2 (147f,-468f),
		};

		_grid = new itemGrid[6];

		for (int n = 0; n < _grid.Length; n++) {
			_obj = GameObject.Instantiate (_item) as GameObject;
			_obj.transform.parent=transform;
			_obj.transform.localPosition = new Vector3( _ofs[n].x , _ofs[n].y , 1.0f);
			_obj.transform.localScale = new Vector3 (1.0f,1.0f,1.0f);

			this._grid[n] = _obj.GetComponent<itemGrid> ();
			// Clicking any material cell opens the change dialog through itemCall.
			this._grid[n]._call = itemCall;
		}

		_close= transform.FindChild ("UI_button_R").GetComponent<UIButton> ();
		UIEventListener.Get (_close.gameObject).onClick = ButtonAuto;

		_close= transform.FindChild ("UI_button_Y").GetComponent<UIButton> ();
		UIEventListener.Get (_close.gameObject).onClick = ButtonEnter;

		// update_ext sets every cell to M_SELECT first, so the dialog opens with no material
		// chosen.
		update_ext ();

		//教導
		game_global._teach.Start (name, this);
	}

	void update_ext2() {
		UILabel l;

		int need_goldpoint=0;
		
		for (int n = 0; n < _grid.Length; n++) {
			// A cell in M_SELECT holds no material and costs nothing. Each filled cell adds a gold
			// cost worked out from the target's level and that material.
			if( _grid[n].GetMode()==itemGrid.Mode.M_SELECT ) continue;

			need_goldpoint+= PlayerData.ElitStarUpNeedGameGoldPer(game_data.object_Lv(_src.Item_ID) , _grid[n]._src);
		}

		l = transform.FindChild ("icon_INFO 2").FindChild ("item_info_5").GetComponent<UILabel> ();
		l.text = string.Format (game_global._string.UiString("2504") , need_goldpoint );
	}

	void update_ext() {
		UILabel l;
		UISprite sp;

		clear_select ();

		l = transform.FindChild ("icon_INFO 2").FindChild ("item_info_6").GetComponent<UILabel> ();
		l.text = string.Format (game_global._string.UiString("2503") , PlayerData.GameGold );

		l = transform.FindChild ("icon_INFO 1").FindChild ("item_info_1").GetComponent<UILabel> ();
		l.text = string.Format (game_global._string.UiString("2511") , _src.Elit_Star);

		l = transform.FindChild ("icon_INFO 1").FindChild ("item_info_2").GetComponent<UILabel> ();
		l.text = game_data.object_starAttr (_src);

		int exp = _src.Elit_Exp;
		int star = _src.ElitStarUpNeedExp ();
		// A need of zero or below falls back to 1000, so the label below has a positive figure and
		// the bar ratio never divides by zero.
		if (star <= 0)
			star = 1000;

		l = transform.FindChild ("icon_INFO 1").FindChild ("item_info_4").GetComponent<UILabel> ();
		l.text = string.Format (game_global._string.UiString("2512") , exp , star );

		sp = transform.FindChild ("S_base").FindChild ("Sprite").GetComponent<UISprite> ();
		// The bar's x scale is exp over need, so 250 of 1000 gives a bar at 0.25 width.
		sp.transform.localScale = new Vector3 ((float)exp/(float)star , 1.0f,1.0f);

		update_ext2 ();
	}

	// Update is called once per frame
	void Update () {

	}

	void clear_select() {
		for (int n = 0; n < _grid.Length; n++) {
			_grid [n].SetMode (itemGrid.Mode.M_SELECT);
		}		
	}

	void update_select(DataType.REquip [] nr) {
		clear_select ();

		int index = 0;

		int n;
		// Entries are read in order, and the first null or ITEM_INVALID entry ends the scan, so
		// any valid entries after it are ignored.
		for (n = 0; n < nr.Length; n++) {
			DataType.REquip e = nr [n];
			if (e == null)
				break;
			if (e.Item_ID == game_data.ITEM_INVALID)
				break;

			// The target itself, IsSlot items and locked items are passed over without using up a
			// cell.
			if (e.SearialNum == _src.SearialNum) continue;
			if (e.IsSlot) continue;
			if (e.Lock!=0) continue;

			this._grid [index].initialize(e);

			index++;

			if( index>= _grid.Length ) break;
		}

		update_ext2 ();
	}

	// net_box付きコールバック
	void _on_020_013(int res,object o) {
		if (res != 0) {
			game_global._string.NetError(this , "020_013", res);
			return;
		}

		// The reply object is the updated target. update_ext then redraws with it and empties all
		// six cells.
		_src = (DataType.REquip)o;

		update_ext ();
	}

	// 強化ボタン（本押し）
	public void ButtonEnter(GameObject button) {
		int kind = game_data.object_place (_src);

		System.Collections.Generic.List<ushort> _ind = new System.Collections.Generic.List<ushort> ();

		// Cells whose item is ITEM_INVALID are skipped, and the others give their Ind in cell
		// order.
		for (int n = 0; n < _grid.Length; n++) {
			DataType.REquip e = _grid [n]._src;
			if (e.Item_ID == game_data.ITEM_INVALID)
				continue;

			_ind.Add (e.Ind);
		}

		// If no material is set, a message box is shown and nothing is sent.
		if (_ind.Count == 0) {
			UI_Msgbox.MsgBox_Text(this , game_global._string.UiString("2516") , game_global._string.UiString("146") , null );
			return;
		}

		NetManage.Init ().SendMsg_020_013 (_on_020_013 , (byte)kind , _src.Ind , _ind.ToArray ());
	}
	
	// オートボタン
	public void ButtonAuto(GameObject button) {
		System.Collections.Generic.List<DataType.REquip> list = null;

		list = game_data.object_equip_star ();

		update_select (list.ToArray ());
	}

	// Msgboxアップデートコール
	void dlg_update(msgbox_base g) {
		// nr has one slot per cell. Slots left unfilled stay null, and update_select treats null
		// as the end of the list.
		DataType.REquip [] nr = new DataType.REquip[_grid.Length];

		// This local _src hides the field and holds the change dialog's itemInfo list.
		itemInfo [] _src = (itemInfo [])g.GetSource ();

		int index = 0;
		int n;

		for (n = 0; n < _src.Length; n++) {
			itemInfo e = _src [n];
			if (e == null)
				break;
			
			// Only checked entries are copied, in order, and the copy stops at six.
			if (!e.is_check())
				continue;
			
			nr [index] = e._src;
			index++;

			if( index>= _grid.Length ) break;
		}

		update_select (nr);
	}

	public void itemCall(itemGrid g) {
		//次の画面へ
		int kind = game_data.object_Kind (_src);

		msgbox_base _mag = UI_Msgbox.MsgBox_ChangeEquip (this);
		// When the change dialog reports a change, dlg_update copies its checked items back into
		// the six cells.
		_mag.__update__ = dlg_update;

		msgbox_change _my = _mag.GetComponent<msgbox_change> ();

		// オブジェクトからのSTART命令は使えない
		_my.Attach (kind, _src);
		_my.SetMode (msgbox_change.Mode.M_ELIT_MERGR);
	}
}
