/*
 * Shows VIP rewards. Start fills the header with progress toward the next level and a bar computed
 * the same way as on the VIP screen. It builds one fixed row, _fa, for the player's current level
 * (level 1 when VIP is 0), and fifteen list rows for levels 1 to 15 by cloning a template row.
 * Each row is an aobj whose apply reads reward data through get_reward_id and fills the title, the
 * claim status and up to four item slots. The claim button checks VIP and _fa.on_get before
 * sending its request, and a successful reply runs apply on _fa again.
 */
using UnityEngine;

// vip
public class msgbox_vip_reward : msgbox_base
{
    /// <summary>
    /// One reward row bound to a transform; Start fills its fields before calling apply.
    /// </summary>
    class aobj
    {
        public Transform transform;
        public msgbox_vip_reward parent;
        public MissionReward_main.RData _ref;
        public bool on_get;
        public int vip_level;

        public void apply()
        {
            // A level with no reward data hides its whole row.
            if (_ref == null)
            {
                transform.gameObject.SetActive(false);
                return;
            }
            transform.gameObject.SetActive(true);
            string s = game_global._string.Flog("502");
            s = string.Format(s, vip_level);
            UILabel l = transform.FindChild("Day_01").GetComponent<UILabel>();
            l.text = s;

            // Claim status only applies to the row matching the player's level; other rows stay
            // false and get an empty status label.
            on_get = false;
            if (PlayerData.VIP == vip_level)
            {
                // on_get ends up true when flag 0x000B from DayFlagS_Infinity is not set;
                // ButtonGet refuses the claim when it is false.
                on_get = PlayerData.DayFlagS_Infinity(0x000B); // 11
                on_get = !on_get;
            }

            l = transform.FindChild("Label").GetComponent<UILabel>();
            l.text = string.Empty;
            if (PlayerData.VIP == vip_level)
            {
                if (on_get)
                {
                    l.text = game_global._string.Flog("503");
                }
                else
                {   // no.. get
                    l.text = game_global._string.Flog("505");
                }
            }

            itemGrid[] items = new itemGrid[4];
            items[0] = transform.FindChild("obj_item").GetComponent<itemGrid>();
            items[1] = transform.FindChild("obj_item (1)").GetComponent<itemGrid>();
            items[2] = transform.FindChild("obj_item (2)").GetComponent<itemGrid>();
            items[3] = transform.FindChild("obj_item (3)").GetComponent<itemGrid>();

            // n counts filled slots in the order gold, A, B, C, so the shown items take the first
            // slots; for example, gold and C alone fill slots 0 and 1 and hide slots 2 and 3.
            int n = 0;
            if (_ref.Get_Gold != 0)
            {
                items[n++].initialize_custom("2031001", _ref.Get_Gold);
            }
            if (_ref.ID_A != 0)
            {
                items[n++].initialize_custom(_ref.ID_A.ToString(), _ref.Get_A);
            }
            if (_ref.ID_B != 0)
            {
                items[n++].initialize_custom(_ref.ID_B.ToString(), _ref.Get_B);
            }
            if (_ref.ID_C != 0)
            {
                items[n++].initialize_custom(_ref.ID_C.ToString(), _ref.Get_C);
            }
            for (int i = n; i < 4; i++)
                items[i].gameObject.SetActive(false);
        }

        public void disable_get_string()
        {
            UILabel l = transform.FindChild("Label").GetComponent<UILabel>();
            l.text = string.Empty;
        }
    }

    aobj _fa;

