/*
 * Shows the player's arena challenge screen, with the player's own row and up to five opponent
 * rows filled from the RNet_ChallengeRoleS held in _d. Start wires the buttons, fills the player's
 * row and calls update_aobj, which reads _d, so _d must be set before Start runs. Each opponent
 * row belongs to a nested aobj, which handles the icon tap, buying more challenges, clearing the
 * cooldown and starting a battle. Update recomputes the remaining cooldown every frame into
 * _isCoolDown, and the rows read that value when a fight is requested. The refresh and ranking
 * buttons send server requests, and their callbacks redraw from the replies.
 */
using System;
using UnityEngine;

public class msgbox_pvp : msgbox_base
{
    /// <summary>
    /// Seconds left until _d.CoolDown, rewritten by Update each frame from server time. A value of
    /// zero or less means no cooldown.
    /// </summary>
    public double _isCoolDown = 0;
    /// <summary>
    /// The current challenge list, with opponents in DataS, the player's SelfRank and CoolDown. It
    /// is replaced by the reply to a refresh.
    /// </summary>
    public RNet_ChallengeRoleS _d;

    void Start()
    {
        UIButton btnx = transform.FindChild("X_BT").GetComponent<UIButton>();
        UIEventListener.Get(btnx.gameObject).onClick = ButtonClose;

        btnx = transform.FindChild("UI_top_button_1").GetComponent<UIButton>();
        UIEventListener.Get(btnx.gameObject).onClick = ButtonReward;
        
        btnx = transform.FindChild("UI_top_button_2").GetComponent<UIButton>();
        UIEventListener.Get(btnx.gameObject).onClick = ButtonShop;
        
        btnx = transform.FindChild("UI_top_button_3").GetComponent<UIButton>();
        UIEventListener.Get(btnx.gameObject).onClick = ButtonViewSort;

        btnx = transform.FindChild("UI_button").GetComponent<UIButton>();
        UIEventListener.Get(btnx.gameObject).onClick = ButtonRefresh;
        UILabel urlabel = btnx.FindChild("CO_Label").GetComponent<UILabel>();
        urlabel.text = game_global._string.UiString("237");

        UILabel ilabel = transform.FindChild("info_2").GetComponent<UILabel>();
        ilabel.text = string.Format(game_global._string.UiString("236"), 3);

        // Fills the player's own row from PlayerData. Rank and reward are filled later in
        // update_aobj, because they come from _d.
        UISprite ch = transform.FindChild("obj_sortCustom_1").FindChild("CH").GetComponent<UISprite>();
        game_data.icon_occupation(ch, PlayerData.Occupation);
        ilabel = transform.FindChild("obj_sortCustom_1").FindChild("LV").GetComponent<UILabel>();
        ilabel.text = string.Format("LV {0}", PlayerData.Lv);
        ilabel = transform.FindChild("obj_sortCustom_1").FindChild("item_info_1").GetComponent<UILabel>();
        ilabel.text = string.Format("[FFC600FF]{0}[-]", PlayerData.Nick);
        ilabel = transform.FindChild("obj_sortCustom_1").FindChild("item_info_3").GetComponent<UILabel>();
        ilabel.text = string.Format(game_global._string.UiString("239"), PlayerData.Power);

        _txtCooldown = transform.FindChild("info_1").GetComponent<UILabel>();
        _uv = transform.FindChild("Sprite").GetComponent<UIScrollView>();
        // Puts the opponent scroll panel three depth steps above Plane().
        _uv.GetComponent<UIPanel>().depth = Plane() + 3;

        // One row object for each of the five fixed slot transforms that update_aobj looks up.
        _aa = new aobj[5];
        _aa[0] = new aobj();
        _aa[1] = new aobj();
        _aa[2] = new aobj();
        _aa[3] = new aobj();
        _aa[4] = new aobj();

        update_aobj();
    }

