using UnityEngine;

/** 頭像與稱謂
 */
public class item_main_va5 : item_main_va {
	
	/// <summary>
	/// Always visible, with a fixed icon and an empty caption. Clicking opens the avatar box.
	/// </summary>
	protected override void OnApply(){
		_tf.gameObject.SetActive(true);
		set_icon("14_TOPGIFT_01");
		set_text(string.Empty);
	}
	
	protected override void OnClick(){
		UI_Msgbox.MsgBox_Avater(null);
	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
}
