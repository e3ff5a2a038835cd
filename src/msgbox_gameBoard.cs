/*
 * Shows the event board: a scrolled list of active server events and a second tab with a notice
 * text. Start fills the notice label, then takes the server's event list and drops IDs 3 and
 * below. It orders the list by the configured act list when one is loaded and builds one row per
 * event. Each row is driven by an AObj that sets its picture, title and remaining time, and that
 * opens an event-specific detail box on click. OpenBoard must be called before Start runs for the
 * board to open on the notice tab.
 */
using UnityEngine;
using System.Security;
using System;

public class msgbox_gameBoard : msgbox_base
{
    /// <summary>
    /// Set to 1 by OpenBoard; read once at the end of Start to open on the notice tab.
    /// </summary>
    int _default_open;
    UIScrollView _uv1;
    UIScrollView _uv2;
    /// <summary>
    /// One entry per event row, in display order.
    /// </summary>
    AObj[] _aa;
	void Start()
	{
        UIButton ub = transform.FindChild("X_BT").GetComponent< UIButton >();
        UIEventListener.Get(ub.gameObject).onClick = ButtonClose;

        ub = transform.FindChild("UI_button_2").GetComponent< UIButton >();
        UIEventListener.Get(ub.gameObject).onClick = ButtonClose;

        _uv1 = transform.FindChild("Scroll View01").GetComponent< UIScrollView >();
        _uv1.GetComponent< UIPanel >().depth = Plane() + 2;
        _uv2 = transform.FindChild("Scroll View02").GetComponent< UIScrollView >();
        _uv2.GetComponent< UIPanel >().depth = Plane() + 2;

        UILabel ll = transform.FindChild("Scroll View02").FindChild("Label").GetComponent< UILabel >();
        ll.text = bundle_loader.GetGameBoard();
        // The label grows to fit the notice text, while its collider height is set to a fixed 3000
        // units whatever the text length.
        ll.overflowMethod = UILabel.Overflow.ResizeHeight;

        BoxCollider2D bx = ll.GetComponent< BoxCollider2D >();
        bx.size = new Vector2(bx.size.x, 3000f);

        RNet_ServerActive[] rsa = NetManage.Init()._001_103_d;
        // Without event data Start ends here, which also skips the notice-tab switch at the end.
        if (rsa == null)
            return;

        Transform st = transform.FindChild("Scroll View01").FindChild("Sprite");
        Vector2 vstep = new Vector2(0f, -170f);

        GameObject gbox = (GameObject)bundle_loader.LoadUI("obj_doing");
        GameObject gm;

        int m = 0;

        // m counts events with an ID above 3, the only ones that get rows; it sizes _aa below.
        for (int i = 0; i < rsa.Length; i++)
        {
            if (rsa[i].ID <= 3)
                continue;

            m++;
        }
        if (m == 0)
            return;


        // When the act list is loaded, nr is built in two passes. First come the events named by
        // each child's id attribute, in list order. Then come the remaining server events not yet
        // placed, in server order, until nr is full. If get_rsa returns the entries with IDs 6 and
        // 4 for a list of 6, 4 and the server sends 4, 5, 6, the result is 6, 4, 5.
        SecurityElement xml = bundle_loader._server_etc._acts;
        RNet_ServerActive[] nr = null;
        if (xml != null && xml.Children != null)
        {
            nr = new RNet_ServerActive[rsa.Length];
            int is_gs = 0;
            for (int i = 0; i < xml.Children.Count; i++)
            {
                SecurityElement ea = (SecurityElement)xml.Children[i];
                int id = 0;

                // Children whose id is missing or not an integer are skipped.
                if (int.TryParse(ea.Attribute("id"), out id) == false)
                    continue;
                
                nr[is_gs] = game_data.get_rsa(id);
                // A null lookup leaves is_gs unchanged, so the next found entry overwrites that
                // slot.
                if (nr[is_gs] == null)
                    continue;

                is_gs++;
                if (is_gs >= nr.Length)
                    break;
            }

            for (int i = 0; i < rsa.Length; i++)
            {
                int id = rsa[i].ID;

                // Entries with ID 0 are never added in this pass.
                if (id == 0)
                    continue;

                int j;
                for (j = 0; j < nr.Length; j++)
                {
                    if (nr[j] == null)
                        continue;

                    if (nr[j].ID == id)
                        break;
                }
                // j stops short of nr.Length only when this ID is already placed.
                if (j < nr.Length)
                    continue;

                if (is_gs >= nr.Length)
                    break;

                nr[is_gs] = rsa[i];
                is_gs++;
            }
        }
        else nr = rsa;

        _aa = new AObj[m];

        m = 0;
        // Null slots and IDs 3 and below are skipped, so m counts only built rows and sets each
        // row's y to -170 * m. _index keeps the position in nr, which picks the row picture.
        for (int i = 0; i < nr.Length; i++)
        {
            if (nr[i] == null)
                continue;

            if (nr[i].ID <= 3)
                continue;

            gm = GameObject.Instantiate(gbox) as GameObject;
            gm.transform.parent = st;
            gm.transform.localPosition = new Vector3(0f, vstep.y * m, 0f);
            gm.transform.localScale = new Vector3(1f, 1f, 1f);

            AObj asd = new AObj();
            asd._tf = gm.transform;
            asd._parent = this;
            asd._rsa = nr[i];
            asd._index = i;
            asd.apply();
            _aa[m] = asd;
            m++;
        }

        // Scrolls the event list back to its start once the rows are added.
        _uv1.ResetPosition();
        if (_default_open == 1)
        {
            UIToggle ut = transform.FindChild("UI_ToggleBT_1").GetComponent< UIToggle >();
            ut.startsActive = false;
            ut = transform.FindChild("UI_ToggleBT_2").GetComponent< UIToggle >();
            ut.startsActive = true;
            ut.value = true;

            _uv1.gameObject.SetActive(false);
            _uv2.gameObject.SetActive(true);
        }
	}

