/*
 * Shows the skill page from PlayerData. update_update redraws the current set's equip slots, the
 * learned skills and the book-merge rows. Every button only sends a request, and its reply handler
 * redraws the page. Equip changes are built on a copy of the set's Ind, so PlayerData is left for
 * the reply to change. Widgets are built once, in initialize_update, and _kind and _mlv select
 * what each redraw shows.
 */
using UnityEngine;
using DataType;

// 技能頁: 三組技能的裝備欄 (EqSkillS), 已學會的技能 (SkillS), 技能書 (購買 / 碎片合成)
public class UI_Skill : UIBase
{
	private itemSkillSet[] _eq;			// 裝備欄
	private itemSkillSet[] _sk;			// SkillS.Skill[1..]
	private itemSkillMerge[] _mg;		// 技能書合成
	private UIToggle[] _tab;
	private int _kind;					// 技能組 (030_001 kind)
	private int _mlv = 2;				// 合成的技能書等級 2~5
	private int _merge_item;

	public void initialize_update()
	{
		_initialize();
		update_update();
	}

	private void _initialize()
	{
		if (_eq != null)
			return;

		_tab = new UIToggle[PlayerData.EqSkillS.Length];
		for (int i = 0; i < _tab.Length; i++)
		{
			_tab[i] = transform.FindChild("Tab").FindChild("Tab_" + (i + 1)).GetComponent<UIToggle>();
			UIEventListener.Get(_tab[i].gameObject).onClick = ButtonTab;
		}

		GameObject sca = (GameObject)bundle_loader.LoadUI("obj_skillset");
		_eq = create_set(sca, transform.FindChild("Equip View").FindChild("Grid"), PlayerData.EqSkillS[0].Ind.Length, on_move);
		// Skill[0] is not listed, so there is one row for each entry from index 1 onward.
		_sk = create_set(sca, transform.FindChild("Skill View").FindChild("Grid"), PlayerData.SkillS.Skill.Length - 1, on_equip);

		GameObject example = transform.FindChild("Merge View").FindChild("Grid").FindChild("obj_merge").gameObject;
		_mg = new itemSkillMerge[Skill_Main.OcupToData(PlayerData.Occupation).Count];
		for (int i = 0; i < _mg.Length; i++)
		{
			GameObject g = example;
			if (i > 0)
			{
				g = (GameObject)Instantiate(example);
				g.transform.parent = example.transform.parent;
				g.transform.localScale = example.transform.localScale;
			}
			g.transform.localPosition = new Vector3(-2, -140 * i, 1);
			_mg[i] = g.GetComponent<itemSkillMerge>();
			_mg[i]._update = on_merge;
		}
		UIEventListener.Get(transform.FindChild("Merge_L_BT").gameObject).onClick = ButtonMergeL;
		UIEventListener.Get(transform.FindChild("Merge_R_BT").gameObject).onClick = ButtonMergeR;

		UIEventListener.Get(transform.FindChild("Buy_01_button").gameObject).onClick = ButtonBuyOne;
		UIEventListener.Get(transform.FindChild("Buy_10_button").gameObject).onClick = ButtonBuyTen;
	}

	private itemSkillSet[] create_set(GameObject sca, Transform par, int n, itemSkillSet.on_update cb)
	{
		itemSkillSet[] ss = new itemSkillSet[n];
		for (int i = 0; i < n; i++)
		{
			GameObject tmp = (GameObject)Object.Instantiate(sca);
			tmp.transform.parent = par;
			tmp.transform.localPosition = new Vector3(-2, -140 * i, 1);
			tmp.transform.localScale = new Vector3(1, 1, 1);
			ss[i] = tmp.GetComponent<itemSkillSet>();
			ss[i]._update = cb;
		}
		return ss;
	}

	// 已開放的欄位數
	private int open_num()
	{
		// Slots open up to SkillNum but never beyond the set's size: with SkillNum 5 and 4 slots,
		// the count is 4.
		return Mathf.Min(PlayerData.SkillNum, PlayerData.EqSkillS[_kind].Ind.Length);
	}

