/*
 * Parses the mission map table into a static dictionary keyed by Area. Each area row carries a
 * variable number of missions and cities, read inline from the same stream. Data returns a blank
 * row for unknown areas, and Deserialize keeps the first row of any duplicated Area.
 */
using UnityEngine;
using System.Collections.Generic;

public class Map_Mission : DataType.BaseData
{
	#region DataS
	public class RMisssion : DataType.ExcelData
	{
		public ushort ID;
		public string Discription;
		public float StartPosX;
		public float StartPosY;
		public float StartVectorX;
		public float StartVectorY;
		public float EndVectorX;
		public float EndVectorY;
		public float EndPosX;
		public float EndPosY;
		public int PointDes;
		/// <summary>
		/// The eight coordinates are doubles narrowed to float, read strictly in this order: start
		/// position, start vector, end vector, end position, each as X then Y.
		/// </summary>
		public override void Deserialize(streamCutter sc)
		{
			ID = sc.getuShort();
			Discription = TirmTrailingSpace(sc.getString(20));
			StartPosX = (float)sc.getDouble();
			StartPosY = (float)sc.getDouble();
			StartVectorX = (float)sc.getDouble();
			StartVectorY = (float)sc.getDouble();
			EndVectorX = (float)sc.getDouble();
			EndVectorY = (float)sc.getDouble();
			EndPosX = (float)sc.getDouble();
			EndPosY = (float)sc.getDouble();
			PointDes = sc.getInt();
		}
	}
	public class RCity : DataType.ExcelData
	{
		public int kind;
		public float PosX;
		public float PosY;
		public string Discription;
		public override void Deserialize(streamCutter sc)
		{
			kind = sc.getInt();
			PosX = (float)sc.getDouble();
			PosY = (float)sc.getDouble();
			Discription = TirmTrailingSpace(sc.getString(20));
		}
	}
	public class RData : DataType.ExcelData
	{
		public int Area;
		public string Discription;
		public int MissionNum;
		public RMisssion[] Misssion;
		public RCity[] City;
		public override void Deserialize(streamCutter sc)
		{
			Area = sc.getInt();
			Discription = TirmTrailingSpace(sc.getString(20));
			// Each count is a single byte, so an area holds at most 255 missions and 255 cities.
			// All missions are read before the city count because both share one stream position.
			MissionNum = sc.getByte();
			Misssion = new RMisssion[MissionNum];
			for (int i = 0; i < Misssion.Length; i++)
			{
				Misssion[i] = new RMisssion();
				Misssion[i].Deserialize(sc);
			}
			// The city count is not kept as a field; City.Length carries it.
			City = new RCity[sc.getByte()];
			for (int i = 0; i < City.Length; i++)
			{
				City[i] = new RCity();
				City[i].Deserialize(sc);
			}
		}
	}
	#endregion

	#region Rule S
	#endregion

	#region var
	static Map_Mission _Instance;
	static Dictionary<int, RData> _Datas;
	#endregion
	
	#region Constructor
	public Map_Mission()
	{
		_Instance = this;
		_Datas = new Dictionary<int, RData>();
	}
	#endregion
	
	#region static access
	// 沒有的區域: Area 為 0
	public static RData Data(int id)
	{
		// The blank row also has MissionNum 0 and null Misssion and City arrays, so callers must
		// check before iterating.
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
			if (_Datas.ContainsKey(list[i].Area))
			{
				Debug.LogErrorFormat("Map_Mission error in line {0}", i);
				continue;
			}
			_Datas.Add(list[i].Area, list[i]);
		}
	}
	#endregion
}
