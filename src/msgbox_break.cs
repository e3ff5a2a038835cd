/*
 * Equipment breakdown popup with six item slots; a slot left in M_SELECT mode counts as empty.
 * Start builds the slots, shows the player's material and auto-fills the slots from
 * game_data.object_equip_remove_star. ButtonEnter sends the indexes of the filled slots to the
 * server, first asking for confirmation when any item has Color 4. The reply logs what was
 * returned and refills the grid. Clicking a slot opens a selection box whose update hook rebuilds
 * the slots from its checked items.
 */
using UnityEngine;
using System.Collections.Generic;

public class msgbox_break : msgbox_base
{
	private itemGrid[]	_gs;

	public msgbox_break()
    {
    }
	
	void Start () 
    {
        UIButton b;
        UIGrid g;
        GameObject src;
        GameObject origin;
        itemGrid item;

        b           = transform.FindChild("X_BT").GetComponent<UIButton>();
        UIEventListener.Get(b.gameObject).onClick = this.ButtonClose;
        b           = transform.FindChild("INFO_button_R").GetComponent<UIButton>();
        UIEventListener.Get(b.gameObject).onClick = this.ButtonAuto;
        b           = transform.FindChild("INFO_button_Y").GetComponent<UIButton>();
        UIEventListener.Get(b.gameObject).onClick = this.ButtonEnter;
        
	    g		= transform.FindChild("Sprite").GetComponent<UIGrid>();
        origin      = (GameObject)bundle_loader.LoadUI("obj_item");

        _gs     = new itemGrid[6];
        // Each slot starts in M_SELECT, which every later pass treats as empty.
        for (int i = 0; i < _gs.Length; i++)
        {
            src               = (GameObject)GameObject.Instantiate(origin);
            g.AddChild(src.transform);
	        src.transform.localScale = new Vector3(1, 1, 1);
	
	        item				= src.GetComponent<itemGrid>();
	        item.update_depth(1);
	        item.SetMode(itemGrid.Mode.M_SELECT);
	        item._call			= this.itemCall;
	
	        _gs[i]           = item;
        }

        update_udpate();
        // The slots are filled right away, so the box opens with a suggested selection.
        ButtonAuto(null);
        #region << 新手教学 >>
        game_global._teach.Start(this.gameObject.name, this);
        #endregion
	}

    private void update_udpate()
    {
        UILabel t;
        t = transform.FindChild("INFO 1").FindChild("Label").GetComponent<UILabel>();
        t.text = string.Format(game_global._string.UiString("138"), PlayerData.Material);
    }
	
	void Update () 
    {
	}

    void _on_020_007(int res, object o)
    {
        // Error 2 goes to the fast-log variant and any other non-zero code to the normal error
        // display. Neither path changes the slots or labels.
        if (res != 0)
        {
            switch (res)
            {
            case 2:
                game_global._string.NetError_fastlog(this, "020_007", res);
                break;

            default:
                game_global._string.NetError(this, "020_007", res);
                break;
            }

            return;
        }

        RNet_Destruct d     = (RNet_Destruct)o;
        string msg, str;
        Equip_Main.RData data;
        DataType.RItem ri;
        Equip_Main.RData ref_eqData;

        str     = game_global._string.UiString("139");
        // One log line is written per returned item, formatted with its name and Capacity.
        for (int i = 0; i < d.EQItem.Length; i++)
        {
            RNet_DropItem s     = d.EQItem[i];
            data                = Equip_Main.Data(s.ID);
            msg                 = string.Format(str, data.Name, s.Capacity);
            game_global.fast_log(msg, 0, 1, 0); 
        }

        if (d.Material != 0)
        {
            str                     = game_global._string.UiString("140");
            msg                     = string.Format(str, d.Material);
            game_global.fast_log(msg, 0, 1, 0);
        }


        // Each entry in the item box's new-add list is also logged. The grid and the material
        // label are refreshed afterwards.
        if (PlayerData.Record_ItemBox.NewAddList.Count > 0)
        {
            for (int i = 0; i < PlayerData.Record_ItemBox.NewAddList.Count; i++)
            {
                ri                  = PlayerData.Record_ItemBox.NewAddList[i];
                str                     = game_global._string.UiString("329");
                ref_eqData          = Equip_Main.Data(ri.Item_ID);
                msg                     = string.Format(str, ri.Capacity, ref_eqData.Name);
                game_global.fast_log(msg, 0, 1, 0);
            }
        }

        ButtonAuto(null);
        update_udpate();
    }

