/*
 * Loads the Inherit_Cost table from bytes into a static dictionary keyed by ID; each row holds
 * only its ID. Constructing an instance replaces the static dictionary, so Deserialize must run
 * after construction. When an ID repeats, the first row is kept and each later row is logged by
 * its 0-based index.
 */
using UnityEngine;
using System.Collections.Generic;

public class Inherit_Cost : DataType.BaseData
{
	#region DataS
	public class RData : DataType.ExcelData
	{
		public int ID;
		public override void Deserialize(streamCutter sc)
		{
			ID = sc.getInt();
		}
	}
	#endregion

	#region Rule S
	#endregion

	#region var
	static Inherit_Cost _Instance;
	static Dictionary<int, RData> _Datas;
	#endregion
	
	#region Constructor
	public Inherit_Cost()
	{
		_Instance = this;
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
			if (_Datas.ContainsKey(list[i].ID))
			{
				Debug.LogErrorFormat("Inherit_Cost error in line {0}", i);
				continue;
			}
			_Datas.Add(list[i].ID, list[i]);
		}
	}
	#endregion
}
