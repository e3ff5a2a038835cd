/*
 * A row showing one battle-report member, taken from either the mail report member _d or the
 * brigade PvP member _d2: nickname, score and kill count. Clicking the info button asks the server
 * for that member's base info by ID. The reply opens a character-info box under _parent. In that
 * box the reply's nickname is replaced with the report's, and _pid is set to the member ID.
 */
using UnityEngine;

public class itemVsAp : itemBase {
	
	public DataType.RMail_BRMember _d;
	public DataType.RBrigadePvpReportMember _d2;
	public bool _isLeader;
	public msgbox_vs_list _parent;
	
	// Use this for initialization
	void Start () {
		string str;
		UILabel tmpla;
		
		if (_d!=null){
			// 姓名表示
			str = _d.Nick;
			tmpla = transform.FindChild("Name_Label").GetComponent<UILabel>();
			tmpla.text = str;
			// 分數
			str = string.Format("{0} {1}", game_global._string.UiString("276"), _d.Point);
			tmpla = transform.FindChild("N_Label").GetComponent<UILabel>();
			tmpla.text = str;
			// 擊殺數
			str = string.Format("{0} {1}", game_global._string.UiString("277"), _d.KillCount);
			tmpla = transform.FindChild("N_Label_1").GetComponent<UILabel>();
			tmpla.text = str;
		}
		if (_d2!=null){
			// 姓名表示
			str = _d2.Nick;
			tmpla = transform.FindChild("Name_Label").GetComponent<UILabel>();
			tmpla.text = str;
			// 分數
			str = string.Format("{0} {1}", game_global._string.UiString("276"), _d2.Point);
			tmpla = transform.FindChild("N_Label").GetComponent<UILabel>();
			tmpla.text = str;
			// 擊殺數
			str = string.Format("{0} {1}", game_global._string.UiString("277"), _d2.KillCount);
			tmpla = transform.FindChild("N_Label_1").GetComponent<UILabel>();
			tmpla.text = str;
		}
		
		UIButton tmpbt = transform.FindChild("UI_INFO_01_button").GetComponent<UIButton>();
		UIEventListener.Get(tmpbt.gameObject).onClick = ButtonView;
	}
	
	
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// o is cast to RNet_PlayerBaseInfo, and the nickname on that object is overwritten before the
	/// box uses it.
	/// </summary>
	void _on_memberInfo_result(int res, object o){
		msgbox_base tmpmb = UI_Msgbox.MsgBox_CharInfo(_parent);
		msgbox_charInfo tmpmb2 = tmpmb.GetComponent<msgbox_charInfo>();
		tmpmb2._data = (RNet_PlayerBaseInfo)o;
		if (_d!=null){
			tmpmb2._data.Nick = _d.Nick;
			tmpmb2._pid = _d.ID;
		}
		if (_d2!=null){
			tmpmb2._data.Nick = _d2.Nick;
			tmpmb2._pid = _d2.ID;
		}
	}
	
	void ButtonView(GameObject button){
		if (_d!=null){
			NetManage.Init().SendMsg_002_020(_on_memberInfo_result, _d.ID);
		}
		if (_d2!=null){
			NetManage.Init().SendMsg_002_020(_on_memberInfo_result, _d2.ID);
		}
	}
}