	private void update_update()
	{
		for (int i = 0; i < _tab.Length; i++)
			_tab[i].value = (i == _kind);

		RSkill[] s = PlayerData.SkillS.Skill;
		REqSkillS eq = PlayerData.EqSkillS[_kind];
		int open = open_num();
		for (int j = 0; j < _eq.Length; j++)
		{
			_eq[j]._data = j;
			// Slots at or past the open count are drawn locked, with _lvlock taken from Char_Grow
			// for that slot number.
			if (j >= open)
			{
				_eq[j]._lvlock = Char_Grow.DataSkill((byte)(PlayerData.Occupation - 1), (ushort)(j + 1));
				_eq[j].Attach(j + 1, 0, 0, itemSkillSet.Mode.M_LVNOT);
			}
			else if (eq.Ind[j] == 0)
			{
				_eq[j].Attach(j + 1, 0, 0, itemSkillSet.Mode.M_CLICK);
			}
			else
			{
				RSkill k = s[eq.Ind[j]];
				// Ind values are indices into SkillS.Skill, and 0 marks an empty slot. The first
				// slot gets M_CLICK instead of M_MOVE; on_move swaps a slot with the one above it,
				// and slot 0 has none.
				_eq[j].Attach(j + 1, k.ID, k.Lv, j == 0 ? itemSkillSet.Mode.M_CLICK : itemSkillSet.Mode.M_MOVE);
			}
		}

		// 已學會的技能: 等級不足 / 已裝備 / 可裝備
		int n = 0;
		for (int i = 0; i < _sk.Length; i++)
		{
			// _sk[i] always stands for Skill[i + 1]. Empty entries are hidden and n counts only
			// the shown rows, so rows pack upward: with Skill[1] empty and Skill[2] set, _sk[1] is
			// drawn at row 0 and numbered 1.
			RSkill k = s[i + 1];
			_sk[i].gameObject.SetActive(k.ID != 0);
			if (k.ID == 0)
				continue;

			// A skill above the player's level is locked, one already in the current set is
			// M_CLICK, and any other is M_FIRST.
			itemSkillSet.Mode m = itemSkillSet.Mode.M_FIRST;
			if (Skill_Main.Data(k.ID).Lv > PlayerData.Lv)
				m = itemSkillSet.Mode.M_LVNOT;
			else if (game_data.skill_is_equip(_kind, k.ID))
				m = itemSkillSet.Mode.M_CLICK;
			_sk[i]._data = i + 1;
			_sk[i].Attach(n + 1, k.ID, k.Lv, m);
			_sk[i].transform.localPosition = new Vector3(-2, -140 * n, 1);
			n++;
		}

		// books must have at least _mg.Length entries, one for each merge row.
		int[] books = PlayerData.GetAllOccupationSkillBook((byte)_mlv);
		for (int i = 0; i < _mg.Length; i++)
			_mg[i].Attach(books[i], _mlv, PlayerData.HowMuchSkillSheelToBook((byte)_mlv));

		UILabel label = transform.FindChild("Merge_Label").GetComponent<UILabel>();
		label.text = string.Format("LV {0}", _mlv);
		label = transform.FindChild("Sheel_Label").GetComponent<UILabel>();
		label.text = PlayerData.SkillSheel.ToString();
		label = transform.FindChild("Buy_01_button").FindChild("Label").GetComponent<UILabel>();
		label.text = cost_one.ToString();
		label = transform.FindChild("Buy_10_button").FindChild("Label").GetComponent<UILabel>();
		label.text = cost_ten.ToString();
	}

	void ButtonTab(GameObject button)
	{
		for (int i = 0; i < _tab.Length; i++)
		{
			if (_tab[i].gameObject == button)
				_kind = i;
		}
		update_update();
	}

	#region 裝備技能 030_001
	void _on_030_001(int res, object o)
	{
		if (res != 0)
		{
			game_global._string.NetError(null, "030_001", res);
			return;
		}
		update_update();
	}

	private REqSkillS copy_set()
	{
		REqSkillS d = new REqSkillS();
		// Cloning keeps edits inside the request, so PlayerData.EqSkillS[_kind] is not touched
		// here.
		d.Ind = (byte[])PlayerData.EqSkillS[_kind].Ind.Clone();
		return d;
	}

