/*
 * Runs a mercenary management panel with six mercenary cards in a scroll view, four equipment
 * slots and four skill slots. One card is kept in focus in _f, and update_update redraws every
 * label, slot and skill icon from that card's data. Clicks on cards, slots, skills and buttons
 * either open a message box bound to _f or send a network request. The box callback or the network
 * reply then reloads the card with AttachUpdate and redraws the panel. _initialize must run before
 * any handler reads _f, because it creates the cards and focuses the first one.
 */
using UnityEngine;
using System;

public class UI_Mercenary : MonoBehaviour
{
    /// <summary>
    /// Six mercenary cards created by _initialize, placed 200 units apart along x in the scroll
    /// view.
    /// </summary>
    private itemGirl[] _girl;
    /// <summary>
    /// Four equipment slots; slot i shows equipment entry i of the focused mercenary and carries
    /// kind i + 1.
    /// </summary>
    private itemGrid[] _grid;
    /// <summary>
    /// Four skill slots; the index matches both the skill list index in the focused mercenary's
    /// data and the index passed to MercenarySkillIsOpen.
    /// </summary>
    private skill_a[] _skill;
    private UIScrollView _uv;
    /// <summary>
    /// Focused card; only on_update_girl assigns it, and every button handler and redraw reads it.
    /// </summary>
    private itemGirl _f;
    /// <summary>
    /// Card whose participation toggle is waiting for its 040_007 reply, so the reply refreshes
    /// that card even if focus has moved.
    /// </summary>
    private itemGirl _f_participat;

    /// <summary>
    /// Help text looked up by this object's name; when it is null the help button is hidden.
    /// </summary>
    private string _help;

    /// <summary>
    /// Builds the panel on activation; _initialize returns at once if initialize_update already
    /// built it.
    /// </summary>
    private void Start()
    {
        _initialize();
    }

    /// <summary>
    /// One skill slot view with two sprites and a level label; a click is reported back to the
    /// owner through _update.
    /// </summary>
    private class skill_a
    {
        public on_update _update;
        private UISprite _pic0;
        private UISprite _pic1;
        private UILabel _txt;
        /// <summary>
        /// Slot position 0 to 3, used for the open check and, plus one, for the unlock level
        /// lookup.
        /// </summary>
        public byte _ind;
        /// <summary>
        /// Last id passed to Set: -1 locked, -2 open but empty, otherwise a skill id.
        /// </summary>
        public int _skill;

        public delegate void on_update(skill_a a);

        public skill_a(byte ind) { _ind = ind; }

        /// <summary>
        /// Only pic_1 receives clicks, so the slot reacts to clicks in every state it can show.
        /// </summary>
        public void Attach(Transform tf)
        {
            _pic0 = tf.FindChild("pic_0").GetComponent<UISprite>();
            _pic1 = tf.FindChild("pic_1").GetComponent<UISprite>();
            _txt = tf.FindChild("Label").GetComponent<UILabel>();
            UIEventListener.Get(_pic1.gameObject).onClick = ButtonClick;
        }

        /// <summary>
        /// The overlay sprite and label are hidden first so that only the locked case (-1) shows
        /// them. For example, Set(-1, 30) shows icon -2 over icon -1 with "LV 30"; lv is ignored in
        /// the other cases.
        /// </summary>
        public void Set(int skill_id, int lv)
        {
            _pic0.gameObject.SetActive(false);
            _txt.gameObject.SetActive(false);

            if (skill_id == -1)
            {
                _pic0.gameObject.SetActive(true);
                game_data.skill_icon(_pic0, -2);
                game_data.skill_icon(_pic1, -1);
                _txt.gameObject.SetActive(true);
                _txt.text = "LV " + lv.ToString();
            }
            else if (skill_id == -2)
            {
                game_data.skill_icon(_pic1, -2);
            }
            else
            {
                game_data.skill_icon(_pic1, skill_id);
            }

            // Stored so on_update_skill can tell a locked slot from the others.
            _skill = skill_id;
        }

        void ButtonClick(GameObject button)
        {
            if (_update != null) _update(this);
        }
    }