    /// <summary>
    /// Asks for the board to open on the notice tab; this only takes effect when called before
    /// Start.
    /// </summary>
    public void OpenBoard()
    {
        _default_open = 1;
    }
    /// <summary>
    /// Comparison for act entries by their start attribute, which holds six comma-separated
    /// integers for year, month, day, hour, minute and second. It returns 1 when o2 starts later,
    /// so a sort puts the latest start first. Fewer than six parts throws IndexOutOfRangeException,
    /// and a non-numeric part throws FormatException.
    /// </summary>
    private int SortByLayer(SecurityElement o1, SecurityElement o2)
    {
        DateTime dt1, dt2;
        string[] sa;

        sa = o1.Attribute("start").Split(',');
        dt1 = new DateTime(int.Parse(sa[0]), int.Parse(sa[1]), int.Parse(sa[2]), int.Parse(sa[3]), int.Parse(sa[4]), int.Parse(sa[5]));
        sa = o2.Attribute("start").Split(',');
        dt2 = new DateTime(int.Parse(sa[0]), int.Parse(sa[1]), int.Parse(sa[2]), int.Parse(sa[3]), int.Parse(sa[4]), int.Parse(sa[5]));
        
        if (dt2 > dt1)
        {
            return 1;
        }
        else if (dt2 < dt1)
        {
            return -1;
        }

        return 0;
    }

	
	void Update()
	{
	}

    /// <summary>
    /// Binds one event row to its server event. apply fills the row and hooks its button, and
    /// ButtonClick opens and fills the detail box for that event ID, whose buttons lead on to the
    /// store or the fund purchase.
    /// </summary>
    class AObj
    {
        public msgbox_gameBoard _parent;
        public Transform _tf;
        public RNet_ServerActive _rsa;
        /// <summary>
        /// Set only for event 4, and _mc_p only for event 6; ButtonClick reads them for the same
        /// IDs.
        /// </summary>
        public TAE_FristAddCash _addcash_p;
        public TAE_MonthCard _mc_p;
        /// <summary>
        /// The detail box opened last. Store and confirmation boxes open on top of it, and a
        /// completed fund purchase closes it.
        /// </summary>
        public msgbox_base _lastOpen;
        /// <summary>
        /// Remaining-time text built in apply and reused in the detail box.
        /// </summary>
        public string _timeString;

