/*
 * Shows a plain message box whose title and text come from _title and _label. Start reads both
 * only once, so they must be set before it runs. The Y button calls the optional _cb_enter and
 * then closes the box the same way as the X button.
 */
using UnityEngine;

public class msgbox_message : msgbox_base {
	// 共通変数
	private UIButton _close;
	private UIButton _enter;
	private UILabel _clabel;
	private UILabel _ctitle;

	public callback_enter _cb_enter;

	public string _label;
	public string _title;

	// Use this for initialization
	void Start () {
		//今後拡張しやすくするためにやや冗長

		_close= transform.FindChild ("X_BT").GetComponent<UIButton> ();
		UIEventListener.Get (_close.gameObject).onClick = ButtonClose;

		_enter = transform.FindChild ("INFO_button_Y").GetComponent<UIButton> ();
		UIEventListener.Get (_enter.gameObject).onClick = ButtonEnter;

		_ctitle = transform.FindChild ("Title_base 1").FindChild("Info_title").GetComponent<UILabel> ();
		_ctitle.text = _title;

		_clabel = transform.FindChild ("INFO 1").FindChild("Label").GetComponent<UILabel> ();
		_clabel.text= _label;
	}
	
	// Update is called once per frame
	void Update () {

	}

	// Yボタン
	public void ButtonEnter(GameObject button) {
		if (_cb_enter != null)
			_cb_enter.Invoke ();
		// The box closes even when no callback is set.
		ButtonClose (button);
	}

	public delegate void callback_enter();
}
