using UnityEngine;

/** 戰士半價
 */
public class item_main_va7 : item_main_va {
	
	/// <summary>
	/// Always visible, with a fixed icon and an empty caption. Clicking opens the DayHalf box.
	/// </summary>
	protected override void OnApply(){
		_tf.gameObject.SetActive(true);
		set_icon("15_TOPGIFT_01");
		set_text(string.Empty);
	}
	
	protected override void OnClick(){
		UI_Msgbox.MsgBox_DayHalf(null);
	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
}
