/*
 * Entry tied to server activity 11. It shows only while server time is within the start and end
 * dates, both ends included. Its caption is the time left until the end date, formatted by
 * StdTimeString. Clicking opens a board box filled by MsgBox_Rsa11.
 */
using UnityEngine;

/** 開機公告欄的内容：DN文字連結
 */
public class item_main_va3 : item_main_va {
	private RNet_ServerActive _rsa;
	  
	protected override void OnApply(){
		_tf.gameObject.SetActive(false);
		_rsa = get_rsa(11);
		if (_rsa==null) return;
		if (PlayerData.Init().ServerTime<_rsa.StartDate) return;
		if (PlayerData.Init().ServerTime>_rsa.EndDate) return;
		_tf.gameObject.SetActive(true);
		set_icon("13_TOPGIFT_01");
		System.TimeSpan rgts;
		rgts = _rsa.EndDate - PlayerData.Init().ServerTime;
		string capstr = StdTimeString(rgts);
		set_text(capstr);
	}
	
	protected override void OnClick(){
		msgbox_base tmpmb;
		tmpmb = UI_Msgbox.MsgBox_Board(null, _rsa.ID);
		UI_Msgbox.MsgBox_Rsa11(tmpmb, _rsa);
	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
}
