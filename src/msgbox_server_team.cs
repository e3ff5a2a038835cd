/*
 * Builds a scrollable list of troop rows: a template row serves the player and one clone per
 * Troop_Main entry serves each troop. Each team_a row holds its transform, its troop data (null
 * for the player row) and the owning panel, and on_update rewires its buttons and labels from that
 * data. Row buttons open confirmation dialogs that recheck cash and send a request, and a
 * successful reply calls update_update to redraw every row and the header. Star level and morale
 * are fixed values inside team_a, so the power, cost and gauge figures derive from them.
 */
using UnityEngine;

//---
public class msgbox_server_team : msgbox_base
{
    /// <summary>
    /// Index 0 is the player row built on the template object itself; index i+1 holds
    /// Troop_Main._DatasList[i].
    /// </summary>
    private team_a[]        _teams;

    //---
    private void Start()
    { 
        //--- 窗口关闭
        UIButton btn            = transform.FindChild("X_BT").GetComponent<UIButton>();
        UIEventListener.Get(btn.gameObject).onClick = (ButtonClose);

        //--- 标题
        UILabel lb              = transform.FindChild("Title_base 1").FindChild("title_Label").GetComponent<UILabel>();
        lb.text                 = game_global._string.Flog("327");

        //--- 动态处理
        UIScrollView view       = transform.FindChild("Scroll View").GetComponent<UIScrollView>();
        // Puts the scroll panel one depth above the value from Plane(), so the list draws over the
        // base window.
        view.GetComponent<UIPanel>().depth = Plane() + 1;

        // One extra slot for the player row ahead of the troops.
        _teams                  = new team_a[Troop_Main._DatasList.Count + 1];

        GameObject gameObj      = view.FindChild("Sprite").FindChild("icon_INFO 1").gameObject;

        _teams[0]               = new team_a();
        _teams[0].transform     = gameObj.transform;

        int             i;

        for(i = 0 ; i < Troop_Main._DatasList.Count ; ++i)
        {
            _teams[i + 1]                       = new team_a();
            // Clones take the template's parent and scale; their positions are set in the next
            // loop.
            _teams[i+1].transform               = Instantiate(gameObj).transform; 
            _teams[i+1].transform.parent        = gameObj.transform.parent;
            _teams[i+1].transform.localScale    = gameObj.transform.localScale;
        }

        // The player row keeps _ref null, which on_update uses to choose the player layout.
        _teams[0].parent                        = this;
        for(i = 0 ; i < Troop_Main._DatasList.Count ; ++i)
        {
            // Rows step down 177 units each, so troop 0 sits at -177 and troop 2 at -531, below
            // the template.
            _teams[i + 1].transform.localPosition   = new Vector3(0.0f , -177 * (i + 1), 0.0f);
            _teams[i+1]._ref                        = Troop_Main._DatasList[i];
            _teams[i+1].parent                      = this;
        }


        // on_init runs for every row before the first draw.
        for(i = 0 ; i < _teams.Length ; ++i)
        {
            _teams[i].on_init();
        }
        

        update_update();
    }

    public void update_update()
    {
        // Redraws all rows; called from Start and after each successful row request.
        for(int i = 0 ; i < _teams.Length ; ++i)
        {
            _teams[i].on_update();
        }

        string                  str;
        str                     = game_global._string.Flog("333");
        str                     = string.Format(str,PlayerData.Power);

        UILabel                 ctl;

        ctl                     = transform.FindChild("Top_info").FindChild("info_1").GetComponent<UILabel>();
        ctl.text                = str;

        str                     = game_global._string.Flog("334");
        // The second header label is formatted with 1 and the row count, player row included.
        str                     = string.Format(str,1,_teams.Length);

        ctl                     = transform.FindChild("Top_info").FindChild("info_2").GetComponent<UILabel>();
        ctl.text                = str;
    }

	// Update is called once per frame
	void Update () {
	
	}

    //---
    class team_a
    {
        public Transform            transform;
        /// <summary>
        /// Troop data for this row, or null for the player row.
        /// </summary>
        public Troop_Main.RData     _ref;
        /// <summary>
        /// Owning panel, used as the dialog owner and to refresh everything after a reply.
        /// </summary>
        public msgbox_server_team   parent;

        //---
        public void on_init()
        {
        }

        //---
        public void on_update()
        {
            // Both buttons are hidden first and the row method re-enables those it needs: train
            // and power for the player, the expansion button for troops. Button 3 is shared by
            // train and solicitation, and its click listener is replaced each time it is set.
            transform.FindChild("UI_count_button (3)").gameObject.SetActive(false);
            transform.FindChild("UI_count_button (4)").gameObject.SetActive(false);

            if(_ref == null)
            {
                update_for_player();
            }
            else
            {
                update_for_ref();
            }

        }

