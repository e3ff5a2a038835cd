/*
 * Loads buff definitions keyed by Id, each with a Name and a Negative byte, for the static Data
 * lookup.
 */
using UnityEngine;
using System.Collections.Generic;

public class Buff_Main : DataType.BaseData
{
	#region DataS
	public class RData : DataType.ExcelData
	{
		public int Id;
		public string Name;
		public byte Negative;
		public override void Deserialize(streamCutter sc)
		{
			Id = sc.getInt();
			Name = TirmTrailingSpace(sc.getString(8));
			Negative = sc.getByte();
		}
	}
	#endregion

	#region Rule S
	#endregion

	#region var
	static Buff_Main _Instance;
	static Dictionary<int, RData> _Datas;
	#endregion
	
	#region Constructor
	public Buff_Main()
	{
		_Instance = this;
		_Datas = new Dictionary<int, RData>();
	}
	#endregion
	
	#region static access
	public static RData Data(int id)
	{
		// Throws KeyNotFoundException for an unknown Id.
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
			// Duplicate Ids are logged by list index and dropped, so the first definition stands.
			if (_Datas.ContainsKey(list[i].Id))
			{
				Debug.LogErrorFormat("Buff_Main error in line {0}", i);
				continue;
			}
			_Datas.Add(list[i].Id, list[i]);
		}
	}
	#endregion
}
