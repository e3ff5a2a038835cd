/*
 * Shows one mail in the mail box list and runs the actions on it. _Initialize finds the three
 * buttons, the icon and the text label and hides them. SetIcon uses those fields, so it has to run
 * after _Initialize. SetIcon stores the mail and uses its Kind to choose the icon, the body text,
 * which buttons are shown and what each one does. Delete and claim send a request and, on success,
 * ask the parent msgbox_mail to reset this entry through reset_mail. Reply opens a text input box,
 * and confirming it sends a new mail to the sender.
 */
using UnityEngine;
using System;

public class itemMail : itemBase {
	
	public UIButton			_btn1;
	public UIButton			_btn2;
	public UIButton			_btn3;
	public UISprite			_icon;
	public UILabel			_text;
	public RNet_SystemMail	_mail;
	public msgbox_mail		_parent;
	
	public void _Initialize() {
		// Start also calls this method, so the guard stops a second call from hiding buttons and
		// clearing text that SetIcon has already set.
		if(_btn1 != null)	return;

		_btn1 = transform.FindChild("check_button_2").GetComponent<UIButton>();
		_btn1.gameObject.SetActive(false);
		// _btn1 and _btn3 both start with ButtonGet. The set_buttom_* helpers later replace each
		// handler to match the label they give the button.
		UIEventListener.Get(_btn1.gameObject).onClick = ButtonGet;
		_btn2 = transform.FindChild("check_button_1").GetComponent<UIButton>();
		_btn2.gameObject.SetActive(false);
		UIEventListener.Get(_btn2.gameObject).onClick = ButtonDel;
		_icon = transform.FindChild("system_icon").GetComponent<UISprite>();
		_icon.gameObject.SetActive(false);
		_btn3 = transform.FindChild("check_button_3").GetComponent<UIButton>();
		_btn3.gameObject.SetActive(false);
		UIEventListener.Get(_btn3.gameObject).onClick = ButtonGet;
		_text = transform.FindChild("item_info_1").GetComponent<UILabel>();
		_text.text = string.Empty;
	}
	/// <summary>
	/// Each set_buttom_* helper gives a button a label, sets both its current and its normal
	/// sprite, shows it, and replaces its click handler. The helpers differ only in those three
	/// values.
	/// </summary>
	public void set_buttom_result(UIButton b) {
		UILabel label = b.FindChild("check_Label").GetComponent<UILabel>();
		label.text = game_global._string.UiString("206");
		b.GetComponent<UISprite>().spriteName = "count_45_blue";
		b.GetComponent<UIButton>().normalSprite = "count_45_blue";
		b.gameObject.SetActive(true);
		UIEventListener.Get(b.gameObject).onClick = ButtonResult;
	}
	
	public void set_buttom_view(UIButton b) {
		UILabel label = b.FindChild("check_Label").GetComponent<UILabel>();
		label.text = game_global._string.UiString("205");
		b.GetComponent<UISprite>().spriteName = "count_45_blue";
		b.GetComponent<UIButton>().normalSprite = "count_45_blue";
		b.gameObject.SetActive(true);
		UIEventListener.Get(b.gameObject).onClick = ButtonView;
	}
	
	public void set_buttom_get(UIButton b) {
		UILabel label = b.FindChild("check_Label").GetComponent<UILabel>();
		label.text = game_global._string.UiString("203");
		b.GetComponent<UISprite>().spriteName = "count_45_yellow";
		b.GetComponent<UIButton>().normalSprite = "count_45_yellow";
		b.gameObject.SetActive(true);
		UIEventListener.Get(b.gameObject).onClick = ButtonGet;
	}
	public void set_buttom_del(UIButton b) {
		UILabel label = b.FindChild("check_Label").GetComponent<UILabel>();
		label.text = game_global._string.UiString("202");
		b.GetComponent<UISprite>().spriteName = "count_RED";
		b.GetComponent<UIButton>().normalSprite = "count_RED";
		b.gameObject.SetActive(true);
		UIEventListener.Get(b.gameObject).onClick = ButtonDel;
	}
	
