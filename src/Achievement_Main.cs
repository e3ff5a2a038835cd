/*
 * Loads the achievement table. Deserialize reads a count and that many fixed-layout rows, then
 * indexes them by ID and groups them by Kind while tracking the largest Kind seen. Data and Kind
 * return an empty row or list when nothing matches instead of failing.
 */
using UnityEngine;
using System.Collections.Generic;

public class Achievement_Main : DataType.BaseData
{
	#region DataS
	public class RData : DataType.ExcelData
	{
		public int ID;
		public byte Kind;
		public string Name;
		public int Lv;
		public ushort Flag_T;
		public int N1;
		public ushort Flag_I;
		public int Reward_ID;
		public string Explain;
		public override void Deserialize(streamCutter sc)
		{
			ID = sc.getInt();
			Kind = sc.getByte();
			Name = TirmTrailingSpace(sc.getString(30));
			Lv = sc.getInt();
			Flag_T = sc.getuShort();
			N1 = sc.getInt();
			Flag_I = sc.getuShort();
			Reward_ID = sc.getInt();
			Explain = TirmTrailingSpace(sc.getString(80));
		}
	}
	#endregion

	#region Rule S
	#endregion

	#region var
	static Achievement_Main _Instance;
	static Dictionary<int, RData> _Datas;
	static Dictionary<int, List<RData>> _KindS;
	public static int MaxKind;
	#endregion
	
	#region Constructor
	/// <summary>
	/// Creating an instance resets the shared static tables, so lookups made before Deserialize
	/// find nothing.
	/// </summary>
	public Achievement_Main()
	{
		_Instance = this;
		_Datas = new Dictionary<int, RData>();
		_KindS = new Dictionary<int, List<RData>>();
		MaxKind = 0;
	}
	#endregion
	
	#region static access
	public static RData Data(int id)
	{
		if (_Datas.ContainsKey(id))
			return _Datas[id];
		else
			return new RData();
	}
	// 同類成就, 依表中順序 (等級由低到高)
	public static List<RData> Kind(int kind)
	{
		if (_KindS.ContainsKey(kind))
			return _KindS[kind];
		else
			return new List<RData>();
	}
	#endregion
	
	#region override
	public override void Deserialize(byte[] datas)
	{
		streamCutter sc = new streamCutter(datas);
		List<RData> list = Deserialize<RData>(sc);
		for (int i = 0; i < list.Count; i++)
		{
			// A repeated ID keeps the first row; i is the zero-based index in the loaded list.
			if (_Datas.ContainsKey(list[i].ID))
			{
				Debug.LogErrorFormat("Achievement_Main error in line {0}", i);
				continue;
			}
			_Datas.Add(list[i].ID, list[i]);
			if (!_KindS.ContainsKey(list[i].Kind))
				_KindS.Add(list[i].Kind, new List<RData>());
			// Rows are appended in load order, so each Kind list keeps the table's order.
			_KindS[list[i].Kind].Add(list[i]);
			if (list[i].Kind > MaxKind)
				MaxKind = list[i].Kind;
		}
	}
	#endregion
}
