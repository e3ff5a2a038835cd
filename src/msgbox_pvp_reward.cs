/*
 * Lists the arena point reward tiers, one row for each entry in PKIntegral_Main._Datas, and lets
 * the player claim the ones that are ready. Start clones the template row as many times as needed
 * and stacks the rows, then each row's apply compares the player's score with the tier threshold
 * and a day flag to pick its status and show up to four reward icons. ButtonGet sends one claim
 * request for each row marked claimable, and each successful reply re-runs apply on every row.
 */
using System.Collections.Generic;
using UnityEngine;


public class msgbox_pvp_reward : msgbox_base
{
    void Start()
    {
        UIButton btnx = transform.FindChild("X_BT").GetComponent<UIButton>();
        UIEventListener.Get(btnx.gameObject).onClick = ButtonClose;
        btnx = transform.FindChild("UI_button (1)").GetComponent<UIButton>();
        UIEventListener.Get(btnx.gameObject).onClick = ButtonGet;
        UILabel btlabel = transform.FindChild("UI_button (1)").FindChild("CO_Label").GetComponent<UILabel>();

        btlabel.text = game_global._string.Flog("402");


        UILabel ilabel = transform.FindChild("Title_base 1").FindChild("title_Label").GetComponent<UILabel>();
        ilabel.text = game_global._string.Flog("400");

        string ccc = game_global._string.Flog("401");
        ccc = game_global.update_new_line(ccc);
        ccc = string.Format(ccc, score());
        ilabel = transform.FindChild("Top_infoBase").FindChild("info_1").GetComponent<UILabel>();
        ilabel.text = ccc;


        _uv = transform.FindChild("INFO_base").FindChild("Scroll View").GetComponent<UIScrollView>();
        _uv.GetComponent<UIPanel>().depth = Plane() + 3;
        UnityEngine.GameObject gmy = _uv.FindChild("Sprite").FindChild("INFO 1").gameObject;

        int i = 0;

        // The first row reuses the template "INFO 1", so _Datas needs at least one entry.
        _aa = new aobj[PKIntegral_Main._Datas.Count];
        _aa[0] = new aobj();
        _aa[0].transform = gmy.transform;

        for (i = 1; i < PKIntegral_Main._Datas.Count; i++)
        {
            _aa[i] = new aobj();
            // Clones go under the template's parent with the same scale, so they share the scroll
            // view.
            _aa[i].transform = GameObject.Instantiate(gmy).transform;
            _aa[i].transform.parent = gmy.transform.parent;
            _aa[i].transform.localScale = gmy.transform.localScale;
        }
        for (i = 0; i < _aa.Length; i++)
        {
            // Rows are stacked 200 units apart downward. Row 2, for example, sits at y = -400.
            _aa[i].transform.localPosition = new Vector3(0.0f, i * -200.0f, 0.0f);
            _aa[i].parent = this;
        }

        i = 0;
        // Rows are filled in the dictionary's enumeration order.
        foreach (KeyValuePair<int, PKIntegral_Main.RData> ccckk in PKIntegral_Main._Datas)
        {
            _aa[i]._ref = ccckk.Value;
            _aa[i].apply();

            ++i;
        }
    }

    private class aobj
    {
        public Transform transform;
        public PKIntegral_Main.RData _ref;
        public msgbox_pvp_reward parent;
        public bool on_get = false;
        public aobj()
        {

        }

        /// <summary>
        /// Rebuilds the status text and reward icons, and resets on_get, so it can safely be called
        /// again after a claim.
        /// </summary>
        public void apply()
        {
            string ccc = game_global._string.Flog("403");
            int score = parent.score();
            bool cc = PlayerData.DayFlagS_Infinity((ushort)_ref.DayFlag_I);

            on_get = false;
            string bbb;
            // Three states: score below the threshold shows string 405, score reached with the day
            // flag unset is claimable, and anything else shows 406.
            if (score < _ref.Integral)
            {
                bbb = game_global._string.Flog("405");
            }
            else if (cc == false)
            {
                // Only this branch sets on_get, which is what ButtonGet looks for.
                bbb = game_global._string.Flog("404");

                this.on_get = true;
            }
            else
            {
                bbb = game_global._string.Flog("406");
            }

            ccc = string.Format(ccc, _ref.Integral, bbb);
            UILabel ilabel = transform.FindChild("item_info_1").GetComponent<UILabel>();
            ilabel.text = ccc;

            itemGrid[] item = new itemGrid[4];
            item[0] = transform.FindChild("obj_item").GetComponent<itemGrid>();
            item[1] = transform.FindChild("obj_item (1)").GetComponent<itemGrid>();
            item[2] = transform.FindChild("obj_item (2)").GetComponent<itemGrid>();
            item[3] = transform.FindChild("obj_item (3)").GetComponent<itemGrid>();

            int i = 0;
            for (i = 0; i < 4; i++)
            {
                item[i].gameObject.SetActive(true);
            }

            
            // Fills slots in a fixed order: honor, reputation, gold, cash, then the items. Each
            // kind fills a slot only when its value is nonzero.
            i = 0;
            if (_ref.Honor != 0)
            {
                item[i++].initialize_custom("2031007", _ref.Honor);
            }
            if (_ref.Reputation != 0)
            {
                item[i++].initialize_custom("2031003", _ref.Reputation);
            }
            if (_ref.Gold != 0)
            {
                item[i++].initialize_custom("2031001", _ref.Gold);
            }
            if (_ref.Cash != 0)
            {
                item[i++].initialize_custom("3000001", _ref.Cash);
            }

            // Item entries with ID 0 are skipped. The items and the currencies together must fit
            // the four slots.
            for (int j = 0; j < _ref.ItemS.Length; j++)
            {
                int id = _ref.ItemS[j].ID;
                if (id == 0)
                    continue;

                int num = _ref.ItemS[j].Num;

                item[i++].initialize_custom(id.ToString(), num);
            }

            // Unused slots are hidden. For example, honor plus gold plus one item uses slots 0 to
            // 2 and hides slot 3.
            for (int j = i; j < 4; j++)
            {
                item[j].gameObject.SetActive(false);
            }
        }
    }
    private aobj[] _aa;
    private UIScrollView _uv;

    /// <summary>
    /// The player's score comes from temporary day flag 30024. Both the header text and each row's
    /// threshold check read it.
    /// </summary>
    private int score()
    {
        return PlayerData.DayFlagS_Temporary(30024);
    }
    /// <summary>
    /// Sends one request for each claimable row, each carrying that row's Integral threshold.
    /// </summary>
    private void ButtonGet(GameObject button)
    {
        for (int i = 0; i < _aa.Length; ++i)
        {
            if (_aa[i].on_get == true)
            {
                NetManage.Init().SendMsg_035_060(_on_035_060, _aa[i]._ref.Integral);
            }
        }
    }
    private void _on_035_060(int res, object o)
    {
        if (res != 0)
            return;

        // Re-applies every row after a successful claim, so the claimed tiers change status.
        for (int i = 0; i < _aa.Length; ++i)
        {
           _aa[i].apply();
        }

    }
    void Update()
    {

    }
}