	public void SetIcon(RNet_SystemMail mail) {
		_mail	= mail;
		int kind = mail.Kind;
 		
		_icon.gameObject.SetActive(true);
		_icon.atlas = ((GameObject)bundle_loader.LoadAtlas("etc")).GetComponent<UIAtlas>();

		string a,b,c;
		// Every kind's text shows an expiry date seven days after the mail's time. A mail stamped
		// on day 1 shows day 8.
		DateTime life = mail.Time.AddDays(7);
		if(kind == 1) {
			_icon.spriteName = "system_mail";
			set_buttom_del(_btn3);
			a = mail.Title;
			b = string.Format("[00d2ff]{0}[-]",mail.Text);
			c = string.Format("{0} {1}", game_global._string.UiString("232"), life.ToShortDateString());
			_text.text = string.Format("{0}\n\n{1}\n\n{2}",a,b,c);
		}

		if(kind == 2) {
			_icon.spriteName = "gift_mail";
			set_buttom_get(_btn3);
			// A gift mail past its seven-day life keeps its text but loses its claim button.
			if(PlayerData.Init().ServerTime >= life) {
				_btn3.gameObject.SetActive(false);
			}

			a = mail.Title;
			b=  game_global._string.UiString("227");b+="\n";
			// Reward parts are appended as "name:amount " pairs inside one colour tag that is
			// closed after the last part. Zero amounts are skipped, so with GameGold 100 and Cash
			// 0 only the gold pair appears.
			c = "[b5d45d]";
			if(_mail.Reward.GameGold != 0)	 				c += string.Format("{0}:{1} ", game_global._string.UiString("121"), _mail.Reward.GameGold);
			if(_mail.Reward.Cash != 0)	 					c += string.Format("{0}:{1} ", game_global._string.UiString("122"), _mail.Reward.Cash);
			if(_mail.Reward.Honor != 0)	 					c += string.Format("{0}:{1} ", game_global._string.UiString("228"), _mail.Reward.Honor);
			if(_mail.Reward.Reputation != 0)	 				c += string.Format("{0}:{1} ", game_global._string.UiString("229"), _mail.Reward.Reputation);
			if(_mail.Reward.Contribution != 0)	 			c += string.Format("{0}:{1} ", game_global._string.UiString("2750"), _mail.Reward.Contribution);
			if(_mail.Reward.Fire_Exp != 0)	 				c += string.Format("{0}:{1} ", game_global._string.Flog("026"), _mail.Reward.Fire_Exp);
			if(_mail.Reward.Earth_Exp != 0)	 				c += string.Format("{0}:{1} ", game_global._string.Flog("027"), _mail.Reward.Earth_Exp);
			if(_mail.Reward.Wind_Exp != 0)	 				c += string.Format("{0}:{1} ", game_global._string.Flog("028"), _mail.Reward.Wind_Exp);
			if(_mail.Reward.Water_Exp != 0)	 				c += string.Format("{0}:{1} ", game_global._string.Flog("029"), _mail.Reward.Water_Exp);

			if(_mail.Reward.ItemS != null) {
				for(int i=0;i<_mail.Reward.ItemS.Length;i++) {
					c += string.Format("{0}:{1} ", game_data.object_name(_mail.Reward.ItemS[i].ID), _mail.Reward.ItemS[i].Num);
				}	
			}

			if(_mail.Reward.GiftNo != 0) {
				// A gift number that GiftMgr has no data for adds nothing.
				if(GiftMgr.Data(_mail.Reward.GiftNo) != null) {
					c += string.Format("{0} ", GiftMgr.Data(_mail.Reward.GiftNo).Desc);
				}
			}
			

			c += "[-]";
			b+= c;

			c = string.Format("{0} {1}", game_global._string.UiString("232"), life.ToShortDateString());
			_text.text = string.Format("{0}\n\n{1}\n\n{2}",a,b,c);
		}

		if(kind == 3) {
			a = mail.Title;
			b = string.Format("[00d2ff]{0}[-]",game_global._string.UiString("272"));
			c = string.Format("{0} {1}", game_global._string.UiString("232"), life.ToShortDateString());
			_text.text = string.Format("{0}\n\n{1}\n\n{2}",a,b,c);
			_icon.gameObject.SetActive(false);
			// Kinds 3 to 6 hide the icon and use _btn1 for delete and _btn2 for view or reply.
			// _btn3 stays hidden from _Initialize.
			set_buttom_del(_btn1);
			set_buttom_view(_btn2);
		}
		if(kind == 4) {
			_icon.gameObject.SetActive(false);
			set_buttom_del(_btn1);
			set_buttom_view(_btn2);
		}
		if(kind == 5) {
			_icon.gameObject.SetActive(false);
			set_buttom_del(_btn1);
			set_buttom_view(_btn2);
		}
		if(kind == 6) {
			_icon.gameObject.SetActive(false);
			set_buttom_del(_btn1);
			set_buttom_result(_btn2);
			TimeSpan ts	= PlayerData.Init().ServerTime - mail.Time;
			// The elapsed span is split into its day, hour and minute parts. An age of 26 hours 5
			// minutes gives 1, 2 and 5.
			a = string.Format(game_global._string.UiString("230"), ts.Days, ts.Hours, ts.Minutes);
			c = string.Format(game_global._string.UiString("231"), _mail.SendNick);
			a = string.Format("{0} {1}", a, c);
			b = _mail.Text;
			c = string.Format("{0} {1}", game_global._string.UiString("232"), life.ToShortDateString());
			_text.text = string.Format("{0}\n\n{1}\n\n{2}",a,b,c);
		}
	}
	private void Start() {
		_Initialize();
	}
	void ButtonDel(GameObject button) {
		// The request carries the mail's row id and time. On a nonzero result only a short message
		// is logged, and the entry stays.
		NetManage.Init().SendMsg_045_004(new NetManage.on_message(_on_045_004),_mail.ROWID,_mail.Time);
	}
	void _on_045_004 (int res, object o) {
		if(res != 0) {
			string s = game_global._string.Flog("036");
			game_global.fast_log(s,1.0f);
			return;
		}

		_parent.reset_mail(this);
	}
	void ButtonGet(GameObject button) {

		// Claiming is refused before any request is sent once the equipment count has reached the
		// maximum box count.
		if(game_data.GetEquipCpunt() >= PlayerData.MaxEquipBoxNum) {
			string s = game_global._string.Flog("085");
			game_global.fast_log(s,1.0f);
			return;
		}


		NetManage.Init().SendMsg_045_003(new NetManage.on_message(_on_045_003),_mail.ROWID,_mail.Time);
	}

