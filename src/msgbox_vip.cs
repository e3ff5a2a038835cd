/*
 * Shows the VIP screen: a bar of progress toward the next VIP level, based on the player's real
 * level, and a panel listing the perks of the level held in current_vip, which the left and right
 * buttons step through. A level change, a successful package purchase, or closing the store box
 * opened from button_01 each call update_update to redraw everything. A level's package row
 * appears only while server activity 5 is running, its infinity flag is unset and the package has
 * a name. Buying it requires the player to have reached that level and to hold enough cash.
 */
using UnityEngine;

public class msgbox_vip : msgbox_base
{
    /// <summary>
    /// This is the browsed level, not the player's own; it starts at the player's VIP when the
    /// component is created and only the arrow buttons change it.
    /// </summary>
    int current_vip = PlayerData.VIP;

    void Start()
    {
        UIButton bt;
        bt = transform.FindChild("X_BT").GetComponent<UIButton>();
        UIEventListener.Get(bt.gameObject).onClick = ButtonClose;

        bt = transform.FindChild("button_L").GetComponent<UIButton>();
        UIEventListener.Get(bt.gameObject).onClick = ButtonLeft;

        bt = transform.FindChild("button_R").GetComponent<UIButton>();
        UIEventListener.Get(bt.gameObject).onClick = ButtonRight;

        bt = transform.FindChild("button_01").GetComponent<UIButton>();
        UIEventListener.Get(bt.gameObject).onClick = ButtonQBuyCash;

        Transform tl;
        UILabel l;

        tl = transform.FindChild("List_01");

        bt = tl.FindChild("Button_01").GetComponent<UIButton>();
        UIEventListener.Get(bt.gameObject).onClick = ButtonBuyPackage;

        l = tl.FindChild("Button_01").FindChild("Save_Label").GetComponent<UILabel>();
        l.text = game_global._string.UiString("211");

        update_update();
    }

    void update_update()
    {
        UILabel l;
        UISprite sp;
        string s;
        // Stays 0 at the top level, where the bar branch below is skipped, so it is never used
        // there as a divisor.
        int e = 0;

        l = transform.FindChild("Top_info").FindChild("info_1").GetComponent<UILabel>();
        // When VIP + 1 >= MaxLv there is no next level, so the max-level message replaces the
        // remaining amount.
        if (PlayerData.VIP + 1 >= Vip_Main.MaxLv)
        {
            s = game_global._string.UiString("2623");
        }
        else
        {
            // The gap between the two levels' Exp thresholds; for example, Exp 100 for the current
            // level and 300 for the next gives 200.
            e = Vip_Main.Data((byte)(PlayerData.VIP + 1)).Exp - Vip_Main.Data(PlayerData.VIP).Exp;
            s = string.Format(game_global._string.UiString("382"), e, PlayerData.VIP + 1);
        }
        l.text = s;

        sp = transform.FindChild("Top_info").FindChild("VIP_BarBase").FindChild("VIP_Bar").GetComponent<UISprite>();
        // 10 pixels are kept as a minimum width, and the rest scales with progress.
        int fullWidth = sp.width - 10;
        if (PlayerData.VIP + 1 < Vip_Main.MaxLv)
            sp.width = 10 + Mathf.FloorToInt(fullWidth * Mathf.Max(PlayerData.TRealCash - Vip_Main.Data(PlayerData.VIP).Exp, 0) / e);

        l = transform.FindChild("Top_info").FindChild("VIP_BarBase").FindChild("VIP_1").GetComponent<UILabel>();
        l.text = string.Format("VIP{0}", PlayerData.VIP);
        l = transform.FindChild("Top_info").FindChild("VIP_BarBase").FindChild("VIP_2").GetComponent<UILabel>();
        if (PlayerData.VIP + 1 < Vip_Main.MaxLv)
        {
            l.text = string.Format("VIP{0}", PlayerData.VIP + 1);
        }
        else
        {
            l.text = string.Empty;
        }

        // >--------------------
        l = transform.FindChild("INFO_01").FindChild("VIP_Sprite").FindChild("vip_label").GetComponent<UILabel>();
        l.text = string.Format("VIP{0}", current_vip);

        l = transform.FindChild("INFO_01").FindChild("VIP_Sprite").FindChild("vip_info").GetComponent<UILabel>();
        l.text = VipText(current_vip);

        // check vip package
        bool on_showvip = false;
        RNet_ServerActive[] serActive = NetManage.Init()._001_103_d;
        if (serActive != null)
        {
            // Any matching entry turns the package on, and the loop does not stop at the first
            // match.
            for (var i = 0; i < serActive.Length; i++)
            {
                if (serActive[i].ID == 5 && serActive[i].EndDate > PlayerData.Init().ServerTime)
                {
                    on_showvip = true;
                }
            }
        }

        Vip_Main.RData a = Vip_Main.Data((byte)current_vip);
        // A set flag for the level's Flag_I hides the package even while the activity is running.
        if (PlayerData.FlagS_Infinity((ushort)a.Flag_I))
        {
            on_showvip = false;
        }

        // vip package
        Vip_Main.RData d = Vip_Main.Data((byte)current_vip);
        Transform tvip = transform.FindChild("List_01");
        // A name of "0" or an empty name means the level has no package.
        if (d.Name == "0" || d.Name == string.Empty || !on_showvip)
        {   // disable
            tvip.gameObject.SetActive(false);
        }
        else
        {   
            tvip.gameObject.SetActive(true);

            s = game_global._string.UiString("2654");
            s = string.Format(s, d.Name, d.ExplainB);
            s = game_global.update_new_line(s);
            l = tvip.FindChild("vip_Label").GetComponent<UILabel>();
            l.text = s;

            s = game_global._string.UiString("2655");
            s = string.Format(s, d.ExplainA, d.NeedGold);
            s = game_global.update_new_line(s);
            l = tvip.FindChild("P_Label").GetComponent<UILabel>();
            l.text = s;
        }
    }