    /// <summary>
    /// Binds one opponent slot to its data and handles every action started from that slot.
    /// </summary>
    private class aobj
    {
        private RNet_ChallengeRole _d;
        private msgbox_pvp _parent;
        public aobj()
        {

        }
        /// <summary>
        /// A null entry hides the slot and stops there, so later clicks never reach a row without
        /// data. Otherwise it fills the labels and rebinds the icon and knife handlers.
        /// </summary>
        public void attach(msgbox_pvp parent, Transform tf, RNet_ChallengeRole d)
        {
            _parent = parent;
            _d = d;
            
            if (_d == null)
            {
                tf.gameObject.SetActive(false);
                return;
            }
            
            // The reward shown is the one for the opponent's rank, meaning what holding that rank
            // pays.
            DataType.Reward_Challenge rc = PlayerData.GetRewardForChallenge(d.Rank);
            
            UILabel lll = tf.FindChild("item_info_1").GetComponent<UILabel>();
            lll.text = d.Nick;
            lll = tf.FindChild("item_info_2").GetComponent<UILabel>();
            lll.text = string.Format(game_global._string.UiString("238"), d.Rank);
            lll = tf.FindChild("item_info_3").GetComponent<UILabel>();
            lll.text = string.Format(game_global._string.UiString("239"), d.Power);
            lll = tf.FindChild("item_info_4").GetComponent<UILabel>();
            lll.text = game_data.pvp_reward_toString(rc.Cash, rc.Honor, rc.Reputation);
            lll = tf.FindChild("LV").GetComponent<UILabel>();
            lll.text = string.Format("LV {0}", d.Lv);

            UISprite ch = tf.FindChild("CH").GetComponent<UISprite>();
            UIEventListener.Get(ch.gameObject).onClick = _ch_icon;
            game_data.icon_occupation(ch, d.Occupation);

            UIButton btnx = tf.FindChild("Knife").GetComponent<UIButton>();
            UIEventListener.Get(btnx.gameObject).onClick = ButtonPlay;
        }


        //--_002_100
        private void _on_002_020(int res, object o)
        {
            if (res != 0)
                return;

            // The reply object is the opponent's base info. It goes to the character box together
            // with this row's ID.
            msgbox_base g = UI_Msgbox.MsgBox_CharInfo(_parent);
            msgbox_charInfo ci = g.GetComponent<msgbox_charInfo>();
            ci._data = (RNet_PlayerBaseInfo)o;
            ci._pid = this._d.ID;
        }
        /// <summary>
        /// NPC opponents only show a log message, because no player info request is sent for them.
        /// </summary>
        private void _ch_icon(GameObject button)
        {
            if (_d.IsNpc)
            {
                game_global.fast_log(game_global._string.Flog("042"), 1.0f, 0.0f, 0.0f);
                return;
            }

            NetManage.Init().SendMsg_002_020(_on_002_020, _d.ID);
        }
        /// <summary>
        /// Buys one challenge if cash covers the price and closes the talk box. Otherwise it shows
        /// message 321 and leaves the box open.
        /// </summary>
        private void _buy_one(msgbox_talk button)
        {
            if (PlayerData.Cash < PlayerData.BuyOneChallengeTimeNeedCash)
            {
                string sss = game_global._string.UiString("321");
                game_global.fast_log(sss, 1.0f, 0.0f, 0.0f);
            }
            else
            {
                PlayerData.BuyOneChallengeTime();
                button.ButtonClose(null);
            }
        }
        private void _buy_five(msgbox_talk button)
        {
            if (PlayerData.Cash < PlayerData.BuyFiveChallengeTimeNeedCash)
            {
                string sss = game_global._string.UiString("321");
                game_global.fast_log(sss, 1.0f, 0.0f, 0.0f);
            }
            else
            {
                PlayerData.BuyFiveChallengeTime();
                button.ButtonClose(null);
            }
        }
        /// <summary>
        /// Pays to clear the cooldown when cash covers the price.
        /// </summary>
        private void _enter_use_cash()
        {
            if (PlayerData.Cash < PlayerData.BuyClearChallengeCoolTimeNeedCash)
            {
                string sss = game_global._string.UiString("321");
                game_global.fast_log(sss, 1.0f, 0.0f, 0.0f);
            }
            else
            {
                PlayerData.BuyClearChallengeCoolTime(_100_001_a);
                // Moves the local cooldown to two seconds ahead. _isCoolDown then falls below 3
                // and further knife taps are ignored while the request is pending.
                _parent._d.CoolDown = PlayerData.Init().ServerTime.AddSeconds(2);
            }    
        }
        /// <summary>
        /// On success it zeroes _isCoolDown and calls ButtonPlay at once. That call sees 0 and goes
        /// on to the challenge count check, before Update recomputes the value from CoolDown.
        /// </summary>
        private void _100_001_a(int res, object o)
        {
            if (res == 0)
            {
                _parent._isCoolDown = 0;
                this.ButtonPlay(null);
            }
        }


