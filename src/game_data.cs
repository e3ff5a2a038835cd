/*
 * Supplies static helpers that turn player state from PlayerData and table rows from the *_Main
 * lookups into display strings, filtered and sorted item lists, and NGUI sprite assignments for
 * the UI. Most item helpers share one pattern: skip slots whose Item_ID equals ITEM_INVALID,
 * resolve the table row through object_Kind or Equip_Main.Data, then filter or format. Sprite
 * helpers cache loaded atlases in static fields, so the first call pays for
 * bundle_loader.LoadAtlas and later calls reuse it. Text is assembled from localized templates
 * fetched by key from game_global._string and filled with string.Format or Replace, so argument
 * order must match each template's placeholders.
 */
using UnityEngine;
using DataType;
using System.Security;
using System;
using System.Collections.Generic;

#region game_global_role_data

public static class game_data
{
	/// <summary>
	/// Marks an empty inventory or equipment slot; as a static int with no initializer it starts at
	/// 0, and nearly every helper here compares Item_ID against it before touching table data.
	/// </summary>
	public static int ITEM_INVALID;

	/// <summary>
	/// Members take implicit values counting up from 0 in declared order, so inserting or
	/// reordering members renumbers every later one.
	/// </summary>
	public enum ITEM_KID : int
	{
		MAX_HP,
		MAX_SP,
		Max_DMG,
		Mini_DMG,
		Armo,
		Shell_Proof,
		Explo_Proof,
		Criticle,
		Hitablity,
		Dodg,
		Tou,
	}

	#region help_function_skill

	/// <summary>
	/// 修改技能過程的DATA兌換基礎
	/// </summary>
	/// <param name='h'>
	/// 要修改的字串
	/// </param>
	/// <param name='_skill'>
	/// 技能ID
	/// </param>
	/// <param name='_lv'>
	/// 技能等級
	/// </param>
	public static string skill_lv_date(string h,int _skill,int _lv)
	{
		// The skill's JSON entry holds one array per placeholder key, each array indexed by skill
		// level minus one.
		JSONObject j = game_global._skill.JData(_skill.ToString());
		// When the skill has no JSON entry the loop is skipped and the help text comes back
		// unchanged.
		if(j.type != JSONObject.Type.NULL)
		for(int i=0;i<j.list.Count;++i)
		{
			string key = j.keys[i];
			string value = "{" + key + "}";
			// _lv must be at least 1; for example key "dmg" with array [10,20,30] and _lv 2 reads
			// index 1 and substitutes 20 for "{dmg}". The value is truncated to int.
			int vv = (int)j.list[i].list[_lv-1].n;
			h = h.Replace(value,vv.ToString());
		}

		return h;
	}

	/// <summary>
	/// 物品的技能說明
	/// </summary>
	/// <param name='itemID'>
	/// Item I.
	/// </param>
	public static string skill_help_for_itemID(int itemID)
	{
		// Template "103" takes the item name as {0} and the full skill help text built by
		// skill_help as {1}.
		Equip_Main.RData t1 = Equip_Main.Data(itemID);

		string h = game_global._string.UiString("103");
		h = game_global.update_new_line(h);
		h = string.Format(h,t1.Name,skill_help(t1.SkillID,t1.SkillLv));

		return h;
	}

	/// <summary>
	/// 技能說明
	/// </summary>
	/// <returns>
	/// The help.
	/// </returns>
	/// <param name='_skill'>
	/// _skill.
	/// </param>
	/// <param name='_lv'>
	/// _lv.
	/// </param>
	public static string skill_help(int _skill,int _lv)
	{
		// The table row supplies the skill's display name; the SecurityElement from the skill XML
		// supplies the raw help text with its {key} placeholders.
		Skill_Main.RData t1 = Skill_Main.Data((ushort)_skill);
		SecurityElement ss = game_global._skill.GetSkill(_skill.ToString());
		if(ss == null)
			throw new Exception("skill found!");		

		string h = ss.Attribute("help");

		// Placeholders must be filled before the text goes into template "098", otherwise the
		// unreplaced braces would be read by string.Format as format items.
		h = skill_lv_date(h,_skill,_lv);

		string t = game_global._string.UiString("098"); 
		t = game_global.update_new_line(t);
		// Template "098" expects {0} skill name, {1} level and {2} the level-resolved help text.
		t = string.Format(t,t1.Name,_lv,h);
		
		return t;
	}

	/// <summary>
	/// 技能圖片
	/// </summary>
	/// <param name='_picSkill'>
	/// _pic skill.
	/// </param>
	public static  void skill_icon_for_itemID(UISprite _picSkill, int itemID)
	{
		// Resolves the item's attached skill and delegates, so item and skill icons share one
		// atlas cache.
		Equip_Main.RData t1 = Equip_Main.Data(itemID);	

		skill_icon(_picSkill,t1.SkillID);
	}

	/// <summary>
	/// Lazily loaded "skill" atlas shared by every skill icon call; it stays loaded for the life of
	/// the process once set.
	/// </summary>
	private static UIAtlas __iconSkill__ = null;

	public static  void skill_icon(UISprite _picSkill, int skill_id)
	{
		if(__iconSkill__ == null)
			__iconSkill__ = ((GameObject)bundle_loader.LoadAtlas("skill")).GetComponent<UIAtlas>();
		
		string _p = skill_id.ToString();
		UIAtlas atlas = default(UIAtlas);
		atlas = __iconSkill__;
		if(skill_id == -1)
		{
			_picSkill.atlas = atlas;
			_picSkill.spriteName = "-1";
		}
		
		// A skill id whose sprite is missing from the atlas falls back to sprite "-2", so the
		// widget never shows a stale name.
		if( game_global.is_sprite(atlas,_p) )
		{
			_picSkill.atlas = atlas;
			_picSkill.spriteName = _p;
		} else {
			_picSkill.atlas = atlas;
			_picSkill.spriteName = "-2";
		}
	}

	/// <summary>
	/// 技能修改成功
	/// </summary>
	/// <param name='item_id'>
	/// Item_id.
	/// </param>
	public static bool skill_pop_learn(int item_id)
	{
		// Returns true only when the item's occupation equals the player's and the player's
		// current level in that skill is strictly below the item's skill level; e.g. current Lv 2
		// and item SkillLv 3 gives true, Lv 3 gives false.
		Equip_Main.RData t1 = Equip_Main.Data(item_id);	

		if(t1.Occupation !=  PlayerData.Occupation)
			return false;

		RSkill p = skill_index_get(t1.SkillID);
		if(p.Lv >= t1.SkillLv)
			return false;
		return true;
	}

	#endregion

	#region help_function_soldier

	/// <summary>
	/// Lazily loaded "soldier" atlas, reused across calls.
	/// </summary>
	private static UIAtlas __iconSoldier__;
	public static void soldier_icon(UISprite pic,int id)
	{
		if(__iconSoldier__ == null)
			__iconSoldier__ = ((GameObject)bundle_loader.LoadAtlas("soldier")).GetComponent<UIAtlas>();

		pic.atlas = __iconSoldier__;

		// Id 0 shows the "chain" sprite; any other id uses its decimal text as the sprite name.
		if(id == 0)
			pic.spriteName = "chain";
		else
			pic.spriteName = id.ToString();		
	}

	#endregion

	#region help_function_item

	/// <summary>
	/// Sprite names that new_icon steps through in order, filled on first use.
	/// </summary>
	private static string[] _icons_new;
	public static void new_icon(UISprite pic)
	{
		// The table is built before the null and activeSelf checks, so even a call that returns
		// early leaves it ready.
		if(_icons_new == null)
		{
			_icons_new = new string[6];
			_icons_new[0] = "10001";
			_icons_new[1] = "10002";
			_icons_new[2] = "10003";
			_icons_new[3] = "10004";
			_icons_new[4] = "10005";
			_icons_new[5] = "10006";
		}

		if(pic == null)
			return;

		if(!pic.gameObject.activeSelf)
			return;

		// A widget without an atlas gets the "etc" atlas and the first frame, and returns so this
		// call only initializes.
		if(pic.atlas == null)
		{
	        pic.atlas = ((GameObject)bundle_loader.LoadAtlas("etc")).GetComponent<UIAtlas>();
			pic.spriteName = _icons_new[0];
			return;
		}
		// Finds the current frame and advances by one, wrapping with modulo; e.g. "10006" at index
		// 5 becomes index 6 % 6 = 0, and a name not in the table leaves idx at 6, so 7 % 6 = 1
		// selects "10002".
		int idx = 0;
		for(;idx<_icons_new.Length;++idx)
		{
			if(_icons_new[idx] == pic.spriteName)
				break;
		}
		idx ++;
		pic.spriteName = _icons_new[idx%_icons_new.Length];
	}

	public static void full_icon(UISprite pic)
	{
		// Same frame-cycling logic as new_icon but over the _icons_full table.
		if(_icons_full == null)
		{
			_icons_full = new string[6];
			_icons_full[0] = "20001";
			_icons_full[1] = "20002";
			_icons_full[2] = "20003";
			_icons_full[3] = "20004";
			_icons_full[4] = "20005";
			_icons_full[5] = "20006";
		}

		if(pic == null)
			return;

		if(!pic.gameObject.activeSelf)
			return;

		if(pic.atlas == null)
		{
	      		pic.atlas = ((GameObject)bundle_loader.LoadAtlas("etc")).GetComponent<UIAtlas>();
			pic.spriteName = _icons_full[0];
		}
		int idx = 0;
		for(;idx<_icons_full.Length;++idx)
		{
			if(_icons_full[idx] == pic.spriteName)
				break;
		}
		idx ++;
		// Wraps with modulo the same way, so the last frame "20006" is followed by "20001".
		pic.spriteName = _icons_full[idx%_icons_full.Length];
	}

	/// <summary>
	/// Sprite names for full_icon, filled on first use.
	/// </summary>
	private static string[] _icons_full;

	public static bool is_new_icon(REquip use, int kind, int occ)
	{
		// Checks the player's equipment box as the candidate pool.
		return is_new_icon(use,kind,occ,PlayerData.ItemData.EquipBox);
	}

