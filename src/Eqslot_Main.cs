/*
 * Loads equipment-slot level rows and builds two static lookups. The first maps LV to its row. The
 * second maps each of a row's four item ids to that row, together with the column the id came
 * from. MaxLV records the highest LV read. The constructor resets both dictionaries and MaxLV, so
 * creating another instance discards earlier data.
 */
using UnityEngine;
using System.Collections.Generic;


public class Eqslot_Main : DataType.BaseData
{
    // data begin -------
    public class RData : DataType.ExcelData    // ExcelData 有內部流水號  ; BaseData Load為 Exsel來源
    {
        public byte LV;                 //
        public int[] ItemIdS;           // =武器 =防具 =飾品 =男性防具 =
        public ushort Attr;             // 屬性
        public int NeedGold;            // 冶煉價格
        public byte NeedLv;             // 需要等級
        public byte NeedNum;            // 需要5級數量
        public byte Luck;               // 失敗可獲幸運度
        public int Luck_Exp;         // 幸運點數轉換經驗值

        public RData()
        {
        }


        public override void Deserialize(streamCutter sc)
        {
            this.LV = sc.getByte();

            ItemIdS = new int[4];
            for (int i = 0; i < ItemIdS.Length; i++)
            {
                ItemIdS[i] = sc.getInt();
            }

            Attr = sc.getuShort();

            NeedGold = sc.getInt();

            NeedLv = sc.getByte();

            NeedNum = sc.getByte();

            Luck = sc.getByte();

            Luck_Exp = sc.getInt();
        }
    }


    private static Eqslot_Main _Instance;
    public static int MaxLV;
    private static Dictionary<int, RData> _Datas;
	private static Dictionary<int, RIdToData> _ItemIdToData;

    public Eqslot_Main()
    {
          _Instance = this;

		_Datas = new Dictionary<int, RData>();
		_ItemIdToData = new Dictionary<int, RIdToData>();

      
        MaxLV = 0;
    }

    /// <summary>
    /// A missing level returns a new blank RData (LV 0, ItemIdS null) rather than throwing.
    /// </summary>
    public static RData Data(int id)
    {
        if (_Datas.ContainsKey(id))
        {
            return _Datas[id];
        }

        return new RData();
    }

	/// <summary>
	/// A missing id returns an RIdToData with Kind 0 and a blank Data. Kind 0 is also the first
	/// real column, so a found id is told apart by Data.ItemIdS being non-null.
	/// </summary>
	public static RIdToData IdToData(int id)
	{
		if (_ItemIdToData.ContainsKey(id))
		{
			return _ItemIdToData[id];
		}

		return new RIdToData();
	}

    public override void Deserialize(byte[] datas)
    {
        streamCutter sc = new streamCutter(datas);
        List<RData> lst = Deserialize<RData>(sc);

        for (int i = 0; i < lst.Count; i++)
        {
            // MaxLV is updated before the duplicate check, so it also counts rows that are skipped
            // as duplicates.
            MaxLV = UnityEngine.Mathf.Max(MaxLV, lst[i].LV);
            
            if (_Datas.ContainsKey(lst[i].LV))
            {
                Debug.LogErrorFormat("Eqslot_Main error in line {0}", i);
                continue;
            }

            _Datas.Add(lst[i].LV, lst[i]);

            // Maps each of the four item ids to this row, with Kind set to the id's column index,
            // 0 to 3. An id already mapped by an earlier column or row is logged as error2 and
            // skipped, so the first mapping wins.
            for (int j = 0; j < lst[i].ItemIdS.Length; j++)
            {
     
                if (_ItemIdToData.ContainsKey(lst[i].ItemIdS[j]))
                {
                    Debug.LogErrorFormat("Eqslot_Main error2 in line {0}", i);
                    continue;
                }

				RIdToData tdata = new RIdToData();
				tdata.Kind = (byte)j;
				tdata.Data = lst[i];
       
                _ItemIdToData.Add(lst[i].ItemIdS[j], tdata);
            }


        }
    }

	/// <summary>
	/// Result of an item-id lookup: the id's column index within ItemIdS and the row that holds the
	/// id.
	/// </summary>
	public class RIdToData
	{
		public byte Kind;
		public RData Data;

		public RIdToData()
		{
			Data = new RData();
		}
	}
}
