/*
 * Lets the player pick friends, and for a league leader their whole brigade, as recipients of a
 * message. Start wires the buttons, sets up the brigade checkbox according to
 * game_data.LengueLeader() and requests friend data. _on_015_010 then builds one selectable row
 * per friend into _fs. ButtonEnter checks that there is at least one recipient, builds the
 * recipient line and opens a text-input box. Confirming that box calls _on_send, which sends one
 * message per recipient and closes this box.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Security;
using System;

public class msgbox_friendList : msgbox_base
{
    public itemSelectFriend[] _fs;

    void Start()
    {
        UIButton ub = transform.FindChild("X_BT").GetComponent< UIButton >();
        UIEventListener.Get(ub.gameObject).onClick = ButtonClose;

        ub = transform.FindChild("check_button_1").GetComponent<UIButton>();
        UIEventListener.Get(ub.gameObject).onClick = ButtonEnter;

        ub = transform.FindChild("check_button_2").GetComponent<UIButton>();
        UIEventListener.Get(ub.gameObject).onClick = ButtonAllCancel;

        ub = transform.FindChild("check_button_3").GetComponent<UIButton>();
        UIEventListener.Get(ub.gameObject).onClick = ButtonAllSelect;

        UILabel ul = transform.FindChild("Black_base").FindChild("Count_Label").GetComponent<UILabel>();
        ul.text = game_global._string.UiString("223");

        UIToggle t;
        // For a leader the Checkbox toggle is shown and usable; otherwise Checkbox_1 is shown but
        // disabled. Only the leader path later reads a brigade toggle, so only a leader can
        // include the brigade.
        if (game_data.LengueLeader())
        {
            t = transform.FindChild("sortCustom_1").FindChild("Checkbox").GetComponent<UIToggle>();
            t.gameObject.SetActive(true);
            t.enabled = true;

            t = transform.FindChild("sortCustom_1").FindChild("Checkbox_1").GetComponent<UIToggle>();
            t.gameObject.SetActive(false);
            t.enabled = false;
        }
        else
        {
            t = transform.FindChild("sortCustom_1").FindChild("Checkbox").GetComponent<UIToggle>();
            t.gameObject.SetActive(false);
            t.enabled = false;

            t = transform.FindChild("sortCustom_1").FindChild("Checkbox_1").GetComponent<UIToggle>();
            t.gameObject.SetActive(true);
            t.enabled = false;

        }

        UIScrollView us = transform.FindChild("View_1").GetComponent< UIScrollView >();
        us.GetComponent< UIPanel >().depth = Plane() + 2;

        NetManage.Init().SendMsg_015_010(_on_015_010);
    }
    void _on_015_010(int res, object o)
    {
        if (res != 0)
            return;

        Transform st = transform.FindChild("View_1").FindChild("Sprite01");

        GameObject gbox = (GameObject)bundle_loader.LoadUI("obj_selectFriend");
        GameObject gm;
        // Rows are spaced 170 units downward, so row i sits at y = -170 * i.
        Vector2 vstep = new Vector2(0f, -170f);

        _fs = new itemSelectFriend[PlayerData.FriendInfo.DataS.Length];
        for (int i = 0; i < PlayerData.FriendInfo.DataS.Length; i++)
        {
            RNet_Friend d = PlayerData.FriendInfo.DataS[i];

            gm = GameObject.Instantiate(gbox) as GameObject;
            gm.transform.parent = st;
            gm.transform.localPosition = new Vector3(0f, vstep.y * i, 0f);
            gm.transform.localScale = new Vector3(1f, 1f, 1f);
            _fs[i] = gm.GetComponent< itemSelectFriend >();
            _fs[i]._parent = this;
            _fs[i]._d = d;
        }
    }
    void _on_045_002(int res, object o)
    {

    }

    /// <summary>
    /// Sends one message per selected friend. Each is titled with format string 221 filled with the
    /// player's own nickname and carries the text typed into the input box. Brigade members are
    /// added only for a leader with the brigade toggle on.
    /// </summary>
    void _on_send(msgbox_inputText dlg)
    {
        List< RNet_Friend > ls = GetSelect();
        string t;

        for (int i = 0; i < ls.Count; i++)
        {
            t = string.Format(game_global._string.UiString("221"), PlayerData.Nick);
            NetManage.Init().SendMsg_045_002(_on_045_002, ls[i].ID, t, dlg._txtData.value);
        }

        if (game_data.LengueLeader() == true)
        {
            UIToggle group = transform.FindChild("sortCustom_1").FindChild("Checkbox").GetComponent<UIToggle>();
            if (group.value == true)
            {
                for (int i = 0; i < PlayerData.BrigadeInfo.MemberS.Length; i++)
                {
                    int id = PlayerData.BrigadeInfo.MemberS[i].ID;

                    // The player's own GUID is skipped so no message goes to oneself.
                    if (id == PlayerData.Init().GUID)
                    {
                        continue;
                    }

                    t = string.Format(game_global._string.UiString("221"), PlayerData.Nick);
                    NetManage.Init().SendMsg_045_002(_on_045_002, id, t, dlg._txtData.value);
                }
            }
        }

        ButtonClose(null);
    }

    void ButtonEnter(GameObject button)
    {
        List< RNet_Friend > ls = GetSelect();
        UIToggle group = null;

        int cnt = 0;
        if (game_data.LengueLeader() == true)
        {
            group = transform.FindChild("sortCustom_1").FindChild("Checkbox").GetComponent<UIToggle>();
            if (group.value == true)
            {
                // The brigade counts as its member count minus one for the player. With an empty
                // member list this is -1, which the next check clamps to 0.
                cnt += PlayerData.BrigadeInfo.MemberS.Length - 1;
            }

            if (cnt < 0)
            {
                cnt = 0;
            }
        }

        // With no selected friends and no brigade recipients, a message is shown and no input box
        // is opened.
        if ((cnt + ls.Count) == 0)
        {
            string log = game_global._string.Flog("087");
            game_global.fast_log(log, 1f, 0f, 0f);
            return;
        }

        // Builds the recipient text shown in the input box: "[gs]" for the brigade, then friend
        // nicknames joined by ';'. With the brigade checked and friends A and B this gives
        // "[gs];A;B"; without the brigade it gives "A;B".
        string t = string.Empty;
        if (group != null)
        {
            if (group.value == true)
            {
                t += "[gs]";
            }
        }
        for (int i = 0; i < ls.Count; i++)
        {
            if (t != string.Empty)
            {
                t += ";";
            }
            t += ls[i].Nick;
        }

        msgbox_base op = UI_Msgbox.MsgBox_InputText(this);
        msgbox_inputText dlg = op.GetComponent< msgbox_inputText >();
        dlg._Initialize();
        dlg._title.text = game_global._string.UiString("214");
        dlg._txt1.text = string.Format("{0}{1}",game_global._string.UiString("225"), t);
        dlg._txt2.text = game_global._string.UiString("208");
        // Confirming the input box hands it to _on_send, which reads the typed text from it.
        dlg._enter = _on_send;
    }
    /// <summary>
    /// Clears every row's toggle; GetSelect reads these toggles when sending.
    /// </summary>
    void ButtonAllCancel(GameObject button)
    {
        for (int i = 0; i < _fs.Length; i++)
        {
            _fs[i]._tog.value = false;
        }
    }
    void ButtonAllSelect(GameObject button)
    {
        for (int i = 0; i < _fs.Length; i++)
        {
            _fs[i]._tog.value = true;
        }
    }

    void Update()
    {
    }

    /// <summary>
    /// Returns the data of rows whose toggle is on, in row order, or an empty list when none is
    /// checked.
    /// </summary>
    List< RNet_Friend > GetSelect()
    {
        List< RNet_Friend > rs = new List< RNet_Friend >();

        for (int i = 0; i < _fs.Length; i++)
        {
            if (_fs[i]._tog.value == false)
                continue;

            rs.Add(_fs[i]._d);
        }

        return rs;
    }
}