	/// <summary>
	/// 有找到較好的裝備?
	/// </summary>
	/// <returns><c>true</c>, 有找到較好的裝備, <c>false</c> 沒有.</returns>
	/// <param name="use">要取代的物品.</param>
	/// <param name="kind">物品部位.</param>
	/// <param name="occ">職業.</param>
	public static bool is_new_icon(REquip use, int kind, int occ, REquip[] d)
	{
		// Returns true as soon as one candidate of the same part and a usable occupation is found
		// that beats use; an empty d always gives false.
		for(int i=0;i<d.Length;++i)
		{
			REquip src = d[i];		// 拿來比較的裝備

			// 無效物件
			if(src.Item_ID == ITEM_INVALID)
				continue;

			// 不同部位的裝備
			if(object_Kind(src) != kind)
				continue;

			// 限定職業
			int _occ = object_occupation(src);
			// Occupation 0 on the candidate means any class may equip it.
			if(_occ != 0 && _occ != occ)
				continue;

			// With nothing equipped in that part, any matching candidate counts as an upgrade.
			if(use == null)
				return true;

			if(use.Item_ID == ITEM_INVALID)
				return true;

			// 聖裝要比較超過強化的
			if(src.Power+src.SuperPower() > use.Power+use.SuperPower())
				return true;
		}

		return false;
	}

	#endregion

	#region help_inventory

	/// <summary>
	/// 聖物資訊
	/// </summary>
	/// <param name='p'>
	/// P.
	/// </param>
	public static void object_gem(DataType.REquip p, itemDrill[] aa)
	{
		for(int i= 0;i<aa.Length;++i)
		{
			// Only the first Slot_open widgets represent opened sockets; the rest are shown
			// disabled.
			if(p.Slot_open > i)
			{
				aa[i].SetItem(p.Slot[i]);
				// An open but empty socket (id 0) is marked Enable; a filled socket keeps whatever
				// mode the widget already had.
				if(p.Slot[i] == 0)
				{
					aa[i].SetMode(itemDrill.Mode.Enable);
				}
			} else {
				aa[i].SetMode(itemDrill.Mode.NotEnable);
			}
		}
	}

	public static string object_gem(DataType.REquip p)
	{
        string _s;
		string h = string.Empty;
		// Builds one line per filled socket among the opened ones, each ending with "\n", so a
		// non-empty result always has a trailing newline.
		for(int i=0;i<p.Slot_open;++i)
		{
			int id = p.Slot[i];
			if(id == 0)
				continue;
			Eqslot_Main.RIdToData data = Eqslot_Main.IdToData(id);
			Equip_Main.RData t = Equip_Main.Data(id);
			// The template key is "0" followed by 86 plus the socket kind; e.g. Kind 2 gives key
			// "088".
			int kind = 86 + data.Kind;
			_s = game_global._string.UiString("0" + kind.ToString());
			h += string.Format(_s,t.Name,data.Data.Attr);
			h += "\n";
		}
		return h  ;
	}

	/// <summary>
	/// 裝備強化的數值
	/// </summary>
	/// <returns>
	/// The attribute all.
	/// </returns>
	/// <param name='soldier'>
	/// Soldier.
	/// </param>
	public static string object_starAttr_all(DataType.RMercenary soldier)
	{
		string h = string.Empty;
		// Joins each piece's enhancement text with "\n", skipping empty pieces so no blank lines
		// appear.
		for(int i=0;i<soldier.EquipS.EQ.Length;++i)
		{
			string _s = object_starAttr(soldier.EquipS.EQ[i]);
			if(_s != string.Empty)
			{
				if(h != string.Empty)
					h += "\n";
				h += _s;
			}
		}
		return h;
	}

	public static string object_starAttr_all()
	{
		// The super level is the lowest enchant level among all the player's equipped pieces, and
		// caps every piece's super bonus below.
		int super_level = SuperLevel(PlayerData.EquipS.EQ);
		string h = string.Empty;
		for(int i=0;i<PlayerData.EquipS.EQ.Length;++i)
		{
			string _s = object_starAttr(PlayerData.EquipS.EQ[i]);
			if(_s != string.Empty)
			{
				if(h != string.Empty)
					h += "\n";
				h += _s;
			}
			// Each equipped piece can contribute two lines: its base star attribute and its super
			// attribute capped at super_level.
			_s = object_starAttrSuper(super_level,PlayerData.EquipS.EQ[i]);
			if(_s != string.Empty)
			{
				if(h != string.Empty)
					h += "\n";
				h += _s;
			}
		}
		return h;
	}

	/// <summary>
	/// Variant of object_starAttrSuper that also appends label "2609" and, when the piece's star is
	/// not held back by the super level, returns only the "2613" text instead.
	/// </summary>
	public static string object_starAttrSuper_disable(int super_level, DataType.REquip p)
	{
		if(p.Item_ID == ITEM_INVALID)
			return string.Empty;

		int _kind = object_Kind(p);

		Elit_Main.RData d = Elit_Main.Data(_kind);

		// Looks one star ahead, capped at super_level + 1; e.g. Elit_Star 3 and super_level 1 give
		// star 2, while Elit_Star 1 and super_level 5 give star 2.
		int star = p.Elit_Star + 1;
		if(star > super_level+1)
			star = super_level+1;

		if(star == 0)
			return string.Empty;

		// True whenever star was not capped, since star is then Elit_Star + 1; in the second
		// example above, 1 < 2 returns the "2613" text, while the first example continues and
		// shows the value for 2 stars.
		if(p.Elit_Star < star)
			return game_global._string.UiString("2613");

		string h = string.Empty;
		// Elit_Kind selects the bonus rows: 0 none, 1 Buf[0], 2 Buf[1], 3 both on two lines; other
		// values leave h empty.
		switch(p.Elit_Kind)
		{
		case 0:
			break;
		case 1:
			{
				int k = d.Buf[0].ID;
				int v = d.Buf[0].Value * star;
				string a;
				// Bonus id 205 is stored in tenths and shown with one decimal; e.g. value 3 per
				// star times 5 stars is 15, shown as "1.5".
				if(k==205)
					a=string.Format( game_global._string.Elit(k.ToString()),(v/10.0f).ToString("f1"));
				else
					a=string.Format( game_global._string.Elit(k.ToString()),v);
				// Appends the "2608" label and star count in brackets, e.g. "text [label+2]".
				a = string.Format("{0} [{1}+{2}]",a,game_global._string.UiString("2608"),star);
				h = a;
				h = string.Format("{0} {1}",h,game_global._string.UiString("2609"));
				break;

			}
		case 2:
			{
				int k = d.Buf[1].ID;
				int v = d.Buf[1].Value * star;
				string a;
				if(k==205)
					a=string.Format( game_global._string.Elit(k.ToString()),(v/10.0f).ToString("f1"));
				else
					a=string.Format( game_global._string.Elit(k.ToString()),v);
				a = string.Format("{0} [{1}+{2}]",a,game_global._string.UiString("2608"),star);
				h = a;
				h = string.Format("{0} {1}",h,game_global._string.UiString("2609"));
				break;
			}
		case 3:
			{
				{
					int k = d.Buf[0].ID;
					int v = d.Buf[0].Value * star;
					string a;
					if(k==205)
						a=string.Format( game_global._string.Elit(k.ToString()),(v/10.0f).ToString("f1"));
					else
						a=string.Format( game_global._string.Elit(k.ToString()),v);
					a = string.Format("{0} [{1}+{2}]",a,game_global._string.UiString("2608"),star);
					h = a;

					h = string.Format("{0} {1}",h,game_global._string.UiString("2609"));
				}
				h += "\n";
				{
					int k = d.Buf[1].ID;
					int v = d.Buf[1].Value * star;
					string a;
					if(k==205)
						a=string.Format( game_global._string.Elit(k.ToString()),(v/10.0f).ToString("f1"));
					else
						a=string.Format( game_global._string.Elit(k.ToString()),v);
					a = string.Format("{0} [{1}+{2}]",a,game_global._string.UiString("2608"),star);
					a = string.Format("{0} {1}",a,game_global._string.UiString("2609"));
					h += a;
				}
				break;
			}
		}
		return h;
	}

	/// <summary>
	/// Star bonus shown for the super level: the piece's star count capped at super_level.
	/// </summary>
	public static string object_starAttrSuper(int super_level, DataType.REquip p)
	{
		if(p.Item_ID == ITEM_INVALID)
			return string.Empty;

		int _kind = object_Kind(p);

		Elit_Main.RData d = Elit_Main.Data(_kind);

		// Example: Elit_Star 4 with super_level 2 gives star 2, so each bonus is Buf.Value * 2; a
		// result of 0 stars returns an empty string.
		int star = p.Elit_Star;
		if(star > super_level)
			star = super_level;

		if(star == 0)
			return string.Empty;

		string h = string.Empty;
		// Same Elit_Kind branching as the _disable variant, without the trailing "2609" label.
		switch(p.Elit_Kind)
		{
		case 0:
			break;
		case 1:
			{
				int k = d.Buf[0].ID;
				int v = d.Buf[0].Value * star;
				string a;
				if(k==205)
					a=string.Format( game_global._string.Elit(k.ToString()),(v/10.0f).ToString("f1"));
				else
					a=string.Format( game_global._string.Elit(k.ToString()),v);
				a = string.Format("{0} [{1}+{2}]",a,game_global._string.UiString("2608"),star);

				h = a;
				break;
			}
		case 2:
			{
				int k = d.Buf[1].ID;				
				int v = d.Buf[1].Value * star;
				string a;
				if(k==205)
					a=string.Format( game_global._string.Elit(k.ToString()),(v/10.0f).ToString("f1"));
				else
					a=string.Format( game_global._string.Elit(k.ToString()),v);
				a = string.Format("{0} [{1}+{2}]",a,game_global._string.UiString("2608"),star);

				h = a;
				break;
			}
		case 3:
			{
				{
					int k = d.Buf[0].ID;
					
					int v = d.Buf[0].Value * star;
					string a;
					if(k==205)
						a=string.Format( game_global._string.Elit(k.ToString()),(v/10.0f).ToString("f1"));
					else
						a=string.Format( game_global._string.Elit(k.ToString()),v);
					a = string.Format("{0} [{1}+{2}]",a,game_global._string.UiString("2608"),star);

					h = a;
				}
				h += "\n";
				{
					int k = d.Buf[1].ID;
					int v = d.Buf[1].Value * star;
					string a;
					if(k==205)
						a=string.Format( game_global._string.Elit(k.ToString()),(v/10.0f).ToString("f1"));
					else
						a=string.Format( game_global._string.Elit(k.ToString()),v);
					a = string.Format("{0} [{1}+{2}]",a,game_global._string.UiString("2608"),star);

					h += a;
				}
				break;
			}
		}
		return h;
	}

