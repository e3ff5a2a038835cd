/*
 * Loads a count-prefixed stream of fixed-layout rows, in file order, into the public static
 * _DatasList, with no indexing or duplicate check.
 */
using UnityEngine;
using System.Collections.Generic;

public class GoodActive_Main : DataType.BaseData
{
	#region DataS
	public class RData : DataType.ExcelData
	{
		public byte ActiveNo;
		public string Name;
		public ushort D_Flag_T;
		public int Param1;
		public ushort D_Flag_I;
		public int Cash;
		public string Discription;
		public override void Deserialize(streamCutter sc)
		{
			ActiveNo = sc.getByte();
			Name = TirmTrailingSpace(sc.getString(30));
			D_Flag_T = sc.getuShort();
			Param1 = sc.getInt();
			D_Flag_I = sc.getuShort();
			Cash = sc.getInt();
			Discription = TirmTrailingSpace(sc.getString(50));
		}
	}
	#endregion

	#region Rule S
	#endregion

	#region var
	static GoodActive_Main _Instance;
	public static List<RData> _DatasList;
	#endregion
	
	#region Constructor
	public GoodActive_Main()
	{
		_Instance = this;
		_DatasList = new List<RData>();
	}
	#endregion
	
	#region override
	public override void Deserialize(byte[] datas)
	{
		streamCutter sc = new streamCutter(datas);
		// This replaces the list the constructor made, so a reference taken earlier still points
		// to the old, empty list.
		_DatasList = Deserialize<RData>(sc);
	}
	#endregion
}