	// 裝到第一個空欄, 滿了就換掉最後一欄
	void on_equip(itemSkillSet g)
	{
		int open = open_num();
		if (open == 0)
			return;
		REqSkillS d = copy_set();
		int j = 0;
		// The loop stops at the first empty slot among the open ones, or at the last open slot if
		// all are full. With open 3, Ind [5,0,9] picks j = 1, and [5,7,9] picks j = 2, replacing
		// the 9.
		while (j < open - 1 && d.Ind[j] != 0)
			j++;
		// _data is the SkillS.Skill index that update_update set, stored here as a byte.
		d.Ind[j] = (byte)(int)g._data;
		NetManage.Init().SendMsg_030_001(_on_030_001, (byte)_kind, d);
	}

	// 往上移一欄
	void on_move(itemSkillSet g)
	{
		int j = (int)g._data;
		REqSkillS d = copy_set();
		// With Ind [4,9,2] and j = 2, the request carries [4,2,9].
		byte t = d.Ind[j - 1];
		d.Ind[j - 1] = d.Ind[j];
		d.Ind[j] = t;
		NetManage.Init().SendMsg_030_001(_on_030_001, (byte)_kind, d);
	}
	#endregion

	#region 技能書
	// 碎片合成技能書 030_003
	void _on_030_003(int res, object o)
	{
		if (res != 0)
		{
			game_global._string.NetError(null, "030_003", res);
			return;
		}
		UI_Msgbox.MsgBox_BuyBook(null).GetComponent<msgbox_buybook>().Attach(_merge_item);
		update_update();
	}

	void on_merge(itemSkillMerge g)
	{
		// The item is kept for _on_030_003, which opens the book box from this value.
		_merge_item = g._item;
		NetManage.Init().SendMsg_030_003(_on_030_003, g._item);
	}

	void ButtonMergeL(GameObject button)
	{
		// _mlv stays between 2 and 5; each press redraws, even at the limit.
		if (_mlv > 2) _mlv--;
		update_update();
	}

	void ButtonMergeR(GameObject button)
	{
		if (_mlv < 5) _mlv++;
		update_update();
	}

	// 抽技能書 (100_001 kind 3 一本 / 4 十本): 每本開一個 msgbox_buybook
	void _on_100_001(int res, object o)
	{
		if (res != 0)
		{
			game_global._string.NetError(null, "100_001", res);
			return;
		}
		msgbox_base mb = null;
		// o is the list of drawn book IDs. Each box opens with the previous box as its parent, and
		// the first opens with none.
		foreach (int id in (int[])o)
		{
			mb = UI_Msgbox.MsgBox_BuyBook(mb);
			mb.GetComponent<msgbox_buybook>().Attach(id);
		}
		update_update();
	}

	/// <summary>
	/// A single draw is free while FreeBuyOnSkilBoxTime is above 0. The ten-draw uses the
	/// first-time price while IsFristBuyTenSkillBox is true.
	/// </summary>
	int cost_one { get { return PlayerData.FreeBuyOnSkilBoxTime > 0 ? 0 : PlayerData.BuyOneSkillBoxNeedCash; } }
	int cost_ten { get { return PlayerData.IsFristBuyTenSkillBox ? PlayerData.FristBuyTenSkillBoxNeedCash : PlayerData.BuyTenSkillBoxNeedCash; } }

	// 鑽石不夠就不抽 (sys_err 4)
	void draw(ushort kind, int cost)
	{
		// The check compares against the current cost, so a free draw (cost 0) always passes.
		if (PlayerData.Cash < cost)
		{
			game_global._string.NetError(null, "sys_err", 4);
			return;
		}
		NetManage.Init().SendMsg_100_001(_on_100_001, kind);
	}

	void ButtonBuyOne(GameObject button)
	{
		draw(3, cost_one);
	}

	void ButtonBuyTen(GameObject button)
	{
		draw(4, cost_ten);
	}
	#endregion

	public override void OnComa(coma a)
	{
		if (a._com == "notify update 17" && _eq != null)
			update_update();
	}
}