    /// <summary>
    /// Handles a skill slot click. A player level below 25 shows system error 15, and a locked slot
    /// does nothing. A slot that fails MercenarySkillIsOpen shows its unlock level, and any other
    /// slot opens the skill box for the focused mercenary.
    /// </summary>
    private void on_update_skill(skill_a a)
    {
        if (PlayerData.Lv < 25)
        {
            game_global._string.NetError(null, "sys_err", 15);
            return;
        }

        if (a._skill == -1)
        {
            return;
        }
        else
        {
            if (!PlayerData.MercenarySkillIsOpen(a._ind))
            {
                // Fills UI string 347 with this slot's unlock level from
                // Base_Main.Data(400).N(_ind + 1), so slot 0 reads entry 1.
                string ss = string.Format(game_global._string.UiString("347"), Base_Main.Data(400).N((byte)(a._ind + 1)));
                UI_Msgbox.MsgBox_Text(null, game_global._string.UiString("348"), ss);
                return;
            }

            msgbox_base f = UI_Msgbox.MsgBox_SoldierSkill(null);
            f.GetComponent<msgbox_soldierSkill>().Attach(_f);
            f.__update__ = dlg_update;
        }
    }

    /// <summary>
    /// Shared box callback: it reloads the focused card and refocuses it, which redraws the whole
    /// panel.
    /// </summary>
    private void dlg_update(msgbox_base g)
    {
        _f.AttachUpdate();
        on_update_girl(_f);
    }

    /// <summary>
    /// Reply to equip request 040_001; a nonzero res shows an error and leaves the panel unchanged,
    /// while zero reloads and redraws the focused card.
    /// </summary>
    private void _on_040_001(int res, object o)
    {
        if (res != 0)
        {
            game_global._string.NetError(null, "040_001", res);
            return;
        }

        _f.AttachUpdate();
        on_update_girl(_f);
    }

    /// <summary>
    /// Called by the change-equipment box with the chosen item as its source. An item more than 10
    /// levels above the player is refused locally, so no request is sent. Player level 20 with item
    /// level 31 gives 11 and is refused; item level 30 gives 10 and is sent.
    /// </summary>
    private void dlg_update2(msgbox_base g)
    {
        itemInfo t = (itemInfo)g.GetSource();

        if (game_data.object_Lv(t._src.Item_ID) - PlayerData.Lv > 10)
        {
            string ss = game_global._string.Flog("086");
            game_global.fast_log(ss, 1f, 0f, 0f);
            return;
        }

        NetManage.Init().SendMsg_040_001(_on_040_001, _f._data.Ind, t._src.Ind);
    }

    /// <summary>
    /// Handles an equipment slot click by finding the slot's index and mapping it to kind 1 to 4.
    /// An empty slot (Item_ID 0) opens the change-equipment box; a filled slot opens the item icon
    /// box.
    /// </summary>
    public void itemCall(itemGrid g)
    {
        // Nothing opens while the focused mercenary's level is above the player's.
        if (this._f._user.Lv > PlayerData.Lv) return;

        int i;

        for (i = 0; i < _grid.Length; i++)
            if (_grid[i] == g) break;

        // Maps slot index 0 to 3 onto kinds 1 to 4, so the third slot gives kind 3, the same value
        // stored in its _kind.
        int[] kind_tbl = new int[] { 1, 2, 3, 4 };
        i = kind_tbl[i];

        msgbox_base f;
        if (g._src.Item_ID == 0)
        {
            f = UI_Msgbox.MsgBox_ChangeEquip(null);
            f.__update__ = dlg_update2;

            msgbox_change box = f.GetComponent<msgbox_change>();
            box.Attach(i, g._src);
            box.SetMode(msgbox_change.Mode.M_DEFAULT3);
            box._occ_check = this._f._user.Occupation;
        }
        else
        {
            f = UI_Msgbox.MsgBox_Icon(null);
            f.GetComponent<msgbox_icon>().Attach(g, _f);
            // The icon box refreshes the panel when it closes, not through __update__.
            f.__close__ = dlg_update;
        }
    }

    /// <summary>
    /// Reply to the participation toggle; on success it reloads the toggled card and redraws, which
    /// also recounts participants.
    /// </summary>
    private void _on_040_007(int res, object o)
    {
        if (res != 0)
        {
            game_global._string.NetError(null, "040_007", res);
            return;
        }

        _f_participat.AttachUpdate();
        update_update();
    }

    /// <summary>
    /// Sends the inverse of the card's current Participat flag, so each click asks the server to
    /// flip it.
    /// </summary>
    private void on_participat_girl(itemGirl g)
    {
        _f_participat = g;
        NetManage.Init().SendMsg_040_007(_on_040_007, g._data.Ind, !g._data.Participat);
    }

    /// <summary>
    /// Moves focus: it clears focus on all six cards, sets it on g, stores g in _f and redraws from
    /// g's data.
    /// </summary>
    private void on_update_girl(itemGirl g)
    {
        for (int i = 0; i < _girl.Length; i++) _girl[i].set_focus(false);

        g.set_focus(true);
        _f = g;

        update_update();
    }

