/*
 * Shows one stage of the Confidential_Main data and lets the player browse stages, start a battle
 * on the shown stage, or sweep every stage at once. Start picks the first stage to show, wires the
 * buttons, and draws the view. Every later button first replaces _viewMission and then calls
 * update_update, which rebuilds all labels from that field and PlayerData. A battle starts through
 * ButtonPlay, an optional paid confirmation in _on_clearOne, and then _playAndClose, which fills
 * battle_ctrl._nextAttackInfo and closes the box. A sweep goes from ButtonAll through a
 * confirmation and _on_clearAll to SendMsg_010_006, and _on_010_006 turns the reply into a report.
 */
using UnityEngine;

public class msgbox_skyMission : msgbox_base
{
	/// <summary>
	/// The stage now on screen. update_update reads only this field and player data, so any handler
	/// that changes it must call update_update afterwards.
	/// </summary>
	private Confidential_Main.RData _viewMission;

	void Start()
    {
        UIButton bt;
        bt = transform.FindChild("X_BT").GetComponent<UIButton>();
        UIEventListener.Get(bt.gameObject).onClick = ButtonClose;

		{
			// The start stage is derived from the player's last stage. A record with ID 0 means
			// there is none, so the first stage of grade 1 is used. Otherwise the last stage's
			// next stage is used.
			Confidential_Main.RData mission = Confidential_Main.Data(PlayerData.Confidential_LastStage);
			int stage = 0;
			if (mission.ID == 0)
			{
				Confidential_Main.RData[] mover = Confidential_Main.GradeDataS(1);
				stage = mover[0].Stage_ID;
			}
			else
			{
				stage = mission.NextStage_ID;
			}
			// A next-stage ID of 0 falls back to the last stage itself, so a player on the final
			// stage still sees that stage.
			if (stage == 0)
			{
				stage = PlayerData.Confidential_LastStage;
			}

			_viewMission = Confidential_Main.Data((ushort)stage);
		}

		bt = transform.FindChild("UI_BK_button 1").GetComponent<UIButton>();
		UIEventListener.Get(bt.gameObject).onClick = ButtonGrade1;
		// The grade 2 and grade 3 buttons get a click handler, and have their child Sprite hidden,
		// only when the start stage's grade is at least that number. This is checked once in
		// Start, so browsing to a higher grade later does not enable them.
		if (_viewMission.Grade >= 2)
		{
			transform.FindChild("UI_BK_button 2").FindChild("Sprite").gameObject.SetActive(false);
			bt = transform.FindChild("UI_BK_button 2").GetComponent<UIButton>();
			UIEventListener.Get(bt.gameObject).onClick = ButtonGrade2;
		}
		if (_viewMission.Grade >= 3)
		{
			transform.FindChild("UI_BK_button 3").FindChild("Sprite").gameObject.SetActive(false);
			bt = transform.FindChild("UI_BK_button 3").GetComponent<UIButton>();
			UIEventListener.Get(bt.gameObject).onClick = ButtonGrade3;
		}

		bt = transform.FindChild("View01").FindChild("UI_count_button 1").GetComponent<UIButton>();
		UIEventListener.Get(bt.gameObject).onClick = ButtonPlay;

		bt = transform.FindChild("View01").FindChild("TANK_INFO").FindChild("left").GetComponent<UIButton>();
		UIEventListener.Get(bt.gameObject).onClick = ButtonLeft;
		bt = transform.FindChild("View01").FindChild("TANK_INFO").FindChild("right").GetComponent<UIButton>();
		UIEventListener.Get(bt.gameObject).onClick = ButtonRight;

		bt = transform.FindChild("INFO_list_02").FindChild("UI_count_button 2").GetComponent<UIButton>();
		UIEventListener.Get(bt.gameObject).onClick = ButtonAll;

		update_update();
    }

