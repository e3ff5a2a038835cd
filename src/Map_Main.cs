/*
 * Parses the map table into a static dictionary keyed by a ushort ID for Data lookups. Each row
 * holds a name, level, ground, BGM and reward ratio. Construction resets the dictionary; a
 * duplicate ID keeps the first row and logs the row index of the later one.
 */
using UnityEngine;
using System.Collections.Generic;

public class Map_Main : DataType.BaseData
{
	#region DataS
	public class RData : DataType.ExcelData
	{
		public ushort ID;
		public string Name;
		public int LV;
		public int Ground;
		public int BGM;
		public float RewardRatio;
		public override void Deserialize(streamCutter sc)
		{
			ID = sc.getuShort();
			Name = TirmTrailingSpace(sc.getString(20));
			LV = sc.getInt();
			Ground = sc.getInt();
			BGM = sc.getInt();
			// The reward ratio is stored as a double in the stream and narrowed to float here.
			RewardRatio = (float)sc.getDouble();
		}
	}
	#endregion

	#region Rule S
	#endregion

	#region var
	static Map_Main _Instance;
	static Dictionary<ushort, RData> _Datas;
	#endregion
	
	#region Constructor
	public Map_Main()
	{
		_Instance = this;
		_Datas = new Dictionary<ushort, RData>();
	}
	#endregion
	
	#region static access
	public static RData Data(ushort id)
	{
		// There is no fallback: an ID missing from the table makes the Dictionary indexer throw
		// KeyNotFoundException.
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
				Debug.LogErrorFormat("Map_Main error in line {0}", i);
				continue;
			}
			_Datas.Add(list[i].ID, list[i]);
		}
	}
	#endregion
}
