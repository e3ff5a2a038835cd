/*
 * Builds a three-entry challenge menu: Start creates one AObj for each child panel INFO_1, INFO_2
 * and INFO_3, with types 0, 1 and 2, and each AObj wires its own button. Type 0 asks the server
 * for challenge data and fills its labels when the reply arrives. Type 1 opens the multi-battle
 * box after a power check, and type 2 only shows an error message.
 */
using UnityEngine;

public class msgbox_vs : msgbox_base
{
    /// <summary>
    /// Start keeps no reference to an instance, so the click delegate bound to its ButtonEnter is
    /// what keeps it alive.
    /// </summary>
    class AObj
    {
        public UILabel _txt1;
        public UILabel _txt2;
        public UILabel _title;
        public UIButton _btn;
        /// <summary>
        /// 0, 1 or 2; Attach branches on it, so it must be set before Attach is called.
        /// </summary>
        public int _type;
        public msgbox_vs _parent;

        RNet_ChallengeRoleS _d;

        public void Attach(Transform tf)
        {
            _title = tf.FindChild("Label").GetComponent<UILabel>();
            _txt1 = tf.FindChild("Label_1").GetComponent<UILabel>();
            _txt2 = tf.FindChild("Label_2").GetComponent<UILabel>();
            _btn = tf.FindChild("UI_count_button").GetComponent<UIButton>();
            UIEventListener.Get(_btn.gameObject).onClick = ButtonEnter;
            if (_type == 0)
            {
                _txt1.text = string.Empty;
                _txt2.text = string.Empty;
                // Both labels are cleared here and filled later by _on_035_010 when the server
                // replies.
                NetManage.Init().SendMsg_035_010(_on_035_010);
            }
            else if (_type == 2)
            {
                _txt1.text = game_global._string.UiString("2673");
                _txt2.text = game_global._string.UiString("2674");
            }
        }

        void ButtonEnter(GameObject button)
        {
            msgbox_base _mb;
            // A type 0 click does nothing until the reply has stored _d.
            if (_type == 0 && _d != null)
            {   // pvp
                // Requires at least 1000 power, while type 1 below requires 1500; below the limit
                // a numbered sys_err message is shown instead.
                if (PlayerData.Power < 1000)
                {
                    game_global._string.NetError(_parent, "sys_err", 19);
                    return;
                }

                _mb = UI_Msgbox.MsgBox_PVP(_parent);
                _mb.GetComponent<msgbox_pvp>()._d = _d;
            }
            else if (1 == _type)
            {   // abattle
                if (PlayerData.Power < 1500)
                {
                    game_global._string.NetError(_parent, "sys_err", 20);
                    return;
                }

                _mb = UI_Msgbox.MsgBox_MultiVS(_parent);
            }
            else if (2 == _type)
            {   // ranking
                game_global._string.NetError(_parent, "sys_err", 21);
            }
        }

        void _on_035_010(int res, object o)
        {
            // Keeps the reply so ButtonEnter can hand it to the PVP box, and looks up the reward
            // for the player's own rank to show next to it.
            _d = (RNet_ChallengeRoleS)o;
            DataType.Reward_Challenge _reward = PlayerData.GetRewardForChallenge(_d.SelfRank);

            _txt1.text = string.Format(game_global._string.UiString("238"), _d.SelfRank);
            _txt2.text = game_data.pvp_reward_toString2(_reward.Cash, _reward.Honor, _reward.Reputation);
        }
    }

    void Start()
    {
        UIButton bt;
        bt = transform.FindChild("X_BT").GetComponent<UIButton>();
        UIEventListener.Get(bt.gameObject).onClick = ButtonClose;

        AObj aa;
        aa = new AObj();
        aa._type = 0;
        aa._parent = this;
        aa.Attach(transform.FindChild("Sprite").FindChild("INFO_1"));

        aa = new AObj();
        aa._type = 1;
        aa._parent = this;
        aa.Attach(transform.FindChild("Sprite").FindChild("INFO_2"));

        aa = new AObj();
        aa._type = 2;
        aa._parent = this;
        aa.Attach(transform.FindChild("Sprite").FindChild("INFO_3"));
    }

    void Update()
    {
    }
}