        public int _index;

        public void apply()
        {
            TAE_FristAddCash tf = null;

            _mc_p = null;

            UILabel ul;

            UITexture ut = _tf.FindChild("PIC").GetComponent<UITexture>();
            string s;

            // The row picture cycles through six images by position: index 7 gives hit 1 and loads
            // board_5_00.
            int hit = _index % 6;
            s = string.Format("board_{0}_00", 4 + hit);
            ut.mainTexture = (Texture)bundle_loader.LoadEtc(s);

            // Each event ID from 4 to 12 keeps its data in _rsa.Event.Item as a different type,
            // cast here to read the title; any other ID leaves the title label untouched.
            if (_rsa.ID == 4)
            {
                tf = (TAE_FristAddCash)_rsa.Event.Item;
                _addcash_p = tf;

                ul = _tf.FindChild("Event_title").GetComponent< UILabel >();
                ul.text = tf.Title;
            }
            if (_rsa.ID == 5)
            {
                ul = _tf.FindChild("Event_title").GetComponent<UILabel>();
                ul.text = ((TAE_Vip)_rsa.Event.Item).Title;
            }
            if (_rsa.ID == 6)
            {
                _mc_p = (TAE_MonthCard)_rsa.Event.Item;

                ul = _tf.FindChild("Event_title").GetComponent< UILabel >();
                ul.text = _mc_p.Title;
            }
            if (_rsa.ID == 7)
            {
                ul = _tf.FindChild("Event_title").GetComponent<UILabel>();
                ul.text = ((TAE_LvUpGo)_rsa.Event.Item).Title;
            }
            if (_rsa.ID == 8)
            {
                ul = _tf.FindChild("Event_title").GetComponent<UILabel>();
                ul.text = ((TAE_FullCash)_rsa.Event.Item).Title;
            }
            if (_rsa.ID == 9)
            {
                ul = _tf.FindChild("Event_title").GetComponent<UILabel>();
                ul.text = ((TAE_CashDay)_rsa.Event.Item).Title;
            }
            if (_rsa.ID == 10)
            {
                ul = _tf.FindChild("Event_title").GetComponent<UILabel>();
                ul.text = ((TAE_LvUpFund)_rsa.Event.Item).Title;
            }
            if (_rsa.ID == 11)
            {
                ul = _tf.FindChild("Event_title").GetComponent<UILabel>();
                ul.text = ((TAE_BuyElit)_rsa.Event.Item).Title;
            }
            if (_rsa.ID == 12)
            {
                ul = _tf.FindChild("Event_title").GetComponent<UILabel>();
                ul.text = ((TAE_FristBuyCash)_rsa.Event.Item).Title;
            }


            TimeSpan ts;
            // Time left until the event ends by server time, shown as days, hours and minutes
            // through format string 189. For example, 1 day 2 hours 30 minutes gives 1, 2 and 30.
            // A past end date gives negative parts.
            ts = _rsa.EndDate - PlayerData.Init().ServerTime;
            s = string.Format(game_global._string.UiString("189"), ts.Days, ts.Hours, ts.Minutes);

            ul = _tf.FindChild("SubTitle").GetComponent<UILabel>();
            ul.text = s;
            ul.color = new Color(1f, 0f, 0f);

            _timeString = s;

            // Assigning onClick replaces any handler already on the button.
            UIEventListener.Get(_tf.FindChild("UI_button_1").gameObject).onClick = ButtonClick;
        }

