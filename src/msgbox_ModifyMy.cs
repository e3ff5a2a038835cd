/*
 * Shows the player's nickname, title and signature in three rows, each with a button that opens an
 * editing dialog. Labels are filled from PlayerData at start and again whenever a child dialog
 * closes, through the dlg_close callback set on each dialog this class opens.
 */
using UnityEngine;

public class msgbox_modifyMy : msgbox_base 
{
	private void Start ()
	{
		UIButton button_close = transform.FindChild ("X_BT").GetComponent<UIButton> ();
		UIEventListener.Get (button_close.gameObject).onClick = ButtonClose;
		Transform Bt_temp = transform.FindChild ("Sprite").FindChild ("BLACK_INFO_1").FindChild ("button_01");
		UIButton button_yes = Bt_temp.GetComponent<UIButton> ();
		UIEventListener.Get (button_yes.gameObject).onClick = ButtonNick;
		Bt_temp = transform.FindChild ("Sprite").FindChild ("BLACK_INFO_2").FindChild ("button_01");
		button_yes = Bt_temp.GetComponent<UIButton> ();
		Bt_temp.FindChild ("Save_Label").GetComponent<UILabel> ().text = game_global._string.UiString ("286");
		UIEventListener.Get (button_yes.gameObject).onClick = ButtonTitle;
		Bt_temp = transform.FindChild ("Sprite").FindChild ("BLACK_INFO_3").FindChild ("button_01");
		button_yes = Bt_temp.GetComponent<UIButton> ();
		UIEventListener.Get (button_yes.gameObject).onClick = ButtonName;

		// Buttons are wired first, then the labels get their first fill.
		update_update ();
	}

	void update_update ()
	{
		UILabel info = transform.FindChild ("Sprite").FindChild ("BLACK_INFO_1").FindChild ("player_Label").GetComponent<UILabel> ();
		info.text = PlayerData.Nick;

		info = transform.FindChild ("Sprite").FindChild ("BLACK_INFO_2").FindChild ("Gold_name").GetComponent<UILabel> ();
		// A TitleNo of 0 hides the Sh_G child and shows "--"; any other value looks up the title's
		// name through PlayersTitle_Main.
		if (PlayerData.TitleNo == 0) {
			info.FindChild ("Sh_G").gameObject.SetActive (false);
			info.text = "--";
		} else {
			info.FindChild ("Sh_G").gameObject.SetActive (true);
			info.text = PlayersTitle_Main.Data (PlayerData.TitleNo).Name;
		}

		info = transform.FindChild ("Sprite").FindChild ("BLACK_INFO_3").FindChild ("player_info_2").GetComponent<UILabel> ();
		info.text = PlayerData.Signature;
	}

	private void Update ()
	{
	}

	/// <summary>
	/// Set as __close__ on each child dialog, so closing it re-reads PlayerData into the labels.
	/// </summary>
	void dlg_close (msgbox_base g)
	{
		update_update ();
	}

	private void ButtonNick (GameObject button)
	{
		msgbox_base g = UI_Msgbox.MsgBox_ModifyNick (this);
		// The first and third rows open the same dialog type; _type 0 here and 1 in ButtonName
		// tell the two uses apart.
		g.GetComponent<msgbox_modifyNick> ()._type = 0;
		g.__close__ = dlg_close;
	}

	private void ButtonTitle (GameObject button)
	{
		msgbox_base g = UI_Msgbox.MsgBox_ModifyTitle (this);
		g.__close__ = dlg_close;
	}

	private void ButtonName (GameObject button)
	{
		msgbox_base g = UI_Msgbox.MsgBox_ModifyNick (this);
		g.GetComponent<msgbox_modifyNick> ()._type = 1;
		g.__close__ = dlg_close;
	}
}
