/*
 * Lists every brigade skill from BrigadeSkill_Buff._Datas, one row each, and lets the player
 * upgrade a skill. Start reuses the template row for the first skill and clones it for each later
 * skill. Each row is driven by a skill_a object that holds the row, the skill data and this box.
 * apply draws the row from the player's current skill level. ButtonEnter shows the upgrade cost.
 * When the player confirms, _on_enter sends the upgrade, and a successful reply runs apply again
 * for that row only.
 */
using UnityEngine;
using System.Collections.Generic;

public class msgbox_league_skill : msgbox_base
{
    List<skill_a> _aa;

    void Start()
    {
        UIButton t2;
        Transform t1;

        t1 = base.transform.FindChild("X_BT");
        t2 = t1.GetComponent<UIButton>();
        UIEventListener.Get(t2.gameObject).onClick = ButtonClose;

        UIScrollView t3 = base.transform.FindChild("Scroll View").GetComponent<UIScrollView>();
        t3.GetComponent<UIPanel>().depth = Plane() + 3;
        Transform t4 = t3.FindChild("Sprite").FindChild("BLACK_INFO_1");

        // o2 starts as the template itself, so the first skill fills the existing row. It is set
        // to null after each row, so every later skill gets a clone.
        GameObject o1=t4.gameObject;
        GameObject o2=o1;

        Vector2 v1=new Vector2(0.0f, 0);
        Vector2 v2=new Vector2(0, -135.0f);
        int r1 = 0;

        _aa = new List<skill_a>();

        foreach (KeyValuePair<int, BrigadeSkill_Buff.RData> chair in BrigadeSkill_Buff._Datas)
        {
            if (o2 == null)
            {
                o2 = (GameObject)GameObject.Instantiate(o1);
                o2.transform.parent = o1.transform.parent;
                o2.transform.localScale = o1.transform.localScale;
            }

          
            // Rows are 135 units apart: the third skill (r1 = 2) sits at y = -270.
            o2.transform.localPosition = new Vector3(0, v2.y*r1, 0);
            new skill_a() { _tf = o2.transform, _d = chair.Value, _parent = this }.apply();
            o2 = null;
            r1++;
        }

    }

    void Update()
    {

    }

    class skill_a
    {
        public Transform _tf;
        public BrigadeSkill_Buff.RData _d;
        public msgbox_league_skill _parent;

        BrigadeSkill_Buff.R2 _r1, _r2;
        bool _is_learn;

        /// <summary>
        /// Finds the level entry in ItemS that matches the player's current skill level. It stores
        /// that entry in _r1 and adds the entry's effect to the label. A Need_Lv of 0 stops the
        /// loop before any next level is read, so no next level is set. Otherwise the entry at d +
        /// 1 becomes the next level in _r2 and its effect is shown as well. Upgrading is allowed
        /// only if gold, contribution and the level of the first brigade building meet the current
        /// entry's Need_ values.
        /// </summary>
        public void apply()
        {
            int my_sLv = PlayerData.BrigadeSkill(_d.Skill_ID).Lv;
            string s1 = string.Format("{0} LV.{1}",
                _d.Name, my_sLv);

            bool is_learn = false;

            for (int d = 0; d < _d.ItemS.Length; d++)
            {
                if (_d.ItemS[d].Lv != my_sLv)
                    continue;

                s1 += "\n";
                s1 += string.Format(_d.Desc, _d.ItemS[d].N1);
                _r1 = _d.ItemS[d];
                if (_d.ItemS[d].Need_Lv == 0)
                    break;
                
                BrigadeSkill_Buff.R2 t3 = _d.ItemS[d + 1];
                string s2 = string.Format(game_global._string.UiString("2648"), string.Format(_d.Desc, t3.N1));

                s1 += "\n";
                s1 += game_global.update_new_line(s2);
                is_learn = (PlayerData.GameGold >= _d.ItemS[d].Need_Gold &&
                    PlayerData.Contribution >= _d.ItemS[d].Need_Reputalion &&
                    PlayerData.BrigadeInfo.BuildS[0].Lv >= _d.ItemS[d].Need_Lv);

                _r2 = t3;
                break;
            }

            UILabel t1 = _tf.FindChild("player_Label").GetComponent<UILabel>();
            t1.text = s1;

            t1 = _tf.FindChild("BT_Label").GetComponent<UILabel>();

            if (is_learn)
            {
                t1.text = game_global._string.UiString("2664");
                t1.color = new Color(1, 0.7764706f, 0);
            }
            else
            {
                t1.text = game_global._string.Flog("067");
                t1.color = new Color(0.5f, 0.5f, 0.5f);
            }
            this._is_learn = is_learn;

            Transform t2 = _tf.FindChild("button_01");
            // The upgrade button appears only when a next level was found. Its caption and style
            // show whether the requirements are met.
            if (_r2 != null)
            {
                if (is_learn)
                {
                    t2.FindChild("Save_Label").GetComponent<UILabel>().text = game_global._string.UiString("2665");
                    game_data.setButton_warning(t2.GetComponent<UIButton>());
                }
                else
                {
                    t2.FindChild("Save_Label").GetComponent<UILabel>().text = game_global._string.UiString("2663");
                    game_data.setButton_error(t2.GetComponent<UIButton>());
                }
                UIEventListener.Get(t2.gameObject).onClick = ButtonEnter;
                t2.gameObject.SetActive(true);
            }
            else
            {
                t2.gameObject.SetActive(false);
            }
        }

