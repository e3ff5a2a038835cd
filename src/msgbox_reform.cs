/*
 * Shows the reform dialog for one equipment item that is passed in through Attach before Start. It
 * offers three reform types as tabs and four levels as grouped checkboxes. Start fills the item's
 * details, builds the four check_a objects and opens the first tab. Each tab click sets _type,
 * reads the item's current level for that type, locks the levels already reached and selects the
 * next one, and change_ch stores the selected level in _level and refreshes the costs. ButtonEnter
 * checks the lock and the level, asks for confirmation when the item already carries a different
 * type, and sends the reform request. The reply replaces _src and redraws the dialog.
 */
using System;
using UnityEngine;





public class msgbox_reform : msgbox_base
{
    private DataType.REquip _src;
    /// <summary>
    /// The selected tab, from 0 to 2. The item's Modify_type and the request use the 1-based value
    /// _type + 1.
    /// </summary>
    private int _type;
    /// <summary>
    /// The selected target level, from 1 to 4. The value 0 only appears briefly when the item has
    /// no level for this tab.
    /// </summary>
    private int _level;
    /// <summary>
    /// Time after which Update attaches change_ch to the checkboxes.
    /// </summary>
    private float _t;
    private check_a[] _ch;

    public override object GetSource()
    {
        return _src;
    }
    public void Attach(DataType.REquip src)
    {
        _src = src;
    }

    /// <summary>
    /// One level checkbox with its label, toggle, background sprite and the level _lv it stands
    /// for.
    /// </summary>
    private class check_a
    {
        public UILabel _txt;
        public UIToggle _ch;
        public UISprite _background;
        public int _lv;

        public void Init(UnityEngine.Transform tf, int lv)
        {
            _txt = tf.FindChild("info_1").GetComponent<UILabel>();
            _ch = tf.FindChild("Control - Simple Checkbox").GetComponent<UIToggle>();
            _background = _ch.FindChild("Background").GetComponent<UISprite>();
            _lv = lv;
            // All four toggles share group 1, so only one level can be checked at a time.
            _ch.group = 1;

            _ch.startsActive = false;
            EventDelegate.Add(_ch.onChange, OnCheckChange);
        }
        public delegate void on_change(check_a a);
        public on_change _change;
        private void OnCheckChange()
        {
            if (_change != null)
            {
                _change(this);
            }
        }
        /// <summary>
        /// Locks levels at or below lv with a star sprite, unchecked and disabled, and enables the
        /// higher ones. With lv 2, for example, levels 1 and 2 are locked and 3 and 4 stay
        /// selectable.
        /// </summary>
        public void Set(int lv)
        {
            if (lv >= _lv)
            {
                _background.atlas = ((GameObject)(object)bundle_loader.LoadAtlas("etc")).GetComponent<UIAtlas>();
                _background.spriteName = "star";
                _ch.Set(false);
                _ch.enabled = true;
                // The toggle is enabled and then disabled, so it always ends up disabled whatever
                // state it was in.
                _ch.enabled = false;
            }
            else
            {
                _background.atlas = ((GameObject)(object)bundle_loader.LoadAtlas("etc")).GetComponent<UIAtlas>();
                _background.spriteName = "005";
                _ch.enabled = true;
            }

            // Copies the background sprite to the button's normal sprite, so the look stays the
            // same when the button state changes.
            _ch.GetComponent<UIButton>().normalSprite = _background.spriteName;
        }
    }


