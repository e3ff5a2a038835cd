/*
 * Drives a seven-day event window: Start builds 15 item rows from a loaded prefab and four gift
 * buttons, then update_update fills them for one day. The first day shown is the player's creation
 * day plus one, capped at 7, and the left/right buttons move between that day and day 7. Rows show
 * WeekActive_Main items for the chosen day and enable their action button only on the current day.
 * A completion figure then sets the progress bar and lights gift buttons according to fixed
 * ranges.
 */
using UnityEngine;

public class msgbox_7day : MonoBehaviour {
    public msgbox_7day_0 _ppa;

    /// <summary>
    /// One item row; apply fills its labels and button from an RItem, or hides the row when given
    /// null.
    /// </summary>
    class obj_a {
        public Transform _tf;
        public msgbox_7day _parent;

        WeekActive_Main.RItem _rp = null;

        public void apply(WeekActive_Main.RItem rp, bool nowday) {
            _rp = rp;
            if (_rp == null) {
                _tf.gameObject.SetActive(false);
                return;
            }
            _tf.gameObject.SetActive(true);

            UILabel label = _tf.FindChild("item_info_1").GetComponent<UILabel>();
            label.text = _rp.Name;

            string discription = game_global._string.UiString("248");
            discription = string.Format(discription, _rp.N1);
            label = _tf.FindChild("item_info_2").GetComponent<UILabel>();
            label.text = discription;

            discription = _rp.Discriptio;
            // For ActiveNo 6 through 15 on the current day, a progress line is added as current
            // count over the item's Time value, e.g. "3/5".
            if (_rp.ActiveNo >= 6 && _rp.ActiveNo <= 15 && nowday) {
                discription += "\n";
                discription += string.Format("{0}/{1}", PlayerData.DayFlagS_Temporary(_rp.DayFlag_T), _rp.Time);
            }
            label = _tf.FindChild("item_info_3").GetComponent<UILabel>();
            label.text = discription;

            UIButton b = _tf.FindChild("check_button_1").GetComponent<UIButton>();
            label = b.FindChild("check_Label").GetComponent<UILabel>();

            _tf.FindChild("check_button_1").FindChild("Sh_G").gameObject.SetActive(false);
            if (nowday) {
                b.gameObject.SetActive(true);

                // DayFlagS_Infinity on the item's DayFlag_I chooses the button: true shows string
                // 249 in the blue style, false shows string 256 in the error style.
                if (PlayerData.DayFlagS_Infinity(_rp.DayFlag_I)) {
                    label.text = game_global._string.UiString("249");
                    game_data.setButton_blue(b);
                } else {
                    label.text = game_global._string.UiString("256");
                    game_data.setButton_error(b);
                }
            } else {
                b.gameObject.SetActive(false);
            }
        }
    };

    /// <summary>
    /// One gift button; a click opens a text box built from string 258 with the _per completion
    /// value and the gift's description, both set by update_update.
    /// </summary>
    class gift_a {
        public Transform _tf;
        public msgbox_7day _parent;
        public int _gift;
        public int _per;

        public void init() {
            UIEventListener.Get(_tf.gameObject).onClick = ButtonClick;
        }
        void ButtonClick(GameObject button) {
            string desc = game_global._string.UiString("258");
            desc = game_global.update_new_line(desc);
            desc = string.Format(desc, _per, GiftMgr.Data(_gift).Desc);
            UI_Msgbox.MsgBox_Text(_parent._ppa, string.Empty, desc, null);
        }

        /// <summary>
        /// True shows the check mark and shine at full colour; false hides them and dims the button
        /// to half brightness.
        /// </summary>
        public void apply(bool b) {
            UISprite s = _tf.GetComponent<UISprite>();
            UISprite s_ok = _tf.FindChild("ok_check").GetComponent<UISprite>();
            s_ok.gameObject.SetActive(b);
            _tf.FindChild("Shiny_G 1").gameObject.SetActive(b);

            if (b) {
                s.color = new Color(1f, 1f, 1f);
            }else{
                s.color = new Color(0.5f, 0.5f, 0.5f);
            }
        }
    };

    /// <summary>
    /// Item rows, gift buttons, and the day currently shown (1 to 7).
    /// </summary>
    obj_a[] _aa;
    gift_a[] _ga;
    int _currday;

    // Use this for initialization
    void Start() {
        //! left, right.
        UIButton b = transform.FindChild("left").GetComponent<UIButton>();
        UIEventListener.Get(b.gameObject).onClick = ButtonLeft;
        b = transform.FindChild("right").GetComponent<UIButton>();
        UIEventListener.Get(b.gameObject).onClick = ButtonRight;

        Transform t = transform.FindChild("v1");
        UIScrollView sv = t.FindChild("View_1").GetComponent<UIScrollView>();
        // Puts the scroll panel's depth 3 above the owning dialog's plane.
        sv.GetComponent<UIPanel>().depth = _ppa.Plane()+3;

        Transform sp_Tf = t.FindChild("View_1").FindChild("Sprite01");
        Vector2 pp = new Vector2(0f, -150f);

        // Rows are stacked 150 units apart downward, so row i sits at y = -150·i, e.g. row 3 at
        // -450.
        _aa = new obj_a[15];
        GameObject gg = (GameObject)bundle_loader.LoadUI("obj_7da");
        {
            for (int i = 0; i < _aa.Length; i++) {
                GameObject g = Instantiate(gg) as GameObject;
                g.transform.parent = sp_Tf;
                g.transform.localPosition = new Vector3(0f, pp.y * i, 1f);
                g.transform.localScale = new Vector3(1f, 1f, 1f);
                _aa[i] = new obj_a();
                _aa[i]._tf = g.transform;
                _aa[i]._parent = this;
            }
        }

        string[] s = { "Gift_01_button", "Gift_01_button (1)", "Gift_01_button (2)", "Gift_01_button (3)" };

        _ga = new gift_a[4];
        for (int i = 0; i < _ga.Length; i++) {
            _ga[i] = new gift_a();
            _ga[i]._tf = transform.FindChild("v1").FindChild("Gift_BT").FindChild(s[i]);
            _ga[i]._parent = this;
            _ga[i].init();
        }

        // CreateDay 0 opens day 1; CreateDay 6 or more opens day 7.
        if (PlayerData.CreateDay >= 7){
            update_update(7);
        }else{
            update_update(PlayerData.CreateDay + 1);
        }
    }

