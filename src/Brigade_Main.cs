/*
 * Loads the brigade level table, one row per Lv with its Exp, N1 and N2 values, and serves rows
 * through the static Data lookup keyed by that byte level.
 */
using UnityEngine;
using System.Collections.Generic;

public class Brigade_Main : DataType.BaseData
{
	#region DataS
	public class RData : DataType.ExcelData
	{
		public byte Lv;
		public int Exp;
		public byte N1;
		public byte N2;
		public override void Deserialize(streamCutter sc)
		{
			Lv = sc.getByte();
			Exp = sc.getInt();
			N1 = sc.getByte();
			N2 = sc.getByte();
		}
	}
	#endregion

	#region Rule S
	#endregion

	#region var
	static Brigade_Main _Instance;
	static Dictionary<byte, RData> _Datas;
	#endregion
	
	#region Constructor
	public Brigade_Main()
	{
		_Instance = this;
		_Datas = new Dictionary<byte, RData>();
	}
	#endregion
	
	#region static access
	public static RData Data(byte id)
	{
		// Unknown levels throw KeyNotFoundException.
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
			// The first row for a level is kept; later duplicates are logged and dropped.
			if (_Datas.ContainsKey(list[i].Lv))
			{
				Debug.LogErrorFormat("Brigade_Main error in line {0}", i);
				continue;
			}
			_Datas.Add(list[i].Lv, list[i]);
		}
	}
	#endregion
}