    void Start()
    {
        UIButton b;

        b = transform.FindChild("X_BT").GetComponent<UIButton>();
        UIEventListener.Get(b.gameObject).onClick = ButtonClose;

        GameObject src = bundle_loader.LoadUI("obj_item") as GameObject;
        GameObject go = GameObject.Instantiate(src);
        go.transform.parent = transform;
        go.transform.localPosition = new Vector3(-227f, -224.0f, 1.0f);
        go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        go.GetComponent<itemGrid>().initialize(_src);
        go.GetComponent<itemGrid>().update_depth(3);

        UILabel ilabel;
        ilabel = transform.FindChild("INFO_01").FindChild("item_info_1").GetComponent<UILabel>();
        ilabel.text = game_data.object_name(_src);
        ilabel = transform.FindChild("INFO_01").FindChild("item_info_2").GetComponent<UILabel>();
        ilabel.text = game_data.object_equip_only(_src);
        ilabel = transform.FindChild("INFO_01").FindChild("item_info_3").GetComponent<UILabel>();
        ilabel.text = string.Format(game_global._string.UiString("2500"), _src.Power);
        ilabel = transform.FindChild("INFO_01").FindChild("item_info_4").GetComponent<UILabel>();
        ilabel.text = string.Format(game_global._string.UiString("2501"), _src.SuperPower());

        string para = game_data.object_sub_para(_src);
        string[] strs = para.Split('\n');
        int j;
        // Fills the four sub-stat labels item_info_5 to 8 from the lines of object_sub_para.
        // Missing lines clear the label and extra lines are dropped.
        for (int i = 0; i < 4; ++i)
        {
            j = 5 + i;
            ilabel = transform.FindChild("INFO_01").FindChild("item_info_" + j.ToString()).GetComponent<UILabel>();
            if (i < strs.Length)
            {
                ilabel.text = strs[i];
            }
            else
            {
                ilabel.text = string.Empty;
            }
        }

        ilabel = transform.FindChild("INFO_01").FindChild("item_info_9").GetComponent<UILabel>();
        ilabel.text = game_data.GetEquipMainHelp(_src);


        string[] tttt;
        tttt = game_data.object_ReformCols(_src);

        // The first three reform column names label the three type tabs, so object_ReformCols must
        // return at least three entries.
        for (int i = 0; i < 3; ++i)
        {
            j = i + 1;
            ilabel = transform.FindChild("INFO_02").FindChild("UI_ToggleBT_" + j.ToString()).FindChild("Animation").FindChild("Check01_Label").GetComponent<UILabel>();
            ilabel.text = tttt[i];
        }

        GameObject bt = transform.FindChild("INFO_02").FindChild("UI_ToggleBT_1").gameObject;
        UIEventListener.Get(bt).onClick = ButtonItem1;
        bt = transform.FindChild("INFO_02").FindChild("UI_ToggleBT_2").gameObject;
        UIEventListener.Get(bt).onClick = ButtonItem2;
        bt = transform.FindChild("INFO_02").FindChild("UI_ToggleBT_3").gameObject;
        UIEventListener.Get(bt).onClick = ButtonItem3;


        bt = transform.FindChild("UI_button_Y").gameObject;
        UIEventListener.Get(bt).onClick = ButtonEnter;


        _ch = new check_a[4];

        _ch[0] = new check_a();
        _ch[0].Init(transform.FindChild("INFO_02").FindChild("View01").FindChild("CheckList_01"), 1);

        _ch[1] = new check_a();
        _ch[1].Init(transform.FindChild("INFO_02").FindChild("View01").FindChild("CheckList_02"), 2);

        _ch[2] = new check_a();
        _ch[2].Init(transform.FindChild("INFO_02").FindChild("View01").FindChild("CheckList_03"), 3);

        _ch[3] = new check_a();
        _ch[3].Init(transform.FindChild("INFO_02").FindChild("View01").FindChild("CheckList_04"), 4);

        // Checkbox changes in the first 1.5 seconds, including those caused by ButtonItem1 below,
        // do not call change_ch.
        _t = Time.time + 1.5f;


        ButtonItem1(null);
    }


    /// <summary>
    /// Sets the handler again on every frame after _t. Assigning the same handler each time leaves
    /// the state unchanged.
    /// </summary>
    void Update()
    {
        if (Time.time > _t)
        {
            for (int i = 0; i < _ch.Length; ++i)
            {
                _ch[i]._change = change_ch;
            }
        }
    }

    /// <summary>
    /// Refreshes the labels that depend on _src and _level: the reform text, the gold owned, the
    /// reform count and the two gold costs.
    /// </summary>
    private void update_update()
    {
        UILabel ilabel;
        string aaa = game_data.object_Reform(_src);
        ilabel = transform.FindChild("All_sale").FindChild("info_1").GetComponent<UILabel>();
        ilabel.text = aaa;

        ilabel = transform.FindChild("INFO_02").FindChild("View01").FindChild("item_info_1").GetComponent<UILabel>();
        ilabel.text = string.Format(game_global._string.UiString("2503"), PlayerData.GameGold);
        ilabel = transform.FindChild("INFO_02").FindChild("View01").FindChild("item_info_3").GetComponent<UILabel>();
        ilabel.text = string.Format(game_global._string.UiString("094"), game_data.object_Reform_nums());

       

        ilabel = transform.FindChild("INFO_02").FindChild("View01").FindChild("item_info_2").GetComponent<UILabel>();
        ilabel.text = string.Format(game_global._string.UiString("2504"), game_data.object_Reform_gold(_src, _level));
        
        ilabel = transform.FindChild("INFO_02").FindChild("View01").FindChild("item_info_4").GetComponent<UILabel>();
        ilabel.text = string.Format(game_global._string.UiString("095"), game_data.object_Reform_gold(_level));
    }