	private void update_update()
	{
		// Both arrows are hidden first. Each is shown again only when its neighbour ID is nonzero
		// and that neighbour has the same grade, which keeps left and right browsing inside one
		// grade.
		transform.FindChild("View01").FindChild("TANK_INFO").FindChild("left").gameObject.SetActive(false);
		transform.FindChild("View01").FindChild("TANK_INFO").FindChild("right").gameObject.SetActive(false);
		if (_viewMission.NextStage_ID != 0 && Confidential_Main.Data(_viewMission.NextStage_ID).Grade == _viewMission.Grade) transform.FindChild("View01").FindChild("TANK_INFO").FindChild("right").gameObject.SetActive(true);
		if (_viewMission.PreStage_ID != 0 && Confidential_Main.Data(_viewMission.PreStage_ID).Grade == _viewMission.Grade) transform.FindChild("View01").FindChild("TANK_INFO").FindChild("left").gameObject.SetActive(true);

        UILabel label;

		//套用顯示資料
		label = transform.FindChild("View01").FindChild("Label_01").GetComponent<UILabel>();
		label.text = string.Format(game_global._string.UiString("173"), _viewMission.StageName);
		Mob_Main.RData boss = Mob_Main.Data(_viewMission.Boss);
		label = transform.FindChild("View01").FindChild("Label_02").GetComponent<UILabel>();
		label.text = string.Format(game_global._string.UiString("174"), boss.Name);
		label = transform.FindChild("View01").FindChild("Label_04").GetComponent<UILabel>();
		// The difficulty text uses UI string key 174 + Grade. For example, Grade 2 reads key
		// "176".
		label.text = game_global._string.UiString((174+_viewMission.Grade).ToString());
		label = transform.FindChild("View01").FindChild("TANK_INFO").FindChild("item_info_1").GetComponent<UILabel>();
		label.text = string.Format(game_global._string.UiString("178"), boss.LV);

		UITexture pic = transform.FindChild("Tank").GetComponent<UITexture>();
		pic.mainTexture = game_global.create_tank_for_image_mob(boss.Mob_Id);
		// The widget is resized to the generated texture's own size.
		pic.SetDimensions(pic.mainTexture.width, pic.mainTexture.height);

		string skill = string.Empty;
		// Only nonzero skill IDs are named. A newline separator is added only before skills 2 and
		// 3.
		if (boss.Skill_1 != 0) skill += game_global._skill.GetSkillName(boss.Skill_1.ToString());
		if (boss.Skill_2 != 0)
		{
			skill += "\n";
			skill += game_global._skill.GetSkillName(boss.Skill_2.ToString());
		}
		if (boss.Skill_3 != 0)
		{
			skill += "\n";
			skill += game_global._skill.GetSkillName(boss.Skill_3.ToString());
		}

		label = transform.FindChild("View01").FindChild("TANK_INFO").FindChild("item_info_3").GetComponent<UILabel>();
		label.text = skill;

		label = transform.FindChild("View01").FindChild("Label_05").GetComponent<UILabel>();
		label.text = string.Format(game_global._string.UiString("179"), boss.EXP);
		label = transform.FindChild("View01").FindChild("Label_06").GetComponent<UILabel>();
		label.text = string.Format(game_global._string.UiString("180"), boss.EXP, _viewMission.Prestige);
		label = transform.FindChild("View01").FindChild("Label_08").GetComponent<UILabel>();
		label.text = _viewMission.Info;

		DataType.RConfi_FristCloseMan first;
		// TryGetValue leaves first null when the stage has no entry. A blank nickname is then used
		// so the format call still has a value.
		PlayerData.Dict_Confi_FristCloseMan.TryGetValue(_viewMission.Stage_ID, out first);
		if (first == null)
		{
			first = new DataType.RConfi_FristCloseMan();
			first.Nick = string.Empty;
		}
		label = transform.FindChild("View01").FindChild("Black_info").FindChild("info_1").GetComponent<UILabel>();
		label.text = string.Format(game_global._string.UiString("181"), first.Nick);
		
		//剩餘挑戰次數
		label = transform.FindChild("View01").FindChild("Label_10").GetComponent<UILabel>();
		// There are three outcomes. With no attempts left, the play button is hidden. If the stage
		// is reachable, the play button is shown with its cost text. Otherwise the button is
		// hidden and a different message is shown.
		if (PlayerData.ConfidentialCanUseTime(_viewMission.Stage_ID) == 0)
		{
			transform.FindChild("View01").FindChild("UI_count_button 1").gameObject.SetActive(false);
			label.text = game_global._string.UiString("182");
		}
		else
		{
			Confidential_Main.RData last = Confidential_Main.Data(PlayerData.Confidential_LastStage);
			Confidential_Main.RData now = Confidential_Main.Data(_viewMission.Stage_ID);
			// A stage counts as reachable when its ID is not above the last stage's ID, or when it
			// is the last stage's direct next stage. For example, with a last ID of 5, ID 3
			// passes.
			if (last.ID >= now.ID || last.NextStage_ID == now.Stage_ID)
			{
				label.text = string.Empty;
				transform.FindChild("View01").FindChild("UI_count_button 1").gameObject.SetActive(true);
				//計算需要花費多少鑽石
				label = transform.FindChild("View01").FindChild("UI_count_button 1").FindChild("CO_Label").GetComponent<UILabel>();
				// This is the same ConfidentialTime check that ButtonPlay uses. It decides whether
				// the button text shows the paid variant or the free one.
				if (PlayerData.ConfidentialTime > PlayerData.Init().ServerTime)
				{
					label.text = game_global._string.UiString("185");
				}
				else
				{
					label.text = game_global._string.UiString("186");
				}
			}
			else
			{
				transform.FindChild("View01").FindChild("UI_count_button 1").gameObject.SetActive(false);
				label.text = game_global._string.UiString("188");
			}
		}
	}

