/*
 * Runs the guild management panel. Start wires the buttons and update_update fills every label
 * from PlayerData.BrigadeInfo and the guild skill and shop tables. Rename, power-limit and
 * bulletin edits open sub-dialogs; school and shop buttons send an upgrade request. The
 * power-limit dialog and the successful bulletin and upgrade replies all call update_update again
 * to redraw.
 */
using UnityEngine;
using System.Collections.Generic;

public class msgbox_admin : msgbox_base
{
	void Start ()
	{
		//back patch
		UIButton bt = this.transform.FindChild("X_BT").GetComponent<UIButton>();
		UIEventListener.Get(bt.gameObject).onClick = ButtonClose;
		
		bt = this.transform.FindChild("button_01").GetComponent<UIButton>();
		UIEventListener.Get(bt.gameObject).onClick = ButtonMember;

		
		// now close it.
		bt = this.transform.FindChild("button_02").GetComponent<UIButton>();
		UIEventListener.Get(bt.gameObject).onClick = ButtonFree;

		bt = this.transform.FindChild("BLACK_INFO_1").FindChild("button_01").GetComponent<UIButton>();
		UIEventListener.Get(bt.gameObject).onClick = ButtonPower;

		bt = this.transform.FindChild("BLACK_INFO_2").FindChild("button_01").GetComponent<UIButton>();
		UIEventListener.Get(bt.gameObject).onClick = ButtonBoard;


		bt = this.transform.FindChild("Down_info_1").FindChild("button_03").GetComponent<UIButton>();
		UIEventListener.Get(bt.gameObject).onClick = ButtonSchool;
		UILabel lb = bt.FindChild("co_Label").GetComponent<UILabel>();
		lb.text = game_global._string.UiString("2656");

		bt = this.transform.FindChild("Down_info_2").FindChild("button_03").GetComponent<UIButton>();
		UIEventListener.Get(bt.gameObject).onClick = ButtonShop;
		
		// Labels are filled once at start; later changes are redrawn only through dlg_close or the
		// upgrade callback.
		update_update();
	}//Start
	