    /// <summary>
    /// The item's level counts only on the tab that matches its Modify_type. On any other tab it
    /// starts from 0.
    /// </summary>
    private int get_lv()
    {
        if (_src.Modify_type != _type + 1)
            return 0;

        return _src.Modyfi_LV;
    }
    /// <summary>
    /// Locks levels up to _level, writes each level's label for the current type, and then checks
    /// the next level up.
    /// </summary>
    private void update_chs()
    {

        int k = game_data.object_Kind(_src.Item_ID);
        string aaa, bbb;
        string uistring = game_global._string.UiString("096");
        for (int i = 0; i < _ch.Length; i++)
        {
            check_a c = _ch[i];
            c.Set(this._level);

            aaa = game_data.object_Reform(k, _type, i + 1);
            bbb = string.Format(uistring, i + 1, aaa);
            c._txt.text = bbb;
        }

        // The index equals the current level, which is the checkbox one level higher. For example,
        // _level 1 checks _ch[1], which has _lv 2. At level 4 nothing is checked.
        if (this._level < 4)
            _ch[this._level]._ch.Set(true);
    }

    private void change_ch(check_a a)
    {
        this._level = a._lv;

        update_update();
    }
    /// <summary>
    /// Copies the checked level into _level through change_ch. If no checkbox is checked, as at
    /// level 4, it falls back to the last one.
    /// </summary>
    private void change_up()
    {
        int i = 0;
        for (; i < this._ch.Length; ++i)
        {
            if (this._ch[i]._ch.value == true)
            {
                this.change_ch(_ch[i]);
                break;
            }
        }
        if (i == _ch.Length)
        {
            change_ch(_ch[i - 1]);
        }
    }

    private void ButtonItem1(GameObject button)
    {
        _type = 0;

        this._level = get_lv();

        this.update_chs();
        this.change_up();
    }
    private void ButtonItem2(GameObject button)
    {
        _type = 1;

        this._level = get_lv();

        this.update_chs();
        this.change_up();
    }
    private void ButtonItem3(GameObject button)
    {
        _type = 2;

        this._level = get_lv();


        this.update_chs();
        this.change_up();
    }

    private void _on_020_018(int res, object o)
    {
        if (res != 0)
        {
            game_global._string.NetError(this, "020_018", res);
            return;
        }
        
        // Replaces _src with the returned equipment, reopens the tab of its new Modify_type, and
        // then shows message 021.
        _src = ((RNet_EquipInfo)o).EQ;
        if (_src.Modify_type == 1)
            ButtonItem1(null);

        if (_src.Modify_type == 2)
            ButtonItem2(null);

        if (_src.Modify_type == 3)
            ButtonItem3(null);

        game_global.fast_log(game_global._string.Flog("021"), 0.0f, 1.0f, 0.0f);
        UpdateAll();
    }

    /// <summary>
    /// Sends the slot position, item index, 1-based type and level, each cut to a byte.
    /// </summary>
    private void _check_ok()
    {
        int pos = game_data.object_place(_src);
        NetManage.Init().SendMsg_020_018(_on_020_018, (byte)pos, _src.Ind, (byte)(_type+1), (byte)_level);
    }

    /// <summary>
    /// Checks are made in order: a locked item is refused with message 082, and a target below the
    /// current level does nothing.
    /// </summary>
    private void ButtonEnter(GameObject button)
    {
        string ccc;
        if (_src.Lock != 0)
        {
            ccc = game_global._string.Flog("082");
            game_global.fast_log(ccc, 1.0f, 0.0f, 0.0f);
            return;
        }

        if (this._level < _src.Modyfi_LV)
            return;

        // An item with Modify_type 0, or one reformed with this tab's type, is sent without
        // confirmation.
        if (_src.Modify_type == 0 || _src.Modify_type == _type + 1)
        {
            _check_ok();
            return;
        }

        // Changing to another type asks for confirmation first, showing the old column name and
        // level next to the new ones. Confirming calls _check_ok.
        if (_src.Modify_type != _type + 1)
        {
            string[] ssss = game_data.object_ReformCols(_src);
            ccc = string.Format(game_global._string.UiString("2534"), ssss[_src.Modify_type - 1], _src.Modyfi_LV, ssss[_type], _level);
            UI_Msgbox.MsgBox_Text(this, game_global._string.UiString("2533"), ccc, _check_ok);
            return;
        }
    }
}