    /// <summary>
    /// Builds one text line for each perk with a positive count or a flag equal to 1, using that
    /// perk's format string, then applies game_global.update_new_line once to the whole result.
    /// </summary>
    string VipText(int vip_lv)
    {
        Vip_Main.RData a = Vip_Main.Data((byte)vip_lv);
        string s = string.Empty;

        if (a.FastFight > 0)
        {
            s += string.Format(game_global._string.UiString("383"), a.FastFight);
        }
        if (a.AtkBoss > 0)
        {
            s += string.Format(game_global._string.UiString("384"), a.AtkBoss);
        }
        if (a.BuyGameGold > 0)
        {
            s += string.Format(game_global._string.UiString("385"), a.BuyGameGold);
        }
        if (a.Spirit > 0)
        {
            s += string.Format(game_global._string.UiString("386"), a.Spirit);
        }
        if (a.Confidential > 0)
        {
            s += string.Format(game_global._string.UiString("387"), a.Confidential);
        }
        if (a.ShopStore > 0)
        {
            s += string.Format(game_global._string.UiString("388"), a.ShopStore);
        }

        if (vip_lv > 0)
        {
            s += game_global._string.UiString("389");
        }
        if (vip_lv > 1)
        {
            s += string.Format(game_global._string.UiString("390"), vip_lv - 1);
        }

        if (a.bConfidential == 1)
        {
            s += game_global._string.UiString("391");
        }
        if (a.bMercExerciseA == 1)
        {
            s += game_global._string.UiString("393");
        }
        if (a.bMercExerciseB == 1)
        {
            s += game_global._string.UiString("394");
        }
        if (a.bMercExerciseC == 1)
        {
            s += game_global._string.UiString("395");
        }
        if (a.bBrigadeA == 1)
        {
            s += game_global._string.UiString("396");
        }
        if (a.bBrigadeB == 1)
        {
            s += game_global._string.UiString("397");
        }
        if (a.bFightBoxA == 1)
        {
            s += game_global._string.UiString("399");
        }
        if (a.bFightBoxB == 1)
        {
            s += game_global._string.UiString("400");
        }
        if (a.bFightBoxC == 1)
        {
            s += game_global._string.UiString("401");
        }
        if (a.bDisEQ == 1)
        {
            s += game_global._string.UiString("402");
        }
        if (a.bAtkBossB == 1)
        {
            s += game_global._string.UiString("403");
        }

        s = game_global.update_new_line(s);
        return s;
    }

    void ButtonBuyPackage(GameObject go)
    {
        Vip_Main.RData a = Vip_Main.Data((byte)current_vip);
        // A package for a level above the player's own is rejected before cash is checked, so the
        // request is sent only when both checks pass.
        if (PlayerData.VIP < current_vip)
        {
            string s = game_global._string.Flog("073");
            game_global.fast_log(s, 1, 0, 0);
            return;
        }
        if (a.NeedGold > PlayerData.Cash)
        {
            string s = game_global._string.UiString("321");
            game_global.fast_log(s, 1, 0, 0);
            return;
        }
        NetManage.Init().SendMsg_025_020(_on_025_020, (byte)current_vip);
    }

    void _on_025_020(int res, object o)
    {
        string s;
        // Any nonzero result is shown as a raw error code, and the screen is not redrawn.
        if (res != 0)
        {
            s = string.Format("error, code={0}", res);
            game_global.fast_log(s, 1, 0, 0);
            return;
        }
        s = game_global._string.Flog("057");
        game_global.fast_log(s, 0, 1, 0);
        s = game_global._string.Flog("081");
        game_global.fast_log(s, 0, 1, 0);

        // Redraws the whole screen after the two success messages.
        update_update();
    }

    void ButtonLeft(GameObject go)
    {
        current_vip = Mathf.Max(0, current_vip - 1);
        update_update();
    }

    void ButtonRight(GameObject go)
    {
        // Capped at Vip_Main.MaxLv, while ButtonLeft stops at 0.
        current_vip = Mathf.Min(Vip_Main.MaxLv, current_vip + 1);
        update_update();
    }

    void ButtonQBuyCash(GameObject go)
    {
        msgbox_base _mb = UI_Msgbox.MsgBox_StoreValue(this);
        // The store box's close handler redraws this screen, so the bar and labels are worked out
        // again once that box closes.
        _mb.__close__ = _on_dlg_close;
    }

    void _on_dlg_close(msgbox_base a)
    {
        update_update();
    }

    void Update()
    {
    }
}
