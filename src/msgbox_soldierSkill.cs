/*
 * Lets the player reroll a soldier's skill slots while keeping chosen slots locked. Attach must
 * run before Start, because Start reads _f to size the list. Start makes one itemSkillSet row per
 * skill slot, and update_skill sets each row's mode. update_update then shows the price, which
 * depends on how many rows are locked. Clicking a row toggles its mode and reprices. ButtonEnter
 * sends the locked slot indices with SendMsg_040_002, and a successful reply refreshes the soldier
 * and redraws.
 */
using System.Collections.Generic;
using UnityEngine;

public class msgbox_soldierSkill : msgbox_base
{
    itemGirl _f;
    itemSkillSet[] _ss;

    public void Attach(itemGirl f)
    {
        _f = f;
    }

    void Start()
    {
        UIButton bt;
        bt = transform.FindChild("X_BT").GetComponent<UIButton>();
        UIEventListener.Get(bt.gameObject).onClick = ButtonClose;

        bt = transform.FindChild("Button_Y").GetComponent<UIButton>();
        UIEventListener.Get(bt.gameObject).onClick = ButtonEnter;

		UIScrollView view = transform.FindChild("Skill_INFO").FindChild("Scroll View").GetComponent<UIScrollView>();
		// The scroll panel's depth is set two above this box's plane, so the rows draw over the
		// box.
		view.GetComponent<UIPanel>().depth = Plane() + 2;
		Vector2 bas = new Vector2(-2, 0);
		Vector2 inc = new Vector2(0, -140);
		Transform par = view.FindChild("Sprite02");
		GameObject sca = (GameObject)bundle_loader.LoadUI("obj_skillset");
		GameObject tmp;
		DataType.RMercenary_SkillS skill = _f._data.SkillS;
		_ss = new itemSkillSet[skill.Skill.Length];
		for (int loop = 0; loop < _ss.Length; ++loop)
		{
			tmp = (GameObject)Object.Instantiate(sca);
			tmp.transform.parent = par;
			// Rows stack downward 140 units apart. For example, loop 2 sits at y = -280.
			tmp.transform.localPosition = new Vector3(bas.x, bas.y + inc.y * loop, 1);
			tmp.transform.localScale = new Vector3(1, 1, 1);
			_ss[loop] = tmp.GetComponent<itemSkillSet>();
			_ss[loop]._update = on_update_move;
		}
		update_skill();
        update_update();

        game_global._teach.Start(gameObject.name, this);
    }
        
	void on_update_move(itemSkillSet g) 
    {
		g.ChangeMode();
		update_update();
	}

	//FPS運作
	void Update()
	{
		
	}

    void _on_040_002(int res, object o)
    {
        if (res != 0)
        {
			game_global._string.NetError(this, "040_002", res);
            return;
        }
        _f.AttachUpdate();
        update_skill();
        update_update();

		UpdateAll();
    }
	
    public void ButtonEnter(GameObject button) 
    {
		List<byte> pack = new List<byte>();
		int loop;
		int cnt = 0;
		for (loop = 0; loop < _ss.Length; ++loop)
		{
			// Locked slots are collected, while cnt counts slots that are open by level. If every
			// open slot is locked, for example 3 open and 3 locked, nothing would change, so a
			// message is shown instead of sending.
			if (_ss[loop]._M == itemSkillSet.Mode.M_LOCK) pack.Add((byte)loop);
			if (_ss[loop]._M != itemSkillSet.Mode.M_LVNOT) cnt++;
		}
		if (pack.Count >= cnt)
		{
			string log = game_global._string.Flog("074");
			game_global.fast_log(log, 1f, 0f, 0f);
			return;
		}

		NetManage.Init().SendMsg_040_002(_on_040_002, _f._data.Ind, pack.ToArray());
    }

	void update_skill()
	{
		DataType.RMercenary_SkillS view = _f._data.SkillS;
		for (int loop = 0; loop < _ss.Length; ++loop)
		{
			// A closed slot gets ID 0, mode M_LVNOT, and its unlock level from Base_Main.Data(400)
			// for that slot number. An open slot whose ID is 0 is shown as 1000.
			if (PlayerData.MercenarySkillIsOpen((byte)loop))
			{
				itemSkillSet.Mode mode =
					(view.Skill[loop].Lock == 1) ?
					itemSkillSet.Mode.M_LOCK :
					itemSkillSet.Mode.M_UNLOCK;
				int id = view.Skill[loop].ID;
				if (id == 0) id = 1000;
				_ss[loop].Attach(
					loop + 1,
					id,
					1,
					mode);
			}
			else
			{
				_ss[loop].Attach(loop + 1, 0, 0, itemSkillSet.Mode.M_LVNOT);
				_ss[loop]._lvlock = Base_Main.Data(400).N((byte)(loop + 1));
			}
		}
	}

	void update_update()
	{
		int loop;
		//目前幾個開啟中
		int num = 0;
		for (loop = 0; loop < _ss.Length; ++loop)
		{
			// The price comes from the number of locked rows. While FreeReflashMercSkillTime is
			// above 0, the price shows as 0.
			if (_ss[loop]._M == itemSkillSet.Mode.M_LOCK) num++;
		}
		//價錢
		UILabel lab = transform.FindChild("Skill_INFO").FindChild("Pay_info").FindChild("01_Label").GetComponent<UILabel>();
		if (PlayerData.FreeReflashMercSkillTime <= 0)
			lab.text = string.Format(game_global._string.UiString("114"), PlayerData.ReflashMercSkillNeedCash((byte)num));
		else
			lab.text = string.Format(game_global._string.UiString("114"), 0);
	}
}