    /// <summary>
    /// Opens the work box after zeroing the four temporary attribute fields, so the box starts from
    /// zero. Error 3 is shown instead when _is_select is false.
    /// </summary>
    void ButtonWork(GameObject button)
    {
        if (!_f._is_select)
        {
            game_global._string.NetError(null, "sys_err", 3);
            return;
        }

        msgbox_base f = UI_Msgbox.MsgBox_SoldierWork(null);
        _f._data.TmpAttr.TmpStr = 0;
        _f._data.TmpAttr.TmpDex = 0;
        _f._data.TmpAttr.TmpTac = 0;
        _f._data.TmpAttr.TmpDef = 0;
        f.GetComponent<msgbox_soldierWork>().Attach(_f);
        f.__close__ = dlg_update;
    }

    /// <summary>
    /// Follows the ButtonWork pattern for training: it needs player level 25 (error 14) and
    /// _is_select (error 3), and zeroes every TmpAdd entry before attaching.
    /// </summary>
    void ButtonTrain(GameObject button)
    {
        if (PlayerData.Lv < 25)
        {
            game_global._string.NetError(null, "sys_err", 14);
            return;
        }

        if (!_f._is_select)
        {
            game_global._string.NetError(null, "sys_err", 3);
            return;
        }

        msgbox_base f = UI_Msgbox.MsgBox_SoldierTrain(null);
        for (int i = 0; i < _f._data.TmpAttr.TmpAdd.Length; i++) _f._data.TmpAttr.TmpAdd[i] = 0;      
        f.GetComponent<msgbox_soldierTrain>().Attach(_f);
        f.__close__ = dlg_update;
    }

    void ButtonMore(GameObject button)
    {
        if (!_f._is_select)
        {
            game_global._string.NetError(null, "sys_err", 3);
            return;
        }

        // No close callback is set, so closing this box does not redraw the panel.
        msgbox_base f = UI_Msgbox.MsgBox_Info(null);
        f.GetComponent<msgbox_info>().Attach(_f);
    }

    void ButtonLeft(GameObject button)
    {
        // Scrolls the card list by -2; ButtonRight scrolls by +2.
        _uv.Scroll(-2f);
    }

    void ButtonRight(GameObject button)
    {
        _uv.Scroll(2f);
    }

    void ButtonHelp(GameObject button)
    {
        msgbox_base d = UI_Msgbox.MsgBox_TextEx(null, string.Empty, _help);
        // The help text box hides its own help button when it has one.
        if (d.Q_BT != null) d.Q_BT.gameObject.SetActive(false);
    }

    private void Update()
    {

    }