	/// <summary>
	/// Plain star bonus without any super-level cap, scaled by the piece's own Elit_Star.
	/// </summary>
	public static string object_starAttr(DataType.REquip p)
	{
		if(p.Item_ID == ITEM_INVALID)
			return string.Empty;

		int _kind = object_Kind(p);

		// The Elit_Main row is chosen by equipment part, so all pieces of one part share the same
		// bonus ids and per-star values.
		Elit_Main.RData d = Elit_Main.Data(_kind);

		string h = string.Empty;
		switch(p.Elit_Kind)
		{
		case 0:
			break;
		case 1:
			{
				int k = d.Buf[0].ID;
				// With Elit_Star 0 the value is 0 but the line is still produced; only Elit_Kind 0
				// yields an empty result.
				int v = d.Buf[0].Value * p.Elit_Star;
				string a;
				if(k==205)
					a=string.Format( game_global._string.Elit(k.ToString()),(v/10.0f).ToString("f1"));
				else
					a=string.Format( game_global._string.Elit(k.ToString()),v);
				h = a;
				break;
			}
		case 2:
			{
				int k = d.Buf[1].ID;
				int v = d.Buf[1].Value * p.Elit_Star;
				string a;
				if(k==205)
					a=string.Format( game_global._string.Elit(k.ToString()),(v/10.0f).ToString("f1"));
				else
					a=string.Format( game_global._string.Elit(k.ToString()),v);
				h = a;
				break;
			}
		case 3:
			{
				{
					int k = d.Buf[0].ID;
					int v = d.Buf[0].Value * p.Elit_Star;
					string a;
					if(k==205)
						a=string.Format( game_global._string.Elit(k.ToString()),(v/10.0f).ToString("f1"));
					else
						a=string.Format( game_global._string.Elit(k.ToString()),v);

					h = a;
				}
				h += "\n";
				{
					int k = d.Buf[1].ID;
					int v = d.Buf[1].Value * p.Elit_Star;
					string a;
					if(k==205)
						a=string.Format( game_global._string.Elit(k.ToString()),(v/10.0f).ToString("f1"));
					else
						a=string.Format( game_global._string.Elit(k.ToString()),v);

					h += a;
				}
				break;
			}
		}
		return h;
	}

	/// <summary>
	/// 額外效果
	/// </summary>
	/// <returns>
	/// The sub parameter.
	/// </returns>
	/// <param name='_src'>
	/// Source.
	/// </param>
	public static string object_sub_para(DataType.REquip _src)
	{
		string h = string.Empty;
		// Reads exactly four sub-parameters, so a non-null Sub_Para must hold at least four
		// entries; a null array yields an empty string.
		for(int i=0;i<4 && _src.Sub_Para != null;++i)
		{
			int value = _src.Sub_Para[i];
			if(value == 0)
				continue ;

			if(h != string.Empty)
				h += "\n";

			// Each index has its own template, keys "030" to "033", whose "%d" is replaced by the
			// value; zero values are skipped.
			string cl = "0" + (30+i).ToString();
			h += game_global._string.UiString(cl).Replace("%d",value.ToString());
		}
		return h;
	}
	/// <summary>
	/// 限定職業
	/// </summary>
	/// <returns>
	/// The equip only.
	/// </returns>
	/// <param name='id'>
	/// Identifier.
	/// </param>
	public static string object_equip_only(int id)
	{
		Equip_Main.RData d = Equip_Main.Data(id);
		string h;

		// Occupation 0 means no class restriction and shows text "034"; otherwise "029" with "%s"
		// replaced by the class name.
		if(d.Occupation != 0)
		{
			h = game_global._string.UiString("029");
			h = h.Replace("%s",
				game_global._string.Occupation(d.Occupation));
		}
		else
			h = game_global._string.UiString("034");
		return h;
	}

	public static string object_equip_only(DataType.REquip p)
	{
		return object_equip_only(p.Item_ID);
	}

	/// <summary>
	/// 聖物列表
	/// </summary>
	/// <returns>
	/// The equip star.
	/// </returns>
	public static List<DataType.REquip> object_equip_star()
	{
		// Collects only elite pieces from the equipment box, keeping box order.
		List<REquip> list = new List<REquip>();

		foreach(REquip item in PlayerData.ItemData.EquipBox)
		{
			if(item.Item_ID == ITEM_INVALID)
				continue;

			if( item.IsElit == false)
				continue;

			list.Add(item);
		}
		return list;
	}

	#endregion

	#region help_exchange
	public static DataType.RItem get_ritem(int item_id)
	{
		// Returns the first non-empty stack with that id, or null when the item is absent.
		foreach(RItem item in PlayerData.ItemData._ItemBox.Item)
		{
			if(item.Item_ID == ITEM_INVALID)
				continue;

			if(item.Item_ID == item_id)
				return item;
		}
		return null;


	}

	/// <summary>
	/// Filters the item box by the Equip_Main Kind of each item; shared by the three kind-specific
	/// lists below.
	/// </summary>
	private static List<DataType.RItem> _object_all(int kind)
	{
		List<RItem> list = new List<RItem>();

		foreach(RItem item in PlayerData.ItemData._ItemBox.Item)
		{
			if(item.Item_ID == ITEM_INVALID)
				continue;		

			Equip_Main.RData t1 = Equip_Main.Data(item.Item_ID);

			if(t1.Kind != kind)
				continue;

			list.Add(item);
		}
		return list;
	}
	
	public static List<DataType.RItem> object_limited_all()
	{
		// Kind code 13.
		return _object_all(13);
	}

	public static List<DataType.RItem> object_normal_all()
	{
		// Kind code 11.
		return _object_all(11);
	}

	/// <summary>
	/// Orders by descending skill level of the item's Equip_Main row.
	/// </summary>
	private static int SortBySkill(DataType.RItem o1, DataType.RItem o2)
	{
		Equip_Main.RData t1 = Equip_Main.Data(o1.Item_ID);	
		Equip_Main.RData t2 = Equip_Main.Data(o2.Item_ID);

		if(t1.SkillLv > t2.SkillLv)
			return -1;
		if(t1.SkillLv < t2.SkillLv)
			return 1;
		return 0;
	}

	/// <summary>
	/// Kind code 12, sorted highest skill level first.
	/// </summary>
	public static List<DataType.RItem> object_skill_all()
	{
		List<RItem> list = _object_all(12);

		list.Sort(SortBySkill);
		return list;
	}

	/// <summary>
	/// Sorts the by color.
	/// </summary>
	/// <returns>
	/// The by color.
	/// </returns>
	/// <param name='o1'>
	/// O1.
	/// </param>
	/// <param name='o2'>
	/// O2.
	/// </param>
	private static int SortByColor(DataType.REquip o1, DataType.REquip o2)
	{
		// Orders by ascending Color.
		if(o1.Color > o2.Color)
			return 1;    
		if(o1.Color < o2.Color)
			return -1;    
		return 0;
	}

	/// <summary>
	/// 裝備列表(無強化)
	/// </summary>
	/// <returns>
	/// The equip remove star.
	/// </returns>
	public static List<DataType.REquip> object_equip_remove_star()
	{
		// Keeps only pieces that are non-elite, unlocked and have every socket empty.
		List<DataType.REquip> list = new List<DataType.REquip>();

		foreach(DataType.REquip item in PlayerData.ItemData.EquipBox)
		{
			if(item.Item_ID == ITEM_INVALID)
				continue;

			if(item.Elit_Kind != 0)
				continue;

			if(item.Lock != 0)
				continue;

			// The loop stops at the first filled socket, so i below Slot.Length means something is
			// socketed and the piece is skipped.
			int i=0;
			for(; i<item.Slot.Length; ++i)
			{
				if(item.Slot[i] != 0)
					break;
			}
			if(i < item.Slot.Length)
				continue;

			list.Add(item);
		}

		// List.Sort is not stable, so pieces of equal Color may come out in any relative order.
		list.Sort(SortByColor);

		return list;
	}

	/// <summary>
	/// 裝備列表
	/// </summary>
	/// <returns>
	/// The equip all.
	/// </returns>
	public static List<DataType.REquip> object_equip_all()
	{
		// 強化品
		List<DataType.REquip> list0 = new List<DataType.REquip>();
		List<DataType.REquip> list1 = new List<DataType.REquip>();
		List<DataType.REquip> list2 = new List<DataType.REquip>();
		List<DataType.REquip> list3 = new List<DataType.REquip>();
		List<DataType.REquip> list4 = new List<DataType.REquip>();
		// 聖裝
		List<DataType.REquip> list5 = new List<DataType.REquip>();

		// Non-elite pieces are bucketed by Color, so Color must be 0 to 4; any other value throws
		// IndexOutOfRangeException from the array access.
		List<DataType.REquip>[] lists = new List<DataType.REquip>[5];
		lists[0] = list0;
		lists[1] = list1;
		lists[2] = list2;
		lists[3] = list3;
		lists[4] = list4;

		List<DataType.REquip> list = new List<DataType.REquip>();

		foreach(DataType.REquip item in PlayerData.ItemData.EquipBox)
		{
			if(item.Item_ID == ITEM_INVALID)
				continue;

			// Any piece with a nonzero Elit_Kind goes to list5 regardless of its Color.
			if(item.Elit_Kind != 0)
				list5.Add(item);
			else
				lists[item.Color].Add(item);
		}

		// Each bucket is sorted by descending Item_ID before merging.
		list5.Sort(SortByID);
		for(int i=0;i<lists.Length;++i)
			lists[i].Sort(SortByID);

		int ss;
		// Final order: elite pieces first, then Color 4 down to Color 0.
		for(ss = 0;ss<list5.Count;++ss)
			list.Add(list5[ss]);
		for(ss = 0;ss<list4.Count;++ss)
			list.Add(list4[ss]);
		for(ss = 0;ss<list3.Count;++ss)
			list.Add(list3[ss]);
		for(ss = 0;ss<list2.Count;++ss)
			list.Add(list2[ss]);
		for(ss = 0;ss<list1.Count;++ss)
			list.Add(list1[ss]);
		for(ss = 0;ss<list0.Count;++ss)
			list.Add(list0[ss]);

		return list;
	}

