/*
 * Shows one member of a multi-player PvP team. The owner sets _user and _parent and calls
 * update_update, which fills the name, power, level, occupation icon, kick button and skill icons.
 * Start does nothing, so the row stays unfilled until that call. Tapping the occupation icon
 * requests the member's base info and opens a character box with it. The kick button hands the row
 * to the parent's OnFree.
 */
using UnityEngine;

public class itemMumber : itemBase {
	/// <summary>
	/// Wraps one skill slot. Attach hides the slot and finds its icon, and set fills the icon and
	/// shows the slot.
	/// </summary>
	private class skill_a {
		private Transform 	_tf;
		private UISprite	_icon;
		public skill_a() {

		}
		public void Attach(Transform tf) {
			_tf		= tf;
			_tf.gameObject.SetActive(false);
			_icon	= _tf.FindChild("icon").GetComponent<UISprite>();
		}
		public void set(int id) {
			game_data.skill_icon(_icon,id);
			_tf.gameObject.SetActive(true);
		}
	}
	public RNet_MultiPvpMember		_user;
	public msgbox_mumber			_parent;
	
	public void update_update() {
		string n = _user.Nick;
		// When Leader is 0, no member is tagged, even one whose ID is 0.
		if(PlayerData.MultiPvpInfo.Leader != 0 && PlayerData.MultiPvpInfo.Leader == _user.ID) {
			n = string.Format("{0}[fff100]{1}[-]",n,game_global._string.UiString("2564"));
		}

		string p = string.Format("{0} {1}",game_global._string.UiString("254"),_user.Power);
		string s = n;
		s += "\n";
		s += p;
		UILabel	label = transform.FindChild("item_info_1").GetComponent<UILabel>();
		label.text = s;

		label = transform.FindChild("LV").GetComponent<UILabel>();
		label.text = string.Format("LV {0}",_user.Lv);

		UISprite sp = transform.FindChild("CH").GetComponent<UISprite>();
		game_data.icon_occupation(sp,_user.Occupation);
		UIEventListener.Get(sp.gameObject).onClick = ButtonInfo;

		UIButton btn = transform.FindChild("UI_count_button (4)").GetComponent<UIButton>();
		UIEventListener.Get(btn.gameObject).onClick = ButtonFree;
		bool ok = false;
		// The kick button appears only during sign-up time, only when the viewer is the leader,
		// and never on the player's own row.
		if(_parent._parent.IsSignUpTime() && _parent._isLeader && _user.ID != PlayerData.Init().GUID) ok = true;
		btn.gameObject.SetActive(ok);


		skill_a[] a	= new skill_a[6];
		a[0]	= new skill_a();
		a[0].Attach(transform.FindChild("icon_Grid").FindChild("obj_item"));
		a[1]	= new skill_a();
		a[1].Attach(transform.FindChild("icon_Grid").FindChild("obj_item (1)"));
		a[2]	= new skill_a();
		a[2].Attach(transform.FindChild("icon_Grid").FindChild("obj_item (2)"));
		a[3]	= new skill_a();
		a[3].Attach(transform.FindChild("icon_Grid").FindChild("obj_item (3)"));
		a[4]	= new skill_a();
		a[4].Attach(transform.FindChild("icon_Grid").FindChild("obj_item (4)"));
		a[5]	= new skill_a();
		a[5].Attach(transform.FindChild("icon_Grid").FindChild("obj_item (5)"));
		int i;
		int aPos =0;
		// Zero skill ids are skipped, and the rest fill the slots from the left. Skills {5,0,7}
		// fill slots 0 and 1 and leave the other four hidden.
		for(i=0;i<_user.Skill.Length;i++) {
			if(_user.Skill[i] == 0) continue;
			a[aPos].set(_user.Skill[i]);
			aPos++;
		}
	}
	void ButtonFree(GameObject button) {
		_parent.OnFree(this);
	}

	void _on_055_060(int res, object o) {
		if(res != 0) return;

		msgbox_base dlg = UI_Msgbox.MsgBox_CharInfo(_parent);
		msgbox_charInfo box = dlg.GetComponent<msgbox_charInfo>();
		box._data	= (RNet_PlayerBaseInfo)o;
		// The nick shown in the box is copied from this row onto the received data.
		box._data.Nick = _user.Nick;
		box._pid	= _user.ID;
	}

	void ButtonInfo(GameObject button) {
		NetManage.Init().SendMsg_055_060(new NetManage.on_message(_on_055_060),_user.Ind);

	}

	void Start () {

	}
	
	void Update () {
	
	}
}
