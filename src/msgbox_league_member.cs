/*
 * Shows the brigade member list, lets the viewer sort it, and offers rank actions on the selected
 * member. Start builds one row per entry of PlayerData.BrigadeInfo.MemberS, and the _ggs array
 * keeps those rows in their current display order. The sort buttons reorder _ggs and reset_sort
 * lays out the rows. Clicking a row calls _on_click, which records the member in _f and picks the
 * action buttons. Each action asks the server for a change, and its reply refreshes the rows in
 * place through update_update.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class msgbox_league_member : msgbox_base
{
    itemLenSet[] _ggs;

    void Start()
    {
        UIButton t2;
        Transform t1;

        t1 = base.transform.FindChild("X_BT");
        t2 = t1.GetComponent<UIButton>();
        UIEventListener.Get(t2.gameObject).onClick = ButtonClose;

        t1 = base.transform.FindChild("info_Bar").FindChild("ToggleBT_1");
        UIEventListener.Get(t1.gameObject).onClick = ButtonSortLV;

        t1 = base.transform.FindChild("info_Bar").FindChild("ToggleBT_2");
        UIEventListener.Get(t1.gameObject).onClick = ButtonSortRank;
        t1.FindChild("Check01_Label").GetComponent<UILabel>().text = game_global._string.UiString("2598");

        t1 = base.transform.FindChild("info_Bar").FindChild("ToggleBT_3");
        UIEventListener.Get(t1.gameObject).onClick = ButtonSortPower;
        t1.FindChild("Check01_Label").GetComponent<UILabel>().text = game_global._string.UiString("254");

        t1 = base.transform.FindChild("info_Bar").FindChild("ToggleBT_4");
        UIEventListener.Get(t1.gameObject).onClick = ButtonSortStatus;
        t1.FindChild("Check01_Label").GetComponent<UILabel>().text = game_global._string.UiString("2599");
        
        t1 = base.transform.FindChild("info_Bar").FindChild("ToggleBT_5");
        UIEventListener.Get(t1.gameObject).onClick = ButtonSortOrder;
        t1.FindChild("Check01_Label").GetComponent<UILabel>().text = game_global._string.UiString("2602");

        string s1 = game_global._string.UiString("2620");
        s1 = game_global.update_new_line(s1);
        UILabel t5 = base.transform.FindChild("Top_info").FindChild("info_1").GetComponent<UILabel>();
        t5.text = s1;
        
        UIScrollView t3 = base.transform.FindChild("INFO_01").FindChild("Scroll View_1").GetComponent<UIScrollView>();
        // Puts the scroll panel three depth levels above this box's plane so the rows draw over
        // the box.
        t3.GetComponent<UIPanel>().depth = Plane() + 3;

        Transform t4 = t3.FindChild("Sprite");
        // Row spacing: row i sits at y = -58 * i, so the third row (i = 2) is at -116.
        int h = -58;

        GameObject o1 = (GameObject)bundle_loader.LoadUI("obj_lengue_d");

        // The row array is sized once from the member count here, and later refreshes never resize
        // it.
        _ggs = new itemLenSet[PlayerData.BrigadeInfo.MemberS.Length];
        for (int i = 0; i < PlayerData.BrigadeInfo.MemberS.Length; i++)
        {
            GameObject o2 = (GameObject)GameObject.Instantiate(o1);
            o2.transform.parent = t4;
            o2.transform.localPosition = new Vector3(0, h * i, 1);
            o2.transform.localScale = new Vector3(1, 1, 1);
            _ggs[i] = o2.GetComponent<itemLenSet>();
            _ggs[i]._d = PlayerData.BrigadeInfo.MemberS[i];
            _ggs[i]._parent = this;
        }
        // Selects the first row so the action buttons match a member as soon as the box opens.
        if (_ggs.Length > 0)
        {
            _on_click(_ggs[0]);
        }
    }

    /// <summary>
    /// Refreshes rows from the latest member data, matching rows to members by ID. All rows are
    /// hidden first, and a row whose ID is no longer in MemberS stays hidden. A matched row gets
    /// the fresh record and redraws itself. A member whose ID has no row does not get one.
    /// </summary>
    void update_update()
    {
        for (int i = 0; i < _ggs.Length; i++)
        {
            _ggs[i].gameObject.SetActive(false);
        }

        for (int i = 0; i < PlayerData.BrigadeInfo.MemberS.Length; i++)
        {
            for (int j = 0; j < _ggs.Length; j++)
            {
                if (_ggs[j]._d.ID != PlayerData.BrigadeInfo.MemberS[i].ID)
                    continue;

                _ggs[j]._d = PlayerData.BrigadeInfo.MemberS[i];
                _ggs[j].update_update();
                break;
            }
        }
        reset_sort();
    }

    /// <summary>
    /// Stacks only the active rows 58 units apart in current array order, so hidden rows leave no
    /// gaps. With rows 0 and 2 active, they land at y 0 and -58. The scroll view is then reset so
    /// the list starts at its top.
    /// </summary>
    void reset_sort()
    {
        int h = -58;
        int ix = 0;
        for (int i = 0; i < _ggs.Length; i++)
        {
            if (!_ggs[i].gameObject.activeSelf)
                continue;
            _ggs[i].transform.localPosition = new Vector3(0, h * ix, 1);
            ix++;
        }

        UIScrollView t3 = base.transform.FindChild("INFO_01").FindChild("Scroll View_1").GetComponent<UIScrollView>();
        t3.ResetPosition();
    }

    /// <summary>
    /// Orders rows by level, highest first: Lv 5 against Lv 3 returns -1, so the Lv 5 row comes
    /// first. Equal levels return 0, and their relative order is up to Array.Sort.
    /// </summary>
    public class sort_lv : IComparer
    {

        public int Compare(object x, object y)
        {
            if (((itemLenSet)x)._d.Lv == ((itemLenSet)y)._d.Lv) return 0;
            return (((itemLenSet)x)._d.Lv <= ((itemLenSet)y)._d.Lv) ? 1 : -1;
        }
    }

    void ButtonSortLV(GameObject button)
    {
        sort_lv aa = new sort_lv();
        System.Array.Sort(_ggs, aa);
        reset_sort();
    }

    /// <summary>
    /// Orders rows by Rank, highest first, in the same way as sort_lv.
    /// </summary>
    public class sort_rank : IComparer
    {

        public int Compare(object x, object y)
        {
            if (((itemLenSet)x)._d.Rank == ((itemLenSet)y)._d.Rank) return 0;
            return (((itemLenSet)x)._d.Rank <= ((itemLenSet)y)._d.Rank) ? 1 : -1;
        }
    }

    void ButtonSortRank(GameObject button)
    {
        sort_rank aa = new sort_rank();
        System.Array.Sort(_ggs, aa);
        reset_sort();
    }

    /// <summary>
    /// Orders rows by Power, highest first.
    /// </summary>
    public class sort_power : IComparer
    {

        public int Compare(object x, object y)
        {
            if (((itemLenSet)x)._d.Power == ((itemLenSet)y)._d.Power) return 0;
            return (((itemLenSet)x)._d.Power <= ((itemLenSet)y)._d.Power) ? 1 : -1;
        }
    }

    void ButtonSortPower(GameObject button)
    {
        sort_power aa = new sort_power();
        System.Array.Sort(_ggs, aa);
        reset_sort();
    }

    /// <summary>
    /// Orders rows by LogoutTime, earliest first.
    /// </summary>
    public class sort_status : IComparer
    {
        public int Compare(object x, object y)
        {
            System.DateTime t1 = ((itemLenSet)x)._d.LogoutTime;
            System.DateTime t2 = ((itemLenSet)y)._d.LogoutTime;
            // A logout time equal to this fixed date is replaced by the current UTC time, so those
            // members sort after every member with an earlier real logout time.
            System.DateTime tempt = new System.DateTime(1899, 12, 30);
            if (t1 == tempt)
                t1 = System.DateTime.UtcNow;

            if (t2 == tempt)
                t2 = System.DateTime.UtcNow;

            if (t1 > t2)
               return 1;
            else if (t1 < t2)
               return -1;
            else
               return 0;
        }

    }

    void ButtonSortStatus(GameObject button)
    {
        sort_status aa = new sort_status();
        System.Array.Sort(_ggs, aa);
        reset_sort();
    }
    
    /// <summary>
    /// Orders rows by Order, highest first.
    /// </summary>
    public class sort_order : IComparer
    {

        public int Compare(object x, object y)
        {
            if (((itemLenSet)x)._d.Order == ((itemLenSet)y)._d.Order) return 0;
            return (((itemLenSet)x)._d.Order <= ((itemLenSet)y)._d.Order) ? 1 : -1;
        }
    }

    void ButtonSortOrder(GameObject button)
    {
        sort_order aa = new sort_order();
        System.Array.Sort(_ggs, aa);
        reset_sort();
    }

    itemLenSet _f;
    /// <summary>
    /// Records the chosen row in _f for the action buttons and highlights only that row. The
    /// buttons shown depend on the viewer's role and the target's Rank. button_03 is always shown
    /// and calls ButtonPos. A leader gets ButtonUp and ButtonFire for Rank 0, or ButtonChange and
    /// ButtonDown for Rank 1. A sub-leader gets only ButtonFire, and only for Rank 0. A null row is
    /// still stored, but no button state changes.
    /// </summary>
    public void _on_click(itemLenSet a)
    {
        _f = a;
        if (a == null)
            return;

        for (int i = 0; i < _ggs.Length; i++)
        {
            _ggs[i].set_select(false);
        }

        a.set_select(true);
        bool my_leader = game_data.LengueLeader();
        bool my_sub = game_data.LengueSub();

        UIButton button_1 = base.transform.FindChild("button_01").GetComponent<UIButton>();
        button_1.gameObject.SetActive(false);

        UIButton button_2 = base.transform.FindChild("button_02").GetComponent<UIButton>();
        button_2.gameObject.SetActive(false);

        UIButton button_3 = base.transform.FindChild("button_03").GetComponent<UIButton>();
        button_3.gameObject.SetActive(true);
        button_3.FindChild("co_Label").GetComponent<UILabel>().text = game_global._string.UiString("2614");
        UIEventListener.Get(button_3.gameObject).onClick = ButtonPos;

        if (my_leader)
        {
            if (a._d.Rank == 0)
            {
                button_1.gameObject.SetActive(true);
                button_1.FindChild("co_Label").GetComponent<UILabel>().text = game_global._string.UiString("2604");
                UIEventListener.Get(button_1.gameObject).onClick = ButtonUp;

                button_2.gameObject.SetActive(true);
                button_2.FindChild("co_Label").GetComponent<UILabel>().text = game_global._string.UiString("2605");
                UIEventListener.Get(button_2.gameObject).onClick = ButtonFire;
            }
            else if (a._d.Rank == 1)
            {
                button_1.gameObject.SetActive(true);
                button_1.FindChild("co_Label").GetComponent<UILabel>().text = game_global._string.UiString("2603");
                UIEventListener.Get(button_1.gameObject).onClick = ButtonChange;

                button_2.gameObject.SetActive(true);
                button_2.FindChild("co_Label").GetComponent<UILabel>().text = game_global._string.UiString("2606");
                UIEventListener.Get(button_2.gameObject).onClick = ButtonDown;
            }
        }
        else if (my_sub && a._d.Rank == 0)
        {
            button_2.gameObject.SetActive(true);
            button_2.FindChild("co_Label").GetComponent<UILabel>().text = game_global._string.UiString("2605");
            UIEventListener.Get(button_2.gameObject).onClick = ButtonFire;
        }
    }

    /// <summary>
    /// Reply to a rank change. A non-zero result leaves the list as it is. On success the rows are
    /// refreshed and the first row in the current order is selected again.
    /// </summary>
    void _on_065_090(int res, object o)
    {
        if (res != 0)
        {
            return;
        }
        update_update();
        if (_ggs.Length > 0)
        {
            _on_click(_ggs[0]);
        }
    }

    /// <summary>
    /// Reply to the ButtonFire request, handled the same way as a rank change.
    /// </summary>
    void _on_065_080(int res, object o)
    {
        if (res != 0)
        {
            return;
        }
        update_update();
        if (_ggs.Length > 0)
        {
            _on_click(_ggs[0]);
        }
    }

    /// <summary>
    /// Raises a Rank 0 member by one rank, after two local checks. The member's T_Contribution must
    /// reach 30 times the brigade level; at brigade level 4 that is 120. The count of members
    /// already at Rank 1 must be below the N2 limit for that brigade level.
    /// </summary>
    void ButtonUp(GameObject button)
    {
        if (_f._d.Rank != 0)
        {
            return;
        }
        string s1;
        if (_f._d.Rank == 0 && _f._d.T_Contribution < PlayerData.BrigadeInfo.Lv * 30)
        {
            s1 = string.Format(game_global._string.UiString("2624"), _f._d.Nick, _f._d.T_Contribution);

            UI_Msgbox.MsgBox_Text(this, string.Empty, s1);
            return;
        }

        int ix = 0;
        for (int i = 0; i < PlayerData.BrigadeInfo.MemberS.Length; i++)
        {
            if (PlayerData.BrigadeInfo.MemberS[i].Rank == 1)
                ix++;
        }

        // If N2 is 3 and three members already hold Rank 1, this check shows a message and sends
        // nothing.
        if (ix >= Brigade_Main.Data((byte)PlayerData.BrigadeInfo.Lv).N2)
        {
            s1 = game_global._string.UiString("2625");
            UI_Msgbox.MsgBox_Text(this, string.Empty, s1);
            return;
        }

        s1 = game_global._string.Flog("058");
        game_global.fast_log(s1, 0, 1);
        // The member's Ind and the new rank are sent as bytes.
        NetManage.Init().SendMsg_065_090(_on_065_090, (byte)_f._d.Ind, (byte)(_f._d.Rank + 1));
    }

    /// <summary>
    /// Runs only after the viewer confirms the ButtonFire dialog, and sends the selected member's
    /// Ind.
    /// </summary>
    void _on_fire()
    {
        NetManage.Init().SendMsg_065_080(_on_065_080, (byte)_f._d.Ind);
    }

    void ButtonFire(GameObject button)
    {
        string s1 = string.Format(game_global._string.UiString("2618"), _f._d.Nick);
        UI_Msgbox.MsgBox_Talk(this, string.Empty, s1, _on_fire);
    }

    /// <summary>
    /// Confirmed ButtonChange: sends the same one-rank-up request as ButtonUp, but for a Rank 1
    /// member, without the contribution or count checks.
    /// </summary>
    void _on_change()
    {
        NetManage.Init().SendMsg_065_090(_on_065_090, (byte)_f._d.Ind, (byte)(_f._d.Rank + 1));
        string s1 = game_global._string.Flog("056");
        game_global.fast_log(s1, 0, 1);


    }

    void ButtonChange(GameObject button)
    {
        if (_f._d.Rank != 1)
        {
            return;
        }

        string s1 = string.Format(game_global._string.UiString("2619"), _f._d.Nick);
        s1 = game_global.update_new_line(s1);
        UI_Msgbox.MsgBox_Talk(this, string.Empty, s1, _on_change);
    }

    /// <summary>
    /// Confirmed ButtonDown: asks for the selected Rank 1 member to drop to Rank 0.
    /// </summary>
    void _on_down()
    {
        NetManage.Init().SendMsg_065_090(_on_065_090, (byte)_f._d.Ind, (byte)(_f._d.Rank - 1));
        string s1 = game_global._string.Flog("059");
        game_global.fast_log(s1, 0, 1);
    }

    void ButtonDown(GameObject button)
    {
        if (_f._d.Rank != 1)
        {
            return;
        }

        string s1 = string.Format(game_global._string.UiString("2617"), _f._d.Nick);
        UI_Msgbox.MsgBox_Talk(this, string.Empty, s1, _on_down);
    }

    /// <summary>
    /// Reply to the Order toggle. It refreshes the rows but does not reselect a row, so _f keeps
    /// pointing at the same row.
    /// </summary>
    void _on_065_110(int res, object o)
    {
        if (res != 0)
        {
            return;
        }
        update_update();

    }

    /// <summary>
    /// For leaders only: flips the selected member's Order, so 0 becomes 1 and any other value
    /// becomes 0. Other viewers get a message and nothing is sent.
    /// </summary>
    void ButtonPos(GameObject button)
    {
        if (!game_data.LengueLeader())
        {
            string s1 = game_global._string.Flog("097");
            game_global.fast_log(s1, 1, 0);
            return;
        }
        int op = (_f._d.Order == 0) ? 1 : 0;
        NetManage.Init().SendMsg_065_110(_on_065_110, (byte)_f._d.Ind, (byte)op);
    }

    void Update()
    {
    }
}