    /// <summary>
    /// Builds the panel once; a second call returns at the _uv check.
    /// </summary>
    private void _initialize()
    {
        if (_uv != null) return;

        UIScrollView uv = transform.FindChild("Scroll View").GetComponent<UIScrollView>();
        _uv = uv;

        // Cards start at (0, -68) and step 200 along x, so the sixth card sits at x = 1000.
        Vector2 pos = new Vector2(0, -68f);
        Vector2 dp = new Vector2(200, 0);

        GameObject obj = (GameObject)bundle_loader.LoadUI("obj_girl");
        _girl = new itemGirl[6];
        GameObject g;

        for (int i = 0; i < _girl.Length; i++)
        {
            g = Instantiate(obj);
            g.transform.parent = uv.transform;
            g.transform.localPosition = new Vector3(pos.x + dp.x * i, pos.y, 1f);
            g.transform.localScale = new Vector3(1f, 1f, 1f);
            _girl[i] = g.GetComponent<itemGirl>();
            _girl[i].Attach(i);
            _girl[i]._participat = on_participat_girl;
            _girl[i]._update = on_update_girl;
        }

        // Resets the scroll view after all cards are added so it starts at its first position.
        uv.ResetPosition();

        UIButton bt;

        bt = transform.FindChild("Panel").FindChild("L_BT").GetComponent<UIButton>();
        UIEventListener.Get(bt.gameObject).onClick = ButtonLeft;

        bt = transform.FindChild("Panel").FindChild("R_BT").GetComponent<UIButton>();
        UIEventListener.Get(bt.gameObject).onClick = ButtonRight;

        bt = transform.FindChild("UI_Fitout_base").FindChild("Blue_Button_01").GetComponent<UIButton>();
        UIEventListener.Get(bt.gameObject).onClick = ButtonMore;

        bt = transform.FindChild("Button_01").GetComponent<UIButton>();
        UIEventListener.Get(bt.gameObject).onClick = ButtonWork;

        bt = transform.FindChild("Button_02").GetComponent<UIButton>();
        UIEventListener.Get(bt.gameObject).onClick = ButtonTrain;

        bt = transform.FindChild("UI_INFO_01_button").GetComponent<UIButton>();
        UIEventListener.Get(bt.gameObject).onClick = ButtonAutoChange;

        bt = transform.FindChild("Q_BT ").GetComponent<UIButton>();
        UIEventListener.Get(bt.gameObject).onClick = ButtonHelp;

        _help = game_global._help.Get(this.gameObject.name);
        if (_help == null) bt.gameObject.SetActive(false);

        obj = (GameObject)bundle_loader.LoadUI("obj_item");
        // Equipment slots start at (-167, -127) and step 110 along x, so the fourth slot sits at x
        // = 163.
        pos = new Vector2(-167f, -127f);
        dp = new Vector2(110f, 0f);

        _grid = new itemGrid[4];
        for (int i = 0; i < _grid.Length; i++)
        {
            g = Instantiate(obj);
            g.transform.parent = transform;
            g.transform.localPosition = new Vector3(pos.x + dp.x * i, pos.y, 1f);
            g.transform.localScale = new Vector3(1f, 1f, 1f);
            _grid[i] = g.GetComponent<itemGrid>();
            _grid[i].update_depth(3);
            _grid[i]._call = itemCall;
            _grid[i]._kind = i + 1;
        }

        // Each skill slot gets its index, its child object under G_base02 and the same click
        // handler.
        _skill = new skill_a[4];
        _skill[0] = new skill_a(0);
        _skill[0].Attach(transform.FindChild("G_base02").FindChild("skill 1"));
        _skill[0]._update = on_update_skill;
        _skill[1] = new skill_a(1);
        _skill[1].Attach(transform.FindChild("G_base02").FindChild("skill 2"));
        _skill[1]._update = on_update_skill;
        _skill[2] = new skill_a(2);
        _skill[2].Attach(transform.FindChild("G_base02").FindChild("skill 3"));
        _skill[2]._update = on_update_skill;
        _skill[3] = new skill_a(3);
        _skill[3].Attach(transform.FindChild("G_base02").FindChild("skill 4"));
        _skill[3]._update = on_update_skill;

        UITexture tex = transform.FindChild("background").GetComponent<UITexture>();
        tex.mainTexture = (Texture)bundle_loader.LoadMap_Texture("Merce_BG");

        // Focusing the first card sets _f and runs the first redraw; every handler reading _f
        // depends on this.
        on_update_girl(_girl[0]);
    }

    /// <summary>
    /// On the first call the panel is drawn twice, once inside _initialize and once here.
    /// </summary>
    public void initialize_update()
    {
        _initialize();
        update_update();
    }

