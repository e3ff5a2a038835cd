/*
 * Parses the PKIntegral table into the public static _Datas dictionary keyed by Integral. Each row
 * lists honor, reputation, gold and cash amounts plus exactly two item ID/count pairs. There is no
 * Data accessor, so callers read _Datas directly.
 */
using UnityEngine;
using System.Collections.Generic;

public class PKIntegral_Main : DataType.BaseData
{
	#region DataS
	public class RItem : DataType.ExcelData
	{
		public int ID;
		public int Num;
		public override void Deserialize(streamCutter sc)
		{
			ID = sc.getInt();
			Num = sc.getInt();
		}
	}
	public class RData : DataType.ExcelData
	{
		public int Integral;
		public int DayFlag_I;
		public int Honor;
		public int Reputation;
		public int Gold;
		public int Cash;
		public RItem[] ItemS;
		public override void Deserialize(streamCutter sc)
		{
			Integral = sc.getInt();
			DayFlag_I = sc.getInt();
			Honor = sc.getInt();
			Reputation = sc.getInt();
			Gold = sc.getInt();
			Cash = sc.getInt();
			// The item count of two is fixed in code and not read from the stream. Each RItem
			// reads its ID then Num from the shared cursor, so changing the 2 misaligns every
			// following row.
			ItemS = new RItem[2];
			for (int i = 0; i < ItemS.Length; i++)
			{
				ItemS[i] = new RItem();
				ItemS[i].Deserialize(sc);
			}
		}
	}
	#endregion

	#region Rule S
	#endregion

	#region var
	static PKIntegral_Main _Instance;
	public static Dictionary<int, RData> _Datas;
	#endregion
	
	#region Constructor
	public PKIntegral_Main()
	{
		_Instance = this;
		// The public dictionary is replaced here, so a reference taken earlier still points at the
		// old data.
		_Datas = new Dictionary<int, RData>();
	}
	#endregion
	
	#region override
	public override void Deserialize(byte[] datas)
	{
		streamCutter sc = new streamCutter(datas);
		List<RData> list = Deserialize<RData>(sc);
		for (int i = 0; i < list.Count; i++)
		{
			if (_Datas.ContainsKey(list[i].Integral))
			{
				Debug.LogErrorFormat("PKIntegral_Main error in line {0}", i);
				continue;
			}
			_Datas.Add(list[i].Integral, list[i]);
		}
	}
	#endregion
}