        private int get_star()
        {
            // Fixed star level 1, read by get_power, the cost formulas and training.
            return 1;
        }
        private int get_morale()
        {

            // Fixed morale of 10 out of 100; set_power shows it as the gauge value.
            return 10;
        }

        //--- 激励按钮
        private void set_btn_power()
        {
            Transform           btn;

            btn                 = transform.FindChild("UI_count_button (4)");
            btn.gameObject.SetActive(true);

            UILabel             ctl;
            ctl                 = btn.FindChild("CO_Label").GetComponent<UILabel>();
            ctl.text            = game_global._string.Flog("330");

            UIEventListener.Get(btn.gameObject).onClick = (ButtonPower);
        }

        //--- 征兵 扩展按钮
        private void set_btn_solicitation()
        {
            Transform           btn;

            btn                 = transform.FindChild("UI_count_button (3)");
            btn.gameObject.SetActive(true);

            UILabel             ctl;
            ctl                 = btn.FindChild("CO_Label").GetComponent<UILabel>();
            ctl.text            = game_global._string.Flog("328");

            UIEventListener.Get(btn.gameObject).onClick = (ButtonSolicitation);
        }

        //--- 按钮选项2
        private void set_btn_train()
        {
            Transform           btn;

            btn                 = transform.FindChild("UI_count_button (3)");
            btn.gameObject.SetActive(true);


            UILabel             ctl;
            ctl                 = btn.FindChild("CO_Label").GetComponent<UILabel>();
            ctl.text            = game_global._string.Flog("329");

            UIEventListener.Get(btn.gameObject).onClick = (ButtonTrain);
        }

        //--- 激励所必须的代金券数
        private int get_up_gold()
        {
            int     up;

            if(_ref == null)
            {
                // Player cost is 1000 × Lv² × (100 − morale) / 100 in integer maths, e.g. Lv 5 and
                // morale 10: 1000 × 25 × 90 / 100 = 22500.
                up      = 1000 * (PlayerData.Lv * PlayerData.Lv) * (100 - get_morale()) / 100;
            }
            else
            {
                // Troop cost divides by 200 instead: Power 400, star 1, morale 10 gives 400 × 1 ×
                // 90 / 200 = 180.
                up      = _ref.Power * (get_star() * get_star()) * (100 - get_morale()) / 200;
            }

            return up;
        }

        //--- 激励所必要的勋章数
        private int get_up_mark()
        {
            int     up;

            if(_ref == null)
            {
                // Player needs Lv × (100 − morale) / 100 but at least 10, e.g. Lv 20 gives 18,
                // while Lv 5 gives 4, raised to 10; troops need none.
                int     pre     = PlayerData.Lv * (100 - get_morale()) / 100;
                up              = Mathf.Max(pre , 10);
            }
            else
            {
                up              = 0;
            }

            return up;
        }

        //--- 激励
        private void ButtonPower(GameObject button)
        {
            int         morale = get_morale();
            string      strInformation;

            // Morale at 100 or higher shows a message and stops.
            if(morale >= 100)
            {
                strInformation  = game_global._string.UiString("340");
                game_global.fast_log(strInformation,1.0f , 0f , 0f);
                return;
            }

            strInformation      = game_global._string.UiString("341");
            strInformation      = game_global.update_new_line(strInformation);
        }

        //--- 训练按钮 
        private void ButtonTrain(GameObject button)
        {
            // The dialog shows the power at the next star, the Troop_Grow cost for that star and
            // current cash, in that order.
            int         star    = get_star();
            int         after   = get_power(star + 1);
            int         cash    = Troop_Grow.Data(star+1).Cash;
            int         my_cash = PlayerData.Cash;

            string      strInformation;
            strInformation      = game_global._string.Flog("339");
            strInformation      = game_global.update_new_line(strInformation);
            strInformation      = string.Format(strInformation , after , cash , my_cash);

            UI_Msgbox.MsgBox_Talk(parent,null,strInformation,_on_train);
        }

        private void _on_train()
        {
            int         star    = get_star();
            // The cost is read again on confirm; too little cash shows a message and sends
            // nothing.
            int         cash    = Troop_Grow.Data(star+1).Cash;
            if(PlayerData.Cash < cash)
            {
                string strMesaage  = game_global._string.UiString("321");
                game_global.fast_log(strMesaage,1.0f,0f,0f); 
                return;
            }

            int         id;

            // Id 0 stands for the player row; troops send their ID cast to byte, so only its low
            // eight bits are sent.
            if(_ref == null)
            {
                id  = 0;
            }
            else
            {
                id  = _ref.ID;
            }

            NetManage.Init().SendMsg_080_020(_on_080_020,(byte)id); 
        }