        void ButtonClick(GameObject button)
        {
            // If no box is returned, the click does nothing.
            msgbox_base mp = UI_Msgbox.MsgBox_Board(_parent, _rsa.ID);
            if (mp == null)
                return;

            _lastOpen = mp;

            string s;
            // Detail pictures follow board_{ID}_01, with _02 and _03 for the extra pictures of IDs
            // 7, 9 and 10.
            s = string.Format("board_{0}_01", _rsa.ID);


            string al;
            // IDs 4 and 6 share the msgbox_board_4 layout and differ only in which stored data
            // supplies the title.
            if (_rsa.ID == 4)
            {
                msgbox_board_4 m4 = (msgbox_board_4)mp;

                m4.Initialize();
                m4._title.text = _addcash_p.Title;

                m4._texture.mainTexture = (Texture)bundle_loader.LoadEtc(s);
                m4._time.text = _timeString;
                UIEventListener.Get(m4._btn.gameObject).onClick = _open_storeValue;
            }
            if (_rsa.ID == 6)
            {
                msgbox_board_4 mm = (msgbox_board_4)mp;
                mm.Initialize();
                mm._title.text = _mc_p.Title;

                mm._texture.mainTexture = (Texture)bundle_loader.LoadEtc(s);
                mm._time.text = _timeString;
                UIEventListener.Get(mm._btn.gameObject).onClick = _open_storeValue;
            }
            if (_rsa.ID == 7)
            {
                msgbox_actlvup mm = (msgbox_actlvup)mp;
                mm.Initialize();

                mm._pic1.mainTexture = (Texture)bundle_loader.LoadEtc(s);
                mm._btn1.gameObject.SetActive(false);

                s = game_global._string.UiString("2670");
                s = string.Format(s, PlayerData.Lv);
                // [FF0000]...[-] is NGUI color markup, so the remaining time is shown in red above
                // the level line.
                al = string.Format("[FF0000]{0}[-]", _timeString);
                mm._txt1.text = al + "\n" + s;

                //추가 자료
                s = string.Format("board_{0}_02", _rsa.ID);
                mm.AttachPic(s);

                // A mark goes at x 58 and y 95 + 155 * i for each Info entry whose Flag_I is set,
                // so the third entry (i = 2) is marked at y 405.
                Vector2 v1 = new Vector2(58, 95);
                Vector2 vp = new Vector2(0, 155);

                TAE_LvUpGo d = (TAE_LvUpGo)_rsa.Event.Item;
                for (int i = 0; i < d.Info.Length; i++)
                {
                    if (PlayerData.FlagS_Infinity(d.Info[i].Flag_I) == true)
                    {
                        mm.AddPic(v1.x, v1.y + vp.y * i);
                    }
                }
            }

            // IDs 8, 11 and 12 are filled by UI_Msgbox helpers.
            if (_rsa.ID == 8)
                UI_Msgbox.MsgBox_Rsa8(mp, _rsa);

            if (_rsa.ID == 9)
            {
                msgbox_actlvup mm = (msgbox_actlvup)mp;
                mm.Initialize();

                mm._pic1.mainTexture = (Texture)bundle_loader.LoadEtc(s);
                mm._btn1.gameObject.SetActive(true);

                UIEventListener.Get(mm._btn1.gameObject).onClick = _open_storeValue;

                TAE_CashDay d = (TAE_CashDay)_rsa.Event.Item;

                s = game_global._string.UiString("2672");
                // The amount shown comes from the temporary flag named by Flag_T_Point.
                int ia = PlayerData.FlagS_Temporary(d.Flag_T_Point);
                s = string.Format(s, ia);
                al = string.Format("[FF0000]{0}[-]", _timeString);
                mm._txt1.text = al + "\n" + s;

                s = string.Format("board_{0}_02", _rsa.ID);
                mm.AttachPic(s);

                Vector2 v1 = new Vector2(78, 97);
                Vector2 vp = new Vector2(0, 154);

                // Info may be null, and then no marks are added; spacing is 154 units from y 97.
                if (d.Info != null)
                {
                    for (int i = 0; i < d.Info.Length; i++)
                    {
                        if (PlayerData.FlagS_Infinity(d.Info[i].Flag_I) == true)
                        {
                            mm.AddPic(v1.x, v1.y + vp.y * i);
                        }
                    }
                }
            }
            if (_rsa.ID == 10)
            {
                msgbox_lvupg mb = (msgbox_lvupg)mp;

                mb.Initialize();

                mb._pic1.mainTexture = (Texture)bundle_loader.LoadEtc(s);
                s = string.Format("board_{0}_02", _rsa.ID);
                mb._pic2.mainTexture = (Texture)bundle_loader.LoadEtc(s);

                s = string.Format("board_{0}_03", _rsa.ID);
                mb.AttachPic(s);

                al = string.Format("[FF0000]{0}[-]", _timeString);
                s = game_global._string.UiString("2670");
                s = string.Format(s, PlayerData.Lv);
                mb._txt.text = al + "\n" + s;

                mb._btn_txt.text = game_global._string.UiString("2679");
                UIEventListener.Get(mb._btn.gameObject).onClick = _open_storeValue_1;

                TAE_LvUpFund d = (TAE_LvUpFund)_rsa.Event.Item;

                // Until the fund flag is set, the box stays as built, without SetEnable and
                // without marks.
                if (PlayerData.FlagS_Infinity(d.Flag_I) == false)
                    return;

                mb.SetEnable(true);

                Vector2 v1 = new Vector2(71, 74);
                Vector2 vp = new Vector2(0, 157);

                if (d.Info != null)
                {
                    for (int i = 0; i < d.Info.Length; i++)
                    {
                        if (PlayerData.FlagS_Infinity(d.Info[i].Flag_I) == true)
                        {
                            mb.AddPic(v1.x, v1.y + vp.y * i);
                        }
                    }
                }
            }


            if (_rsa.ID == 11)
                UI_Msgbox.MsgBox_Rsa11(mp, _rsa);

            if (_rsa.ID == 12)
                UI_Msgbox.MsgBox_Rsa12(mp, _rsa);
        }