	/// <summary>
	/// 取得物品列表by kind
	/// </summary>
	/// <returns>
	/// The item_get.
	/// </returns>
	/// <param name='_kind'>
	/// _kind.
	/// </param>
	public static List<DataType.RItem> object_item_get(int _kind)
	{
		List<DataType.RItem> list = new List<DataType.RItem>();

		foreach(RItem item in PlayerData.ItemData._ItemBox.Item)
		{
			if(item.Item_ID == ITEM_INVALID)
				continue;		

			// Uses object_Kind, so an item whose table lookup fails counts as kind 0.
			if(object_Kind(item.Item_ID) != _kind)
				continue;

			list.Add(item);
		}
		return list;
	}

	/// <summary>
	/// Orders by descending Item_ID.
	/// </summary>
	private static int SortByID(DataType.REquip o1, DataType.REquip o2)
	{
		if (o1.Item_ID > o2.Item_ID)
			return -1;    
		if (o1.Item_ID < o2.Item_ID)
			return 1;    
		return 0;
	}

	/// <summary>
	/// Orders by descending required level from Equip_para.
	/// </summary>
	private static int SortByLv(DataType.REquip o1, DataType.REquip o2)
	{
		Equip_para.RData eq1 = Equip_para.Data(o1.Item_ID);
		Equip_para.RData eq2 = Equip_para.Data(o2.Item_ID);
		
		if (eq1.LV > eq2.LV)
			return -1;    
		if (eq1.LV < eq2.LV)
			return 1;    
		return 0;
	}

	/// <summary>
	/// Orders by descending Power.
	/// </summary>
	private static int SortByPower(DataType.REquip o1, DataType.REquip o2)
	{
		if (o1.Power > o2.Power)
			return -1;    
		if (o1.Power < o2.Power)
			return 1;    
		return 0;
	}

	/// <summary>
	/// 隊員裝備 or 玩家裝備
	/// </summary>
	/// <returns>
	/// The equip is player.
	/// </returns>
	/// <param name='p0'>
	/// P0.
	/// </param>
	public static bool object_equip_is_player(DataType.REquip p0)
	{
		// Matches with the == operator on REquip, unlike object_place which compares serial
		// numbers.
		for(int i=0; i< PlayerData.EquipS.EQ.Length; ++i)
		{
			REquip p1 = PlayerData.EquipS.EQ[i];
			
			if ( p1 ==     p0)
			     	return true;
		}

		return false;
	}

	public static bool object_equip_is_soldier(DataType.REquip p0)
	{
		for(int i=0;i<PlayerData.MercenaryS.Mercenary.Length;++i)
		{
			// Stops at the first unopened mercenary slot, so opened slots are treated as
			// contiguous from index 0.
			if(PlayerData.MercenaryIsOpen((byte)i) == false)
				break;
			RMercenary m = PlayerData.MercenaryS.Mercenary[i];

			for(int ii=0;ii<m.EquipS.EQ.Length;++ii)
			{
				REquip p1 = m.EquipS.EQ[ii];				
				if ( p1 ==     p0)
				     	return true;
			}
		}

		return false;
	}

	public static List<DataType.REquip> object_equip_get_player(int _kind)
	{
		List<DataType.REquip> list = new List<DataType.REquip>();

		// Includes every equipped slot whose kind matches, even empty ones when _kind is 0, since
		// object_Kind returns 0 for ITEM_INVALID.
		for(int i=0; i< PlayerData.EquipS.EQ.Length; ++i)
		{
			DataType.REquip item = PlayerData.EquipS.EQ[i];
			if(object_Kind(item) != _kind)
				continue;

			list.Add(item);
		}
		return list;
	}

	public static List<DataType.REquip> object_equip_get_soldier(int _kind)
	{
		List<DataType.REquip> list = new List<DataType.REquip>();

		// Stops scanning at the first mercenary slot that is not open.
		for(int i=0;i<PlayerData.MercenaryS.Mercenary.Length;++i)
		{
			if(PlayerData.MercenaryIsOpen((byte)i) == false)
				break;
			DataType.RMercenary m = PlayerData.MercenaryS.Mercenary[i];
			for(int ii=0;ii<m.EquipS.EQ.Length;++ii)
			{
				DataType.REquip item = m.EquipS.EQ[ii];
				if(object_Kind(item) != _kind)
					continue;

				list.Add(item);
			}
		}
		return list;

	}

	/// <summary>
	/// 取得裝備 by kind by occ
	/// </summary>
	/// <returns>
	/// The equip_get.
	/// </returns>
	/// <param name='_kind'>
	/// _kind, 0:全部
	/// </param>
	public static List<DataType.REquip> object_equip_get(int _kind, int occ_check)
	{
		List<DataType.REquip> list = new List<DataType.REquip>();
		
		foreach(DataType.REquip item in PlayerData.ItemData.EquipBox)
		{
			if(item.Item_ID == ITEM_INVALID)
				continue;		
			
			// A plain equality filter on kind; 0 has no special meaning here.
			if(object_Kind(item) != _kind)
				continue;

			// 過濾職業
			int occ = object_occupation(item);
			// Passes when either the item or the check is occupation 0; e.g. item class 2 with
			// occ_check 1 is dropped, with occ_check 0 it is kept.
			if(occ != 0 && occ_check != 0 && occ != occ_check)
				continue;

			list.Add(item);			
		}

		// Highest Power first.
		list.Sort(SortByPower);

		return list;
	}


	public static List<DataType.REquip> object_equip_get(int _kind)
	{
		// Filters against the player's own occupation.
		return object_equip_get(_kind, (int)PlayerData.Occupation);
	}

	/// <summary>
	/// 取得敘述
	/// </summary>
	/// <returns>
	/// The discription.
	/// </returns>
	/// <param name='id'>
	/// Identifier.
	/// </param>
	public static string object_discription(int id)
	{
		// Both the empty-slot id and a failed table lookup return "NULL"; a lookup failure is also
		// logged with the id.
		if(id == ITEM_INVALID)			
			return "NULL";
		
		Equip_Main.RData t1;
		try
		{
			t1 = Equip_Main.Data(id);
		}catch(Exception )
		{
			Debug.Log("[object_discription] error item_id:"+id);
			return "NULL";
		}
		
		return t1.Discription;
	}
	/// <summary>
	/// 取得物品名稱
	/// </summary>
	/// <returns> 物品名稱
	/// The name.
	/// </returns>
	/// <param name='id'>
	/// Identifier.
	/// </param>
	public static string object_name(int id)
	{
		// The empty-slot id returns its own number as text, while a failed lookup returns "NULL".
		if(id == ITEM_INVALID)			
			return string.Format("{0}", id);

		Equip_Main.RData t1;
		try
		{
			t1 = Equip_Main.Data(id);
		}catch(Exception )
		{
			Debug.Log("[object_name] error item_id:"+id);
			return "NULL";
		}

		return t1.Name;
	}

	public static string object_name(DataType.RItem p)
	{
		return object_name(p.Item_ID);
	}


	public static string object_name(DataType.REquip p)
	{
		string h;
		h = object_name(p.Item_ID);
		// Enchanted pieces get a suffix, e.g. Enchent 3 gives "Name +3"; Enchent 0 adds nothing.
		if(p.Enchent != 0)
		{
			h += " +" + p.Enchent;
		}
		return h;
	}

	public static string object_name(RNet_BoxItem p)
	{
		return object_name(p.ID);
	}

	public static string object_name(RNet_DropItem p)
	{
		return object_name(p.ID);
	}

	/// <summary>
	/// 那位士兵擁有
	/// 0:隊長
	/// </summary>
	/// <returns>
	/// The place.
	/// </returns>
	/// <param name='p'>
	/// P.
	/// </param>
	public static int object_place(DataType.REquip p)
	{
		// Return codes: -1 not found or empty, 0 equipped on the player, 1 in the equipment box, 2
		// + i equipped on mercenary slot i.
		if(p.Item_ID == ITEM_INVALID)
			return -1;
		
		int i = 0;
		for(; i<PlayerData.EquipS.EQ.Length; ++i)
		{
			// Matches by SearialNum, so a copy of the piece with the same serial is found too.
			if(PlayerData.EquipS.EQ[i].SearialNum == p.SearialNum)
				return 0;		
		}
		
		i = 0;
		for(; i<PlayerData.ItemData.EquipBox.Length; ++i)
		{
			if(PlayerData.ItemData.EquipBox[i].SearialNum == p.SearialNum)
				return 1;		
		}


		// Scans every mercenary slot, open or not.
		for(i=0; i<PlayerData.MercenaryS.Mercenary.Length; ++i)
		{
			DataType.RMercenary m = PlayerData.MercenaryS.Mercenary[i];
			int _j;
			for(_j=0; _j<m.EquipS.EQ.Length; ++_j)
			{
				if(m.EquipS.EQ[_j].SearialNum == p.SearialNum)
					return 2 + i;
			}
		}
		return -1;
	}

	public static int object_occupation(DataType.REquip p)
	{
		// Empty slots and pieces without a class restriction both yield 0.
		if(p.Item_ID == ITEM_INVALID)
			return 0;

		Equip_Main.RData eq = Equip_Main.Data(p.Item_ID);

		return eq.Occupation;
	}

