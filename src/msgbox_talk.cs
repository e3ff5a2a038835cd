/*
 * Displays a titled dialog box with a message and up to two buttons, and can be set up in two
 * ways. A caller may run Initialize and then setEnter or setCancel, binding those buttons to
 * callbacks that receive the dialog; because Initialize sets _close, Start then returns at once.
 * Otherwise Start finds the parts itself and fills the title, message and captions from the public
 * fields. It makes cancel just close, makes enter call _cb_enter and then close, and passes the
 * box to game_global._teach when that exists.
 */
using UnityEngine;

public class msgbox_talk : msgbox_base
{
	public delegate void callback_enter();					// delegate protocal
	public callback_enter _cb_enter;						// delegate protocal
	public delegate void callback_button(msgbox_talk dlg);	// delegate protocal
	public callback_button _cb_ok;							// delegate protocal
	public callback_button _cb_cancel;						// delegate protocal

	public string _label;		// 對白
	public string _title;		// 角色名稱

	public UIButton _close;		// close
	public UIButton _enter;
	public UIButton _cancel;
	
	public string _enter_text;		// 確定的按鈕
	public string _cancel_text;		// 取消的按鈕

	public UILabel _clabel;
	public UILabel _ctitle;

	/// <summary>
	/// Finds the parts but binds only the close button and sets no text; the two action buttons
	/// stay unbound until setEnter or setCancel runs.
	/// </summary>
	public void Initialize()
	{
        _close = transform.FindChild("X_BT").GetComponent<UIButton>();
        UIEventListener.Get(_close.gameObject).onClick = ButtonClose;
		
		_cancel = transform.FindChild("INFO_button_R").GetComponent<UIButton>();
		_enter = transform.FindChild("INFO_button_Y").GetComponent<UIButton>();
		
		_ctitle = transform.FindChild("Title_base 1").FindChild("Info_title").GetComponent<UILabel>();
		
		_clabel = transform.FindChild("INFO 1").FindChild("Label").GetComponent<UILabel>();
	}

    // 設定ok的button
    // spriteName : sprite name
    // btnText : 按鈕文字
    // cb : callback function
    public void setEnter(string spriteName, string btnText, callback_button cb)
    {
		// Both values are set so the sprite shown now matches the sprite the button goes back to
		// in its normal state.
		_enter.GetComponent<UISprite>().spriteName = spriteName;
		_enter.normalSprite = spriteName;
		_enter.FindChild("Y_Label").GetComponent<UILabel>().text = btnText;
		
        _cb_ok = cb;
        UIEventListener.Get(_enter.gameObject).onClick = ButtonOK;
    }
	
	public void ButtonOK(GameObject button)
	{
		// The callback runs before the box closes, so it can still read the dialog it is given.
		if(_cb_ok != null)
			_cb_ok(this);
        ButtonClose(button);
	}

    // 設定cancel
    // spriteName : sprite name
    // btnText : 按鈕文字
    // cb : callback function
    public void setCancel(string spriteName, string btnText, callback_button cb)
    {
		_cancel.GetComponent<UISprite>().spriteName = spriteName;
		_cancel.normalSprite = spriteName;
		_cancel.FindChild("R_Label").GetComponent<UILabel>().text = btnText;
		
        _cb_cancel = cb;
        UIEventListener.Get(_cancel.gameObject).onClick = ButtonCancel;
    }
	
	public void ButtonCancel(GameObject button)
	{
		if (_cb_cancel!=null)
			_cb_cancel(this);
        ButtonClose(button);
	}

    void Start()
	{
        // A non-null _close means Initialize already ran and the caller owns the button setup, so
        // the default wiring below is skipped.
        if (_close != null) return;
        _close = transform.FindChild("X_BT").GetComponent<UIButton>();
        UIEventListener.Get(_close.gameObject).onClick = ButtonClose;
		
		_cancel = transform.FindChild("INFO_button_R").GetComponent<UIButton>();
		UIEventListener.Get(_cancel.gameObject).onClick = ButtonClose;
		_enter = transform.FindChild("INFO_button_Y").GetComponent<UIButton>();
		UIEventListener.Get(_enter.gameObject).onClick = ButtonEnter;
		
		_ctitle = transform.FindChild("Title_base 1").FindChild("Info_title").GetComponent<UILabel>();
		_ctitle.text = _title;
		
		_clabel = transform.FindChild("INFO 1").FindChild("Label").GetComponent<UILabel>();
		// The message goes through game_global.update_new_line, while the title is used as given.
		_clabel.text = game_global.update_new_line(_label);
		
		// Captions are replaced only when a value is given; null or empty keeps the prefab's own
		// text.
		if (!string.IsNullOrEmpty(_enter_text))
		{
			transform.FindChild("INFO_button_Y").FindChild("Y_Label").GetComponent<UILabel>().text = _enter_text;
		}
		if (!string.IsNullOrEmpty(_cancel_text))
		{
			transform.FindChild("INFO_button_R").FindChild("R_Label").GetComponent<UILabel>().text = _cancel_text;
		}
		
        if(game_global._teach!=null)
        {
            var gg = gameObject;
            game_global._teach.Start(gg.name, this);
        }
	}

	void Update () 
	{
	}
    
	public void ButtonEnter(GameObject button)
	{
		if(_cb_enter!=null)
			_cb_enter();
		ButtonClose(button);
	}
}
