/*
 * Shows a summary of offline fighting from the RNet_OfflineFt in _ft, which has to be assigned
 * before Start runs. Start fills five labels from localized templates by replacing % placeholders.
 * They cover time, location and fight counts; experience and gold; item gains and sales for five
 * kinds; loot from three boxes; and fail counts per box. It then passes s2 and this object's name
 * to game_global._teach.
 */
using UnityEngine;

public class msgbox_outline : msgbox_base
{
	public RNet_OfflineFt _ft;

	private UIButton _close;

	private UILabel _info1;

	private UILabel _info2;

	private UILabel _info3;

	private UILabel _info4;

	private UILabel _info5;

	private void Start()
	{
		_close = base.transform.FindChild("X_BT").GetComponent<UIButton>();
		UIEventListener.Get(((Component)_close).gameObject).onClick = ButtonClose;
		string text = game_global._string.UiString("044");
		text = game_global.update_new_line(text);
		// Time is split by 60, so 135 gives 2 and 15. _ft.Time is zeroed right after it is read,
		// on the object passed in.
		text = text.Replace("%1", (_ft.Time / 60).ToString());
		text = text.Replace("%2", (_ft.Time % 60).ToString());
		_ft.Time = 0;
		text = text.Replace("%3", Map_Main.Data(PlayerData.Location()).Name);
		text = text.Replace("%4", _ft.FightCount.ToString());
		text = text.Replace("%5", _ft.WinCount.ToString());
		// Losses are fights minus wins, so 10 fights and 7 wins give 3.
		text = text.Replace("%6", (_ft.FightCount - _ft.WinCount).ToString());
		_info1 = base.transform.FindChild("INFO").FindChild("INFO_01").FindChild("Info01Text").GetComponent<UILabel>();
		_info1.text = text;
		text = game_global._string.UiString("045");
		text = game_global.update_new_line(text);
		text = text.Replace("%1", _ft.Exp.ToString());
		text = text.Replace("%2", _ft.GameGold.ToString());
		_info2 = base.transform.FindChild("INFO").FindChild("INFO_02").FindChild("Info02Text").GetComponent<UILabel>();
		_info2.text = text;
		text = game_global._string.UiString("046");
		text = game_global.update_new_line(text);
		text = text.Replace("%1", _ft.ItemGetCount[0].ToString());
		text = text.Replace("%2", _ft.ItemSellCount[0].ToString());
		text = text.Replace("%3", _ft.ItemGetCount[1].ToString());
		text = text.Replace("%4", _ft.ItemSellCount[1].ToString());
		text = text.Replace("%5", _ft.ItemGetCount[2].ToString());
		text = text.Replace("%6", _ft.ItemSellCount[2].ToString());
		text = text.Replace("%7", _ft.ItemGetCount[3].ToString());
		text = text.Replace("%8", _ft.ItemSellCount[3].ToString());
		text = text.Replace("%9", _ft.ItemGetCount[4].ToString());
		// The tenth placeholder is %a; a two-digit %10 would already have been changed by the %1
		// replace above.
		text = text.Replace("%a", _ft.ItemSellCount[4].ToString());
		_info3 = base.transform.FindChild("INFO").FindChild("INFO_03").FindChild("Info03Text").GetComponent<UILabel>();
		_info3.text = text;
		text = string.Empty;
		RNet_OpenBox rNet_OpenBox = _ft.OpenBox[0];
		int okCount = rNet_OpenBox.OkCount;
		text += game_global._string.UiString("047");
		text += "\n";
		// Replace runs over all the text built so far. Earlier headers are already filled, so only
		// this header's %d changes.
		text = text.Replace("%d", okCount.ToString());
		for (int i = 0; i < rNet_OpenBox.Item.Length; i++)
		{
			string empty = string.Empty;
			int num2;
			// IDs up to 3 use the string key battle.0 followed by 89 plus the ID, so ID 2 gives
			// battle.091, formatted with the capacity. Other items use a template that takes the
			// object name and the capacity.
			if (rNet_OpenBox.Item[i].ID <= 3)
			{
				num2 = 90 + rNet_OpenBox.Item[i].ID;
				num2--;
				empty = $"battle.0{num2}";
				empty = game_global._string.Get(empty);
				empty = string.Format(empty, rNet_OpenBox.Item[i].Capacity);
			}
			else
			{
				empty = game_global._string.UiString("048");
				empty = string.Format(empty, game_data.object_name(rNet_OpenBox.Item[i]), rNet_OpenBox.Item[i].Capacity);
			}
			text += empty;
			text += "\n";
		}
		// The second and third boxes repeat the same steps, each with its own header and item
		// template.
		rNet_OpenBox = _ft.OpenBox[1];
		okCount = rNet_OpenBox.OkCount;
		text += game_global._string.UiString("049");
		text += "\n";
		text = text.Replace("%d", okCount.ToString());
		for (int j = 0; j < rNet_OpenBox.Item.Length; j++)
		{
			string empty2 = string.Empty;
			if (rNet_OpenBox.Item[j].ID <= 3)
			{
				int num = 90 + rNet_OpenBox.Item[j].ID;
				num--;
				empty2 = $"battle.0{num}";
				empty2 = game_global._string.Get(empty2);
				empty2 = string.Format(empty2, rNet_OpenBox.Item[j].Capacity);
			}
			else
			{
				empty2 = game_global._string.UiString("050");
				empty2 = string.Format(empty2, game_data.object_name(rNet_OpenBox.Item[j]), rNet_OpenBox.Item[j].Capacity);
			}
			text += empty2;
			text += "\n";
		}
		rNet_OpenBox = _ft.OpenBox[2];
		okCount = rNet_OpenBox.OkCount;
		text += game_global._string.UiString("051");
		text += "\n";
		text = text.Replace("%d", okCount.ToString());
		for (int k = 0; k < rNet_OpenBox.Item.Length; k++)
		{
			string empty3 = string.Empty;
			int num3;
			if (rNet_OpenBox.Item[k].ID <= 3)
			{
				num3 = 90 + rNet_OpenBox.Item[k].ID;
				num3--;
				empty3 = $"battle.0{num3}";
				empty3 = game_global._string.Get(empty3);
				empty3 = string.Format(empty3, rNet_OpenBox.Item[k].Capacity);
			}
			else
			{
				empty3 = game_global._string.UiString("052");
				empty3 = string.Format(empty3, game_data.object_name(rNet_OpenBox.Item[k]), rNet_OpenBox.Item[k].Capacity);
			}
			text += empty3;
			text += "\n";
		}
		_info4 = base.transform.FindChild("INFO").FindChild("INFO_04").FindChild("Scroll View").FindChild("Info03Text")
			.GetComponent<UILabel>();
		_info4.text = text;
		text = game_global._string.UiString("053");
		text = game_global.update_new_line(text);
		// Each fail count comes from its own box, indexes 0 to 2, matching %1 to %3.
		text = text.Replace("%1", _ft.OpenBox[0].FailCount.ToString());
		text = text.Replace("%2", _ft.OpenBox[1].FailCount.ToString());
		text = text.Replace("%3", _ft.OpenBox[2].FailCount.ToString());
		_info5 = base.transform.FindChild("INFO").FindChild("INFO_05").FindChild("Info03Text").GetComponent<UILabel>();
		_info5.text = text;
		game_global._teach.set("s2");
		game_global._teach.Start(((Object)base.gameObject).name, this);
	}

	private void Update()
	{
	}
}
