/*
 * Loads the purchase product table and splits it by Kind into three static dictionaries keyed by
 * ProductId. These are read through the Google, MyCard and Apple lookups and the two key-list
 * helpers. Each dictionary is replaced when a new instance is constructed, so Deserialize must run
 * on that instance before any lookup.
 */
using UnityEngine;
using System.Collections.Generic;

public class Cashflow_Main : DataType.BaseData
{
	#region DataS
	public class RData : DataType.ExcelData
	{
		public byte Kind;
		public int Price;
		public byte Func;
		public int Num;
		public string ProductId;
		public string P_Name;
		public int ICON;
		public int Flag_I;
		public byte Discount;
		public string Desc;
		public string Detail;
		public string Detail_First;
		public override void Deserialize(streamCutter sc)
		{
			Kind = sc.getByte();
			Price = sc.getInt();
			Func = sc.getByte();
			Num = sc.getInt();
			ProductId = TirmTrailingSpace(sc.getString(20));
			P_Name = TirmTrailingSpace(sc.getString(10));
			ICON = sc.getInt();
			Flag_I = sc.getInt();
			Discount = sc.getByte();
			Desc = TirmTrailingSpace(sc.getString(8));
			Detail = TirmTrailingSpace(sc.getString(60));
			Detail_First = TirmTrailingSpace(sc.getString(50));
		}
	}
	#endregion

	#region Rule S
	#endregion

	#region var
	static Cashflow_Main _Instance;
	public static Dictionary<string, RData> _Google;
	public static Dictionary<string, RData> _Apple;
	public static Dictionary<string, RData> _MyCard;
	#endregion
	
	#region Constructor
	public Cashflow_Main()
	{
		_Instance = this;
		_Google = new Dictionary<string, RData>();
		_Apple = new Dictionary<string, RData>();
		_MyCard = new Dictionary<string, RData>();
	}
	#endregion
	
	#region static access
	/// <summary>
	/// Uses the dictionary indexer, so an unknown product id throws KeyNotFoundException, as MyCard
	/// and Apple below also do.
	/// </summary>
	public static RData Google(string id)
	{
		return _Google[id];
	}
	public static RData MyCard(string id)
	{
		return _MyCard[id];
	}
	public static string[] GoogleItemS()
	{
		// Copies the keys into a new array, so callers can change the result without touching
		// _Google. The order follows the dictionary's key enumeration.
		string[] keys = new string[_Google.Keys.Count];
		_Google.Keys.CopyTo(keys, 0);
		return keys;
	}
	public static RData Apple(string id)
	{
		return _Apple[id];
	}
	public static string[] AppleItemS()
	{
		string[] keys = new string[_Apple.Keys.Count];
		_Apple.Keys.CopyTo(keys, 0);
		return keys;
	}
	#endregion
	
	#region override
	public override void Deserialize(byte[] datas)
	{
		streamCutter sc = new streamCutter(datas);
		List<RData> list = Deserialize<RData>(sc);
		for (int i = 0; i < list.Count; i++)
		{
			// Kind 0 goes to _Google, 1 to _MyCard and 2 to _Apple; a row with any other Kind is
			// dropped without a log entry.
			if (list[i].Kind == 0)
			{
				// Duplicate checks are per dictionary, so one ProductId may appear once under each
				// Kind.
				if (_Google.ContainsKey(list[i].ProductId))
				{
					Debug.LogErrorFormat("[google] Cashflow_Main error in line {0}", i);
					continue;
				}
				_Google.Add(list[i].ProductId, list[i]);
			}
			else if (list[i].Kind == 1)
			{
				if (_MyCard.ContainsKey(list[i].ProductId))
				{
					Debug.LogErrorFormat("[mycard] Cashflow_Main error in line {0}", i);
					continue;
				}
				_MyCard.Add(list[i].ProductId, list[i]);
			}
			else if (list[i].Kind == 2)
			{
				if (_Apple.ContainsKey(list[i].ProductId))
				{
					Debug.LogErrorFormat("[apple] Cashflow_Main error in line {0}", i);
					continue;
				}
				_Apple.Add(list[i].ProductId, list[i]);
			}
		}
	}
	#endregion
}