	void _on_045_003 (int res, object o) {
		if(res != 0) {
			string s = game_global._string.Flog("035");
			game_global.fast_log(s,1.0f);
			return;
		}
		
		_parent.reset_mail(this);
	}

	void ButtonView(GameObject button) {
		// A web link takes precedence over a report. A mail with neither does nothing.
		if(_mail.WebLink != null) {
			Application.OpenURL(_mail.WebLink.Url);
		}else if(_mail.Report != null) {
			msgbox_base dlg = UI_Msgbox.MsgBox_Report(_parent);
			msgbox_report box = dlg.GetComponent<msgbox_report>();
			box._report = _mail.Report;
		}
	}

	void ButtonResult(GameObject button) {
		// Calls _Initialize on the box before writing its _title, _txt1 and _txt2 labels. It then
		// sets _enter, so confirming the box calls send_mail_enter.
		msgbox_base dlg = UI_Msgbox.MsgBox_InputText(_parent);
		msgbox_inputText box = dlg.GetComponent<msgbox_inputText>();
		box._Initialize();
		box._title.text = game_global._string.UiString("207");
		box._txt1.text = string.Format("{0}{1}",game_global._string.UiString("225"),_mail.SendNick);
		box._txt2.text = game_global._string.UiString("208");
		box._enter = send_mail_enter;
	}

	void send_mail_enter(msgbox_inputText dlg) {
		string title = string.Format(game_global._string.UiString("209"),PlayerData.Nick);
		// The reply goes to the original sender's id, with a title formatted from the player's
		// nick and a body taken from the input box.
		NetManage.Init().SendMsg_045_002(new NetManage.on_message(_on_045_002),_mail.SendID,title,dlg._txtData.value);
	}
	

	void _on_045_002 (int res, object o) {
		// A zero result logs the success string and any other result logs the failure string. The
		// mail entry is not reset in either case.
		if(res == 0) {
			string s = game_global._string.Flog("033");
			game_global.fast_log(s,0.0f,1.0f,0.0f);
		}else {
			string s = game_global._string.Flog("034");
			game_global.fast_log(s,1.0f);
		}
	}

	private void Update() {
	
	}
}
