/*
 * A text-input box whose labels a caller fills. Its check button passes the box to the _enter
 * callback and then closes it, while X closes it without calling _enter.
 */
using UnityEngine;

public class msgbox_inputText : msgbox_base
{
	public UILabel _title;
	public UILabel _txt1;
	public UILabel _txt2;
	public UIInput _txtData;
	public UIButton _btnEnter;

	public delegate void _on_enter(msgbox_inputText dlg);
	public _on_enter _enter;

	public msgbox_inputText()
	{
	}

	/// <summary>
	/// The _title test makes this run once, so a caller can run it before Start to set the texts,
	/// and Start's own call then does nothing.
	/// </summary>
	public void _Initialize()
	{
		if (_title != null)
			return;

		_title = transform.FindChild("Title_base 1").FindChild("Info_title").GetComponent<UILabel>();
		_title.text = string.Empty; 

		_txt1 = transform.FindChild("Top_info").FindChild("info_1").GetComponent<UILabel>();
		_txt1.text = string.Empty;

		_txt2 = transform.FindChild("Label").GetComponent<UILabel>();
		_txt2.text = string.Empty;

		_txtData = transform.FindChild("Talk").FindChild("Control - Simple Input Field").GetComponent<UIInput>();
		_txtData.value = string.Empty;

		_btnEnter = transform.FindChild("Check_button").GetComponent<UIButton>();
		UIEventListener.Get(_btnEnter.gameObject).onClick = ButtonEnter;
	}

	void ButtonEnter(GameObject button)
	{
		if (_enter != null)
			_enter(this);

		ButtonClose(null);
	}
    void Start()
    {
		_Initialize();

		UIButton c = transform.FindChild("X_BT").GetComponent<UIButton>();
		UIEventListener.Get(c.gameObject).onClick = ButtonClose;
    }

    void Update()
    {
    }
}
