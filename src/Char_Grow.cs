/*
 * Loads the character growth table, one row per level with Exp, skill counts and three bytes each
 * for Hp, Sp, Str, Dex, Tac and Def. From the skill counts it builds a reverse index from a
 * skill's ordinal to the level that grants it. Data looks up a level row, and DataSkill answers
 * the reverse question for one of three skill slots.
 */
using UnityEngine;
using System.Collections.Generic;

public class Char_Grow : DataType.BaseData
{
	#region DataS
	public class RData : DataType.ExcelData
	{
		public byte Lv;
		public int Exp;
		public byte[] Sk_Num;
		public byte[] Hp;
		public byte[] Sp;
		public byte[] Str;
		public byte[] Dex;
		public byte[] Tac;
		public byte[] Def;
		public int TarAtk;
		public int TarTou;
		public override void Deserialize(streamCutter sc)
		{
			Lv = sc.getByte();
			Exp = sc.getInt();

			// Three slots; every per-stat array below takes this same length and is read slot by
			// slot.
			Sk_Num = new byte[3];
			for (int i = 0; i < Sk_Num.Length; i++)
			{
				Sk_Num[i] = sc.getByte();
			}
			Hp = new byte[Sk_Num.Length];
			for (int i = 0; i < Hp.Length; i++)
			{
				Hp[i] = sc.getByte();
			}
			Sp = new byte[Sk_Num.Length];
			for (int i = 0; i < Sp.Length; i++)
			{
				Sp[i] = sc.getByte();
			}
			Str = new byte[Sk_Num.Length];
			for (int i = 0; i < Str.Length; i++)
			{
				Str[i] = sc.getByte();
			}
			Dex = new byte[Sk_Num.Length];
			for (int i = 0; i < Dex.Length; i++)
			{
				Dex[i] = sc.getByte();
			}
			Tac = new byte[Sk_Num.Length];
			for (int i = 0; i < Sk_Num.Length; i++)
			{
				Tac[i] = sc.getByte();
			}
			Def = new byte[Sk_Num.Length];
			for (int i = 0; i < Def.Length; i++)
			{
				Def[i] = sc.getByte();
			}
			TarAtk = sc.getInt();
			TarTou = sc.getInt();
		}
	}
	#endregion

	#region Rule S
	#endregion

	#region var
	static Char_Grow _Instance;
	static Dictionary<ushort, RData> _Datas;
	static Dictionary<ushort, ushort>[] _SkillNumToLv;
	#endregion
	
	#region Constructor
	public Char_Grow()
	{
		_Instance = this;
		_Datas = new Dictionary<ushort, RData>();
		_SkillNumToLv = new Dictionary<ushort, ushort>[3];
		for (int i = 0; i < _SkillNumToLv.Length; i++)
			_SkillNumToLv[i] = new Dictionary<ushort, ushort>();
	}
	#endregion
	
	#region static access
	public static RData Data(ushort id)
	{
		return _Datas[id];
	}

	public static ushort DataSkill(byte ind, ushort num)
	{
		// Throws KeyNotFoundException for an ordinal beyond the total counted, and
		// IndexOutOfRangeException for an ind above 2.
		return _SkillNumToLv[ind][num];
	}
	#endregion
	
	#region override
	public override void Deserialize(byte[] datas)
	{
		streamCutter sc = new streamCutter(datas);
		List<RData> list = Deserialize<RData>(sc);
		// One running counter per slot, carried across all levels in list order.
		ushort[] skIndex = new ushort[3];
		for (int i = 0; i < list.Count; i++)
		{
			if (_Datas.ContainsKey(list[i].Lv))
			{
				Debug.LogErrorFormat("Char_Grow error in line {0}", i);
				continue;
			}
			_Datas.Add(list[i].Lv, list[i]);

			// Example: if level 1 has Sk_Num[0] = 2 and level 2 has Sk_Num[0] = 1, slot 0 gets
			// keys 1 and 2 mapped to level 1 and key 3 mapped to level 2. A duplicate level row is
			// skipped before this loop, so its skills are not counted.
			for (int j = 0; j < list[i].Sk_Num.Length; j++)
			{
				int skCount = list[i].Sk_Num[j];
				if (skCount > 0)
				{
					for (int k = 0; k < skCount; k++)
					{
						skIndex[j]++;
						_SkillNumToLv[j].Add(skIndex[j], list[i].Lv);
					}
				}
			}
		}
	}
	#endregion
}
