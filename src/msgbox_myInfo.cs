/*
 * Shows the player's own profile: name, VIP level, title, level and experience, reputation,
 * occupation, brigade and active cards. update_update fills every label from PlayerData. It runs
 * in Start and again when the modify dialog closes, through the __close__ callback set in
 * ButtonModify.
 */
using System;
using UnityEngine;

public class msgbox_myInfo : msgbox_base
{
	private void Start()
	{
		UIButton component = base.transform.FindChild("X_BT").GetComponent<UIButton>();
		UIEventListener.Get(((Component)component).gameObject).onClick = ButtonClose;
		component = base.transform.FindChild("button_01").GetComponent<UIButton>();
		UIEventListener.Get(((Component)component).gameObject).onClick = ButtonModify;
		component = base.transform.FindChild("UI_INFO_01_button").GetComponent<UIButton>();
		UIEventListener.Get(((Component)component).gameObject).onClick = ButtonView;
		update_update();
		UISprite component2 = base.transform.FindChild("CH").GetComponent<UISprite>();
		game_data.icon_occupation(component2, PlayerData.Occupation);
	}

	private void Update()
	{
	}

	private void update_update()
	{
		UILabel component = base.transform.FindChild("BLACK_base").FindChild("info_4").GetComponent<UILabel>();
		component.text = string.Format("{0}\n{1}", game_global._string.UiString("278"), PlayerData.Signature);
		component = base.transform.FindChild("vip_label").GetComponent<UILabel>();
		component.text = $"VIP {PlayerData.VIP}";
		component = base.transform.FindChild("player_Label").GetComponent<UILabel>();
		component.text = PlayerData.Nick;
		component = base.transform.FindChild("Gold_name").GetComponent<UILabel>();
		// Title number 0 hides the child Sh_G and shows --; any other number is looked up for its
		// name.
		if (PlayerData.TitleNo == 0)
		{
			((Component)component.FindChild("Sh_G")).gameObject.SetActive(false);
			component.text = "--";
		}
		else
		{
			component.text = PlayersTitle_Main.Data(PlayerData.TitleNo).Name;
		}
		string text = $"{game_global._string.UiString("279")}{PlayerData.Lv}\n";
		text = text + $"{game_global._string.UiString("280")}{game_data.total_exp(PlayerData.Lv, PlayerData.Exp)}\n";
		text = text + $"{game_global._string.UiString("281")}{PlayerData.Reputation}\n";
		text = text + $"{game_global._string.UiString("282")}{game_global._string.Occupation(PlayerData.Occupation)}\n";
		// Without brigade data, both brigade lines fall back to --.
		if (PlayerData.BrigadeInfo != null)
		{
			text = text + $"{game_global._string.UiString("283")}{PlayerData.BrigadeInfo.Name}\n";
			text = text + $"{game_global._string.UiString("284")}{PlayerData.BrigadeInfo.ID.ToString()}\n";
		}
		else
		{
			text = text + $"{game_global._string.UiString("283")}{"--"}\n";
			text = text + $"{game_global._string.UiString("284")}{"--"}\n";
		}
		component = base.transform.FindChild("player_info_2").GetComponent<UILabel>();
		component.text = text;
		component = base.transform.FindChild("player_info_3").GetComponent<UILabel>();
		text = string.Empty;
		// Each card line appears only while its end time is after the server time. The remaining
		// time is split into days, hours and minutes, so 2 days, 3 hours and 10 minutes left gives
		// 2, 3 and 10.
		if (PlayerData.MonthCardTime > PlayerData.Init().ServerTime)
		{
			TimeSpan timeSpan = PlayerData.MonthCardTime - PlayerData.Init().ServerTime;
			text += string.Format(game_global._string.UiString("2653"), timeSpan.Days, timeSpan.Hours, timeSpan.Minutes);
		}
		if (PlayerData.WeekCardTime > PlayerData.Init().ServerTime)
		{
			TimeSpan timeSpan2 = PlayerData.WeekCardTime - PlayerData.Init().ServerTime;
			// A newline is added only between parts, so the label has no leading blank line and
			// stays empty when no part applies.
			if (text != string.Empty)
			{
				text += "\n";
			}
			text += string.Format(game_global._string.UiString("2653.1"), timeSpan2.Days, timeSpan2.Hours, timeSpan2.Minutes);
		}
		if (PlayerData.FlagS_Infinity(11))
		{
			if (text != string.Empty)
			{
				text += "\n";
			}
			text += game_global._string.UiString("2653.2");
		}
		component.text = text;
	}

	private void dlg_close(msgbox_base g)
	{
		update_update();
	}

	private void ButtonView(GameObject button)
	{
		UI_Msgbox.MsgBox_vip(this);
	}

	private void ButtonModify(GameObject button)
	{
		msgbox_base msgbox_base = UI_Msgbox.MsgBox_myModify(this);
		// Closing the modify dialog runs dlg_close, which rebuilds this panel so that edited
		// values show.
		msgbox_base.__close__ = dlg_close;
	}
}
