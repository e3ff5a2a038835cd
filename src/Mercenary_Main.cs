/*
 * Parses the mercenary table into a static dictionary keyed by ID for Data lookups. Construction
 * resets the dictionary; a duplicate ID is logged by row index and the first row kept.
 */
using UnityEngine;
using System.Collections.Generic;

public class Mercenary_Main : DataType.BaseData
{
	#region DataS
	public class RData : DataType.ExcelData
	{
		public int ID;
		public string Name;
		public int Occupation;
		public int Pic;
		public ushort Lv;

		public override void Deserialize(streamCutter sc)
		{
			ID = sc.getInt();
			Name = TirmTrailingSpace(sc.getString(8));
			// Occupation is held as an int but read from one byte, so its range is 0 to 255. The
			// following Pic read depends on this one-byte width.
			Occupation = sc.getByte();
			Pic = sc.getInt();
			Lv = sc.getuShort();
		}
	}
	#endregion

	#region Rule S
	#endregion

	#region var
	static Mercenary_Main _Instance;
	static Dictionary<int, RData> _Datas;
	#endregion
	
	#region Constructor
	public Mercenary_Main()
	{
		_Instance = this;
		_Datas = new Dictionary<int, RData>();
	}
	#endregion
	
	#region static access
	public static RData Data(int id)
	{
		// An unknown ID makes the Dictionary indexer throw KeyNotFoundException.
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
			if (_Datas.ContainsKey(list[i].ID))
			{
				Debug.LogErrorFormat("Mercenary_Main error in line {0}", i);
				continue;
			}
			_Datas.Add(list[i].ID, list[i]);
		}
	}
	#endregion
}
