/*
 * Runs the backpack window. A grid of item cells is built once in Start, sized from the EquipBox
 * length. The grid is refilled whenever one of four tabs is chosen, and _focus remembers which
 * tab's list the cells hold. Tab handlers pass their list to attach_item, and a cell click goes
 * through itemCall to a dialog chosen by _focus; dialog close callbacks reselect a tab and reload
 * it. The static update and update_filter reach the live window through _instance, which is set
 * near the end of Start, and OnComa lets other code switch tabs and open a dialog on a given item.
 */
using UnityEngine;
using System.Collections.Generic;

public class UI_Backpack : UIBase
{
	// 設定單例
	private static UI_Backpack _instance = null;
	
	private UIPanel _page = null;
	/// <summary>
	/// One cell per EquipBox slot. Cells are reused by every tab, and a hidden cell keeps whatever
	/// data it last showed.
	/// </summary>
	private itemGrid[] _item = null;// 所有圖示
	/// <summary>
	/// Holds 1 to 4, set by the tab handlers; itemCall and dlg_update2 branch on it.
	/// </summary>
	private int _focus = 0;         // 目前分頁
	private UIToggle toggle1 = null;//[裝備]  
	private UIToggle toggle2 = null;//[道具]    
    private UIToggle toggle3 = null;//[技能]   
    private UIToggle toggle4 = null;//[點數]   

    protected override void Awake()
    {
        base.Awake();

        // 出售
        UIButton Sell_BT = (UIButton)transform.FindChild("UI_button_01").GetComponent<UIButton>();
        UIEventListener.Get(Sell_BT.gameObject).onClick = ButtonSell;

        // 整理
        UIButton Filter_BT = (UIButton)transform.FindChild("UI_button_02").GetComponent<UIButton>();
        UIEventListener.Get(Filter_BT.gameObject).onClick = ButtonFilter;

        // 道具分解
        UIButton Break_BT = (UIButton)transform.FindChild("UI_count_button 1").GetComponent<UIButton>();
        UIEventListener.Get(Break_BT.gameObject).onClick = ButtonBreak;

        // 合成
        UIButton create_BT = (UIButton)transform.FindChild("UI_count_button").GetComponent<UIButton>();
        UIEventListener.Get(create_BT.gameObject).onClick = ButtonCreate; 

        // 背包擴充
        UIButton exBT = (UIButton)transform.FindChild("UI_Add_Button").GetComponent<UIButton>();
        UIEventListener.Get(exBT.gameObject).onClick = ButtonSizeAdd;
    }

    /// <summary>
    /// Builds the cell grid, wires the four tab toggles and loads the equip tab. Only then does it
    /// publish _instance, so static calls made before this point find nothing.
    /// </summary>
    void Start()
    {
        GameObject Item_BT1 = transform.FindChild("UI_ToggleBT_1").gameObject;  //轉換按鈴
        GameObject Item_BT2 = transform.FindChild("UI_ToggleBT_2").gameObject;
        GameObject Item_BT3 = transform.FindChild("UI_ToggleBT_3").gameObject;
        GameObject Item_BT4 = transform.FindChild("UI_ToggleBT_4").gameObject;

        toggle1 = transform.FindChild("UI_ToggleBT_1").GetComponent<UIToggle>();
        toggle2 = transform.FindChild("UI_ToggleBT_2").GetComponent<UIToggle>();
        toggle3 = transform.FindChild("UI_ToggleBT_3").GetComponent<UIToggle>();
        toggle4 = transform.FindChild("UI_ToggleBT_4").GetComponent<UIToggle>();

        UIEventListener.Get(Item_BT1).onClick = ButtonItem;        //最初 觸發開起背包
        UIEventListener.Get(Item_BT2).onClick = ButtonItem2;
        UIEventListener.Get(Item_BT3).onClick = ButtonItem3;
        UIEventListener.Get(Item_BT4).onClick = ButtonItem4;

        _page = transform.FindChild("Scroll View1").GetComponent<UIPanel>();
        //建立圖示
        _item = new itemGrid[PlayerData.ItemData.EquipBox.Length];
        GameObject src = (GameObject)bundle_loader.LoadUI("obj_item");

        Vector2 padding = new Vector2(  5, 0);
        // Five columns 120 apart, rows stepping 140 downward: cell 7 sits in column 2, row 1, at
        // (5 + 240, 0 - 140) = (245, -140).
        Vector2 interval = new Vector2(120, -140);
        for (int i = 0; i < PlayerData.ItemData.EquipBox.Length; i++)
        {
            GameObject go = (GameObject)Instantiate(src);
            _item[i] = go.GetComponent<itemGrid>();
            
            // Clicking any cell hands that cell to itemCall.
            _item[i]._call = itemCall;

            go.transform.parent = _page.transform;
            go.transform.localScale = new Vector3(1, 1, 1);
            go.transform.localPosition = new Vector3(padding.x + (i % 5) * interval.x,
                                                     padding.y + (i / 5) * interval.y,
                                                     1);
            //關閉所有圖示
            go.gameObject.SetActive(false);
        }
        UILabel lbToggleNameLittle = transform.FindChild("Label").GetComponent<UILabel>();
        lbToggleNameLittle.text =     game_global._string.UiString("2518");

        lbToggleNameLittle = transform.FindChild("UI_ToggleBT_3").FindChild("Animation").FindChild("Check01_Label").GetComponent<UILabel>();
        lbToggleNameLittle.text = game_global._string.UiString("2530");

        // Loads the equip tab by calling its handler directly; the toggle state is not changed
        // here.
        ButtonItem(null);
        
        _instance = this;
        update_update();
    }

