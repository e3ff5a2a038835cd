/*
 * Shows one checkbox row in a friend picker. Start shows the friend's occupation icon, nick and
 * time line, clears the checkbox and exposes it through _tog.
 */
using UnityEngine;

public class itemSelectFriend : itemBase {
	public RNet_Friend			_d;
	public msgbox_friendList	_parent;
	public UIToggle				_tog;

	void Start () {
		UISprite sp = transform.FindChild("item_info_1").FindChild("CH").GetComponent<UISprite>();
		
		game_data.icon_occupation(sp,_d.Occupation);
		
		string line_a = game_data.friend_timeString(_d);
		
		string a = string.Format("{0}\n{1}",_d.Nick,line_a);
		
		UILabel label = transform.FindChild("item_Label").GetComponent<UILabel>();
		label.text = a;

		UIToggle tog = transform.FindChild("Checkbox").GetComponent<UIToggle>();
		tog.value = false;
		_tog = tog;
	}
	
	void Update () {
	
	}
}
