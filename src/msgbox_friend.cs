/*
 * Shows the player's friends and pending friend applications in two tabbed views, and lets the
 * player search for another player by name. Start wires the buttons and requests friend data.
 * _on_015_010 then builds one row object per entry of PlayerData.FriendInfo and keeps the rows in
 * _my and _add. Rows call back into friend_add, remove_friend and remove_add, which rearrange the
 * existing rows without rebuilding the lists.
 */
using UnityEngine;
using System.Security;

public class msgbox_friend : msgbox_base
{
    Transform _view1;
    Transform _view2;

    itemMyFriend[] _my;
    itemAddFriend[] _add;

    UIInput _inp;

    void Start()
    {
        UIButton ub = transform.FindChild("X_BT").GetComponent< UIButton >();
        UIEventListener.Get(ub.gameObject).onClick = ButtonClose;

        ub = transform.FindChild("View_2").FindChild("Talk").FindChild("UI_button_1").GetComponent<UIButton>();
        UIEventListener.Get(ub.gameObject).onClick = ButtonFind;

        UIScrollView us = transform.FindChild("View_1").GetComponent< UIScrollView >();
        // Both scroll panels are drawn two depth steps above the value Plane() returns, so their
        // rows render over the dialog body.
        us.GetComponent< UIPanel >().depth = Plane() + 2;

        us = transform.FindChild("View_2").FindChild("Scroll View").GetComponent< UIScrollView >();
        us.GetComponent< UIPanel >().depth = Plane() + 2;


        _view1 = transform.FindChild("View_1");
        _view2 = transform.FindChild("View_2");

        Transform t = transform.FindChild("ToggleBT_1");
        UIEventListener.Get(t.gameObject).onClick = ButtonMyFriend;

        t = transform.FindChild("ToggleBT_2");
        UIEventListener.Get(t.gameObject).onClick = ButtonAddFriend;

        UILabel ul = transform.FindChild("Black_base").FindChild("Count_Label").GetComponent< UILabel >();
        // The count shows 0 until the friend data arrives; format string 219 takes the current
        // count and PlayerData.FriendMax.
        ul.text = string.Format(game_global._string.UiString("219"), 0, PlayerData.FriendMax);

        _inp = transform.FindChild("View_2").FindChild("Talk").FindChild("Control - Simple Input Field").GetComponent< UIInput >();

        NetManage.Init().SendMsg_015_010(_on_015_010);

        ButtonMyFriend(null);
    }

    /// <summary>
    /// Recomputes the count label from the current length of PlayerData.FriendInfo.DataS; 12
    /// friends with a maximum of 50 give the arguments 12 and 50.
    /// </summary>
    void update_update()
    {
        UILabel ul = transform.FindChild("Black_base").FindChild("Count_Label").GetComponent< UILabel >();
        ul.text = string.Format(game_global._string.UiString("219"), PlayerData.FriendInfo.DataS.Length, PlayerData.FriendMax);
    }

    void _on_015_010(int res, object o)
    {
        // On a nonzero result no rows are built, so _my and _add stay unset.
        if (res != 0)
            return;

        update_update();

        Transform st = transform.FindChild("View_1").FindChild("Sprite01");

        GameObject gbox = (GameObject)bundle_loader.LoadUI("obj_myFriend");
        GameObject gm;
        // Rows are stacked 170 units apart downward: row i sits at y = -170 * i, so the fourth row
        // (i = 3) is at -510.
        Vector2 vstep = new Vector2(0f, -170f);

        _my = new itemMyFriend[PlayerData.FriendInfo.DataS.Length];
        for (int i = 0; i < PlayerData.FriendInfo.DataS.Length; i++)
        {
            RNet_Friend d = PlayerData.FriendInfo.DataS[i];

            gm = GameObject.Instantiate(gbox) as GameObject;
            gm.transform.parent = st;
            gm.transform.localPosition = new Vector3(0f, vstep.y * i, 0f);
            gm.transform.localScale = new Vector3(1f, 1f, 1f);
            _my[i] = gm.GetComponent< itemMyFriend >();
            _my[i]._parent = this;
            _my[i]._d = d;
        }


        st = transform.FindChild("View_2").FindChild("Scroll View").FindChild("Sprite01");

        gbox = (GameObject)bundle_loader.LoadUI("obj_addFriend");
        _add = new itemAddFriend[PlayerData.FriendInfo.ApplyS.Length];
        for (int i = 0; i < PlayerData.FriendInfo.ApplyS.Length; i++)
        {
            RNet_Friend d = PlayerData.FriendInfo.ApplyS[i];

            gm = GameObject.Instantiate(gbox) as GameObject;
            gm.transform.parent = st;
            gm.transform.localPosition = new Vector3(0f, vstep.y * i, 0f);
            gm.transform.localScale = new Vector3(1f, 1f, 1f);
            _add[i] = gm.GetComponent< itemAddFriend >();
            _add[i]._parent = this;
            _add[i]._d = d;
        }
    }
    /// <summary>
    /// Runs for any result code and only refreshes the count label.
    /// </summary>
    void _on_015_020(int res, object o)
    {
        update_update();
    }