        /// <summary>
        /// Checks cooldown first, then the remaining challenge count, and only then starts the
        /// battle.
        /// </summary>
        private void ButtonPlay(GameObject button)
        {
            string ccccc;

            if (_parent._isCoolDown > 0)
            {
                //-> Use cash
                if (_parent._isCoolDown < 3)
                    return;
                else
                {
                    ccccc = string.Format(game_global._string.UiString("243"), PlayerData.BuyClearChallengeCoolTimeNeedCash);
                    UI_Msgbox.MsgBox_Talk(_parent, game_global._string.Flog("040"), ccccc, _enter_use_cash);
                    return;
                }
            }

            // With no challenges left, it offers the two purchase options instead of fighting.
            if (PlayerData.ChallengeTime() == 0)
            {
                //-> Buy
                ccccc = string.Format(game_global._string.UiString("244"), PlayerData.BuyOneChallengeTimeNeedCash, PlayerData.BuyFiveChallengeTimeNeedCash);
                // The talk box opens empty and is then filled by hand, so that both buttons can
                // carry their own purchase handlers.
                msgbox_base g = UI_Msgbox.MsgBox_Talk(_parent, string.Empty, string.Empty, (msgbox_talk.callback_enter)null);
                msgbox_talk mt = g.GetComponent<msgbox_talk>();
                mt.Initialize();
                mt._ctitle.text = game_global._string.Flog("040");
                mt._clabel.text = ccccc;

                ccccc = string.Format(game_global._string.UiString("245"), 1);
                // Enter buys one challenge and cancel buys five, with each label formatted from
                // string 245.
                mt.setEnter("count_45_yellow", ccccc, _buy_one);
                ccccc = string.Format(game_global._string.UiString("245"), 5);
                mt.setCancel("count_45_yellow", ccccc, _buy_five);
                return;
            }

            //-> Into pvp-battle
            ccccc = string.Format(game_global._string.Flog("041"), this._d.Nick.Trim());
            // Queues a type 4 attack, using this opponent's trimmed nick in the title and its Ind
            // as the target.
            battle_ctrl._nextAttackInfo.Type(4, ccccc);
            battle_ctrl._nextAttackInfo.Push(_d.Ind);

            UIBase.addComa("change page battle", 0.25f);
            _parent.ButtonClose(null);
            // Closes both this box and its _back box before the scene change.
            _parent._back.ButtonClose(null);
        }
    }


    /// <summary>
    /// On success it replaces _d and redraws every slot and the player's rank row.
    /// </summary>
    private void _on_035_050(int res, object o)
    {
        if (res != 0)
            return;
        _d = (RNet_ChallengeRoleS)o;
        update_aobj();
    }
    private void ButtonReward(GameObject button)
    {
        UI_Msgbox.MsgBox_PvpReward(this);
    }
    private void ButtonRefresh(GameObject button)
    {
        NetManage.Init().SendMsg_035_050(_on_035_050);
    }
    /// <summary>
    /// _type 1 is set on the shop component after it opens.
    /// </summary>
    private void ButtonShop(GameObject button)
    {
        msgbox_base b = UI_Msgbox.MsgBox_Shop(this);
        msgbox_shop ms = b.GetComponent<msgbox_shop>();
        ms._type = 1;
    }

