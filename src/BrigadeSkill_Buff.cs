/*
 * Loads brigade buff skills, each made of one header row followed by four level rows, and indexes
 * them by Skill_ID for the static Data lookup.
 */
using UnityEngine;
using System.Collections.Generic;

public class BrigadeSkill_Buff : DataType.BaseData
{
	#region DataS
	/// <summary>
	/// Kept private: RData exposes only Skill_ID, Name and Desc from this header, so T_Flag_ID has
	/// no outside accessor.
	/// </summary>
	class R1 : DataType.ExcelData
	{
		public int Skill_ID;
		public string Name;
		public int T_Flag_ID;
		public string Desc;
		public override void Deserialize(streamCutter sc)
		{
			Skill_ID = sc.getInt();
			Name = TirmTrailingSpace(sc.getString(10));
			T_Flag_ID = sc.getInt();
			Desc = TirmTrailingSpace(sc.getString(30));
		}
	}
	public class R2 : DataType.ExcelData
	{
		public byte Lv;
		public int Need_Gold;
		public int Need_Reputalion;
		public byte Need_Lv;
		public byte N1;
		public override void Deserialize(streamCutter sc)
		{
			Lv = sc.getByte();
			Need_Gold = sc.getInt();
			Need_Reputalion = sc.getInt();
			Need_Lv = sc.getByte();
			N1 = sc.getByte();
		}
	}
	public class RData : DataType.ExcelData
	{
		/// <summary>
		/// Null until Deserialize runs, so the forwarding properties below throw
		/// NullReferenceException if read on an unloaded record.
		/// </summary>
		R1 r1;
		public R2[] ItemS;
		public int Skill_ID {get{return r1.Skill_ID;}}
		public string Name {get{return r1.Name;}}
		public string Desc {get{return r1.Desc;}}
		public override void Deserialize(streamCutter sc)
		{
			r1 = new R1();
			r1.Deserialize(sc);
			// Always four level rows per skill, read right after the header.
			ItemS = new R2[4];
			for (int i = 0; i < ItemS.Length; i++)
			{
				ItemS[i] = new R2();
				ItemS[i].Deserialize(sc);
			}
		}
	}
	#endregion

	#region Rule S
	#endregion

	#region var
	static BrigadeSkill_Buff _Instance;
	/// <summary>
	/// Public, so callers can enumerate every skill instead of only looking one up by ID.
	/// </summary>
	public static Dictionary<int, RData> _Datas;
	#endregion
	
	#region Constructor
	public BrigadeSkill_Buff()
	{
		_Instance = this;
		_Datas = new Dictionary<int, RData>();
	}
	#endregion
	
	#region static access
	public static RData Data(int id)
	{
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
			// A repeated Skill_ID keeps the first record and logs the later one's list index.
			if (_Datas.ContainsKey(list[i].Skill_ID))
			{
				Debug.LogErrorFormat("BrigadeSkill_Buff error in line {0}", i);
				continue;
			}
			_Datas.Add(list[i].Skill_ID, list[i]);
		}
	}
	#endregion
}