        private void _on_080_020(int res,object o)
        {

            // Any nonzero result is ignored without a message; success refreshes the whole panel.
            if(res != 0)
            {
                return;
            }

            string strMesaage  = game_global._string.UiString("339");

            game_global.fast_log(strMesaage ,0f,1.0f,0f); 

            parent.update_update();

        }
        private int get_power(int star)
        {

            if(_ref == null)
            {
                // Power scaled by the star's PowerUp percentage, e.g. Power 2000 with PowerUp 120
                // gives 2400; the player row uses PlayerData.Power.
                return PlayerData.Power * Troop_Grow.Data(star).PowerUp / 100;
            }

            return _ref.Power * Troop_Grow.Data(star).PowerUp / 100;

        }

        //--- 扩展
        private void ButtonSolicitation(GameObject button)
        {

            string          strMsg;
            // Wired only on troop rows, so _ref is set here; the dialog shows the troop's Cash
            // cost.
            strMsg          = game_global._string.Flog("337");
            strMsg          = string.Format(strMsg , _ref.Cash);

            UI_Msgbox.MsgBox_Talk(parent,null,strMsg,_on_solicitation);
        }

        //--- 
        private void _on_solicitation()
        {
            // Cash is rechecked on confirm before the request is sent with the troop ID as a byte.
            if(PlayerData.Cash < _ref.Cash)
            {              
                string      strMesaage  = game_global._string.UiString("321");
                game_global.fast_log(strMesaage,1.0f,0f,0f);              
                return;
            }

            NetManage.Init().SendMsg_080_010(_on_080_010,(byte)_ref.ID);
        }

        private void _on_080_010(int res , object o)
        {
            // Failure codes are dropped silently; success shows a message and redraws all rows.
            if(res != 0)
            {
                return;
            }

            string      strMesaage  = game_global._string.Flog("338");
            game_global.fast_log(strMesaage,0f,1.0f,0f);
            parent.update_update();
        }

        private void set_icon(int occ)
        {
            UISprite            sp;
            sp                  = transform.FindChild("CH").GetComponent<UISprite>();

            game_data.icon_occupation(sp,occ);
        }

        //--- 战力
        private void set_power(int v)
        {
            UISlider            sl;

            sl                  = transform.FindChild("Control - Simple Progress Bar (1)").GetComponent<UISlider>();

            // Clamps to 0..100 and shows it as a fraction, e.g. 10 gives slider value 0.1 and
            // label "10 %".
            if(v > 100)
            {
                v               = 100;
            }

            if(v < 0)
            {
                v               = 0;
            }

            sl.value            = (float)v / 100.0f;

            UILabel             ctl;
            ctl                 = sl.FindChild("Thumb").FindChild("Label").GetComponent<UILabel>();

            ctl.text            = string.Format("{0} %",v);
        }

        //--- 主公（玩家）
        private void update_for_player()
        {
            // Player layout: train and power buttons, the player's occupation icon, level and
            // total power from game_data.
            set_btn_train(); 
            set_btn_power();

            set_icon(PlayerData.Occupation);
            set_power(get_morale());
            
            UILabel         ctl;
            ctl             = transform.FindChild("item_info_1").GetComponent<UILabel>();
            ctl.text        = game_global._string.Flog("331");

            string          str;

            str             = game_global._string.Flog("332");
            str             = string.Format(str , PlayerData.Lv);
 
            ctl             = transform.FindChild("item_info_1 (1)").GetComponent<UILabel>();
            ctl.color       = new Color(1.0f , 174.0f / 255.0f , 0f);
            ctl.text        = str;

            str             = game_global._string.Flog("336");
            str             = string.Format(str,game_data.total_power());
            ctl             = transform.FindChild("item_info_1 (2)").GetComponent<UILabel>();
            ctl.color       = new Color(1.0f , 174.0f / 255.0f , 0f);
            ctl.text        = str;
        }

        private void update_for_ref()
        {
            // Troop layout: troop icon and name, the expansion button, the troop's Cash and its
            // power at the current star.
            set_icon(_ref.Icon);
            set_power(get_morale()); 

            UILabel         ctl;
            ctl             = transform.FindChild("item_info_1").GetComponent<UILabel>();
            ctl.text        = _ref.Name;

            string          str;
            str             = string.Empty;

            set_btn_solicitation();

            str             = game_global._string.Flog("335");
            str             = string.Format(str , _ref.Cash);

            ctl             = transform.FindChild("item_info_1 (1)").GetComponent<UILabel>();
            ctl.color       = new Color(1.0f , 174.0f / 255.0f , 0f);
            ctl.text        = str;


            int             star    = get_star();
            str             = game_global._string.Flog("336");
            str             = string.Format(str , get_power(star));

            ctl             = transform.FindChild("item_info_1 (2)").GetComponent<UILabel>();
            ctl.color       = new Color(1.0f , 174.0f / 255.0f , 0f);
            ctl.text        = str;

        }
    }

    //-----------------------------------------
}