	//FPS運作
	void Update()
	{
		
	}

	/// <summary>
	/// 檢視任務右方按鈕
	/// </summary>
	/// <param name="button"></param>
	void ButtonRight(GameObject button)
	{
		// The arrow is only visible when NextStage_ID is nonzero and has the same grade, so the
		// lookup here stays within that grade.
		_viewMission = Confidential_Main.Data(_viewMission.NextStage_ID);
		update_update();
	}
	/// <summary>
	/// 檢視任務左方按鈕
	/// </summary>
	/// <param name="button"></param>
	void ButtonLeft(GameObject button)
	{
		// This mirrors ButtonRight, using PreStage_ID, which update_update checked before showing
		// the left arrow.
		_viewMission = Confidential_Main.Data(_viewMission.PreStage_ID);
		update_update();
	}
	/// <summary>
	/// 1級的按鈕
	/// </summary>
	/// <param name="button"></param>
	void ButtonGrade1(GameObject button)
	{
		// The grade buttons jump to the first entry of PlayerData.GradeDataS(n). Start instead
		// reads Confidential_Main.GradeDataS.
		Confidential_Main.RData[] mission = PlayerData.GradeDataS(1);
		_viewMission = mission[0];
		update_update();
	}
	/// <summary>
	/// 2級的按鈕
	/// </summary>
	/// <param name="button"></param>
	void ButtonGrade2(GameObject button)
	{
		Confidential_Main.RData[] mission = PlayerData.GradeDataS(2);
		_viewMission = mission[0];
		update_update();
	}
	/// <summary>
	/// 3級的按鈕
	/// </summary>
	/// <param name="button"></param>
	void ButtonGrade3(GameObject button)
	{
		Confidential_Main.RData[] mission = PlayerData.GradeDataS(3);
		_viewMission = mission[0];
		update_update();
	}

	void _playAndClose(int isCash)
	{
		// The battle request is filled as type 2 with a label, then the stage ID, then isCash (1
		// for the paid start, 0 for the free one). The box then closes, and the battle page change
		// is queued with a 0.25 argument.
		battle_ctrl._nextAttackInfo.Type(2, game_global._string.UiString("187"));
		battle_ctrl._nextAttackInfo.Push(_viewMission.Stage_ID);
		battle_ctrl._nextAttackInfo.Push(isCash);
		ButtonClose(null); //關閉ui
		UIBase.addComa("change page battle", 0.25f);
	}

	/// <summary>
	/// 確認使用省時清剿
	/// </summary>
	void _on_clearOne()
	{
		// A paid start is refused with error 1102 when cash is below UseCashForConfidentialTime.
		// In that case no battle is queued.
		if (PlayerData.Cash < PlayerData.UseCashForConfidentialTime)
		{
			game_global._string.NetError(this, "010_006", 1102);
			return;
		}
		_playAndClose(1);
	}

