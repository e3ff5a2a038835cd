/*
 * Loads brigade shop level rows and indexes them by Lv_Id for the static Data lookup. The
 * dictionary is static and recreated by each constructor, so Data reads whatever the newest
 * instance loaded.
 */
using UnityEngine;
using System.Collections.Generic;

public class BrigadeShop_Main : DataType.BaseData
{
	#region DataS
	public class RData : DataType.ExcelData
	{
		public byte Lv_Id;
		public int Need_Gold;
		public byte Need_Lv;
		public byte N1;
		public override void Deserialize(streamCutter sc)
		{
			Lv_Id = sc.getByte();
			Need_Gold = sc.getInt();
			Need_Lv = sc.getByte();
			N1 = sc.getByte();
		}
	}
	#endregion

	#region Rule S
	#endregion

	#region var
	static BrigadeShop_Main _Instance;
	static Dictionary<int, RData> _Datas;
	#endregion
	
	#region Constructor
	public BrigadeShop_Main()
	{
		_Instance = this;
		_Datas = new Dictionary<int, RData>();
	}
	#endregion
	
	#region static access
	public static RData Data(int id)
	{
		// Throws KeyNotFoundException for a level not in the table.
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
			// For a duplicate Lv_Id the first row wins, and the later one is logged by its list
			// index.
			if (_Datas.ContainsKey(list[i].Lv_Id))
			{
				Debug.LogErrorFormat("BrigadeShop_Main error in line {0}", i);
				continue;
			}
			_Datas.Add(list[i].Lv_Id, list[i]);
		}
	}
	#endregion
}