	/// <summary>
	/// 需求LV
	/// </summary>
	/// <returns>
	/// The LV.
	/// </returns>
	/// <param name='item_id'>
	/// Item_id.
	/// </param>
	public static int object_Lv(int item_id)
	{
		// Returns 0 for the empty id or when the Equip_para lookup throws, logging the id in the
		// latter case.
		if(item_id == ITEM_INVALID)			
			return 0;
		Equip_para.RData eq1;
		try
		{
			eq1 = Equip_para.Data(item_id);
		}catch(Exception )
		{
			Debug.Log("[object_Lv] error item_id:"+item_id);
			return 0;
		}


		return eq1.LV;
	}
	
	public static int object_Kind(int item_id)
	{
		// Returns 0 for the empty id or a failed Equip_Main lookup, so callers cannot tell kind 0
		// from a missing item.
		if(item_id == ITEM_INVALID)			
			return 0;
		Equip_Main.RData t1;
		try
		{
			t1 = Equip_Main.Data(item_id);
		}catch(Exception )
		{
			Debug.Log("[object_Kind] error item_id:"+item_id);
			return 0;
		}



		return t1.Kind;
	}

	public static int object_Kind(DataType.REquip p)
	{
		return object_Kind(p.Item_ID);
	}

	/// <summary>
	/// 裝備部位名稱
	/// </summary>
	/// <returns>
	/// The kind_name.
	/// </returns>
	/// <param name='kind'>
	/// Kind.
	/// </param>
	public static string object_Kind_name(int kind)
	{
		string h = game_global._string.KindName(kind.ToString());
		// A missing localized name becomes an empty string, so callers can concatenate without
		// null checks.
		if(h == null)
			h = string.Empty;
		return h;
	}

	/// <summary>
	/// 物品對應的部位
	/// </summary>
	/// <returns>
	/// The kind_name.
	/// </returns>
	/// <param name='itemID'>
	/// Item I.
	/// </param>
	public static string object_Kind_name_item(int itemID)
	{
		int _kind = object_Kind(itemID);
		return object_Kind_name(_kind);
	}

	/// <summary>
	/// Returns the lowest Enchent in rs; e.g. {3, 5, 2} gives 2, and an empty array gives 0.
	/// </summary>
	public static int SuperLevel(DataType.REquip[] rs)
	{
		int n =0;

		if(rs.Length <= 0)
			return n;

		n = rs[0].Enchent;

		for(int i=1; i<rs.Length; ++i)
		{
			if(rs[i].Enchent < n)
				n=rs[i].Enchent;
		}

		return n;
	}

	/// <summary>
	/// 取得資料 by kind
	/// </summary>
	/// <returns>
	/// The kind.
	/// </returns>
	public static DataType.REquip object_kind(DataType.REquipS d, int kind)
	{
		// Returns the first non-empty piece whose kind matches.
		for(int i=0; i<d.EQ.Length; ++i)
		{
			// item ptr
			DataType.REquip item = d.EQ[i];			
			// NULL - continue
			if(item.Item_ID == ITEM_INVALID)
				continue;

			if(object_Kind(item) == kind)
				return item;
		}

		// When nothing matches, a new REquip is returned instead of null, so callers can read
		// fields without a null check.
		return new DataType.REquip();
	}

	#endregion
	
	#region

	/// <summary>
	/// 內物件
	/// </summary>
	/// <value>
	/// The item box ptr.
	/// </value>
	public static DataType.RItem GetItemPtr(int item_id)
	{
		// Scans ItemData.ItemBox, not _ItemBox.Item as get_ritem does, and returns the first stack
		// with the id or null.
		for(int i=0; i<PlayerData.ItemData.ItemBox.Length; ++i)
		{
			DataType.RItem tmp_item = PlayerData.ItemData.ItemBox[i];
			
			if(tmp_item.Item_ID == ITEM_INVALID)
				continue;
			
			if(tmp_item.Item_ID != item_id)
				continue;

			return tmp_item;		
		}
		return null;
	}

	public static int GetItemCount(int item_id)
	{
		int item_count = 0;
		
		for(int i=0; i<PlayerData.ItemData.ItemBox.Length; ++i)
		{
			DataType.RItem tmp_item = PlayerData.ItemData.ItemBox[i];
			
			if(tmp_item.Item_ID == ITEM_INVALID)
				continue;
			
			if(tmp_item.Item_ID != item_id)
				continue;
			
			// Sums across stacks, so an item split over several slots is counted in full; e.g.
			// stacks of 20 and 5 give 25.
			item_count += tmp_item.Capacity;		// 該物件的量
		}
		return item_count;
	}


	/// <summary>
	/// Gets the equip cpunt.
	/// </summary>
	/// <returns>
	/// The equip cpunt.
	/// </returns>
	public static int GetEquipCpunt()
	{
		int item_count = 0;
		
		// Counts occupied slots in the equipment box, not stack sizes.
		for(int i=0; i<PlayerData.ItemData.EquipBox.Length; ++i)
		{
			DataType.REquip tmp_item = PlayerData.ItemData.EquipBox[i];
			
			if(tmp_item.Item_ID == ITEM_INVALID)
				continue;

			++item_count;
		}
		return item_count;
	}

	#endregion

	#region

	public static string GetEquipMainHelp(DataType.REquip src)
	{
		// 主屬性
		DataType.REQAttr[] req_attr = src.EQ_MainAttr();
		
		if(req_attr == null)
			return string.Empty;
		
		string help = string.Empty;
		
		// 最高傷 最低傷 需要特別處理
		if(req_attr.Length >= 2)
		{
			// With two or more attributes, text is produced only when the first two are Max_DMG
			// and Mini_DMG, formatted by template "335" with minimum first and maximum second; any
			// other pair yields an empty string.
			if(req_attr[0].kind == DataType.EQAttr_kind.Max_DMG && req_attr[1].kind == DataType.EQAttr_kind.Mini_DMG)
			{
				string hp;
				hp = game_global._string.UiString((335.ToString()));
				hp = game_global.update_new_line(hp);
				help += string.Format(hp, req_attr[1].Value, req_attr[0].Value);
			}
		}
		else
		{
			for(int i=0; i<req_attr.Length; ++i)
			{
				string hp;
				// With a single attribute, the template key is 308 plus the numeric kind; e.g. a
				// kind whose value is 3 reads key "311".
				hp = game_global._string.UiString((308+(byte)req_attr[i].kind).ToString());
				hp = game_global.update_new_line(hp);
				help += string.Format(hp, req_attr[i].Value);
			}
		}
		return help;
		
	}

	/// <summary>
	/// 物理杖強化
	/// </summary>
	/// <returns>
	/// The reform.
	/// </returns>
	/// <param name='kind'>
	/// Kind.
	/// </param>
	/// <param name='lv'>
	/// Lv.
	/// </param>
	public static string object_Reform(int kind, int type, int lv)
	{
		// Level 0 means not reformed and yields an empty string.
		if(lv == 0)
			return string.Empty;

		Modify_Main.RData2 m = Modify_Main.Data2(kind);
		string h;

		// type selects one of the part's effect kinds and must be a valid index into EftKind.
		int _effect = m.EftKind[ type];

		h = game_global._string.Reform(_effect.ToString());
		Modify_Main.RData t = Modify_Main.Data(_effect);
		// Levels are 1-based: lv 2 reads t.Lv[1], giving e.g. "name+value".
		h = h + "+" + t.Lv[lv-1];			

		return h;
	}

	public static string object_Reform(DataType.REquip src)
	{
		if(src.Modyfi_LV == 0)
			return string.Empty;
		
		int kind = object_Kind(src.Item_ID);
		string h = game_global._string.UiString("322");
		
		// Modify_type is 1-based, hence the subtraction before indexing the effect kinds.
		return string.Format(h,
		                     src.Modyfi_LV,
		                     object_Reform(kind,src.Modify_type-1,src.Modyfi_LV));
	}

	public static string object_Reform_all(DataType.RMercenary soldier)
	{
		string h = string.Empty;
		// Joins non-empty reform lines with "\n", skipping pieces without reform.
		for(int i=0;i<soldier.EquipS.EQ.Length;++i)
		{
			string _s = object_Reform(soldier.EquipS.EQ[i]);
			if(_s != string.Empty)
			{
				if(h != string.Empty)
					h += "\n";
				h += _s;	
			}
		}
		return h;
	}

	/// <summary>
	/// 玩家 強化
	/// </summary>
	/// <returns>
	/// The reform_all.
	/// </returns>
	public static string object_Reform_all()
	{
		string h = string.Empty;
		// Same join over the player's own equipped pieces.
		for(int i=0; i<PlayerData.EquipS.EQ.Length; ++i)
		{
			string _s = object_Reform(PlayerData.EquipS.EQ[i]);
			if(_s != string.Empty)
			{
				if(h != string.Empty)
					h += "\n";
				h += _s;	
			}
		}
		return h;
	}

	public static string[] object_ReformCols(DataType.REquip src)
	{
		int kind = object_Kind(src.Item_ID);
		Modify_Main.RData2 m = Modify_Main.Data2(kind);

		// Column labels are the names of the part's first three effect kinds, so EftKind must have
		// at least three entries.
		string[] cols = new string[3];
		cols[0] = game_global._string.Reform(m.EftKind[ 0 ].ToString() );		
		cols[1] = game_global._string.Reform(m.EftKind[ 1 ].ToString() );		
		cols[2] = game_global._string.Reform(m.EftKind[ 2 ].ToString() );
		
		return cols;
	}
	/// <summary>
	/// 取得現有強化石的量
	/// </summary>
	/// <returns>
	/// The reform_nums.
	/// </returns>
	public static int object_Reform_nums()
	{
		int num = 0;		
		for(int i=0; i<PlayerData.ItemData._ItemBox.Item.Length; ++i)
		{
			DataType.RItem item = PlayerData.ItemData._ItemBox.Item[i];
			if(item.Item_ID != 2010006)		// 2010006 锻冶凝固石
				continue;
			num += item.Capacity;
		}
		return num;
	}
	/// <summary>
	/// 強化費用
	/// </summary>
	/// <returns>
	/// The reform_gold.
	/// </returns>
	public static int object_Reform_gold(DataType.REquip src, int lv)
	{
		// Levels above 4 cost 0; otherwise the cost is the piece's required level times the
		// per-level rate in Base_Main row 220, e.g. level 30 and rate 100 give 3000.
		if(lv > 4)
			return 0;

		int level = object_Lv(src.Item_ID);
		Base_Main.RData b = Base_Main.Data(220);
		// 每一點的金錢 ...
		return level * b.N((byte)lv);
	}