	/// <summary>
	/// 進入副本(開始挑戰)
	/// </summary>
	/// <param name="button"></param>
	void ButtonPlay(GameObject button)
	{
		// Entry is blocked while FightKind is 3, and only a message box is shown.
		if (PlayerData.FightKind == 3) //待在戰場就不準進
		{
			string log = game_global._string.UiString("201");
			UI_Msgbox.MsgBox_Text(this, string.Empty, log, null);
			return;
		}
		// While ConfidentialTime is later than the server time, the player must confirm the cash
		// cost, and _on_clearOne pays for the start. Otherwise the stage starts for free with
		// isCash 0.
		if (PlayerData.ConfidentialTime > PlayerData.Init().ServerTime)
		{
			string log = string.Format(game_global._string.UiString("184"), PlayerData.UseCashForConfidentialTime);
			UI_Msgbox.MsgBox_Talk(this, string.Empty, log, _on_clearOne);
		}
		else
		{
			_playAndClose(0);
		}
	}

	/// <summary>
	/// 自動清剿NET回傳
	/// </summary>
	/// <param name="res"></param>
	void _on_010_006(int res, object o)
	{
		// A nonzero result shows the error for 010_006 and builds no report.
		if (res != 0)
		{
			game_global._string.NetError(this, "010_006", res);
			return;
		}

		RNet_Confidential packet = (RNet_Confidential)o;
		
		int loop;
		//訊息
		string log = game_global._string.UiString("2548");
		log += "\n";
		// Each returned stage adds a heading with its difficulty (key 174 + Grade) and boss name.
		// A win adds a result line, the experience, and the drop name when DropID is nonzero. A
		// loss adds one line. A blank line separates stages.
		for (loop = 0; loop < packet.Stage.Length; ++loop)
		{
			RNet_Confidential_Stage info = packet.Stage[loop];
			Confidential_Main.RData mov = Confidential_Main.Data(info.Stage_ID);
			//難度
			string mod = game_global._string.UiString((174 + mov.Grade).ToString());
			//任務名稱
			string boss = Mob_Main.Data(mov.Boss).Name;
			string pps = string.Format(game_global._string.UiString("2549"), mod, boss);
			pps += "\n";

			if (info.Win)
			{
				pps += game_global._string.UiString("2550");
				pps += "\n";
				//經驗值
				pps += string.Format(game_global._string.UiString("2552"), info.Exp);
				pps += "\n";
				//掉寶
				if (info.DropID != 0)
				{
					pps += game_data.object_name(info.DropID);
					pps += "\n";
				}
			}
			else
			{
				pps += game_global._string.UiString("2551");
				pps += "\n";
			}
			pps += "\n";
			log += pps;
		}
		log += game_global._string.UiString("2553");
		UI_Msgbox.MsgBox_TextEx(this, game_global._string.UiString("2547"), log, null);
	}

	/// <summary>
	/// 一次清剿所有副本
	/// </summary>
	void _on_clearAll()
	{
		// This is refused only when the VIP tier's bConfidential is 0 and cash is short. Tiers
		// with a nonzero flag go ahead whatever the cash.
		if (Vip_Main.Data(PlayerData.VIP).bConfidential == 0 && PlayerData.Cash < PlayerData.UseCashForConfidentialFast)
		{
			game_global._string.NetError(this, "010_006", 1102);
			return;
		}

		NetManage.Init().SendMsg_010_006(_on_010_006);
	}

    void ButtonAll(GameObject button)
    {
		//確認是否有解任務
		if (PlayerData.Confidential_LastStage == 0)
		{
			game_global._string.NetError(this, "010_006", 1103);
			return;
		}
		//確認可清剿的數量
		if (PlayerData.StageCanRunConfidentialFastNum() == 0)
		{
			game_global._string.NetError(this, "010_006", 1101);
			return;
		}

		string log;
		// The warning text depends on VIP being 0, while the cash check in _on_clearAll depends on
		// the tier's bConfidential flag.
		if (PlayerData.VIP == 0)
		{
			//警告扣鑽
			log = string.Format(game_global._string.UiString("183"), PlayerData.UseCashForConfidentialFast);
		}
		else
		{
			//警告VIP免費
			log = game_global._string.UiString("2622");
		}
		UI_Msgbox.MsgBox_Talk(this, string.Empty, log, _on_clearAll);
	}
}
