/*
 * Fills a scrollable stats panel once, in Start, for either an attached itemGirl or, when none was
 * attached, the player's PlayerData. Attach has to run before Start, because every branch tests
 * _girl as the text is built. Each line comes from a UiString template: its %n placeholders are
 * replaced with stat values, and the result goes into a UILabel found by child path. Most stats go
 * into a 24-label grid through a shared cursor that can skip slots. Two free-text blocks resize to
 * fit their line count and push the block below them down, and the box is then handed to the
 * tutorial handler.
 */
using UnityEngine;
using System;

public class msgbox_info : msgbox_base
{
	UIButton _close;
	/// <summary>
	/// Null means the panel shows the player; only Attach sets it.
	/// </summary>
	itemGirl _girl = null;

	public msgbox_info()
	{
	}

	/// <summary>
	/// Takes effect only if called before Start, since Start reads _girl once and never rebuilds
	/// the labels.
	/// </summary>
	public void Attach(itemGirl girl)
	{
		_girl = girl;
	}
    void Start()
    {
		_close = transform.FindChild("X_BT").GetComponent<UIButton>();
		UIEventListener.Get(_close.gameObject).onClick = ButtonClose;		

		UIScrollView c = transform.FindChild("Scroll View").GetComponent<UIScrollView>();
		// The scroll view's panel depth is the value from Plane() plus 3, so it sorts above that
		// base depth.
		c.GetComponent<UIPanel>().depth = Plane() + 3;

		UILabel info = transform.FindChild("Scroll View").FindChild("INFO_01").FindChild("LV").GetComponent<UILabel>();
		// The level shown is always the player's, even when a girl is attached.
		info.text = "LV" + PlayerData.Lv.ToString();

		string str = game_global._string.UiString("062");

		// For a girl the template is dropped and only her name is shown; for the player, %1 takes
		// the nick and %2 the occupation text.
		if (_girl != null)
			str = _girl._user.Name;
		else
		{
			str = str.Replace("%1", PlayerData.Nick);
			str = str.Replace("%2", game_global._string.Occupation(PlayerData.Occupation));
		}

		info = transform.FindChild("Scroll View").FindChild("INFO_01").FindChild("Info_02").GetComponent<UILabel>();
		info.text = str;

		str = game_global._string.UiString("063");

		if (_girl != null)
			str = str.Replace("%d", _girl._data.Power.ToString());
		else
			str = str.Replace("%d", PlayerData.Power.ToString());

		info = transform.FindChild("Scroll View").FindChild("INFO_01").FindChild("Info_01").GetComponent<UILabel>();
		info.text = str;

		UILabel[] listPP = new UILabel[24];

		// Maps fill order to the child labels "1" to "24". Groups of three run forward and
		// backward in turn, so fill slot 3 lands on child "6" and slot 5 on child "4".
		int[] layout = new int[24];
		int i = 0;

		layout[i] = 1; i++;
		layout[i] = 2; i++;
		layout[i] = 3; i++;
		layout[i] = 6; i++;
		layout[i] = 5; i++;
		layout[i] = 4; i++;
		layout[i] = 7; i++;
		layout[i] = 8; i++;
		layout[i] = 9; i++;
		layout[i] = 12; i++;
		layout[i] = 11; i++;
		layout[i] = 10; i++;
		layout[i] = 13; i++;
		layout[i] = 14; i++;
		layout[i] = 15; i++;
		layout[i] = 18; i++;
		layout[i] = 17; i++;
		layout[i] = 16; i++;
		layout[i] = 19; i++;
		layout[i] = 20; i++;
		layout[i] = 21; i++;
		layout[i] = 24; i++;
		layout[i] = 23; i++;
		layout[i] = 22; i++;

		i = 0;

		for (;i < 24; ++i)
		{
            // Every label is cleared first, so slots the cursor skips below stay blank.
            listPP[i] = transform.FindChild("Scroll View").FindChild("INFO_2").FindChild(layout[i].ToString()).GetComponent<UILabel>();
			listPP[i].text = string.Empty;
		}

		i = 0;

		str = game_global._string.UiString("064.01");
		if (_girl != null)
			str = str.Replace("%1", _girl._data.MAX_HP.ToString());
		else
			str = str.Replace("%1", PlayerData.MAX_HP.ToString());

		listPP[i].text = str; i++;

		str = game_global._string.UiString("064.02");
		if (_girl != null)
			str = str.Replace("%2", _girl._data.MAX_SP.ToString());
		else
			str = str.Replace("%2", PlayerData.MAX_SP.ToString());

		listPP[i].text = str; i++;

		++i;

		str = game_global._string.UiString("065.01");
		if (_girl != null)
			str = str.Replace("%1", _girl._data._Str.ToString());
		else
			str = str.Replace("%1", PlayerData.Str.ToString());

		listPP[i].text = str; i++;

		str = game_global._string.UiString("065.02");
		if (_girl != null)
			str = str.Replace("%2", _girl._data.StrToShell_Proof.ToString());
		else
			str = str.Replace("%2", PlayerData.StrToShell_Proof.ToString());

		listPP[i].text = str; i++;

		str = game_global._string.UiString("065.03");
		if (_girl != null)
			str = str.Replace("%3", _girl._data.StrToHitablity.ToString());
		else
			str = str.Replace("%3", PlayerData.StrToHitablity.ToString());

		listPP[i].text = str; i++;

		// The two damage lines plus one blank slot follow the stat block that matches the
		// occupation: 1 after Str, 2 after Dex, 3 after Tac.
		if (_girl != null)
		{
			if (_girl._user.Occupation == 1)
			{
				str = game_global._string.UiString("067");
				str = str.Replace("%1", _girl.OccupationToMiniDMG().ToString());
				listPP[i].text = str; i++;

				str = game_global._string.UiString("068");
				str = str.Replace("%1", _girl.OccupationToMaxDMG().ToString());
				listPP[i].text = str; i++;

				++i;
			}
		}
		else
		{
			if (PlayerData.Occupation == 1)
			{
				str = game_global._string.UiString("067");
				str = str.Replace("%1", PlayerData.OccupationToMiniDMG.ToString());
				listPP[i].text = str; i++;

				str = game_global._string.UiString("068");
				str = str.Replace("%1", PlayerData.OccupationToMaxDMG.ToString());
				listPP[i].text = str; i++;

				++i;
			}
		}

		str = game_global._string.UiString("066.01");
		if (_girl != null)
			str = str.Replace("%1", _girl._data._Dex.ToString());
		else
			str = str.Replace("%1", PlayerData.Dex.ToString());
	
		listPP[i].text = str; i++;

		str = game_global._string.UiString("066.02");
		if (_girl != null)
			str = str.Replace("%2", _girl._data.DexToCriticle.ToString());
		else
			str = str.Replace("%2", PlayerData.DexToCriticle.ToString());

		listPP[i].text = str; i++;
		
		str = game_global._string.UiString("066.03");
		if (_girl != null)
			str = str.Replace("%3", _girl._data.DexToDodg.ToString());
		else
			str = str.Replace("%3", PlayerData.DexToDodg.ToString());

		listPP[i].text = str; i++;

		if (_girl != null)
		{
			if (_girl._user.Occupation == 2)
			{
				str = game_global._string.UiString("067");
				str = str.Replace("%1", _girl.OccupationToMiniDMG().ToString());
				listPP[i].text = str; i++;

				str = game_global._string.UiString("068");
				str = str.Replace("%1", _girl.OccupationToMaxDMG().ToString());
				listPP[i].text = str; i++;

				++i;
			}
		}
		else
		{
			if (PlayerData.Occupation == 2)
			{
				str = game_global._string.UiString("067");
				str = str.Replace("%1", PlayerData.OccupationToMiniDMG.ToString());
				listPP[i].text = str; i++;

				str = game_global._string.UiString("068");
				str = str.Replace("%1", PlayerData.OccupationToMaxDMG.ToString());
				listPP[i].text = str; i++;

				++i;
			}
		}

		str = game_global._string.UiString("069.01");
		if (_girl != null)
			str = str.Replace("%1", _girl._data._Tac.ToString());
		else
			str = str.Replace("%1", PlayerData.Tac.ToString());

		listPP[i].text = str; i++;

		str = game_global._string.UiString("069.02");
		if (_girl != null)
			str = str.Replace("%2", _girl._data.TacToExplo_Proof.ToString());
		else
			str = str.Replace("%2", PlayerData.TacToExplo_Proof.ToString());

		listPP[i].text = str; i++;

		++i;

		// Traced for occupation 3: Tac sits at 9–10, the damage lines at 12–13, and 070 still
		// reaches 16. With none of 1 to 3, 070 falls to 13 and Def to 15–17, so the highest slot
		// written is 20, inside the 24.
		if (_girl != null)
		{
			if (_girl._user.Occupation == 3)
			{
				str = game_global._string.UiString("067");
				str = str.Replace("%1", _girl.OccupationToMiniDMG().ToString());
				listPP[i].text = str; i++;

				str = game_global._string.UiString("068");
				str = str.Replace("%1", _girl.OccupationToMaxDMG().ToString());
				listPP[i].text = str; i++;

				++i;
			}
		}
		else
		{
			if (PlayerData.Occupation == 3)
			{
				str = game_global._string.UiString("067");
				str = str.Replace("%1", PlayerData.OccupationToMiniDMG.ToString());
				listPP[i].text = str; i++;

				str = game_global._string.UiString("068");
				str = str.Replace("%1", PlayerData.OccupationToMaxDMG.ToString());
				listPP[i].text = str; i++;

				++i;
			}
		}

		++i;

		str = game_global._string.UiString("070");
		// An attached girl gets a literal "0" here, as in several lines below, instead of a stat
		// value.
		if (_girl != null)
			str = str.Replace("%1", "0");
		else
			str = str.Replace("%1", PlayerData.TacToAddSPPerRound.ToString());

		listPP[i].text = str; i++;

		++i;

		str = game_global._string.UiString("071.01");
		if (_girl != null)
			str = str.Replace("%1", _girl._data._Def.ToString());
		else
			str = str.Replace("%1", PlayerData.Def.ToString());

		listPP[i].text = str; i++;

		str = game_global._string.UiString("071.02");
		if (_girl != null)
			str = str.Replace("%2", "0");
		else
			str = str.Replace("%2", PlayerData.DefToMaxHP.ToString());
		
		listPP[i].text = str; i++;

		str = game_global._string.UiString("071.03");
		if (_girl != null)
			str = str.Replace("%3", _girl._data.DefToTou.ToString());
		else
			str = str.Replace("%3", PlayerData.DefToTou.ToString());
		
		listPP[i].text = str; i++;

		str = game_global._string.UiString("072");
		if (_girl != null)
		{
			str = str.Replace("%1", _girl._data.Mini_DMG.ToString());
			str = str.Replace("%2", _girl._data.Max_DMG.ToString());
		}
		else
		{
			str = str.Replace("%1", PlayerData.Mini_DMG.ToString());
			str = str.Replace("%2", PlayerData.Max_DMG.ToString());
		}

		info = transform.FindChild("Scroll View").FindChild("INFO_3").FindChild("1").GetComponent<UILabel>();
		info.text = str;

		str = game_global._string.UiString("073");
		if (_girl != null)
		{
			str = str.Replace("%1", _girl._data.Armo.ToString());
			// The girl's percentage methods take the player's level as their argument. "#0.0"
			// prints one decimal, so 12.34 shows as "12.3" and 0.5 as "0.5".
			str = str.Replace("%2", _girl._data.ArmoToDmgPer100(PlayerData.Lv).ToString("#0.0"));
		}
		else
		{
			str = str.Replace("%1", PlayerData.Armo.ToString());
			str = str.Replace("%2", PlayerData.ArmoToDmgPer100.ToString("#0.0"));
		}

		info = transform.FindChild("Scroll View").FindChild("INFO_3").FindChild("2").GetComponent<UILabel>();
		info.text = str;

		str = game_global._string.UiString("074");
		if (_girl != null)
		{
			str = str.Replace("%1", _girl._data.Shell_Proof.ToString());
			str = str.Replace("%2", _girl._data.Shell_ProofToAtkDmgPer100(PlayerData.Lv).ToString("#0.0"));
		}
		else
		{
			str = str.Replace("%1", PlayerData.Shell_Proof.ToString());
			str = str.Replace("%2", PlayerData.Shell_ProofToAtkDmgPer100.ToString("#0.0"));
		}

		info = transform.FindChild("Scroll View").FindChild("INFO_3").FindChild("3").GetComponent<UILabel>();
		info.text = str;

		str = game_global._string.UiString("075");
		if (_girl != null)
		{
			str = str.Replace("%1", _girl._data.Explo_Proof.ToString());
			str = str.Replace("%2", _girl._data.Explo_ProofToSkillDmgPer100(PlayerData.Lv).ToString("#0.0"));
		}
		else
		{
			str = str.Replace("%1", PlayerData.Explo_Proof.ToString());
			str = str.Replace("%2", PlayerData.Explo_ProofToSkillDmgPer100.ToString("#0.0"));
		}

		info = transform.FindChild("Scroll View").FindChild("INFO_3").FindChild("4").GetComponent<UILabel>();
		info.text = str;

		str = game_global._string.UiString("076");
		if (_girl != null)
			str = str.Replace("%1", _girl._data.Tou.ToString());
		else
			str = str.Replace("%1", PlayerData.Tou.ToString());

		info = transform.FindChild("Scroll View").FindChild("INFO_3").FindChild("5").GetComponent<UILabel>();
		info.text = str;

		str = game_global._string.UiString("077");
		if (_girl != null)
		{
			str = str.Replace("%1", _girl._data.Criticle.ToString());
			str = str.Replace("%2", _girl._data.CriToAtkCriPer100(PlayerData.Lv).ToString("#0.0"));
		}
		else
		{
			str = str.Replace("%1", PlayerData.Criticle.ToString());
			str = str.Replace("%2", PlayerData.CriToAtkCriPer100.ToString("#0.0"));
		}

		info = transform.FindChild("Scroll View").FindChild("INFO_3").FindChild("6").GetComponent<UILabel>();
		info.text = str;

		str = game_global._string.UiString("078");
		if (_girl != null)
			str = str.Replace("%1", "0");
		else
			str = str.Replace("%1", PlayerData.CriToSkillCriPer100.ToString("#0.0"));

		info = transform.FindChild("Scroll View").FindChild("INFO_3").FindChild("7").GetComponent<UILabel>();
		info.text = str;

		str = game_global._string.UiString("079");
		if (_girl != null)
			str = str.Replace("%1", "0");
		else
			str = str.Replace("%1", PlayerData.CriToDmgPer100.ToString("#0.0"));

		info = transform.FindChild("Scroll View").FindChild("INFO_3").FindChild("8").GetComponent<UILabel>();
		info.text = str;

		str = game_global._string.UiString("080");
		if (_girl != null)
			str = str.Replace("%1", _girl._data.Hitablity.ToString());
		else
			str = str.Replace("%1", PlayerData.Hitablity.ToString());

		info = transform.FindChild("Scroll View").FindChild("INFO_3").FindChild("9").GetComponent<UILabel>();
		info.text = str;

		str = game_global._string.UiString("081");
		if (_girl != null)
			str = str.Replace("%1", _girl._data.Dodg.ToString());
		else
			str = str.Replace("%1", PlayerData.Dodg.ToString());

		info = transform.FindChild("Scroll View").FindChild("INFO_3").FindChild("10").GetComponent<UILabel>();
		info.text = str;

		str = game_global._string.UiString("082");
		if (_girl != null)
		{
			str = str.Replace("%1", "0");
			str = str.Replace("%2", "0");
			str = str.Replace("%3", "0");
			str = str.Replace("%4", "0");
		}
		else
		{
			str = str.Replace("%1", PlayerData.Fire_Spi.ToString());
			str = str.Replace("%2", PlayerData.Earth_Spi.ToString());
			str = str.Replace("%3", PlayerData.Wind_Spi.ToString());
			str = str.Replace("%4", PlayerData.Water_Spi.ToString());
		}

		info = transform.FindChild("Scroll View").FindChild("INFO_5").FindChild("Info_2").GetComponent<UILabel>();
		info.text = str;

		// The line count of this multi-line text decides how tall the label and its INFO_4
		// container become.
		if (_girl != null)
			str = game_data.object_starAttr_all(_girl._data);
		else
			str = game_data.object_starAttr_all();

		string[] astr = str.Split('\n');
		int line = 0;

		// An empty string still splits into one piece, so it is tested apart to give 0 lines;
		// otherwise one line is added. For example, "a\nb" gives 2 pieces, so 3 lines and 78 units
		// of height at 26 per line.
		if (str != string.Empty)
			line = astr.Length + 1;

		info = transform.FindChild("Scroll View").FindChild("INFO_4").FindChild("Info_2").GetComponent<UILabel>();
		int linesize = 26;
		UIWidget w = info.GetComponent<UIWidget>();
		w.SetDimensions((int)w.localSize.x, linesize * line);
		// The collider is resized after SetDimensions so it matches the new height.
		w.ResizeCollider();
		info.text = str;

		w = transform.FindChild("Scroll View").FindChild("INFO_4").GetComponent<UIWidget>();
		// The container grows by the same amount over its current height, so its final size
		// depends on the height it starts with.
		w.SetDimensions((int)w.localSize.x, (int)w.localSize.y + linesize * line);
		w.ResizeCollider();

		// INFO_6 is placed at INFO_4's y minus INFO_4's new height minus 5, so INFO_4 has to be
		// resized first. Its x is copied from INFO_4's Info_2 label.
		transform.FindChild("Scroll View").FindChild("INFO_6").transform.localPosition = new Vector3
		(
				info.transform.localPosition.x,
				w.gameObject.transform.localPosition.y - w.localSize.y - 5, 
				1
		);	

		if (_girl != null)
			str = game_data.object_Reform_all(_girl._data);
		else		
			str = game_data.object_Reform_all();

		// Same sizing as for INFO_4, applied to the reform text in INFO_6; nothing is repositioned
		// below INFO_6.
		astr = str.Split('\n');
		line = 0;

		if (str != string.Empty)
			line = astr.Length + 1;

		info = transform.FindChild("Scroll View").FindChild("INFO_6").FindChild("Info_2").GetComponent<UILabel>();
		w = info.GetComponent<UIWidget>();
		w.SetDimensions((int)w.localSize.x, linesize * line);
		w.ResizeCollider();
		info.text = str;

		w = transform.FindChild("Scroll View").FindChild("INFO_6").GetComponent<UIWidget>();
		w.SetDimensions((int)w.localSize.x, (int)w.localSize.y + linesize * line);
		w.ResizeCollider();

		// Runs only after all labels are filled, passing this object's name and the box itself.
		game_global._teach.Start(gameObject.name, this);
    }
    void Update()
    {
    }
}