    //-- 001_220
    private void _on_001_220(int res, object o)
    {
        if (res != 0)
            return;

        // The reply is an object array, and its fourth element holds the ranking list.
        object[] aaa = (object[])o;
        RNet_ChallengeRankS rr = (RNet_ChallengeRankS)aaa[3];

        msgbox_base g = UI_Msgbox.MsgBox_SortCustom(this);
        msgbox_customSort sort = g.GetComponent<msgbox_customSort>();
        sort.Detail();

        // The three buttons of the sort box are hidden, so the box only shows the list.
        sort._btn[0].gameObject.SetActive(false);
        sort._btn[1].gameObject.SetActive(false);
        sort._btn[2].gameObject.SetActive(false);

        sort._title.text = game_global._string.UiString("246");
        sort._info[0].text = game_global._string.UiString("171");
        // The player's rank comes from the current _d, not from the ranking reply.
        sort._info[1].text = string.Format("{0} {1}", game_global._string.UiString("172"), _d.SelfRank) ; 

        itemSortCustom[] isc = null;
        isc = new itemSortCustom[rr.Data.Length];
        for (int i = 0; i < rr.Data.Length; i++)
        {
            RNet_ChallengeRank r = rr.Data[i];
            itemSortCustom ic = game_data.new_rank_user(r.Nick, r.Lv, r.Rank, r.Power, r.Occupation, r.PID);
            isc[i] = ic;
        }
        if (isc != null)
            for (int i = 0; i < isc.Length; i++)
            {
                isc[i]._parent = sort;
            }

        sort._item = isc;
    }

    /// <summary>
    /// Time.time of the last ranking request. ButtonViewSort uses it to ignore clicks less than
    /// five seconds apart.
    /// </summary>
    float _isWait_001_220 = 0.0f;
    private void ButtonViewSort(GameObject button)
    {
        // For example, a click at 12.0 after a request at 9.0 gives a gap of 3.0 and is ignored.
        if (Time.time - _isWait_001_220 < 5.0f)
            return;

        _isWait_001_220 = Time.time;
        //-- refresh
        NetManage.Init().SendMsg_001_220(_on_001_220, 5);
    }
    /// <summary>
    /// Reads _d every frame, so _d must never be null while this box is active.
    /// </summary>
    void Update()
    {
        TimeSpan have_ts = _d.CoolDown - PlayerData.Init().ServerTime;
        this._isCoolDown = have_ts.TotalSeconds;

        if (this._isCoolDown > 0)
        {
            // Uses the Minutes and Seconds parts of the span. For example, 125 s left shows 2 and
            // 5.
            _txtCooldown.text = string.Format(game_global._string.UiString("242"), have_ts.Minutes, have_ts.Seconds);
        }
        else
        {
            // Once the cooldown is over, the label shows the remaining challenge count instead.
            _txtCooldown.text = string.Format(game_global._string.UiString("241"), PlayerData.ChallengeTime());
        }
    }

    /// <summary>
    /// Matches DataS to the five slots by index, so DataS must hold at most five entries.
    /// </summary>
    private void update_aobj()
    {
        Transform[] trs = new Transform[]
        {
            _uv.FindChild("obj_sortCustom_2"),
            _uv.FindChild("obj_sortCustom_2 (1)"),
            _uv.FindChild("obj_sortCustom_2 (2)"),
            _uv.FindChild("obj_sortCustom_2 (3)"),
            _uv.FindChild("obj_sortCustom_2 (4)"),
        };

        int i = 0;
        for (i = 0; i < _d.DataS.Length; i++)
        {
            _aa[i].attach(this, trs[i], _d.DataS[i]);
        }
        // Slots past the end of the data get null, which hides them. With three opponents, slots 3
        // and 4 are hidden.
        for (int j = i; j < 5; j++)
        {
            _aa[j].attach(this, trs[j], null);
        }

        // Resets the scroll position after the rows change.
        _uv.ResetPosition();

        // our rank
        RNet_ChallengeRoleS dd = _d;
        // Fills the player's rank and reward from SelfRank, using the same reward lookup as the
        // opponent rows.
        DataType.Reward_Challenge rc = PlayerData.GetRewardForChallenge(dd.SelfRank);
        UILabel ilabel = transform.FindChild("obj_sortCustom_1").FindChild("item_info_2").GetComponent<UILabel>();
        ilabel.text = string.Format(game_global._string.UiString("238"), dd.SelfRank);
        ilabel = transform.FindChild("obj_sortCustom_1").FindChild("item_info_4").GetComponent<UILabel>();
        ilabel.text = game_data.pvp_reward_toString(rc.Cash, rc.Honor, rc.Reputation);

    }


    private aobj[] _aa;
    private UILabel _txtCooldown;
    private UIScrollView _uv;
}
