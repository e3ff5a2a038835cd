/*
 * Loads a table of general rows keyed by ID, each with four numeric columns, and turns selected
 * rows into percentage multipliers for equipment power. Deserialize must run before Data or the
 * power helpers are called.
 */
using UnityEngine;
using System.Collections.Generic;

public class Base_Main : DataType.BaseData
{
	#region DataS
	public class RData : DataType.ExcelData
	{
		public ushort ID;
		public int N1;
		public int N2;
		public int N3;
		public int N4;
		public override void Deserialize(streamCutter sc)
		{
			ID = sc.getuShort();
			N1 = sc.getInt();
			N2 = sc.getInt();
			N3 = sc.getInt();
			N4 = sc.getInt();
		}
		/// <summary>
		/// Selects column N1 to N4 by a 1-based index; any other index yields 0.
		/// </summary>
		public int N(byte index)
		{
			switch(index)
			{
			case 1:
				return N1;
			case 2:
				return N2;
			case 3:
				return N3;
			case 4:
				return N4;
			default:
				return 0;
			}
		}
	}
	#endregion

	#region Rule S
	#endregion

	#region var
	static Base_Main _Instance;
	static Dictionary<ushort, RData> _Datas;
	#endregion
	
	#region Constructor
	public Base_Main()
	{
		_Instance = this;
		_Datas = new Dictionary<ushort, RData>();
	}
	#endregion
	
	#region static access
	public static RData Data(ushort id)
	{
		// Uses the dictionary indexer, so an unknown id throws KeyNotFoundException, and so do the
		// power helpers below if their rows are missing.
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
			// On a repeated ID the first row is kept, and the later one is only logged with its
			// list position.
			if (_Datas.ContainsKey(list[i].ID))
			{
				Debug.LogErrorFormat("Base_Main error in line {0}", i);
				continue;
			}
			_Datas.Add(list[i].ID, list[i]);
		}
	}
	#endregion

	public static float EQ_MainPower(byte eqKind, byte occupation)
	{
		// Kinds 1 and 2 read row 121 by occupation, kinds 3 to 6 read N1 to N4 of row 123, and
		// kinds 7 to 10 read those of row 124. Values are hundredths, so a stored 150 gives 1.5,
		// and an unlisted kind gives 0.
		switch (eqKind)
		{
		case 1:
			return Data(121).N(occupation) / 100f;
		case 2:
			return Data(121).N(occupation) / 100f;
		case 3:
			return Data(123).N1 / 100f;
		case 4:
			return Data(123).N2 / 100f;
		case 5:
			return Data(123).N3 / 100f;
		case 6:
			return Data(123).N4 / 100f;
		case 7:
			return Data(124).N1 / 100f;
		case 8:
			return Data(124).N2 / 100f;
		case 9:
			return Data(124).N3 / 100f;
		case 10:
			return Data(124).N4 / 100f;
		}
		return 0;
	}
	public static float EQ_SubPower()
	{
		return Data(121).N4 / 100f;
	}
}
