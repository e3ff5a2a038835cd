/*
 * Parses the item-function table into a static dictionary for the static Data lookup. Each row is
 * an ID followed by three button slots, and each slot has a text, a color and a function.
 * Construction resets the dictionary, and Deserialize keeps the first row of any duplicated ID and
 * logs the others.
 */
using UnityEngine;
using System.Collections.Generic;

public class Item_function : DataType.BaseData
{
	#region DataS
	public class RData : DataType.ExcelData
	{
		public int ID;
		public string Button1;
		public int Color_1;
		public int Function1;
		public string Button2;
		public int Color_2;
		public int Function2;
		public string Button3;
		public int Color_3;
		public int Function3;
		/// <summary>
		/// Reads follow the stream with no tags: the int ID, then three groups of getString(10),
		/// color int and function int. Reordering or adding a read shifts every later field and
		/// every later row.
		/// </summary>
		public override void Deserialize(streamCutter sc)
		{
			ID = sc.getInt();
			Button1 = TirmTrailingSpace(sc.getString(10));
			Color_1 = sc.getInt();
			Function1 = sc.getInt();
			Button2 = TirmTrailingSpace(sc.getString(10));
			Color_2 = sc.getInt();
			Function2 = sc.getInt();
			Button3 = TirmTrailingSpace(sc.getString(10));
			Color_3 = sc.getInt();
			Function3 = sc.getInt();
		}
	}
	#endregion

	#region Rule S
	#endregion

	#region var
	static Item_function _Instance;
	static Dictionary<int, RData> _Datas;
	#endregion
	
	#region Constructor
	public Item_function()
	{
		_Instance = this;
		_Datas = new Dictionary<int, RData>();
	}
	#endregion
	
	#region static access
	// 表中沒有的道具: 功能皆為 0 (按鈕不顯示)
	public static RData Data(int id)
	{
		// A miss builds a new RData on each call and does not store it; its Button strings are
		// null, not empty.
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
				Debug.LogErrorFormat("Item_function error in line {0}", i);
				continue;
			}
			_Datas.Add(list[i].ID, list[i]);
		}
	}
	#endregion
}