    #region 20130717 更新背包顯示
    /// <summary>
    /// Reply to the capacity purchase: refreshes the used/maximum label and shows a log line.
    /// </summary>
    private void _on_100_001(int res, object o)
    {
        update_update();
        string str = game_global._string.Flog("060");
        game_global.fast_log(str, 0, 1, 0);
    }

    /// <summary>
    /// Compares cash with the expansion price before sending request 100_001; the reply arrives in
    /// _on_100_001.
    /// </summary>
    private void _on_addsize()
    {
        if (PlayerData.Cash < PlayerData.BuyEqBoxNeedCah)
        {
            string str = game_global._string.UiString("321");
            game_global.fast_log(str, 1, 0, 0);
            return;
        }
        NetManage.Init().SendMsg_100_001(_on_100_001, 23);
    }

    /// <summary>
    /// When capacity already equals the purchasable maximum, only a notice is shown; otherwise a
    /// confirmation dialog is opened and given _on_addsize.
    /// </summary>
    private void ButtonSizeAdd(GameObject button)
    {
        if( PlayerData.MaxEquipBoxNum == PlayerData.MaxBuyEquipBoxNum)
        {
            UI_Msgbox.MsgBox_Text(null,null, game_global._string.UiString("2626"), null);
        }else
        {
            UI_Msgbox.MsgBox_Talk(null,null,game_global._string.UiString("2627"),_on_addsize);
        }
    }
    #endregion

    private void ButtonCreate(GameObject button)
    {
        // Closing the create dialog runs dlg_update, which returns the window to the equip tab.
        msgbox_base dlg = UI_Msgbox.MsgBox_Create(null);
        dlg.__close__ = dlg_update;
    }

    /// <summary>
    /// Close handler for the break dialog: reselects the equip toggle, reloads that tab and
    /// refreshes the count label.
    /// </summary>
    private void __dlg_close__(msgbox_base g)
    {
        toggle1.value = true;
        ButtonItem(null);
        update_update();
    }

    private void ButtonBreak(GameObject button)
    {
        msgbox_base dlg = UI_Msgbox.MsgBox_Break(null);
        dlg.__close__=__dlg_close__;
    }

    private void ButtonSell(GameObject button)
    {
        UI_Msgbox.MsgBox_Sell(null);
    }

    private void ButtonFilter(GameObject button)
    {
        UI_Msgbox.MsgBox_Filter(null);
    }

    void Update()
    {
    }

    #region 20130708 關閉所有閉響幕
    /// <summary>
    /// Hides every cell, then fills cell i with entry i, so only the first aa.Count cells show and
    /// leftovers from the previous tab stay hidden.
    /// </summary>
    private void attach_item(List<DataType.RItem> aa)
    {
        itemGrid item;
        for (int i = 0; i < _item.Length; i++)
        {
            item = _item[i];
            item.gameObject.SetActive(false);
        }

        for (int i = 0; i < aa.Count; i++)
        {
            item = _item[i];
            item.initialize(aa[i]);
            item.gameObject.SetActive(true);
        }
        // Scrolls back to the start after the content changes.
        _page.GetComponent<UIScrollView>().ResetPosition();
        // Turning the window's object off and on makes Unity run its OnDisable and OnEnable after
        // the cells are refilled.
        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }

    /// <summary>
    /// Same steps as the RItem overload, for REquip lists.
    /// </summary>
    private void attach_item(List<DataType.REquip> aa)
    {
        itemGrid item;
        for (int i = 0; i < _item.Length; i++)
        {
            item = _item[i];
            item.gameObject.SetActive(false);
        }

        for (int i = 0; i < aa.Count; i++)
        {
            item = _item[i];
            item.initialize(aa[i]);
            item.gameObject.SetActive(true);
        }
        _page.GetComponent<UIScrollView>().ResetPosition();
        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }
    #endregion

    /// <summary>
    /// Each tab handler sets _focus before loading, so later cell clicks know which list the cells
    /// hold.
    /// </summary>
    private void ButtonItem(GameObject button)  // 裝備分頁icon
    {
        _focus = 1;
        attach_item(game_data.object_equip_all());
    }

    private void ButtonItem2(GameObject button)     //道具分頁icon
    {
        _focus = 2;
        attach_item(game_data.object_normal_all());
    }

