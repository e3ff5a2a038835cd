/*
 * Parses the map-mob table into a private static dictionary keyed by ID. Each row is a ushort ID
 * followed by exactly three ushort mob entries. Construction resets the dictionary; a duplicate ID
 * is logged by row index and skipped.
 */
using UnityEngine;
using System.Collections.Generic;

public class Map_Mob : DataType.BaseData
{
	#region DataS
	public class RData : DataType.ExcelData
	{
		public ushort ID;
		public ushort[] Mob;
		public override void Deserialize(streamCutter sc)
		{
			ID = sc.getuShort();
			// The count of three is fixed in code and not read from the stream, so every row must
			// supply exactly three values.
			Mob = new ushort[3];
			for (int i = 0; i < Mob.Length; i++)
			{
				Mob[i] = sc.getuShort();
			}
		}
	}
	#endregion

	#region Rule S
	#endregion

	#region var
	static Map_Mob _Instance;
	static Dictionary<ushort, RData> _Datas;
	#endregion
	
	#region Constructor
	public Map_Mob()
	{
		_Instance = this;
		_Datas = new Dictionary<ushort, RData>();
	}
	#endregion
	
	#region override
	public override void Deserialize(byte[] datas)
	{
		streamCutter sc = new streamCutter(datas);
		List<RData> list = Deserialize<RData>(sc);
		for (int i = 0; i < list.Count; i++)
		{
			if (_Datas.ContainsKey(list[i].ID))
			{
				Debug.LogErrorFormat("Map_Mob error in line {0}", i);
				continue;
			}
			_Datas.Add(list[i].ID, list[i]);
		}
	}
	#endregion
}