    void _on_break(int test_color)
    {
        List<ushort> idList = new List<ushort>();
        for (int i = 0; i < _gs.Length; i++)
        {
            itemGrid g = _gs[i];
            // Empty slots are skipped.
            if (g.GetMode() == itemGrid.Mode.M_SELECT)
                continue;

            // With test_color 1, the first Color 4 item stops the send and asks for confirmation.
            // Confirming calls back with 0, which skips this check.
            if (test_color == 1 && g._src.Color == 4)
            {
                UI_Msgbox.MsgBox_Talk(this, game_global._string.Flog("040"), game_global._string.UiString("295"), this._on_talk_break);
                return;
            }

            idList.Add(g._src.Ind);
        }

        // Nothing is sent when every slot is empty.
        if (idList.Count > 0)
        {
            NetManage.Init().SendMsg_020_007(this._on_020_007, idList.ToArray());
        }
    }

    void _on_talk_break()
    {
        this._on_break(0);
    }

    public void ButtonEnter(GameObject button)
    {
        _on_break(1);
    }

    public void ButtonAuto(GameObject button)
    {
        System.Collections.Generic.List<DataType.REquip> aa;

        aa      = game_data.object_equip_remove_star();
        grid_update(aa);
    }

    void grid_update(System.Collections.Generic.List<DataType.REquip> aa)
    {
        // All slots are cleared before filling, so fewer items leave the remaining slots empty.
        for (int i = 0; i < _gs.Length; i++)
        {
            _gs[i].SetMode(itemGrid.Mode.M_SELECT);
        }

        int p = 0;
        for(int i = 0;i < aa.Count;i++)
        {
            _gs[p].initialize(aa[i]);
            p++;

            // Filling stops at six slots, so with 8 items only the first 6 are placed.
            if (p >= _gs.Length)
                break;
        }
    }
    void dlg_update(msgbox_base g)
    {
        itemInfo[] target;
        System.Collections.Generic.List<DataType.REquip> aa;
        target      = (itemInfo[])g.GetSource();
        aa          = new System.Collections.Generic.List<DataType.REquip>();
        for (int i = 0; i < target.Length; i++)
        {
            itemInfo item;
            item				= target[i];
            // Reading stops at the first null entry of the source array, and unchecked items are
            // skipped.
            if (item == null)
                break;
            if (item.is_check() == false)
                continue;

            aa.Add(item._src);
        }

        grid_update(aa);
    }

    System.Collections.Generic.List<DataType.REquip> GetCurr()
    {
        List<DataType.REquip> aa;
        aa          = new System.Collections.Generic.List<DataType.REquip>();
        
        for (int i = 0; i < _gs.Length; i++)
        {
            itemGrid g = _gs[i];
            if (g.GetMode() == itemGrid.Mode.M_SELECT)
                continue;

            aa.Add(g._src);
        }

        return aa;
    }

    public void itemCall(itemGrid g)
    {
        msgbox_base mb;
        msgbox_select dlg;
        mb              = UI_Msgbox.MsgBox_Select(this);
        dlg             = mb.GetComponent<msgbox_select>();
        dlg.Attach(game_data.object_equip_remove_star());
        // The items currently in the slots come pre-checked. When the selection box updates,
        // dlg_update rebuilds the grid from what is checked.
        dlg.AttachCheck(GetCurr(), true);

        mb.__update__   = this.dlg_update;
    }
}