    private void ButtonItem3(GameObject button)
    {
        _focus = 3;
        attach_item(game_data.object_skill_all());
    }

    private void ButtonItem4(GameObject button)
    {
        _focus = 4;
        attach_item(game_data.object_limited_all());
    }

    /// <summary>
    /// Shows used versus maximum capacity through the "2517" format string, with two arguments.
    /// </summary>
    private void update_update()
    {
        UILabel lb = (UILabel)transform.FindChild("Size_base").FindChild("Size_Label").GetComponent<UILabel>();
        lb.text = string.Format(game_global._string.UiString("2517"),game_data.GetEquipCpunt(), PlayerData.MaxEquipBoxNum);
    }

    /// <summary>
    /// Redraws the grid from a list the caller already sorted, without changing _focus or the
    /// toggles; it needs _instance to be set.
    /// </summary>
    public static void update_filter(List<DataType.REquip> aa)  // 整理排序更新
    {
        _instance.attach_item(aa);
        _instance.update_update();
    }

    /// <summary>
    /// Global refresh: updates the count, sets toggle1 so the tab visuals match, then reloads the
    /// equip tab.
    /// </summary>
    public static void update()
    {
        if (_instance == null)
        {
            return;
        }
        _instance.update_update();

        //page 切換
        _instance.toggle1.value = true;
        //重新整理
        _instance.ButtonItem(null);
    }


    /// <summary>
    /// On the equip tab a cell opens an icon dialog that refreshes on update or close. On the item
    /// and skill tabs it opens an info dialog on the cell's _src2. On the fourth tab nothing opens.
    /// </summary>
    public void itemCall(itemGrid g)
    {
        msgbox_base dlg;
        if (_focus==1)  // 裝備
        {
            dlg = UI_Msgbox.MsgBox_Icon(null);
            dlg.__update__ = dlg_update;
            dlg.__close__ = dlg_update;
            dlg.GetComponent<msgbox_icon>().Attach(g);
            return;
        }
        if (_focus == 2 || _focus == 3)  // 道具||技能
        {
            dlg = UI_Msgbox.MsgBox_ItemInfo(null);
            dlg.__close__ = dlg_update2;
            dlg.GetComponent<msgbox_itemInfo>().set_object(g._src2);
            return;
        }
    }

    /// <summary>
    /// Ignores the dialog and runs the static update, which returns to the equip tab.
    /// </summary>
    private void dlg_update(msgbox_base g)
    {
        update();
    }

    /// <summary>
    /// Reselects and reloads the item or skill tab that was open; other _focus values leave the
    /// grid unchanged.
    /// </summary>
    private void dlg_update2(msgbox_base g)
    {
        if (_focus == 2)    
            {
                toggle2.value = true;
                ButtonItem2(null);
            }
        if (_focus == 3)
            {
                toggle3.value = true;
                ButtonItem3(null);
            }
    }
    #region 20130724 自動安裝卻道具開起來
    /// <summary>
    /// Returns the first visible cell whose _src2 has this Item_ID, or null. Hidden cells are
    /// skipped because they may still hold another tab's data.
    /// </summary>
    private itemGrid GetGrid_p2(int item_id)
    {
        for (int i = 0; i < _item.Length; i++)
        {
            itemGrid grid = _item[i];
            if (!grid.gameObject.activeSelf)
            {
                continue;
            }
            if (grid._src2.Item_ID == item_id)
            {
                return grid;
            }
        }
        return null;
    }

    /// <summary>
    /// "open_gem" carries an item id in _d; "open equip" carries an REquip.
    /// </summary>
    public override void OnComa(UIBase.coma coma)
    {
        if (coma._com == "open_gem")
        {
            // Switches to tab 2 first, so GetGrid_p2 searches the item list.
            toggle2.value = true;
            ButtonItem2(null);

            // _d has to hold a boxed int; unboxing any other type throws InvalidCastException.
            itemGrid target = GetGrid_p2((int)coma._d);
            if (target == null)
            {
                return;
            }
            msgbox_base dlg = UI_Msgbox.MsgBox_GemUp(null);
            // _focus is 2 at this point, so closing the dialog reloads the item tab.
            dlg.__close__ = dlg_update2;
            dlg.GetComponent<msgbox_gemup>().Attach(target);
            return;
        }

        if (coma._com == "open equip")      // 安裝
        {
            toggle1.value = true;
            ButtonItem(null);

            // After the equip tab loads, the cell whose REquip has the same SearialNum is handled
            // as if clicked; with no match nothing opens.
            DataType.REquip target = (DataType.REquip)coma._d;
            for (int i = 0; i < _item.Length; i++)
            {
                itemGrid grid = _item[i];
                if (!grid.gameObject.activeSelf)
                {
                    continue;
                }
                if (grid._src.SearialNum != target.SearialNum)
                {
                    continue;
                }
                itemCall(grid);
                return;
            }
            return;
        }
    }
    #endregion
}
