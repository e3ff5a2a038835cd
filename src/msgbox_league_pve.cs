/*
 * Runs the brigade PvE boss screen. Start asks the server for the boss state, and _on_066_010
 * fills in the stage label, boss name, image, remaining attempts and HP bar. The normal and double
 * attack buttons start a battle through _attack. When no attempts are left, both buttons send the
 * player to a paid purchase through _attack_buy. The ranking button requests the damage ranking
 * and shows it in a custom sort box. Update opens the store after a short delay when the player
 * chooses to buy cash.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class msgbox_league_pve : msgbox_base
{
    /// <summary>
    /// Time at which to open the store. 0 means no store opening is pending.
    /// </summary>
    float _open_storeVelue = 0;
    RNet_BrigadePVE _d; 

    void Start()
    {
        UIButton t2;
        Transform t1;

        t1 = transform.FindChild("X_BT");
        t2 = t1.GetComponent<UIButton>();
        UIEventListener.Get(t2.gameObject).onClick = ButtonClose;

        t1 = transform.FindChild("UI_count_button 1");
        t2 = t1.GetComponent<UIButton>();
        UIEventListener.Get(t2.gameObject).onClick = ButtonSort;

        t1 = transform.FindChild("View01").FindChild("UI_count_button 3");
        t2 = t1.GetComponent<UIButton>();
        UIEventListener.Get(t2.gameObject).onClick = ButtonNormal;

        t1 = transform.FindChild("Black_info").FindChild("UI_count_button 2");
        t2 = t1.GetComponent<UIButton>();
        UIEventListener.Get(t2.gameObject).onClick = ButtonDouble;

        UILabel t3 = transform.FindChild("Title_base 1").FindChild("title_Label").GetComponent<UILabel>();
        t3.text = game_global._string.UiString("2703");

        NetManage.Init().SendMsg_066_010(_on_066_010);
    }

    /// <summary>
    /// Queues the battle with attack type 5 and the useCash flag. It then starts a 0.25-second page
    /// change and closes both this box and the box it was opened from.
    /// </summary>
    void _attack(bool useCash)
    {
        string s1 = game_global._string.UiString("2691");
        battle_ctrl._nextAttackInfo.Type(5, s1);
        battle_ctrl._nextAttackInfo.Push(useCash);

        UIBase.addComa("change page battle", 0.25f);
        ButtonClose(null);
        _back.ButtonClose(null);
    }

    void ButtonQBuyCash()
    {
        // Schedules the store to open half a second from now instead of opening it immediately;
        // Update opens it.
        _open_storeVelue = Time.time + 0.5f;
    }

    /// <summary>
    /// Confirmed purchase of one more attempt. It checks locally that the player has enough cash
    /// for the price from BuyBrigadePveTimeNeedCash. If not, it shows a message and sends nothing.
    /// </summary>
    void _onResult_buyAttack()
    {
        string s1;
        if (PlayerData.Cash < PlayerData.BuyBrigadePveTimeNeedCash())
        {
            s1 = game_global._string.UiString("321");

            game_global.fast_log(s1, 1, 0);
            return;
        }

        s1 = game_global._string.Flog("057");
        game_global.fast_log(s1, 0, 1);
        NetManage.Init().SendMsg_100_001(_on_100_001, 28);
    }

    /// <summary>
    /// After a successful purchase, the boss state is requested again so the attempt count on
    /// screen updates.
    /// </summary>
    void _on_100_001(int res, System.Object o)
    {
        if (res != 0)
        {
            return;
        }
        NetManage.Init().SendMsg_066_010(_on_066_010);
    }

    /// <summary>
    /// The purchase limit is the Brifage_AtkPveTime value for the player's VIP level. Once today's
    /// bought count reaches that limit, the dialog shows the current and next VIP limits and offers
    /// the store. Otherwise it offers one more attempt. With a limit of 5 and 2 already bought, it
    /// shows purchase number 3 and 3 remaining.
    /// </summary>
    void _attack_buy()
    {
        string s1;
        if (PlayerData.BuyBrigadePveTimeForDay >= Vip_Main.Data(PlayerData.VIP).Brifage_AtkPveTime)
        {
            s1 = string.Format(
                game_global._string.UiString("2697"),
                PlayerData.VIP, Vip_Main.Data(PlayerData.VIP).Brifage_AtkPveTime,
                PlayerData.VIP + 1, Vip_Main.Data((byte)(PlayerData.VIP + 1)).Brifage_AtkPveTime);

            msgbox_talk t1 = (msgbox_talk)UI_Msgbox.MsgBox_Talk(null,
                game_global._string.UiString("2696"), s1,
                game_global._string.UiString("376"), ButtonQBuyCash, null);
        }
        else
        {
            s1 = string.Format(
                    game_global._string.UiString("2695"),
                    PlayerData.BuyBrigadePveTimeForDay + 1,
                    PlayerData.BuyBrigadePveTimeNeedCash(),
                    PlayerData.VIP,
                    Vip_Main.Data(PlayerData.VIP).Brifage_AtkPveTime - PlayerData.BuyBrigadePveTimeForDay);
            UI_Msgbox.MsgBox_Talk(null, null, s1, _onResult_buyAttack);
        }
    }

    void _double_continue()
    {
        _attack(true);
    }

    /// <summary>
    /// A double attack asks the player to confirm its cash price before starting the battle with
    /// useCash set.
    /// </summary>
    void ButtonDouble(GameObject button)
    {
        if (PlayerData.CanBrigadePveTime() == 0)
        {
            _attack_buy();
            return;
        }

        string s1 = game_global._string.UiString("2698");
        s1 = string.Format(s1, PlayerData.UseDoubleBrigadePveAtkNeedCash());
        UI_Msgbox.MsgBox_Talk(this, null, s1, _double_continue);
    }

    void ButtonNormal(GameObject button)
    {
        if (PlayerData.CanBrigadePveTime() == 0)
        {
            _attack_buy();
            return;
        }
        _attack(false);
    }

    void ButtonSort(GameObject button)
    {
        NetManage.Init().SendMsg_066_020(_on_066_020);
    }

    /// <summary>
    /// Orders ranking members by AtkPveBoss, highest first. Ties return 0.
    /// </summary>
    public class sort_atkboss : IComparer
    {
        public int Compare(System.Object x, System.Object y)
        {
            RNet_BrigadePVE_Member a = (RNet_BrigadePVE_Member)x; 
            RNet_BrigadePVE_Member b = (RNet_BrigadePVE_Member)y;
            if (a.AtkPveBoss == b.AtkPveBoss) return 0;
            return a.AtkPveBoss <= b.AtkPveBoss ? 1 : -1;
        }
    }
    /// <summary>
    /// Shows the damage ranking. The player's place is their 1-based index after sorting, found by
    /// matching GUID. If the player is not in the list, both the shown damage and the place are 0.
    /// All three buttons of the sort box are hidden. Each entry is built with its 1-based place and
    /// linked back to the box.
    /// </summary>
    void _on_066_020(int res, System.Object o)
    {
        if (res != 0)
        {
            return;
        }

        RNet_BrigadePVE_Sort a = (RNet_BrigadePVE_Sort)o;

        sort_atkboss aa = new sort_atkboss();
        Array.Sort(a.MemberS, aa);

        RNet_BrigadePVE_Member me = null;
        int r1 = 0;
        for (int i = 0; i < a.MemberS.Length; i++)
        {
            if (a.MemberS[i].ID == PlayerData.Init().GUID)
            {
                me = a.MemberS[i];
                r1 = i + 1;
                break;
            }
        }

        msgbox_base msg1 = UI_Msgbox.MsgBox_SortCustom(this);
        msgbox_customSort t1 = msg1.GetComponent<msgbox_customSort>();
        t1.Detail();
        t1._btn[0].gameObject.SetActive(false);
        t1._btn[1].gameObject.SetActive(false);
        t1._btn[2].gameObject.SetActive(false);
        
        t1._title.text = game_global._string.UiString("2692");

        string s1 = game_global._string.UiString("2693");
        s1 = string.Format(s1, me == null ? 0 : me.AtkPveBoss);
        t1._info[0].text = s1;
        s1 = game_global._string.UiString("2694");
        s1 = string.Format(s1, r1);
        t1._info[1].text = s1;

        itemSortCustom[] aaa = null;
        aaa = new itemSortCustom[a.MemberS.Length];
        for (int i = 0; i < a.MemberS.Length; i++)
        {
            itemSortCustom ii = game_data.new_pve_user(a.MemberS[i], i + 1);
            aaa[i] = ii;
        }
        if (aaa != null)
        {
            for (int i = 0; i < aaa.Length; i++)
            {
                aaa[i]._parent = t1;
            }
        }
        t1._item = aaa;
    }

    /// <summary>
    /// A failed request closes the box. On success, both attack buttons are hidden when the map
    /// level is at its maximum and the boss HP is 0. In that case the attempts label shows a
    /// different text.
    /// </summary>
    void _on_066_010(int res, System.Object o)
    {
        if (res != 0)
        {
            ButtonClose(null);
            return;
        }

        _d = (RNet_BrigadePVE)o;

        if (_d.PveMap_Lv == _d.MaxPveMap_Lv &&
            _d.PveBossHp == 0)
        {
            transform.FindChild("View01").FindChild("UI_count_button 3").gameObject.SetActive(false);
            transform.FindChild("Black_info").FindChild("UI_count_button 2").gameObject.SetActive(false);
        }

        string s1 = game_global._string.UiString("2688");
        s1 = string.Format(s1, _d.PveMap_Lv);
        UILabel t1 = (transform.FindChild("Label_01")).GetComponent<UILabel>();
        t1.text = s1;

        // The boss name, image and full HP come from the mob table entry for PveMapID.
        Mob_Main.RData a1 = Mob_Main.Data(_d.PveMapID);
        t1 = transform.FindChild("Label_02").GetComponent<UILabel>();
        t1.text = a1.Name;

        UITexture t2 = transform.FindChild("TANK_INFO").FindChild("Tank").GetComponent<UITexture>();
        t2.mainTexture = game_global.create_tank_for_image_mob(a1.Mob_Id);
        t2.SetDimensions(t2.mainTexture.width, t2.mainTexture.height);

        t1 = transform.FindChild("Black_info").FindChild("info_2").GetComponent<UILabel>();
        t1.text = _d.BrigadeName;

        t1 = transform.FindChild("View01").FindChild("Label_04").GetComponent<UILabel>();

        if (_d.PveMap_Lv == _d.MaxPveMap_Lv &&
            _d.PveBossHp == 0)
        {
            s1 = game_global._string.UiString("2709");
            t1.text = s1;
        }
        else
        {
            s1 = game_global._string.UiString("2689");
            s1 = string.Format(s1, PlayerData.CanBrigadePveTime());
            t1.text = s1;
        }

        s1 = game_global._string.UiString("2690");
        s1 = game_global.update_new_line(s1);
        t1 = transform.FindChild("View01").FindChild("Label_03").GetComponent<UILabel>();
        t1.text = s1;

        // The HP fraction is cut down, not rounded, to two decimals. 333 of 1000 HP gives 0.333,
        // then 33, then 0.33.
        double temp1 = ((double)_d.PveBossHp) / ((double)a1.HP);
        UISlider t3 = transform.FindChild("Control - Simple Progress Bar").GetComponent<UISlider>();
        t3.value = ((int)(temp1 * 100)) / 100.0f;
    }

    void Update()
    {
        if (_open_storeVelue != 0 && Time.time >= _open_storeVelue)
        {
            UI_Msgbox.MsgBox_StoreValue(this);
            _open_storeVelue = 0;
        }
    }

}