	public static int object_Reform_gold(int lv)
	{
		if(lv > 4)
			return 0;
		
		// Flat cost from Base_Main row 221 by level, without scaling by the piece's level; levels
		// above 4 cost 0.
		Base_Main.RData b = Base_Main.Data(221);
		// 每一點的金錢 ...
		int ret = b.N((byte)lv);
		return ret;
	}

	#endregion

	#region

	/// <summary>
	/// 技能存取
	/// </summary>
	/// <param name='skill_id'>
	/// Skill_id.
	/// </param>
	public static RSkill skill_index_get(int skill_id)
	{
		RSkillS s = PlayerData.SkillS;
		// Returns the player's first skill entry with that id; when none matches a new RSkill is
		// returned instead of null.
		for(int i=0; i<s.Skill.Length; ++i)
		{
			if(s.Skill[i].ID != skill_id)
				continue;
			
			return s.Skill[i];
		}
		
		return new RSkill();
	}

	public static int skill_index(int skill_id)
	{
		RSkillS s = PlayerData.SkillS;
		for(int i=0; i<s.Skill.Length; ++i)
		{
			if(s.Skill[i].ID != skill_id)
				continue;
			
			return i;
		}
		
		// When no skill matches this also returns 0, the same value as a match at index 0.
		return 0;
	}

	/// <summary>
	/// 使否裝備
	/// </summary>
	/// <returns>
	/// The is equip.
	/// </returns>
	/// <param name='type'>
	/// Type. 是否裝備到
	/// </param>
	public static bool skill_is_equip(int type, int skill_id)
	{
		RSkill [] s = PlayerData.SkillS.Skill;
		// type selects which equipped-skill set to inspect.
		REqSkillS s_eq = PlayerData.EqSkillS[type];
		for(int i=0; i<s_eq.Ind.Length; ++i)
		{
			int zsk_id = s_eq.Ind[i];
			// Ind holds indexes into the player's Skill array; 0 marks an empty slot, so Skill[0]
			// never counts as equipped.
			if(zsk_id == 0)
				continue;
			
			RSkill skd = s[zsk_id];			
			if(skd.ID != skill_id)
				continue;
			
			return true;
		}
		return false;		
	}

	#endregion

	#region
	/// <summary>
	/// Public cache of the "icon" atlas, loaded on first use.
	/// </summary>
	public static UIAtlas __iconItem__ = null;

	public static void object_item_icon(UISprite pic, int id)
	{
		if(__iconItem__ == null)
	          __iconItem__ = ((GameObject)bundle_loader.LoadAtlas("icon")).GetComponent<UIAtlas>();

		pic.atlas = __iconItem__;


		// Id 0 shows the "0000000" placeholder sprite.
		if(id == 0)
			pic.spriteName = "0000000";
		else
			pic.spriteName = id.ToString();		

	}

	#endregion

	#region help_function_item

	public static string skill_name(int id)
	{
		return skill_name(id.ToString());
	}

	public static string skill_name(string id)
	{
		// Reads the "name" attribute of the skill's XML element.
		SecurityElement ss = game_global._skill.GetSkill(id);
		return ss.Attribute("name");
	}
	#endregion

	#region 
	/// <summary>
	/// 目前的所在地
	/// </summary>
	/// <returns>
	/// The map name.
	/// </returns>
	public static string current_map_name()
	{
		Map_Mission.RData m1 = Map_Mission.Data(PlayerData.Area);
		// PlayerData.Mission is used as an index into the area's mission array.
		Map_Mission.RMisssion m2 = m1.Misssion[PlayerData.Mission];
		
		return m2.Discription;
	}

	public static ulong total_exp(int lv, int exp)
	{
		ulong t_exp = 0;
		Char_Grow.RData c;
		// Sums the Exp of every level below lv and adds the exp into the current one; e.g. lv 3
		// and exp 50 gives Exp(1) + Exp(2) + 50, and levels whose lookup throws add nothing.
		for(int i=1;i<lv;++i)
		{
			try
			{			
				c = Char_Grow.Data((ushort)i);
				t_exp += (ulong)c.Exp;
			}catch{}
		}

		return t_exp+(ulong)exp;
	}

	public static string friend_timeString(RNet_Friend d)
	{
		string h = string.Empty;
		// A time equal to 30 December 1899 is treated as no time set and shows text "220" instead.
		DateTime n = new DateTime(1899,12,30);
		if(d.Time != n)
		{
			h = game_global.update_new_line(game_global._string.UiString("218"));
			// Template "218" takes year, month, day, hour and minute as {0} to {4}.
			h = string.Format(h, d.Time.Year, d.Time.Month, d.Time.Day, d.Time.Hour, d.Time.Minute);		
		}
		else
		{
			h = game_global._string.UiString("220");
		}
		return h;
	}


	/// <summary>
	/// 職業
	/// </summary>
	/// <param name="us">Us.</param>
	/// <param name="occ">Occ.</param>
	public static void icon_occupation(UISprite us, int occ)
	{
		us.atlas = ((GameObject)bundle_loader.LoadAtlas("etc")).GetComponent<UIAtlas>();
		// Occupations 1 and 2 have their own sprites; every other value shows "CH_03".
		if(occ == 1)
			us.spriteName = "CH_01";
		else if(occ == 2)
			us.spriteName = "CH_02";
		else
			us.spriteName = "CH_03";
	}
	
	/// <summary>
	/// 隊員
	/// </summary>
	/// <param name="us">Us.</param>
	/// <param name="soldier_id">Soldier identifier.</param>
	public static void icon_soldier(UISprite us, int soldier_id)
	{
		us.atlas = ((GameObject)bundle_loader.LoadAtlas("soldier")).GetComponent<UIAtlas>();
		// Sprite name is "H" followed by 310 plus the soldier id; e.g. id 5 gives "H315".
		us.spriteName = string.Format("H{0}",(310+soldier_id));
	}
	
	public static itemSortCustom new_league_user(RNet_BrigadeRank p)
	{
		// Each call instantiates a new row from the "obj_sortCustom" prefab; the caller receives
		// the component and owns the new GameObject.
		GameObject prefb = (GameObject)bundle_loader.LoadUI("obj_sortCustom");
		
		GameObject obj = (GameObject) UnityEngine.Object.Instantiate(prefb);
		
		itemSortCustom item;
		item = obj.GetComponent<itemSortCustom>();
		// Initialization runs before the buttons are disabled and the labels are filled.
		item._Initialize();
		item.disableAllButton();
		
		item._iconLV.text = string.Empty;
		item._iconRank.text = string.Format("NO. {0}",p.Rank);
		item._info[0].text = p.Name;

		item._info[1].text = string.Format("{0} {1}",
		                                   game_global._string.UiString("2765"),
		                               p.LeaderName );


		item._info[2].text = string.Format("{0} {1}",
		                                   game_global._string.UiString("2766"),
		                                   p.Lv);
		// Resets the level line's colour to white.
		item._info[2].color = new Color(1,1,1);

		item._info[3].text = string.Format("{0} {1}",
		                                   game_global._string.UiString("2767"),
		                                   p.Exp);

		// Stores the leader's id in _pid for later use by the row.
		item._pid = p.LeaderGuid;
		
		icon_occupation(item._iconImg, p.LeaderOccupation);
		return item;
	}

	public static itemSortCustom new_pve_user(RNet_BrigadePVE_Member p, int rank)
	{
		GameObject prefb = (GameObject)bundle_loader.LoadUI("obj_sortCustom");
		
		GameObject obj = (GameObject) UnityEngine.Object.Instantiate(prefb);
		
		itemSortCustom item;
		item = obj.GetComponent<itemSortCustom>();
		item._Initialize();
		item.disableAllButton();
		
		// Fills the same row layout with the member's level, rank, nick, boss damage (template
		// "2693") and signature.
		item._iconLV.text = string.Format("LV {0}",p.Lv);
		item._iconRank.text = string.Format("NO. {0}",rank);
		item._info[0].text = p.Nick;

		item._pid = p.ID;

		icon_occupation(item._iconImg, p.Occupation);

		string h = game_global._string.UiString("2693").ToString();
		h = string.Format(h,p.AtkPveBoss);
		item._info[1].text  = h;
		
		item._info[2].text = p.Signature;
		return item;
	}

	/// <summary>
	/// 新聯盟列表 
	/// </summary>
	/// <param name="name">Name.</param>
	/// <param name="lv">Lv.</param>
	/// <param name="rank">Rank.</param>
	/// <param name="power">Power.</param>
	/// <param name="occ">Occ.</param>
	public static itemSortCustom new_rank_user(string name, int lv, int rank, int power, int occ, int pid)
	{
		// Shared row builder for ranking lists; power is shown after label "028" without a
		// separator.
		GameObject prefb = (GameObject)bundle_loader.LoadUI("obj_sortCustom");
		
		GameObject obj = (GameObject) UnityEngine.Object.Instantiate(prefb);
		
		itemSortCustom item;
		item = obj.GetComponent<itemSortCustom>();
		item._Initialize();
		item.disableAllButton();
		
		item._iconLV.text = string.Format("LV {0}",lv);
		item._iconRank.text = string.Format("NO. {0}",rank);
		item._info[0].text = name;
		item._pid = pid;
		icon_occupation(item._iconImg, occ);

		string h = game_global._string.UiString("028");
		h = string.Format("{0}{1}",h,power);
		item._info[1].text  = h;
		
		return item;		
	}