    void ButtonLeft(GameObject button){
        // Steps back only while the previous day is not before CreateDay + 1; e.g. CreateDay 2 and
        // day 5 goes to 4, while day 3 stays.
        if(PlayerData.CreateDay+ 1 <= (_currday-1)){
            update_update(_currday - 1);
        }
    }
    void ButtonRight(GameObject button) {
        if(_currday + 1 <= 7){
            update_update(_currday + 1);
        }
    }

    /// <summary>
    /// Redraws the whole window for the given day; it relies on Start having filled _aa and _ga.
    /// </summary>
    void update_update(int day){
        _currday = day;

        UILabel label = transform.FindChild("Day_Label").GetComponent<UILabel>();
        string ss = game_global._string.UiString("2700");
        ss = string.Format(ss, day);
        label.text = ss;

        WeekActive_Main.RData d = WeekActive_Main.Data(day);

        // Every row is cleared first so rows past the day's item count stay hidden; the second
        // loop fills at most 15 items.
        for (int i = 0; i < _aa.Length; i++) {
            // The flag is true only when day equals CreateDay + 1, i.e. the current day.
            _aa[i].apply(null, (PlayerData.CreateDay ==(day-1)));
        }
        for (int i = 0; i < d.ItemS.Length && i < _aa.Length; i++) {
            _aa[i].apply(d.ItemS[i], (PlayerData.CreateDay == (day - 1)));
        }

        //! Check
        transform.FindChild("v1").FindChild("View_1").GetComponent<UIScrollView>().ResetPosition();

        //! left, right.
        Transform tf_left = transform.FindChild("left");
        tf_left.gameObject.SetActive(true);
        Transform tf_right = transform.FindChild("right");
        tf_right.gameObject.SetActive(true);

        // Arrows hide at the ends of the browsable range.
        if (day == (PlayerData.CreateDay + 1)) {
            tf_left.gameObject.SetActive(false);
        }
        if (day >= 7) {
            tf_right.gameObject.SetActive(false);
        }


        bool is_day = (day == (PlayerData.CreateDay + 1));        
        if (is_day){
            label = transform.FindChild("v1").FindChild("Black_base").FindChild("Count_Label_1").GetComponent<UILabel>();
            label.text = game_global._string.UiString("419");
        }else{
            label = transform.FindChild("v1").FindChild("Black_base").FindChild("Count_Label_1").GetComponent<UILabel>();
            label.text = game_global._string.UiString("420");
        }
        // Completion comes from temporary day flag 30216 and counts only on the current day; any
        // other day shows 0.
        int per = PlayerData.DayFlagS_Temporary(30216);
        if (!is_day) {
            per = 0;
        }

        label = transform.FindChild("v1").FindChild("Black_base").FindChild("Count_Label_2").GetComponent<UILabel>();
        label.text = string.Format("{0}", per);

        UISprite sp = transform.FindChild("v1").FindChild("OK_BAR").FindChild("bar_NG").FindChild("bar_OK").GetComponent<UISprite>();
        sp.gameObject.SetActive(true);

        // Every gift starts dimmed and takes its reward ID from set i + 1 at index day - 1 (day 1
        // uses index 0), plus that set's completion value for the click text.
        for(int i=0; i<_ga.Length; i++){
            WeekActive_Main.RSet s = WeekActive_Main.Set(i + 1);
            _ga[i].apply(false);
            _ga[i]._gift = s.RewardID[day-1];
            _ga[i]._per = s.Completion;
        }

        // Fixed ranges pick the bar width and lit gifts: e.g. per 80 falls in 75 to 99, lights
        // gifts 0 and 1 and scales the bar to 0.675; 150 or more lights all four at full width.
        if (per == 0) {
            sp.transform.localScale = new Vector3(0f, 1f, 1f);
        } else if (per < 50) {
            sp.transform.localScale = new Vector3(0.125f, 1f, 1f);
        } else if (per < 75) {
            _ga[0].apply(true);
            sp.transform.localScale = new Vector3(0.375f, 1f, 1f);
        } else if (per < 100) {
            _ga[0].apply(true);
            _ga[1].apply(true);
            sp.transform.localScale = new Vector3(0.675f, 1f, 1f);
        } else if (per < 150) {
            _ga[0].apply(true);
            _ga[1].apply(true);
            _ga[2].apply(true);
            sp.transform.localScale = new Vector3(0.875f, 1f, 1f);
        } else {
            _ga[0].apply(true);
            _ga[1].apply(true);
            _ga[2].apply(true);
            _ga[3].apply(true);
            sp.transform.localScale = new Vector3(1f, 1f, 1f);
        }
    }

	// Update is called once per frame
	void Update () {
	}
}
