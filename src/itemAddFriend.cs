/*
 * Shows one pending friend request as a list row and lets the player accept or decline it. Start
 * sets the occupation icon and a formatted info line from _d, then binds the two buttons. Each
 * button sends message 015_030 with the request's Ind and asks _parent to drop this row; accepting
 * also asks _parent to add it as a friend.
 */
using UnityEngine;

public class itemAddFriend : itemBase
{
    public RNet_Friend _d;
    public msgbox_friend _parent;
    void Start()
    {
        //create text
        UISprite us = transform.FindChild("frame01").GetComponent<UISprite>() as UISprite;
        game_data.icon_occupation(us, _d.Occupation);
        string str = game_global._string.UiString("222");
        str = game_global.update_new_line(str);
        // The format string receives level as {0}, nickname as {1}, then year, month, day, hour
        // and minute of _d.Time as {2} to {6}.
        str = string.Format(str, _d.Lv, _d.Nick, _d.Time.Year,
                _d.Time.Month, _d.Time.Day,
                _d.Time.Hour, _d.Time.Minute);
        UILabel u1 = transform.FindChild("item_info_1").GetComponent<UILabel>() as UILabel;
        u1.text = str;

        UIButton b = transform.FindChild("UI_button_1").GetComponent<UIButton>() as UIButton;
        UIEventListener.Get(b.gameObject).onClick = ButtonYes;
        b = transform.FindChild("UI_button_2").GetComponent<UIButton>() as UIButton;
        UIEventListener.Get(b.gameObject).onClick = ButtonNo;
    }

    /// <summary>
    /// Both buttons share this reply handler. It logs string 037 only when res is 0 and ignores
    /// every other result.
    /// </summary>
    void _on_015_030(int res, object o)
	{
		if (0 != res) return;
		game_global.fast_log(game_global._string.Flog("037"));
	}
    void ButtonNo(GameObject button)
    {
        game_global.fast_log(game_global._string.Flog("038"));
		// The second argument is 1 here and 0 in ButtonYes; that is the only difference between
		// the two requests.
		NetManage.Init().SendMsg_015_030(_on_015_030, 1, _d.Ind);
        _parent.remove_add(this);
    }
    void ButtonYes(GameObject button)
    {
        NetManage.Init().SendMsg_015_030(_on_015_030, 0, _d.Ind);
        _parent.remove_add(this);
        _parent.friend_add(this);
    }
    void Update()
    {
    }
}
