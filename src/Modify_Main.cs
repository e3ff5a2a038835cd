/*
 * Parses two tables from one byte stream. First come the RData2 rows, each listing three effect
 * kinds for one Kind; then the RData rows, each giving five values for one effect ID. The sections
 * must be read in that order because they share one streamCutter position. Data and Data2 throw
 * KeyNotFoundException for unknown keys.
 */
using UnityEngine;
using System.Collections.Generic;

public class Modify_Main : DataType.BaseData
{
	#region DataS
	// 各效果每一級的數值
	public class RData : DataType.ExcelData
	{
		public int ID;
		public int[] Lv;
		public override void Deserialize(streamCutter sc)
		{
			ID = sc.getInt();
			// Lv always holds five ints, and Lv[i] is the i-th value read for this ID.
			Lv = new int[5];
			for (int i = 0; i < Lv.Length; i++)
			{
				Lv[i] = sc.getInt();
			}
		}
	}
	// 各裝備部位可改造的三種效果
	public class RData2 : DataType.ExcelData
	{
		public int Kind;
		public int[] EftKind;
		public override void Deserialize(streamCutter sc)
		{
			Kind = sc.getInt();
			EftKind = new int[3];
			for (int i = 0; i < EftKind.Length; i++)
			{
				EftKind[i] = sc.getInt();
			}
		}
	}
	#endregion

	#region Rule S
	#endregion

	#region var
	static Modify_Main _Instance;
	static Dictionary<int, RData> _Datas;
	static Dictionary<int, RData2> _Datas2;
	#endregion
	
	#region Constructor
	public Modify_Main()
	{
		_Instance = this;
		_Datas = new Dictionary<int, RData>();
		_Datas2 = new Dictionary<int, RData2>();
	}
	#endregion
	
	#region static access
	public static RData Data(int id)
	{
		return _Datas[id];
	}
	public static RData2 Data2(int kind)
	{
		return _Datas2[kind];
	}
	#endregion
	
	#region override
	public override void Deserialize(byte[] datas)
	{
		streamCutter sc = new streamCutter(datas);
		// The RData2 section is read with the extra argument 10L, handled by the base Deserialize.
		// The RData section that follows starts wherever this call leaves the stream.
		List<RData2> list2 = Deserialize<RData2>(sc, 10L);
		for (int i = 0; i < list2.Count; i++)
		{
			if (_Datas2.ContainsKey(list2[i].Kind))
			{
				// The "error2" text marks a duplicate in the RData2 section, so its row index
				// counts from the start of that section.
				Debug.LogErrorFormat("Modify_Main error2 in line {0}", i);
				continue;
			}
			_Datas2.Add(list2[i].Kind, list2[i]);
		}
		List<RData> list = Deserialize<RData>(sc);
		for (int i = 0; i < list.Count; i++)
		{
			if (_Datas.ContainsKey(list[i].ID))
			{
				Debug.LogErrorFormat("Modify_Main error in line {0}", i);
				continue;
			}
			_Datas.Add(list[i].ID, list[i]);
		}
	}
	#endregion
}
