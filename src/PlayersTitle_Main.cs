/*
 * Parses the player title table into the public static _Datas dictionary keyed by a one-byte ID,
 * so at most 256 distinct titles can be held. Data gives a blank row for unknown IDs.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayersTitle_Main : DataType.BaseData
{
	#region DataS
	public class RData : DataType.ExcelData
	{
		public byte ID;
		public string Name;
		public ushort Flag_I;
		public string Explain;
		public override void Deserialize(streamCutter sc)
		{
			ID = sc.getByte();
			Name = TirmTrailingSpace(sc.getString(10));
			Flag_I = sc.getuShort();
			// Explain is read after the ushort flag with getString(50); this order must match the
			// stream.
			Explain = TirmTrailingSpace(sc.getString(50));
		}
	}
	#endregion

	#region Rule S
	#endregion

	#region var
	static PlayersTitle_Main _Instance;
	public static Dictionary<byte, RData> _Datas;
	#endregion
	
	#region Constructor
	public PlayersTitle_Main()
	{
		_Instance = this;
		_Datas = new Dictionary<byte, RData>();
	}
	#endregion
	
	#region static access
	// 沒有的稱號: ID 為 0
	public static RData Data(byte id)
	{
		// The blank row is new on each call and is not stored; its Name and Explain are null and
		// Flag_I is 0.
		if (_Datas.ContainsKey(id))
			return _Datas[id];
		else
			return new RData();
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
				Debug.LogErrorFormat("PlayersTitle_Main error in line {0}", i);
				continue;
			}
			_Datas.Add(list[i].ID, list[i]);
		}
	}
	#endregion
}