	/// <summary>
	/// Builds each label from BrigadeInfo and the tables. Both building levels are read up front
	/// because several labels and lookups depend on them.
	/// </summary>
	void update_update()
	{
		var Brigade = PlayerData.BrigadeInfo;
		UILabel lb;
		
		string saystr = game_global._string.UiString("2585");
		saystr = game_global.update_new_line(saystr);
		
		// BuildS[0] is read as the school level and BuildS[1] as the shop level; this matches the
		// 0/1 btype sent by ButtonSchool and ButtonShop.
		int SchoolBuildLv = PlayerData.BrigadeInfo.BuildS[0].Lv;
		int ShopBuildLv = PlayerData.BrigadeInfo.BuildS[1].Lv;
		
		lb = this.transform.FindChild("BLACK_INFO_1").FindChild("player_Label").GetComponent<UILabel>();
		lb.text = string.Format(saystr, Brigade.LimitPower );
		
		lb = this.transform.FindChild("BLACK_INFO_2").FindChild("player_Label").GetComponent<UILabel>();
		lb.text = string.Format("{0}\n{1}", game_global._string.UiString("2586"), Brigade.Bulletin);
		
		lb = this.transform.FindChild("Down_info_1").FindChild("info_1").GetComponent<UILabel>();
		lb.text = string.Format("LV{0} {1}", SchoolBuildLv, game_global._string.UiString("2642") );
		
		lb = this.transform.FindChild("INFO_01").FindChild("info_2 (1)").GetComponent<UILabel>();
		lb.text = string.Format("{0} {1}", game_global._string.UiString("2572"), Brigade.Lv ); // 現有幫會等級: 
		
		lb = this.transform.FindChild("INFO_01").FindChild("info_2 (2)").GetComponent<UILabel>();
		lb.text = string.Format("{0} {1}", game_global._string.UiString("2587"), Brigade.Gold );
		
		// Simple Set.
		saystr = game_global._string.UiString("2643");
		int i;
		// for guild. from Brigade_Skill_Buff
		foreach (KeyValuePair<int, BrigadeSkill_Buff.RData> pair in BrigadeSkill_Buff._Datas)
		{
			// find one which Lv is same.
			for (i = 0; i < pair.Value.ItemS.Length; ++i)
			{
				// For each guild skill, the first item whose Need_Lv equals the school level plus
				// one is added as one line. Example: at school level 2, items with Need_Lv 3 are
				// listed; a skill with none adds nothing.
				if (pair.Value.ItemS[i].Need_Lv == (SchoolBuildLv + 1))
				{
					saystr += "\n";
					saystr += string.Format("{0} LV.{1}", pair.Value.Name, pair.Value.ItemS[i].Lv);
					break;
				}
			}
		}
		
		lb = this.transform.FindChild("Down_info_1").FindChild("info_2").GetComponent<UILabel>();
		lb.text = saystr;
		
		saystr = game_global._string.UiString("2644");
		// Upgrade requirements are looked up with the current level. The shop's preview value
		// below uses level + 1, so the shop table needs a row for the next level.
		BrigadeSkill_Main.RData bsr = BrigadeSkill_Main.Data(SchoolBuildLv);
		saystr = string.Format(saystr, bsr.Need_Lv, bsr.Need_Gold);
		lb = this.transform.FindChild("Down_info_1").FindChild("info_3").GetComponent<UILabel>();
		lb.text = game_global.update_new_line(saystr);
		
		//	save info - shop
		
		lb = this.transform.FindChild("Down_info_2").FindChild("info_1").GetComponent<UILabel>();
		lb.text = string.Format("LV{0} {1}", ShopBuildLv, game_global._string.UiString("2645") );
		
		saystr = game_global._string.UiString("2646");
		BrigadeShop_Main.RData bsrd = BrigadeShop_Main.Data(ShopBuildLv + 1);
		saystr = string.Format(saystr, bsrd.N1);
		lb = this.transform.FindChild("Down_info_2").FindChild("info_2").GetComponent<UILabel>();
		lb.text = game_global.update_new_line(saystr);

		saystr = game_global._string.UiString("2647");
		bsrd = BrigadeShop_Main.Data(ShopBuildLv);
		saystr = string.Format(saystr, bsrd.Need_Lv, bsrd.Need_Gold);
		lb = this.transform.FindChild("Down_info_2").FindChild("info_3").GetComponent<UILabel>();
		lb.text = game_global.update_new_line(saystr);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	/// <summary>
	/// The msgbox_base parameter lets this be set as a sub-dialog's __close__ handler; the argument
	/// is ignored, so _on_065_070 passes null.
	/// </summary>
	private void dlg_close(msgbox_base g)
	{
		update_update();
	}
	
	void ButtonMember(GameObject button)
	{
		UI_Msgbox.MsgBox_LeagueMember(this);
	}
	
	// now close even if it room.
	void ButtonFree(GameObject button)
	{
		// Expects _back to be the msgbox_league_info that opened this panel. Non-leaders get a
		// system error and no dialog.
		if (((msgbox_league_info)_back)._isLeader == false)
		{
			game_global._string.NetError(this, "sys_err", 26);
			return ;
		}
		
		msgbox_base td = UI_Msgbox.MsgBox_ModifyNick(this);
		// _type 4 is used for the rename dialog here and 5 for the power-limit dialog below;
		// msgbox_modifyNick branches on this value.
		td.GetComponent<msgbox_modifyNick>()._type = (byte) 4;
	}
	
	void ButtonPower(GameObject button)
	{
		msgbox_base td = UI_Msgbox.MsgBox_ModifyNick(this);
		td.GetComponent<msgbox_modifyNick>()._type = (byte)5;
		td.__close__ = dlg_close;
	}
	
	/// <summary>
	/// A failed reply returns with no message; a success shows a log line and redraws.
	/// </summary>
	void _on_065_070(int res, object o)
	{
		if (res != 0)
		{
			return;
		}
		
		string saystr = game_global._string.Flog("052"); //設定更新!
		game_global.fast_log(saystr, 0f, 1f, 0f);

		dlg_close(null);
	}
	
	void _on_board(msgbox_inputText dlg)
	{
		var str = dlg._txtData.value;
		// Bulletins over 40 characters are rejected on the client, and the input dialog is left
		// open for editing.
		if (str.Length > 40)
		{
			string saystr = game_global._string.Flog("051"); // 留言也太長了!
			game_global.fast_log(saystr, 1f, 0f, 0f);
			return;
		}
		
		// The current LimitPower is sent back unchanged with the new bulletin text.
		NetManage.Init().SendMsg_065_070(_on_065_070, str, PlayerData.BrigadeInfo.LimitPower);
	}
	
	void ButtonBoard(GameObject button)
	{
		
		msgbox_base Win = UI_Msgbox.MsgBox_InputText(this);
		
		msgbox_inputText dlg = Win.GetComponent<msgbox_inputText>();
		
		dlg._Initialize();
		dlg._title.text = game_global._string.UiString("2595");
		dlg._txt1.text = game_global._string.UiString("2596");
		dlg._txt2.text = game_global._string.UiString("2597");
		dlg._enter = _on_board;
	}
	
	void _on_065_130(int res, object o)
	{
		if (res != 0)
		{
			string saystr = game_global._string.Flog("067"); //開放失敗!
			game_global.fast_log(saystr, 1f, 0f, 0f);
			return;
		}
		
		string s = game_global._string.Flog("022"); // 設定更新!
		game_global.fast_log(s, 0f, 1f, 0f);
		// Only a successful upgrade redraws; a failure shows a message and leaves the labels as
		// they were.
		update_update();
	}
	
	void ButtonSchool(GameObject button)
	{
		// btype - 0 school 1- shop
		NetManage.Init().SendMsg_065_130(_on_065_130, (byte) 0);
	}
	
	void ButtonShop(GameObject button)
	{
		// btype - 0 school 1- shop
		NetManage.Init().SendMsg_065_130(_on_065_130, (byte) 1);
	}
}
