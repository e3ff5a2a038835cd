/*
 * Entry shown only while PlayerData.CreateDay is below 9. Its caption is formatted with
 * CreateDay+1, so CreateDay 0 shows 1. Clicking opens the 7-day box rather than going through
 * OnClick.
 */
using UnityEngine;

/** 開機公告欄的内容：每日獎勵. 過期消失型
 */
public class item_main_va0 : item_main_va {
	
	protected override void OnApply(){
		// Hiding first means the early return leaves the entry hidden.
		_tf.gameObject.SetActive(false);
		if (PlayerData.CreateDay>=9) return;
		_tf.FindChild("light").gameObject.SetActive(false);
		_tf.gameObject.SetActive(true);
		UIEventListener.Get(_tf.gameObject).onClick = Button7Day;
		UISprite tmpsp = _tf.FindChild("01_TOPGIFT_1").GetComponent<UISprite>();
		tmpsp.spriteName = "03_TOPGIFT_01";
		
		string capstr = string.Empty;
		capstr = game_global._string.UiString("2700");
		capstr = string.Format(capstr, PlayerData.CreateDay+1);
		UILabel tmpla = _tf.FindChild("01_Label").GetComponent<UILabel>();
		tmpla.text = capstr;
	}
	
	void Button7Day(GameObject button){
		UI_Msgbox.MsgBox_7day(null);
	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
}
