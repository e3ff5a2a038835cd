/*
 * Loads a table of rows keyed by ID, each holding Get_N1 and Get_ID, and serves them through the
 * static Data lookup.
 */
using UnityEngine;
using System.Collections.Generic;

public class Element : DataType.BaseData
{
	#region DataS
	public class RData : DataType.ExcelData
	{
		public int ID;
		public int Get_N1;
		public int Get_ID;

		public override void Deserialize(streamCutter sc)
		{
			ID = sc.getInt();
			Get_N1 = sc.getInt();
			Get_ID = sc.getInt();
		}
	}
	#endregion

	#region Rule S
	#endregion

	#region var
	static Element _Instance;
	static Dictionary<int, RData> _Datas;
	#endregion
	
	#region Constructor
	public Element()
	{
		_Instance = this;
		// Replaced on every construction, so Data reads the table of the newest instance.
		_Datas = new Dictionary<int, RData>();
	}
	#endregion
	
	#region static access
	public static RData Data(int id)
	{
		// Throws KeyNotFoundException for an unknown ID.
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
			// Duplicate IDs keep the first row and log the later one's list index.
			if (_Datas.ContainsKey(list[i].ID))
			{
				Debug.LogErrorFormat("Element error in line {0}", i);
				continue;
			}
			_Datas.Add(list[i].ID, list[i]);
		}
	}
	#endregion
}