    /// <summary>
    /// Grows _my by one, copies the existing rows and appends a row built from the application's
    /// data. No position is set here because reset_friend places the new row after the last visible
    /// one.
    /// </summary>
    public void friend_add(itemAddFriend a)
    {
        itemMyFriend[] nm = new itemMyFriend[_my.Length + 1];

        int it;
        for (it = 0; it < _my.Length; it++)
        {
            nm[it] = _my[it];
        }

        Transform st = transform.FindChild("View_1").FindChild("Sprite01");
        GameObject gbox  = (GameObject)bundle_loader.LoadUI("obj_myFriend");
        GameObject gm = GameObject.Instantiate(gbox) as GameObject;
        gm.transform.parent = st;
        gm.transform.localScale = new Vector3(1f, 1f, 1f);
        nm[it] = gm.GetComponent<itemMyFriend>();
        nm[it]._parent = this;
        nm[it]._d = a._d;

        _my = nm;

        reset_friend();
    }
    /// <summary>
    /// Packs the visible friend rows upward without gaps. With rows 0 to 3 and row 1 hidden, row 2
    /// moves to -170 and row 3 to -340.
    /// </summary>
    private void reset_friend()
    {
        Vector2 vstep = new Vector2(0f, -170f);
        for (int i = 0, its = 0; i < _my.Length; i++)
        {
            if (_my[i].gameObject.activeSelf == false)
                continue;

            _my[i].transform.localPosition = new Vector3(0f, vstep.y * its, 0f);
            its++;
        }
    }
    public void remove_friend(itemMyFriend a)
    {
        // The row is hidden and the list repacked at once, without waiting for the reply; the
        // reply only refreshes the count label.
        NetManage.Init().SendMsg_015_020(_on_015_020, a._d.Ind);

        a.gameObject.SetActive(false);
        reset_friend();
    }
    /// <summary>
    /// Hides the application row and repacks the remaining visible ones with the same 170-unit
    /// spacing; nothing is sent to the server here.
    /// </summary>
    public void remove_add(itemAddFriend a)
    {
        Vector2 vstep = new Vector2(0f, -170f);

        a.gameObject.SetActive(false);
        for (int i = 0, its = 0; i < _add.Length; i++)
        {
            if (_add[i].gameObject.activeSelf == false)
                continue;

            _add[i].transform.localPosition = new Vector3(0f, vstep.y * its, 0f);
            its++;
        }
    }

    void ButtonAddFriend(GameObject button)
    {
        _view1.gameObject.SetActive(false);
        _view2.gameObject.SetActive(true);
    }

    void ButtonMyFriend(GameObject button)
    {
        _view1.gameObject.SetActive(true);
        _view2.gameObject.SetActive(false);
    }

    /// <summary>
    /// On success, o holds the player's base info at index 0 and an int id at index 1, and both go
    /// to a new character-info box.
    /// </summary>
    void _on_015_050(int res, object o)
    {
        object[] os = (object[])o;
        if (res != 0)
        {
            game_global._string.NetError(this, "015_050", res);
            return;
        }

        msgbox_base op = UI_Msgbox.MsgBox_CharInfo(this);
        msgbox_charInfo cf = op.GetComponent<msgbox_charInfo>();
        cf._data = (RNet_PlayerBaseInfo)os[0];
        cf._pid = (int)os[1];
    }
    /// <summary>
    /// Starts a search from other code by filling the search field and taking the same path as the
    /// Find button.
    /// </summary>
    public void ViewFriend(string name)
    {
        _inp.value = name;
        ButtonFind(null);
    }

    void ButtonFind(GameObject button)
    {
        NetManage.Init().SendMsg_015_050(_on_015_050, _inp.value);
    }

    void Update()
    {

    }
}