        /// <summary>
        /// Buy-button handler for the level-up fund. An already set fund flag only shows message
        /// 089. A VIP level below VIP_Limit opens the store with text 2680. Otherwise it asks for
        /// confirmation with the price and continues in _open_storeValue_1_0.
        /// </summary>
        void _open_storeValue_1(GameObject button)
        {
            TAE_LvUpFund d = (TAE_LvUpFund)_rsa.Event.Item;

            string s;

            if (PlayerData.FlagS_Infinity(d.Flag_I) == true)
            {
                s = game_global._string.Flog("089");
                game_global.fast_log(s, 1f, 0f, 0f);
                return;
            }

            if (PlayerData.VIP < d.VIP_Limit)
            {
                msgbox_base mp = UI_Msgbox.MsgBox_StoreValue(_lastOpen);

                s = game_global._string.UiString("2680");
                UI_Msgbox.MsgBox_Text(mp, string.Empty, s, null);
                return;
            }


            // The flag is known to be unset here, since the set case returned above.
            if (PlayerData.FlagS_Infinity(d.Flag_I) == false)
            {
                s = game_global._string.UiString("2681");
                s = string.Format(s, d.Price);
                UI_Msgbox.MsgBox_Talk(_lastOpen, string.Empty, s, _open_storeValue_1_0);
                return;

            }
        }
        void _open_storeValue_1_0()
        {
            TAE_LvUpFund d = (TAE_LvUpFund)_rsa.Event.Item;

            string s;

            // Cash equal to the price passes; less shows message 078 and stops.
            if (PlayerData.Cash < d.Price)
            {
                s = game_global._string.Flog("078");
                game_global.fast_log(s, 1f, 0f, 0f);
                return;
            }


            s = game_global._string.Flog("057");
            game_global.fast_log(s, 0f, 1f, 0f);
            // The purchase request has no reply handler, and the detail box is closed right after
            // sending.
            NetManage.Init().SendMsg_070_010(null);
            _lastOpen.ButtonClose(null);
        }


        /// <summary>
        /// Opens the store box on top of the last detail box; used by the buttons of IDs 4, 6 and
        /// 9.
        /// </summary>
        void _open_storeValue(GameObject button)
        {
            msgbox_base mp = UI_Msgbox.MsgBox_StoreValue(_lastOpen);
        }
    }
}