    void Start()
    {
        UIButton bt;
        bt = transform.FindChild("X_BT").GetComponent<UIButton>();
        UIEventListener.Get(bt.gameObject).onClick = ButtonClose;
        bt = transform.FindChild("Button_01").GetComponent<UIButton>();
        UIEventListener.Get(bt.gameObject).onClick = ButtonGoto;
        bt = transform.FindChild("Button_02").GetComponent<UIButton>();
        UIEventListener.Get(bt.gameObject).onClick = ButtonGet;

        UILabel l;
        l = transform.FindChild("Title_base 1").FindChild("title_Label").GetComponent<UILabel>();
        l.text = game_global._string.Flog("500");

        int e = 0;
        string s = string.Empty;
        // At the top level, e stays 0 and the bar width below is left untouched.
        if (PlayerData.VIP + 1 >= Vip_Main.MaxLv)
        {
            s = game_global._string.UiString("2623");
        }
        else
        {
            e = Vip_Main.Data((byte)(PlayerData.VIP + 1)).Exp - Vip_Main.Data(PlayerData.VIP).Exp;
            s = game_global._string.Flog("501");
            s = game_global.update_new_line(s);
            s = string.Format(s, e, PlayerData.VIP + 1);
        }
        l = transform.FindChild("top_info").FindChild("info_1").GetComponent<UILabel>();
        l.text = s;

        // bar
        UISprite sp = transform.FindChild("VIP_BarBase").FindChild("VIP_Bar").GetComponent<UISprite>();
        int fullWidth = sp.width - 10;
        if (PlayerData.VIP + 1 < Vip_Main.MaxLv)
            sp.width = 10 + Mathf.FloorToInt(fullWidth * Mathf.Max(PlayerData.TRealCash - Vip_Main.Data(PlayerData.VIP).Exp, 0) / e);

        l = transform.FindChild("VIP_BarBase").FindChild("VIP_1").GetComponent<UILabel>();
        l.text = string.Format("VIP{0}", PlayerData.VIP);
        l = transform.FindChild("VIP_BarBase").FindChild("VIP_2").GetComponent<UILabel>();
        if (PlayerData.VIP + 1 < Vip_Main.MaxLv)
        {
            l.text = string.Format("VIP{0}", PlayerData.VIP + 1);
        }
        else
        {
            l.text = string.Empty;
        }

        UIScrollView sv = transform.FindChild("Info_List_10713").GetComponent<UIScrollView>();
        sv.GetComponent<UIPanel>().depth = Plane() + 3;

        aobj aa;

        aa = new aobj();
        aa.parent = this;
        // This row becomes _fa, which ButtonGet checks and the claim reply redraws.
        aa.transform = transform.FindChild("sortCustom_1").FindChild("orange_base").FindChild("List_01 (1)");

        aa.vip_level = PlayerData.VIP;
        // At VIP 0 this row shows level 1's reward instead, since get_reward_id(0) returns -1.
        if (aa.vip_level != 0)
        {
            aa._ref = MissionReward_main.Data(get_reward_id(aa.vip_level));
        }
        else
        {
            aa.vip_level = 1;
            aa._ref = MissionReward_main.Data(get_reward_id(aa.vip_level));
        }
        aa.apply();
        _fa = aa;

        GameObject g = sv.transform.FindChild("Grid").FindChild("List_01").gameObject;

        // Slot 0 reuses the template row in the grid; slots 1 to 14 are clones placed under the
        // same parent at the same scale.
        aobj[] m_reward = new aobj[15];
        m_reward[0] = new aobj();
        m_reward[0].transform = g.transform;

        for (var i = 1; i < m_reward.Length; i++)
        {
            m_reward[i] = new aobj();
            m_reward[i].transform = GameObject.Instantiate<GameObject>(g).transform;
            m_reward[i].transform.parent = g.transform.parent;
            m_reward[i].transform.localScale = g.transform.localScale;
        }
        for (var i = 0; i < m_reward.Length; i++)
        {
            // Rows are stacked 195 units apart starting at -54, so row 0 sits at -54, row 1 at
            // -249 and row 14 at -2784.
            m_reward[i].transform.localPosition = new Vector3(0, -54f + -195f * i, 0f);
            m_reward[i].parent = this;
            m_reward[i].vip_level = i + 1;
            m_reward[i]._ref = MissionReward_main.Data(get_reward_id(i + 1));
            m_reward[i].apply();
        }
    }

    void ButtonGoto(GameObject button)
    {
        UIBase.addComa("open store value", 0.25f);
        ButtonClose(null);
    }

    void ButtonGet(GameObject button)
    {
        // VIP 0 is rejected first, then a row whose on_get is false, and only then is the request
        // sent.
        if (PlayerData.VIP == 0)
        {
            string s = game_global._string.Flog("504");
            game_global.fast_log(s, 1, 0, 0);
            return;
        }

        if (!_fa.on_get)
        {
            string s = game_global._string.Flog("505");
            game_global.fast_log(s, 1, 0, 0);
            return;
        }

        NetManage.Init().SendMsg_025_030(_on_025_030);
    }

    void _on_025_030(int res, object o)
    {
        // On failure nothing is redrawn; on success apply reads the flag again and redraws the
        // row.
        if (res != 0) return;
        _fa.apply();
    }

    /// <summary>
    /// Maps VIP levels 1 to 15 onto reward ids 5 to 19, so level 1 gives 5 and level 15 gives 19;
    /// level 0 gives -1.
    /// </summary>
    int get_reward_id(int n)
    {
        if (n == 0) return -1;
        return 0x0005 + n - 1;  // 5~19
    }

    void Update()
    {
    }
}