	/// <summary>
	/// 任務獎勵說明
	/// </summary>
	/// <returns>The reward string.</returns>
	/// <param name="_reward">_reward.</param>
	public static string GetRewardString(MissionReward_main.RData _reward)
	{
		// Each non-zero reward adds "label:amount," in a fixed order: gold, crystals, experience,
		// reputation, materials, the four spirits, then item rewards A to D.
		string h = string.Empty;
		
		if(_reward.Get_Gold != 0)
		{
			h += string.Format("{0}:{1},",
			                   game_global._string.UiString("121"),							// 金錢
			                   _reward.Get_Gold);
		}
		
		if(_reward.Get_VC != 0)
		{
			h += string.Format("{0}:{1},",
			                   game_global._string.UiString("122"),							// 水晶
			                   _reward.Get_VC);
		}
		
		if(_reward.Get_Exp != 0)
		{
			h += string.Format("{0}:{1},",
			                   game_global._string.UiString("252"), 							// 經驗
			                   _reward.Get_Exp);
		}
		
		if(_reward.Get_Requtauion != 0)
		{
			h += string.Format("{0}:{1},",
			                   game_global._string.UiString("229"),		// 威望
			                   _reward.Get_Requtauion);
		}
		
		if(_reward.Get_Material != 0)
		{
			h += string.Format("{0}:{1},",
			                   game_global._string.UiString("253"), 		// 素材
			                   _reward.Get_Material);
		}
		
		if(_reward.Get_FireSpi != 0)
		{
			h += string.Format("{0}:{1},",
			                   game_global._string.Flog("026"), 		// 火
			                   _reward.Get_FireSpi);
		}		
		


		if(_reward.Get_EarthSpi != 0)
		{
			h += string.Format("{0}:{1},",
			                   game_global._string.Flog("027"), 		// 土
			                   _reward.Get_EarthSpi);
		}		


		if(_reward.Get_WindSpi != 0)
		{
			h += string.Format("{0}:{1},",
			                   game_global._string.Flog("028"), 		// 風
			                   _reward.Get_WindSpi);
		}		

		if(_reward.Get_WaterSpi != 0)
		{
			h += string.Format("{0}:{1},",
			                   game_global._string.Flog("029"), 		//="水"
			                   _reward.Get_WaterSpi);
		}
		
		// 裝備物件
		if(_reward.ID_A != 0)
		{
			h += string.Format("{0}:{1},",object_name(_reward.ID_A),_reward.Get_A);
		}
		
		// 裝備物件
		if(_reward.ID_B != 0)
		{
			h += string.Format("{0}:{1},",object_name(_reward.ID_B),_reward.Get_B);
		}		
		
		// 裝備物件
		if(_reward.ID_C != 0)
		{
			h += string.Format("{0}:{1},",object_name(_reward.ID_C),_reward.Get_C);
		}

		// 裝備物件
		if(_reward.ID_D != 0)
		{
			h += string.Format("{0}:{1},",object_name(_reward.ID_D),_reward.Get_D);
		}
		
		// Removes the trailing comma; e.g. gold 100 and exp 50 become "label:100,label:50", and
		// with no rewards the result stays empty.
		if(h.Length != 0)
		{
			h = h.Substring(0,h.Length-1);
		}
		
		return h;
	}


	#endregion

	#region
	public static void setButton_(UIButton b,string  s)
	{
		// Sets both the current sprite and normalSprite so the button keeps the new look after
		// hover or press states.
		b.GetComponent<UISprite>().spriteName = s ;
		b.normalSprite = s;
	}
	
	/// <summary>
	/// 設定停用回
	/// </summary>
	/// <param name="b">Button ptr.</param>
	public static void setButton_disable(UIButton b)
	{
		setButton_(b,"count_00");
	}
	
	/// <summary>
	/// 設定藍色
	/// </summary>
	/// <param name="b">Button ptr.</param>
	public static void setButton_blue(UIButton b)
	{
		setButton_(b,"count_45_blue");
	}
	
	/// <summary>
	/// 設定提示
	/// </summary>
	/// <param name="b">Button ptr.</param>
	public static void setButton_warning(UIButton b)
	{
		setButton_(b,"count_45_yellow");
	}
	
	/// <summary>
	/// 設定錯誤
	/// </summary>
	/// <param name="b">Button ptr.</param>
	public static void setButton_error(UIButton b)
	{
		setButton_(b,"count_RED");
	}
	

	#endregion

	#region

	public static string TeamName(RMail_BRMemberS a)
	{
		// Leader 0, or a leader id not in the member list, shows the generic text "275".
		if(a.Leader == 0)
			return game_global._string.UiString("275");//"隊長";
		for(int i=0;i<a.Member.Length;++i)
		{
			if(a.Member[i].ID == a.Leader)
			   return a.Member[i].Nick;
		}
		return game_global._string.UiString("275");//"隊長";
	}

	/// <summary>
	/// 是否盟主
	/// </summary>
	/// <returns><c>true</c>, if leader, <c>false</c> otherwise.</returns>
	public static bool LengueLeader()
	{
		if(PlayerData.BrigadeInfo == null) return false; // 沒有軍團
		// Checks only the first member with rank 2 and returns whether that member is the current
		// player.
		for(int i=0; i<PlayerData.BrigadeInfo.MemberS.Length; ++i)
		{
			if(PlayerData.BrigadeInfo.MemberS[i].Rank == 2)
				return  (PlayerData.BrigadeInfo.MemberS[i].ID == PlayerData.Init().GUID);
		}
		return false;
	}

	/// <summary>
	/// 副軍團長
	/// </summary>
	/// <returns><c>true</c>, if sub leader, <c>false</c> otherwise.</returns>
	public static bool LengueSub()
	{
		if(PlayerData.BrigadeInfo == null) return false; // 沒有軍團
		for(int i=0; i<PlayerData.BrigadeInfo.MemberS.Length; ++i)
		{
			// True when any rank 1 member is the current player.
			if(PlayerData.BrigadeInfo.MemberS[i].Rank == 1 && PlayerData.BrigadeInfo.MemberS[i].ID == PlayerData.Init().GUID)
				return  true;
		}
		return false;
	}

	/// <summary>
	/// 取得xx到yy的成就
	/// </summary>
	/// <returns><c>true</c>, if achieve was new, <c>false</c> otherwise.</returns>
	public static bool IsNewAchieve()
	{
		// Daily reward tiers 1 to 4 unlock at completion values 50, 75, 100 and 150; e.g. a value
		// of 80 with tier 2 unclaimed returns true.
		int[] num = new int[]{50,75,100,150};
		
		// check daily
		for(int i=0;i<4;++i)
		{
			if(PlayerData.DailyMissionCompValue >= num[i] && PlayerData.DailyMission_getReward(i+1) == false)
				return true;
		}		
		
		int[] achievements = PlayerData.Achievement_List();
		for(int i=0;i<achievements.Length;++i)
		{						
			// Id 0 entries are skipped; an achievement counts only when it is claimable and not
			// already claimed.
			if(achievements[i] == 0)
				continue;			
			
			if(PlayerData.Achievement_getReward(achievements[i]))
				continue;
			
			if(PlayerData.Achievement_CanGetReward(achievements[i]))
				return true;			
		}
		
		return false;		
	}
	#endregion

	#region

	public static int CurrMapMission()
	{
		int map_i = PlayerData.Area;
		int mission_i = PlayerData.Mission;
		
		Map_Mission.RData t1 = Map_Mission.Data(map_i);
		
		// Returns the ID of the mission at index PlayerData.Mission in the current area, or 0 when
		// that index is outside the array.
		for(int i=0; i<t1.Misssion.Length; ++i)
		{
			Map_Mission.RMisssion m = t1.Misssion[i];
			
			// 任務號碼     關卡號碼    任務
			if(i == mission_i)
			{
				return m.ID;
			}
		}
		return 0;
	}

	public static int NewMapMission()
	{
		// Same lookup using the next area and mission.
		int map_i = PlayerData.NextArea;
		int mission_i = PlayerData.NextMission;
		
		Map_Mission.RData t1 = Map_Mission.Data(map_i);
		
		for(int i=0; i<t1.Misssion.Length; ++i)
		{
			Map_Mission.RMisssion m = t1.Misssion[i];
			
			// 任務號碼     關卡號碼    任務
			if(i == mission_i)
			{
				return m.ID;
			}
		}
		return 0;
	}

	public static void MoreGood_Equip(int kind, int occ, DataType.REquip src, out DataType.REquip op)
	{
		// op ends as null when no box piece beats src.
		op = null;
		int t_power = 0;
		// A null or empty src sets the baseline to 0, so any matching piece with positive total
		// power qualifies.
		if(src != null && src.Item_ID != ITEM_INVALID)
		{
			t_power = src.Power+src.SuperPower();
		}


		DataType.REquip item;
		DataType.REquip[] tmp_list = new REquip[PlayerData.ItemData.EquipBox.Length];
		
		int i;
		int idx = 0;
		for(i=0; i<PlayerData.ItemData.EquipBox.Length; ++i)
		{
			item = PlayerData.ItemData.EquipBox[i];
			// 無效
			if(item.Item_ID == ITEM_INVALID)
				continue;
			
			Equip_Main.RData e = Equip_Main.Data(item.Item_ID);

			// 不同的類別
			if(e.Kind != kind)
				continue;

			if(e.Occupation != 0 && e.Occupation != occ)
				continue;


			// 過濾等級
			if(object_Lv(item.Item_ID) - PlayerData.Lv > 10)
				continue;						
			
			int a_power = item.Power + item.SuperPower();
			// A candidate must beat the baseline strictly, comparing Power plus SuperPower.
			if(a_power <= t_power)
				continue;
			
			tmp_list[idx++] = item;
		}

		DataType.REquip sel_op = null;
		for(i=0;i<idx;++i)
		{
			item = tmp_list[i];
			// Picks the candidate with the highest total power; a candidate without higher power
			// but with a higher Elit_Kind also replaces the current pick.
			if(sel_op == null)				// 無任何裝備比較
				sel_op = item;
			else if(item.Power+item.SuperPower() > sel_op.Power+sel_op.SuperPower())
				sel_op = item;
			else if(item.Elit_Kind > sel_op.Elit_Kind)
				sel_op = item;
			else
			{
			}
		}
		op = sel_op;
	}

