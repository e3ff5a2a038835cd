/*
 * Loads daily mission data from two blocks of one stream: a list of RSet entries, then the
 * missions themselves. The missions are indexed by ID and also kept whole in _All. Both lookups
 * return new empty objects instead of throwing when nothing matches.
 */
using UnityEngine;
using System.Collections.Generic;

public class DailyMission_Main : DataType.BaseData
{
	#region DataS
	public class RSet : DataType.ExcelData
	{
		public int ID;
		public ushort Completion;
		public ushort D_Flag_I;
		public int RewardID;
		public override void Deserialize(streamCutter sc)
		{
			ID = sc.getInt();
			Completion = sc.getuShort();
			D_Flag_I = sc.getuShort();
			RewardID = sc.getInt();
		}
	}
	public class RData : DataType.ExcelData
	{
		public byte ID;
		public string Name;
		public byte Kind;
		public ushort D_Flag_T;
		public byte N1;
		public byte Get_N1;
		public string Explain;
		public override void Deserialize(streamCutter sc)
		{
			ID = sc.getByte();
			Name = TirmTrailingSpace(sc.getString(30));
			Kind = sc.getByte();
			D_Flag_T = sc.getuShort();
			N1 = sc.getByte();
			Get_N1 = sc.getByte();
			Explain = TirmTrailingSpace(sc.getString(80));
		}
	}
	#endregion
	
	#region Rule S
	#endregion
	
	#region var
	static DailyMission_Main _Instance;
	static Dictionary<int, RData> _Datas;
	static RSet[] FSetS;
	public static List<RData> _All;
	#endregion
	
	#region Constructor
	public DailyMission_Main()
	{
		_Instance = this;
		_Datas = new Dictionary<int, RData>();
	}
	#endregion
	
	#region static access
	public static RData Data(int id)
	{
		// A miss returns a fresh RData with default fields, not null.
		if (_Datas.ContainsKey(id))
			return _Datas[id];
		else
			return new RData();
	}
	public static RSet Set(int id)
	{
		// Linear search by ID: the first match wins, and a miss returns a fresh RSet.
		for (int i = 0; i < FSetS.Length; i++)
		{
			if (FSetS[i].ID == id)
				return FSetS[i];
		}
		return new RSet();
	}
	#endregion
	
	#region override
	public override void Deserialize(byte[] datas)
	{
		streamCutter sc = new streamCutter(datas);
		// The set block is read first, and the mission list starts where it ends.
		FSetS = Deserialize<RSet>(sc, 4L).ToArray();
		List<RData> list = Deserialize<RData>(sc);
		// _All keeps every row, including IDs dropped below as duplicates.
		_All = list;
		for (int i = 0; i < list.Count; i++)
		{
			if (_Datas.ContainsKey(list[i].ID))
			{
				Debug.LogErrorFormat("DailyMission_Main error in line {0}", i);
				continue;
			}
			_Datas.Add(list[i].ID, list[i]);
		}
	}
	#endregion
}