        void _on_065_150(int res, System.Object o)
        {
            string s1;
            if (res != 0)
            {
                s1 = game_global._string.Flog("067");
                game_global.fast_log(s1, 1, 0);
                return;
            }
            s1 = game_global._string.Flog("022");
            game_global.fast_log(s1, 0, 1);

            apply();
        }

        /// <summary>
        /// Builds the confirm text for the next level. Each requirement line is wrapped in a colour
        /// tag when the player falls short, with the required value before the player's value.
        /// </summary>
        void ButtonEnter(GameObject button)
        {
            if (_r2 == null)
            {
                return;
            }

            string s1 = string.Format("[b5d45d]{0} LV.{1}[-]", _d.Name, _r2.Lv);
            s1 += "\n";
            s1 += string.Format(_d.Desc, _r2.N1);
            s1 += "\n";
            string s2 = string.Format(game_global._string.UiString("2650"),
                _r1.Need_Lv, PlayerData.BrigadeInfo.BuildS[0].Lv);
            if (PlayerData.BrigadeInfo.BuildS[0].Lv < _r1.Need_Lv)
                s2 = string.Format("[e60012]{0}[-]", s2);

            string s3 = string.Format(game_global._string.UiString("084"), _r1.Need_Gold, PlayerData.GameGold);
            if (PlayerData.GameGold < _r1.Need_Gold)
                s3 = string.Format("[e60012]{0}[-]", s3);

            string s4 = string.Format(game_global._string.UiString("2651"), _r1.Need_Reputalion, PlayerData.Contribution);
            if (PlayerData.Contribution < _r1.Need_Reputalion)
                s4 = string.Format("[e60012]{0}[-]", s4);
            s1 += "\n";
            s1 += s2;
            s1 += "\n";
            s1 += s3;
            s1 += "\n";
            s1 += s4;

            UI_Msgbox.MsgBox_Talk(_parent, game_global._string.UiString("2652"), s1, _on_enter);
        }

        /// <summary>
        /// Uses the _is_learn value from the last apply, so a shortfall blocks the request here
        /// even after the dialog was confirmed.
        /// </summary>
        void _on_enter()
        {
            if (!_is_learn)
            {
                string s1 = game_global._string.Flog("067");
                game_global.fast_log(s1, 1, 0);
                return;
            }

            // Sends only the skill ID, and the reply handler redraws just this row.
            NetManage.Init().SendMsg_065_150(_on_065_150, _d.Skill_ID);
        }
    }
}