	public static RNet_ServerActive get_rsa(int id)
	{
		// Searches the server activity list cached by NetManage; null when that list is not loaded
		// or has no matching id.
		RNet_ServerActive[] list = NetManage.Init()._001_103_d;

		if(list == null)
			return null;

		for(int i=0;i<list.Length;++i)
		{
			if(list[i].ID == id)
				return list[i];
		}
		return null;
	}
	public static bool TimeIsZero(DateTime ct)
	{
		// Returns true for 30 December 1899, the value treated as no time set, as in
		// friend_timeString.
		DateTime n = new DateTime(1899,12,30);
		return ct == n;
	}
	#endregion

	#region

	public static int Fash_Level(Avatar_Main.RFashionEQ _ref)
	{
			// The fashion item's star level is read from PlayerData by its id.
			return PlayerData.FashionStar((byte)_ref.ID);
	}

	public static int Fash_Val(Avatar_Main.RFashionEQ _ref, int effect_idx, int star = -1)
	{
		// The default star -1 means read the owned star level.
		if(star == -1)
			star = Fash_Level(_ref);

		// Star 0 gives 0; otherwise the value for star n is Lv[n - 1], e.g. star 3 reads Lv[2].
		if(star == 0)
			return 0;

		return _ref.Effect[effect_idx].Lv[star-1];
	}

	public static string Fash_EffectHelp(Avatar_Main.RFashionEQ _ref)
	{
		string h = string.Empty;
		// Joins the non-empty effect lines with "\n".
		for(int i=0;i<_ref.Effect.Length;++i)
		{
			string s = Fash_EffectHelp(_ref,i);
			if(s == string.Empty)
				continue;
			if(h != string.Empty)
				h += "\n";
			h += s;
		}
		return h;
		
	}

	/// <summary>
	/// 時裝效果
	/// </summary>
	/// <param name="_ref">_ref.</param>
	/// <param name="effect_idx">Effect_index.</param>
	public static string Fash_EffectHelp(Avatar_Main.RFashionEQ _ref, int effect_idx)
	{
		// Effect id 0 marks an unused effect slot.
		int id = _ref.Effect[effect_idx].ID;	// 選擇的物件
		// 無選擇的
		if(id == 0)
			return string.Empty;

		Avatar_Main.REffectInfo _effin = null;
		// Linear search for the effect's info row; an id with no row yields an empty string.
		for(int i=0;i<Avatar_Main._Instance.EffectInfo.Length;++i)
		{
			if(Avatar_Main._Instance.EffectInfo[i].ID == id)
			{
				_effin = Avatar_Main._Instance.EffectInfo[i];
				break;
			}
		}

		if(_effin == null)
			return string.Empty;

		int fashion_star = Fash_Level(_ref);
		// An unowned or zero-star item shows its one-star value.
		if(fashion_star == 0)
			fashion_star =1;

		string h = string.Format("{0} +{1}%",
		                         _effin.Effect, 								// 特效
		                         Fash_Val(_ref,effect_idx,fashion_star));	// 數值

		return h;
	}

	/// <summary>
	/// 強化升級所需要的碎片
	/// </summary>
	/// <returns>
	/// The stone.
	/// </returns>
	/// <param name='_ref'>
	/// _ref.
	/// </param>
	public static int Fash_stone(Avatar_Main.RFashionEQ _ref)
	{
		// Kind is 1-based, so Kind 1 uses StartUpNeedChip[0].
		Avatar_Main.RStartUpNeedChip r = Avatar_Main._Instance.StartUpNeedChip[_ref.Kind-1];

		int star = Fash_Level(_ref);

		// The current star indexes the cost of the next upgrade; a star at or past the array end
		// returns 0, meaning no further upgrade.
		if(star >= r.Chip.Length)
			return 0;

		return r.Chip[star];
	}
	
	
	/// <summary>
	/// 強化時裝的成本
	/// </summary>
	/// <returns>
	/// The gold.
	/// </returns>
	/// <param name='_ref'>
	/// _ref.
	/// </param>
	public static int Fash_gold(Avatar_Main.RFashionEQ _ref)
	{
		// Same indexing as Fash_stone, reading the gold cost array.
		Avatar_Main.RStartUpNeedChip r = Avatar_Main._Instance.StartUpNeedChip[_ref.Kind-1];
		
		int star = Fash_Level(_ref);
		
		if(star >= r.Gold.Length)
			return 0;
		
		return r.Gold[star];
	}


	/// <summary>
	/// 使用時裝的角色 還是 隊員
	/// </summary>
	/// <returns>
	/// The equip_who.
	/// </returns>
	/// <param name='_ref'>
	/// _ref.
	/// </param>
	public static int Fash_equip_idx(Avatar_Main.RFashionEQ _ref)
	{
		// Returns 0 when the player wears it, 1 + slot for a recruited mercenary, -1 when nobody
		// does.
		if(PlayerData.FashionEQ == _ref.ID)
			return 0;

		for(int i=0; i < PlayerData.MercenaryS.Mercenary.Length; ++i)
		{
			// Unlike other mercenary scans here, this continues past unrecruited slots instead of
			// stopping.
			if(PlayerData.MercenaryIsOpen((byte)i) == false)			// 士兵未招募
				continue;
			RMercenary m = PlayerData.MercenaryS.Mercenary[i];
			if(m.FashionEQ == _ref.ID)
				return 1+i;
		}

		return -1;
	}

	public static string Fash_equip_name(Avatar_Main.RFashionEQ _ref)
	{
		int i = Fash_equip_idx(_ref);
		if(i == -1)
			return string.Empty;

		// Index 0 is the player, so the nickname is used; other indexes are passed unchanged to
		// Mercenary_Main.Data.
		if(i==0)
			return PlayerData.Nick;

		Mercenary_Main.RData d = Mercenary_Main.Data(i);
		if(d != null)
			return d.Name;
		return string.Empty;
	}

	/// <summary>
	/// 進度條顯示
	/// </summary>
	/// <param name="_ref">_ref.</param>
	/// <param name="ld">Ld.</param>
	public static void Fast_ProgressBar(Avatar_Main.RFashionEQ _ref, UISlider ld)
	{
		// Label key is 200 plus Kind minus 1; e.g. Kind 1 reads "200", and the chip count is read
		// from FashionChip[Kind - 1].
		string t = game_global._string.Flog( (200+_ref.Kind-1).ToString() );
		int chip = PlayerData.FashionChip[_ref.Kind-1];
		int t_chip = Fash_stone(_ref);	

		UILabel _name = ((UILabel)ld.FindChild("Thumb").FindChild("Label").GetComponent<UILabel>());
		// Colour is chosen by Kind minus 1, so Kind 1 maps to the white default.
		_name.color = get_color(_ref.Kind-1);


		float per;
		// A requirement of 0 means fully upgraded: label "227" and a full bar.
		if(t_chip == 0)
		{
			_name.text = game_global._string.Flog("227");
			per = 1;
		}
		else
		{

			_name.text = string.Format("{0} {1}/{2}",t, chip, t_chip);	

			// Fill is chips held over chips needed; e.g. 30 of 20 gives 1.5, clamped to 1 below.
			per = ((float)chip)/( (float)t_chip);
		}

		if(per > 1)
			per = 1;
		ld.value = per;
	}

	public static UnityEngine.Color get_color(int c)
	{
		// Indexes 1 to 4 have fixed colours; any other value gives white.
		switch(c)
		{
		case 1:return new Color(0.4f,1,0.3882353f);
		case 2:return new Color(0.08235294f,0.8784314f,1);
		case 3:return new Color(1,0.19215687f,0.79607844f);
		case 4:return new Color(1,0.5294118f,0.27058825f);
		default :return new Color(1,1,1);
		}
	}
	/// <summary>
	/// Gets the avatar_ ptr.
	/// </summary>
	/// <returns>
	/// The avatar_ ptr.
	/// </returns>
	/// <param name='id'>
	/// _id.
	/// </param>
	public static Avatar_Main.RFashionEQ Fash_Ptr(int id)
	{
		// Linear search by id; null when no fashion item matches.
		for(int i=0;i<Avatar_Main._Instance.FashionEQ.Length;++i)
		{
			if(Avatar_Main._Instance.FashionEQ[i].ID == id)
				return Avatar_Main._Instance.FashionEQ[i];
		}
		return null;
	}
	#endregion
	

	/// <summary>
	/// 總戰鬥力
	/// </summary>
	/// <returns>
	/// The power.
	/// </returns>
	public static int total_power()
	{
		int i;
		int total_power = 0;
		// 總戰鬥力
		for(i=0; i<PlayerData.MercenaryS.Mercenary.Length; ++i)
		{
			// Adds mercenary power only up to the first unopened slot, then adds the player's own
			// power.
			if(PlayerData.MercenaryIsOpen((byte)i) == false)
				break;
			RMercenary m = PlayerData.MercenaryS.Mercenary[i];
			total_power += m.Power;
		}
		
		return total_power + PlayerData.Power;
	}

	#region
	public static string pvp_reward_toString(int Cash,int Honor, int Reputation)
	{
		string h = string.Empty;
		// With no cash, template "257.1" takes honor and reputation as {0} and {1}; otherwise
		// "257" takes cash, honor and reputation as {0} to {2}.
		if(Cash == 0)
		{
			h = game_global._string.UiString("257.1");//勝利 水晶x{0},威望x{1}";
			h = game_global.update_new_line(h);
			h = string.Format(h,Honor,Reputation);				
		}
		else
		{
			h = game_global._string.UiString("257");//勝利 水晶x{0},威望x{1}";
			h = game_global.update_new_line(h);
			h = string.Format(h,Cash,Honor,Reputation);	
		}
		return h;
	}

	public static string pvp_reward_toString2(int Cash,int Honor, int Reputation)
	{
		string h = string.Empty;
		if(Cash == 0)
		{
			h = game_global._string.UiString("257.1");//勝利 水晶x{0},威望x{1}";
			// Removes the literal "\n" escape text for a single-line result, where
			// pvp_reward_toString passes the template through update_new_line instead.
			h = h.Replace("\\n",string.Empty);
			h = string.Format(h,Honor,Reputation);				
		}
		else
		{
			h = game_global._string.UiString("257");//勝利 水晶x{0},威望x{1}";
			h = h.Replace("\\n",string.Empty);
			h = string.Format(h,Cash,Honor,Reputation);	
		}
		return h;
	}
	#endregion
}

#endregion
