/*
 * A dialog that swaps an attribute between two equipment items. Attach must supply the source item
 * before Start runs. Start places two obj_item grids: _g1 shows the source, and _g2 is in select
 * mode. Clicking _g2 opens a change-equip dialog, and the item picked there is loaded into _g2
 * through dlg_update, which also refreshes the gold cost labels. ButtonEnter checks that a target
 * was chosen and that gold is sufficient, then sends both items' zones and indices. The reply
 * callback refreshes everything and closes.
 */
using UnityEngine;
using DataType;

public class msgbox_move : msgbox_base
{
	DataType.REquip _src;
	
	itemGrid _g1; //來源
	
	itemGrid _g2; //目標
	
	public void Attach(DataType.REquip src)
	{
		_src = src;
	}
	
	void Start()
	{
		UIButton bt;
		
		bt = transform.FindChild("X_BT").GetComponent<UIButton>();
		UIEventListener.Get(bt.gameObject).onClick = ButtonClose;
		
		GameObject src = (GameObject)bundle_loader.LoadUI("obj_item"); //實體
		Vector2 box;
		
		GameObject g;
		itemGrid itg;
		
		g = Object.Instantiate(src) as GameObject;
		g.transform.parent = transform;
		
		box = new Vector2(-123, -154);
		
		g.transform.localPosition = new Vector3(box.x, box.y, 1);
		g.transform.localScale = new Vector3(1, 1, 1);
		
		itg = g.GetComponent<itemGrid>();
		
		itg.update_depth(1);
		
		itg.initialize(_src);
		
		_g1 = itg;
		
		g = Object.Instantiate(src) as GameObject;
		g.transform.parent = transform;
		
		box = new Vector2(127, -154);
		
		g.transform.localPosition = new Vector3(box.x, box.y, 1);
		g.transform.localScale = new Vector3(1, 1, 1);
		
		itg = g.GetComponent<itemGrid>();
		
		itg.update_depth(1);
		
		itg.SetMode(itemGrid.Mode.M_SELECT);
		
		_g2 = itg;
		
		_g2._call = itemCall;
		
		UILabel label;
		
		label = transform.FindChild("icon_INFO 1").FindChild("item_info_3").GetComponent<UILabel>();
		
		label.text = game_data.object_starAttr(_src);
		
		bt = transform.FindChild("UI_button_Y").GetComponent<UIButton>();
		UIEventListener.Get(bt.gameObject).onClick = ButtonEnter;
		
		label = Extension.FindChild(bt, "CO_Label").GetComponent<UILabel>();
		label.text = game_global._string.UiString("144"); //變更
		
		update_update();
		
		game_global._teach.Start(base.gameObject.name, this);
	}

	public void ButtonEnter(GameObject button)
	{
		// Ignored until a target item has been chosen.
		if (_g2._src.Item_ID == game_data.ITEM_INVALID)
		return;

		if (PlayerData.GameGold < PlayerData.ElitChangeNeedGameGold(_g1._src, _g2._src))
		{
			game_global._string.NetError(this, "sys_err", 23);
			
			return;
		}

        int src_zone = game_data.object_place(_g1._src);
        int src_ind = _g1._src.Ind;
        int tar_zone = game_data.object_place(_g2._src);
        int tar_ind = _g2._src.Ind;

        // Zones are cast to byte and indices to ushort, so they must fit 0–255 and 0–65535.
        NetManage.Init().SendMsg_020_012(_on_020_012, (byte)src_zone, (ushort)src_ind, (byte)tar_zone, (ushort)tar_ind);
	}
	
	void _on_020_012(int res, object o)
	{
		if (res != 0)
		{
			game_global._string.NetError(this, "020_012", res);
			return;
		}
		
		game_global.fast_log(game_global._string.UiString("145"), 0.0f, 1.0f, 0.0f);
		
		UpdateAll();
		
		ButtonClose(null);
	}
	
	void Update()
	{
	}

	void update_update()
	{
		UILabel label;
		
		label = transform.FindChild("icon_INFO 2").FindChild("item_info_5").GetComponent<UILabel>();
		
		label.text = string.Format(game_global._string.UiString("2504"), PlayerData.ElitChangeNeedGameGold(_g1._src, _g2._src));
		
		label = transform.FindChild("icon_INFO 2").FindChild("item_info_6").GetComponent<UILabel>();
		
		label.text = string.Format(game_global._string.UiString("2503"), PlayerData.GameGold);
	}
	
	void dlg_update(msgbox_base g)
	{
		// The source of the closing dialog must be an itemInfo; any other type makes the cast
		// throw InvalidCastException.
		itemInfo ii = (itemInfo)g.GetSource();
		
		_g2.initialize(ii._src);
		
		update_update();
	}
	
	public void itemCall(itemGrid g)
	{
		int kind = game_data.object_Kind(_src);
		
		msgbox_base mb = UI_Msgbox.MsgBox_ChangeEquip(this);
		
		// When the change dialog updates, dlg_update loads its chosen item into _g2. The source's
		// kind and the source itself are passed on to that dialog.
		mb.__update__ = dlg_update;
		
		msgbox_change mc = mb.GetComponent<msgbox_change>();
		
		mc.Attach(kind, _src);
		
		mc.SetMode(msgbox_change.Mode.M_DEFAULT2);
	}
}
