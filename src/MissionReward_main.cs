/*
 * Parses the mission reward table into a static dictionary keyed by ID. Each row has currency,
 * experience, reputation, material and four spirit amounts, four ID/amount item pairs and an
 * explanation string. Data returns a zero-filled row for unknown IDs, so a missing reward reads as
 * nothing gained.
 */
using UnityEngine;
using System.Collections.Generic;

public class MissionReward_main : DataType.BaseData
{
	#region DataS
	public class RData : DataType.ExcelData
	{
		public int ID;
		public int Get_Gold;
		public int Get_VC;
		public int Get_Exp;
		public int Get_Requtauion;
		public int Get_Material;
		public int Get_FireSpi;
		public int Get_EarthSpi;
		public int Get_WindSpi;
		public int Get_WaterSpi;
		public int ID_A;
		public int Get_A;
		public int ID_B;
		public int Get_B;
		public int ID_C;
		public int Get_C;
		public int ID_D;
		public int Get_D;
		public string ExplainA;
		/// <summary>
		/// Eighteen ints come before the string, read in declaration order. The stream has no field
		/// tags, so adding or moving a read shifts all later values and every following row.
		/// </summary>
		public override void Deserialize(streamCutter sc)
		{
			ID = sc.getInt();
			Get_Gold = sc.getInt();
			Get_VC = sc.getInt();
			Get_Exp = sc.getInt();
			Get_Requtauion = sc.getInt();
			Get_Material = sc.getInt();
			Get_FireSpi = sc.getInt();
			Get_EarthSpi = sc.getInt();
			Get_WindSpi = sc.getInt();
			Get_WaterSpi = sc.getInt();
			ID_A = sc.getInt();
			Get_A = sc.getInt();
			ID_B = sc.getInt();
			Get_B = sc.getInt();
			ID_C = sc.getInt();
			Get_C = sc.getInt();
			ID_D = sc.getInt();
			Get_D = sc.getInt();
			ExplainA = TirmTrailingSpace(sc.getString(50));
		}
	}
	#endregion

	#region Rule S
	#endregion

	#region var
	static MissionReward_main _Instance;
	static Dictionary<int, RData> _Datas;
	#endregion
	
	#region Constructor
	public MissionReward_main()
	{
		_Instance = this;
		_Datas = new Dictionary<int, RData>();
	}
	#endregion
	
	#region static access
	public static RData Data(int id)
	{
		// A miss returns a new RData that is not stored, with all amounts 0 and ExplainA null.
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
				Debug.LogErrorFormat("MissionReward_main error in line {0}", i);
				continue;
			}
			_Datas.Add(list[i].ID, list[i]);
		}
	}
	#endregion
}
