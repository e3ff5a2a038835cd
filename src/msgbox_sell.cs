/*
 * Offers bulk sale of plain equipment grouped into four color tiers, with one button per tier and
 * a sell-all button. Start sorts the player's EquipBox into lists by Color, leaving out empty
 * slots and elite, locked or socketed pieces, and writes each tier's count into its label. Each
 * sell button gathers the Ind values of its tier, sends them in one 020_001 request unless the
 * tier is empty, and closes the dialog at once. The reply handler then refreshes the backpack
 * filter with all equipment.
 */
using UnityEngine;
using DataType;

public class msgbox_sell : msgbox_base
{
    /// <summary>
    /// Indexed by an item's Color. Start creates five lists, and the buttons and labels use indices
    /// 0 to 3.
    /// </summary>
    private System.Collections.Generic.List<REquip>[] _list;

	// Use this for initialization
	void Start () 
    {
        var bt_x = transform.FindChild("X_BT").gameObject;
        UIEventListener.Get(bt_x).onClick = ButtonClose;

        var bt_all = transform.FindChild("Sale_button").gameObject;
        var lav =  Extension.FindChild(bt_all, "Sale_Label").GetComponent<UILabel>();
        lav.text = game_global._string.UiString("005");
        UIEventListener.Get(bt_all).onClick = ButtonSellAll;

        bt_all = transform.FindChild("INFO_01").FindChild("Sale_01").FindChild("UI_INFO_01_button").gameObject;
        lav = Extension.FindChild(bt_all, "info_01_Label").GetComponent<UILabel>();
        lav.text = game_global._string.UiString("007");
        UIEventListener.Get(bt_all).onClick = ButtonSell1;

        bt_all = transform.FindChild("INFO_01").FindChild("Sale_02").FindChild("UI_INFO_01_button").gameObject;
        lav = Extension.FindChild(bt_all, "info_01_Label").GetComponent<UILabel>();
        lav.text = game_global._string.UiString("007");
        UIEventListener.Get(bt_all).onClick = ButtonSell2;

        bt_all = transform.FindChild("INFO_01").FindChild("Sale_03").FindChild("UI_INFO_01_button").gameObject;
        lav = Extension.FindChild(bt_all, "info_01_Label").GetComponent<UILabel>();
        lav.text = game_global._string.UiString("007");
        UIEventListener.Get(bt_all).onClick = ButtonSell3;

        bt_all = transform.FindChild("INFO_01").FindChild("Sale_04").FindChild("UI_INFO_01_button").gameObject;
        lav = Extension.FindChild(bt_all, "info_01_Label").GetComponent<UILabel>();
        lav.text = game_global._string.UiString("007");
        UIEventListener.Get(bt_all).onClick = ButtonSell4;

        _list = new System.Collections.Generic.List<REquip>[5];
        _list[0] = new System.Collections.Generic.List<REquip>();
        _list[1] = new System.Collections.Generic.List<REquip>();
        _list[2] = new System.Collections.Generic.List<REquip>();
        _list[3] = new System.Collections.Generic.List<REquip>();
        _list[4] = new System.Collections.Generic.List<REquip>();

        int i, j;
        // If EquipBox is null, every list stays empty and every label shows 0.
        var eb = PlayerData.ItemData.EquipBox;

        if (eb != null)
        {
            for (i = 0; i < eb.Length; i++)
            {
                var val = eb[i];

                // Empty backpack slots carry ITEM_INVALID and are never offered.
                if (val.Item_ID == game_data.ITEM_INVALID)
                {
                    continue;
                }

                // 跳过精英
                if (val.Elit_Kind != 0)
                {
                    continue;
                }

                // 跳过lock
                if (val.Lock != 0)
                {
                    continue;
                }

                // 跳过非0 的镶嵌
                for (j = 0; j < val.Slot.Length; j++)
                {
                    if (val.Slot[j] != 0)
                    {
                        break;
                    }
                }

                if (j < val.Slot.Length)
                {
                    continue;
                }

                _list[val.Color].Add(val);
            }
        }

        var str = game_global._string.UiString("008");
        var outlab = transform.FindChild("INFO_01").FindChild("Sale_01").FindChild("info_1").gameObject;
        // The localized text's %d is replaced by the tier count; three items in tier 0 turn %d
        // into 3.
        outlab.GetComponent<UILabel>().text = str.Replace("%d",_list[0].Count.ToString());

        str = game_global._string.UiString("009");
        outlab = transform.FindChild("INFO_01").FindChild("Sale_02").FindChild("info_1").gameObject;
        outlab.GetComponent<UILabel>().text = str.Replace("%d",_list[1].Count.ToString());

        str = game_global._string.UiString("010");
        outlab = transform.FindChild("INFO_01").FindChild("Sale_03").FindChild("info_1").gameObject;
        outlab.GetComponent<UILabel>().text = str.Replace("%d", _list[2].Count.ToString());

        str = game_global._string.UiString("011");
        outlab = transform.FindChild("INFO_01").FindChild("Sale_04").FindChild("info_1").gameObject;
        outlab.GetComponent<UILabel>().text = str.Replace("%d", _list[3].Count.ToString());
    }

    // Update is called once per frame
    void Update()
    {

    }

    void _sell4()
    {
        var vi = GetInds(_list[3]);

        // An empty tier sends nothing, so ButtonSellAll issues one request per non-empty tier, up
        // to four.
        if (vi.Length == 0)
        {
            return;
        }

        NetManage.Init().SendMsg_020_001(_on_020_001, vi, true);
    }
    
    void ButtonSell4(GameObject button)
    {
        _sell4();
        // The dialog closes without waiting for the server reply, which _on_020_001 handles on its
        // own.
        ButtonClose(null);
    }

    void _sell3()
    {
        var vi = GetInds(_list[2]);

        if (vi.Length == 0)
        {
            return;
        }

        NetManage.Init().SendMsg_020_001(_on_020_001, vi, true);
    }

    void ButtonSell3(GameObject button)
    {
        _sell3();
        ButtonClose(null);
    }

    void _sell2()
    {
        var vi = GetInds(_list[1]);

        if (vi.Length == 0)
        {
            return;
        }

        NetManage.Init().SendMsg_020_001(_on_020_001, vi, true);
    }

    void ButtonSell2(GameObject button)
    {
        _sell2();
        ButtonClose(null);
    }

    void _sell1()
    {
        var vi = GetInds(_list[0]);

        if (vi.Length == 0)
        {
            return;
        }

        NetManage.Init().SendMsg_020_001(_on_020_001, vi, true);
    }

    /// <summary>
    /// Ignores res and the payload and refreshes the backpack view whatever the result code.
    /// </summary>
    static void _on_020_001(int res, object o)
    {
        UI_Backpack.update_filter(game_data.object_equip_all());
    }

    void ButtonSell1(GameObject button)
    {
        _sell1();
       ButtonClose(null);
    }
    
    /// <summary>
    /// Copies each item's Ind in list order; an empty list gives an empty array.
    /// </summary>
    ushort[] GetInds(System.Collections.Generic.List<REquip> lp)
    {
        var vi = new ushort[lp.Count];

        for (var i = 0; i < vi.Length; i++)
        {
            vi[i] = lp[i].Ind;
        }

        return vi;
    }

    void ButtonSellAll(GameObject button)
    {
        // Tiers are sent in order 0 to 3, and the dialog closes only once, after all four.
        _sell1();
        _sell2();
        _sell3();
        _sell4();

        ButtonClose(null);
    }
}