    /// <summary>
    /// Redraws the participant count, the focused mercenary's stats, its equipment slots and its
    /// skill slots from _f and PlayerData.
    /// </summary>
    private void update_update()
    {
        UILabel t;

        int Count = 0,
            limit;

        // Counts participating mercenaries only up to the first slot that is not open, so limit
        // ends as the number of leading open slots. With slots 0 to 2 open, slot 3 closed and two
        // participants, the text is filled with 2 and 3.
        for (limit = 0; limit < 6; limit++)
        {
            if (!PlayerData.MercenaryIsOpen((byte)limit)) break;
            if (PlayerData.MercenaryS.Mercenary[limit].Participat) Count++;
        }

        string ss = game_global._string.UiString("111");
        ss = game_global.update_new_line(ss);
        ss = string.Format(ss, Count, limit);

        t = transform.FindChild("Black_base").FindChild("Show_Label").GetComponent<UILabel>();
        t.text = ss;

        t = transform.FindChild("UI_Fitout_base").FindChild("HP_SP").
            FindChild("HP_GROUP").
            FindChild("h_Label").GetComponent<UILabel>();
        t.text = _f._data.Fight.MAX_HP.ToString();
        // Each stat label is written first and then replaced with "--" when _is_select is false.
        if (!_f._is_select) t.text = "--";

        t = transform.FindChild("UI_Fitout_base").FindChild("HP_SP").
            FindChild("SP_GROUP").
            FindChild("s_Label").GetComponent<UILabel>();
        t.text = _f._data.Fight.MAX_SP.ToString();
        if (!_f._is_select) t.text = "--";

        t = transform.FindChild("UI_Fitout_base").FindChild("S_Label").GetComponent<UILabel>();
        t.text = string.Format("LV:{0} {1}", PlayerData.Lv, _f._user.Name);
        if (!_f._is_select) t.text = "--";

        ss = game_global._string.UiString("113");
        ss = game_global.update_new_line(ss);
        if (!_f._is_select) ss = string.Format(ss, "--");
        else ss = string.Format(ss, _f._data.Fight.Power);

        t = transform.FindChild("UI_Fitout_base").FindChild("POWER").
            FindChild("POWER_label").GetComponent<UILabel>();
        t.text = ss;

        t = transform.FindChild("UI_Fitout_base").FindChild("Label_1 (1)").GetComponent<UILabel>();
        t.text = game_global._string.UiString("2505") + " " + _f._data.Fight.Str;
        if (!_f._is_select) t.text = game_global._string.UiString("2505") + " --";

        t = transform.FindChild("UI_Fitout_base").FindChild("Label_1").GetComponent<UILabel>();
        t.text = game_global._string.UiString("2506") + " " + _f._data.Fight.Dex;
        if (!_f._is_select) t.text = game_global._string.UiString("2506") + " --";

        t = transform.FindChild("UI_Fitout_base").FindChild("Label_1 (2)").GetComponent<UILabel>();
        t.text = game_global._string.UiString("2507") + " " + _f._data.Fight.Tac;
        if (!_f._is_select) t.text = game_global._string.UiString("2507") + " --";

        t = transform.FindChild("UI_Fitout_base").FindChild("Label_1 (3)").GetComponent<UILabel>();
        t.text = game_global._string.UiString("2508") + " " + _f._data.Fight.Def;
        if (!_f._is_select) t.text = game_global._string.UiString("2508") + " --";

        t = transform.FindChild("UI_Fitout_base").FindChild("Label_1 (4)").GetComponent<UILabel>();
        t.text = game_global._string.UiString("2528") + " " + _f._data.Fight.Criticle;
        if (!_f._is_select) t.text = game_global._string.UiString("2528") + " --";

        t = transform.FindChild("UI_Fitout_base").FindChild("Label_1 (5)").GetComponent<UILabel>();
        t.text = game_global._string.UiString("2529") + " " + _f._data.Fight.Hitablity;
        if (!_f._is_select) t.text = game_global._string.UiString("2529") + " --";

        t = transform.FindChild("UI_Fitout_base").FindChild("Label_1 (6)").GetComponent<UILabel>();
        // String 072 uses %1 and %2 placeholders for minimum and maximum damage instead of format
        // braces.
        ss = game_global._string.UiString("072");
        if (!_f._is_select)
        {
            ss = ss.Replace("%1", "--");
            ss = ss.Replace("%2", "--");
        }
        else
        {
            ss = ss.Replace("%1", _f._data.Fight.Mini_DMG.ToString());
            ss = ss.Replace("%2", _f._data.Fight.Max_DMG.ToString());
        }
        t.text = ss;

        // An empty slot (ITEM_INVALID) switches to select mode and a filled one is loaded from its
        // equipment record. The card at the same index is also reloaded.
        for (int i = 0; i < _grid.Length; i++)
        {
            _girl[i].AttachUpdate();

            if (_f._data.EquipS.EQ[i].Item_ID == game_data.ITEM_INVALID)
            {
                _grid[i].SetMode(itemGrid.Mode.M_SELECT);
            }
            else _grid[i].initialize(_f._data.EquipS.EQ[i]);
        }

        // Skill id 0 means no skill: an open slot shows empty (-2), and a closed one shows locked
        // (-1) with its unlock level.
        for (int i = 0; i < _skill.Length; i++)
        {
            int skill = _f._data.SkillS.Skill[i].ID;

            if (skill == 0)
            {
                if (PlayerData.MercenarySkillIsOpen((byte)i))
                    _skill[i].Set(-2, 0);
                else _skill[i].Set(-1, Base_Main.Data(400).N((byte)(i + 1)));
            }
            else _skill[i].Set(skill, 0);
        }
    }

    /// <summary>
    /// For each kind 1 to 4, game_data is asked for better equipment than the current entry for
    /// this occupation. An equip request is sent for each result that is not null, and each reply
    /// redraws on its own.
    /// </summary>
    void ButtonAutoChange(GameObject button)
    {
        if (!_f._is_select) return;

        for (int l = 1; l <= 4; l++)
        {
            DataType.REquip src = _f._data.EquipS.EQ[l - 1], dst;
            game_data.MoreGood_Equip(l, _f._user.Occupation, src, out dst);
            if (dst != null) NetManage.Init().SendMsg_040_001(_on_040_001, _f._data.Ind, dst.Ind);
        }
    }
}
