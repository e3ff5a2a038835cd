/*
 * Entry tied to server activity 12. It shows only while server time is within the start and end
 * dates, both ends included, with an icon and no caption. Clicking opens a board box filled by
 * MsgBox_Rsa12.
 */
using UnityEngine;

/** 開機公告欄的内容：DN文字連結
 */
public class item_main_va2 : item_main_va {
	private RNet_ServerActive _rsa;
	  
	protected override void OnApply(){
		_tf.gameObject.SetActive(false);
		_rsa = get_rsa(12);
		if (_rsa==null) return;
		if (PlayerData.Init().ServerTime<_rsa.StartDate) return;
		if (PlayerData.Init().ServerTime>_rsa.EndDate) return;
		_tf.gameObject.SetActive(true);
		set_icon("12_TOPGIFT_01");
		set_text(string.Empty);
	}
	
	protected override void OnClick(){
		msgbox_base tmpmb;
		tmpmb = UI_Msgbox.MsgBox_Board(null, _rsa.ID);
		UI_Msgbox.MsgBox_Rsa12(tmpmb, _rsa);
	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
}
