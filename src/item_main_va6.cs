using UnityEngine;

/** 會員獎勵
 */
public class item_main_va6 : item_main_va {
	
	/// <summary>
	/// Always visible, with a fixed icon and an empty caption. Clicking opens the VIP reward box.
	/// </summary>
	protected override void OnApply(){
		_tf.gameObject.SetActive(true);
		set_icon("16_TOPGIFT_01");
		set_text(string.Empty);
	}
	
	protected override void OnClick(){
		UI_Msgbox.MsgBox_VipReward(null);
	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
}
