/*
 * Parses the monster table (level, tank and skin, HP and SP, damage range, defenses, hit and dodge
 * values, experience and three skills) into a static dictionary. Data serves lookups by a ushort
 * key. Rows carry an int Mob_Id but are stored under that ID narrowed to ushort.
 */
using UnityEngine;
using System.Collections.Generic;

public class Mob_Main : DataType.BaseData
{
	#region DataS
	public class RData : DataType.ExcelData
	{
		public int Mob_Id;
		public string Name;
		public int LV;
		public int Occupation;
		public int Tank_ID;
		public int Skin_ID;
		public int HP;
		public int SP;
		public int Max_DMG;
		public int Mini_DMG;
		public int Armo;
		public int Shell_Proof;
		public int Explo_Proof;
		public int Criticle;
		public int Hitability;
		public int Dodg;
		public int TOU;
		public int EXP;
		public int Skill_1;
		public int Skill_2;
		public int Skill_3;
		/// <summary>
		/// Twenty-one fields are read in declaration order with no tags; the single string sits
		/// second, read with getString(20).
		/// </summary>
		public override void Deserialize(streamCutter sc)
		{
			Mob_Id = sc.getInt();
			Name = TirmTrailingSpace(sc.getString(20));
			LV = sc.getInt();
			Occupation = sc.getInt();
			Tank_ID = sc.getInt();
			Skin_ID = sc.getInt();
			HP = sc.getInt();
			SP = sc.getInt();
			Max_DMG = sc.getInt();
			Mini_DMG = sc.getInt();
			Armo = sc.getInt();
			Shell_Proof = sc.getInt();
			Explo_Proof = sc.getInt();
			Criticle = sc.getInt();
			Hitability = sc.getInt();
			Dodg = sc.getInt();
			TOU = sc.getInt();
			EXP = sc.getInt();
			Skill_1 = sc.getInt();
			Skill_2 = sc.getInt();
			Skill_3 = sc.getInt();
		}
	}
	#endregion

	#region Rule S
	#endregion

	#region var
	static Mob_Main _Instance;
	static Dictionary<ushort, RData> _Datas;
	#endregion
	
	#region Constructor
	public Mob_Main()
	{
		_Instance = this;
		_Datas = new Dictionary<ushort, RData>();
	}
	#endregion
	
	#region static access
	public static RData Data(ushort id)
	{
		// An unknown key makes the Dictionary indexer throw KeyNotFoundException.
		return _Datas[id];
	}
	#endregion
	
	#region override
	public override void Deserialize(byte[] datas)
	{
		streamCutter sc = new streamCutter(datas);
		List<RData> list = Deserialize<RData>(sc);
		for (int i = 0; i < list.Count; i++)
		{
			// The cast keeps only the low 16 bits. For example, a Mob_Id of 65537 becomes key 1;
			// if mob 1 was already added, that row is logged as a duplicate and skipped.
			if (_Datas.ContainsKey((ushort)list[i].Mob_Id))
			{
				Debug.LogErrorFormat("Mob_Main error in line {0}", i);
				continue;
			}
			_Datas.Add((ushort)list[i].Mob_Id, list[i]);
		}
	}
	#endregion
}
