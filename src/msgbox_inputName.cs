/*
 * Collects a character name and starts creation with the chosen occupation. Start wires the close,
 * confirm and dice buttons and prefills a random nick. Confirm checks the length and opens a
 * confirmation talk box; only that box's accept callback sends request 002_006, and on success the
 * caller is notified with "input ok".
 */
using UnityEngine;

public class msgbox_inputName : msgbox_base
{
	/// <summary>
	/// Zero-based occupation choice, shown and sent as _occ + 1.
	/// </summary>
	public int _occ = 0;

	UIInput _name;

	public msgbox_inputName()
	{
	}

    void Start()
    {
		UIButton c = transform.FindChild("X_BT").GetComponent<UIButton>();
		UIEventListener.Get(c.gameObject).onClick = ButtonClose;

		c = transform.FindChild("button_02").GetComponent<UIButton>();
		UIEventListener.Get(c.gameObject).onClick = ButtonClose;

		c = transform.FindChild("button_01").GetComponent<UIButton>();
		UIEventListener.Get(c.gameObject).onClick = ButtonEnter;

		c = transform.FindChild("INFO_01").FindChild("Dice_bt").GetComponent<UIButton>();
		UIEventListener.Get(c.gameObject).onClick = ButtonRandomName;

		UILabel lable = transform.FindChild("INFO_01").FindChild("info_1").GetComponent<UILabel>();
		lable.text = game_global._string.UiString("196");

		_name = transform.FindChild("INFO_01").FindChild("Talk").FindChild("Control - Simple Input Field").GetComponent<UIInput>();

		ButtonRandomName(null);
    }

    void Update()
    {
    }

	void ButtonRandomName(GameObject button)
	{
		_name.value = Nick_Text.GetRandomNick();
	}	

	void _on_002_006(int res, object o)
	{
		if (res != 0)
		{
			game_global._string.NetError(this, "002_006", res);
			return;
		}

		this.NotifyBack("input ok", null);
	}

	void _enter_ok()
	{
		string name = _name.value;

		NetManage.Init().SendMsg_002_006(this._on_002_006, name, (byte)(_occ + 1));
	}

	void _on_002_006a(int res, object o)
	{
		if (res != 0)
		{
			game_global._string.NetError(this, "002_006", res);
			return;
		}

		string str = string.Format(game_global._string.UiString("198"), game_global._string.Occupation(_occ+1));
		string str1 = string.Format(game_global._string.UiString("199"), _name.value);
		string s = str + "\n" + str1;

		msgbox_base m = UI_Msgbox.MsgBox_Talk(this, string.Empty, s, this._enter_ok);
		// Set as the talk box's close callback, so closing the confirmation also closes this box.
		m.__close__ = dlg_close;
	}

	void dlg_close(msgbox_base b)
	{
		this.ButtonClose(null);
	}

	void ButtonEnter(GameObject button)
	{
		string name = _name.value;

		// Length counts string characters, so 1 to 8 passes; an empty or longer name shows message
		// 197 instead.
		if (name.Length < 1 || name.Length > 8)
		{
			UI_Msgbox.MsgBox_Text(this, string.Empty, game_global._string.UiString("197"), null);
			return;
		}

		// Called with res 0, so it goes straight to building the confirmation text.
		this._on_002_006a(0, null);
	}
}
