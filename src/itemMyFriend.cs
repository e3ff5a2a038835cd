/*
 * Shows one row of the friend list for the friend in _d, which must be set before Start. Tapping
 * the occupation icon asks the parent to view the friend by nick, and the remove button hands the
 * row to the parent. The send button opens a text box whose confirm sends a mail to the friend's
 * id. The battle button queues an attack on the friend, requests the battle page and closes the
 * parent box.
 */
using UnityEngine;

public class itemMyFriend : itemBase {
	public RNet_Friend 				_d;
	public msgbox_friend			_parent;

	void Start () {
		UISprite sp = transform.FindChild("frame01").GetComponent<UISprite>();
		UIEventListener.Get(sp.gameObject).onClick = ButtonIcon;
		game_data.icon_occupation(sp,_d.Occupation);

		string line_a = game_data.friend_timeString(_d);

		string a = string.Format("{0}\n{1}",_d.Nick,line_a);

		UILabel label = transform.FindChild("item_info_1").GetComponent<UILabel>();
		label.text = a;



		UIButton btn = transform.FindChild("UI_button_1").GetComponent<UIButton>();
		UIEventListener.Get(btn.gameObject).onClick = ButtonSend;

		btn = transform.FindChild("UI_button_2").GetComponent<UIButton>();
		UIEventListener.Get(btn.gameObject).onClick = ButtonVS;

		btn = transform.FindChild("UI_button_3").GetComponent<UIButton>();
		UIEventListener.Get(btn.gameObject).onClick = ButtonRemove;
	}

	void ButtonIcon(GameObject button) {
		_parent.ViewFriend(_d.Nick);
	}

	void ButtonRemove(GameObject button) {
		_parent.remove_friend(this);
	}

	void ButtonVS(GameObject button) {
		string t = string.Format(game_global._string.UiString("224"),_d.Nick);
		// The attack info gets its type and title first, then the friend's id is pushed as the
		// target. Only after that is the page change requested and the parent closed.
		battle_ctrl._nextAttackInfo.Type(3,t);
		battle_ctrl._nextAttackInfo.Push(_d.ID);
		UIBase.addComa("change page battle",0.5f);
		_parent.ButtonClose(null);
	}


	void ButtonSend(GameObject button) {
		msgbox_base dlg = UI_Msgbox.MsgBox_InputText(_parent);
		msgbox_inputText box = dlg.GetComponent<msgbox_inputText>();
		box._Initialize();
		box._title.text = game_global._string.UiString("207");
		box._txt1.text = string.Format("{0}{1}",game_global._string.UiString("225"),_d.Nick);
		box._txt2.text = game_global._string.UiString("208");
		box._enter = _on_send;
	}

	void _on_045_002 (int res, object o) {
		
	}
	void _on_send(msgbox_inputText dlg) {
		string title = string.Format(game_global._string.UiString("221"),PlayerData.Nick);
		// The mail title is formatted from the player's own nick, and the body is the text typed
		// into the box.
		NetManage.Init().SendMsg_045_002(new NetManage.on_message(_on_045_002),_d.ID,title,dlg._txtData.value);
	}
	

	private void Update() {
	
	}
}
