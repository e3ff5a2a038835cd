/*
 * Holds three shop tables, each loaded from its own byte buffer into a static dictionary keyed by
 * an int taken from a row field. Every class follows the same order: its constructor replaces the
 * static dictionary, Deserialize reads rows through a streamCutter and keeps the first row for
 * each key, and the static Data method looks rows up afterwards. Shop_Daily and Shop_Week also
 * publish the full parsed row list for callers that need the table order.
 */
using System.Collections.Generic;
using DataType;
using UnityEngine;


public class Shop_Daily : DataType.BaseData
{
    private static Shop_Daily _Instance;
    private static Dictionary<int, RData> _Datas;
    public static List<RData> _DatasList;

    public Shop_Daily()
    {
        _Instance = this;
        _Datas = new Dictionary<int, RData>();
    }

    public class RData : DataType.ExcelData
    {
        public int Item_ID;
        public int Equip_ID;
        public int Price_Diamond;
        public ushort Quantity;

        public RData()
        {

        }

        /// <summary>
        /// The read order here fixes the row layout, so swapping two calls would shift every later
        /// field.
        /// </summary>
        public override void Deserialize(streamCutter sc)
        {
            Item_ID = (sc.getInt());
            Equip_ID = (sc.getInt());
            Price_Diamond = (sc.getInt());
            Quantity = (sc.getuShort());
        }
    }

    public static RData Data(int id)
    {
        // Uses the indexer, so an Item_ID that was not loaded throws KeyNotFoundException rather
        // than returning null.
        return _Datas[id];
    }

    public override void Deserialize(byte[] datas)
    {
        streamCutter sc = new streamCutter(datas);
        var data = DataType.BaseData.Deserialize<RData>(sc, null);
        for(int j = 0;j<data.Count;j++)
        {
            // A repeated Item_ID keeps the earlier row, and the log reports the later one's
            // zero-based row index j.
            if(_Datas.ContainsKey(data[j].Item_ID))
            {
                Debug.LogErrorFormat("Shop_Daily error in line {0}", j);
                continue;
            }
            _Datas.Add(data[j].Item_ID, data[j]);
        }
       // Assigned after the loop, so the list holds every parsed row in buffer order, including
       // any skipped above as duplicates.
       _DatasList = data;
    }

}



/// <summary>
/// Same pattern as Shop_Daily but with no public list, so the rows are reachable only one key at a
/// time through Data.
/// </summary>
public class Shop_Honor : DataType.BaseData
{
    private static Shop_Honor _Instance;
    private static Dictionary<int, RData> _Datas;

    public Shop_Honor()
    {
        _Instance = this;
        _Datas = new Dictionary<int, RData>();
    }

    public class RData : DataType.ExcelData
    {
        public int Item_ID;
        public ushort Price_Diamond;
        public int Present;

        public RData()
        {

        }

        public override void Deserialize(streamCutter sc)
        {
            Item_ID = (sc.getInt());
            Price_Diamond = (sc.getuShort());
            Present = (sc.getInt());
        }
    }

    public static RData Data(int id)
    {
        return _Datas[id];
    }

    public override void Deserialize(byte[] datas)
    {
        streamCutter sc = new streamCutter(datas);
        var data = DataType.BaseData.Deserialize<RData>(sc, null);
        for(int j = 0;j<data.Count;j++)
        {
            if(_Datas.ContainsKey(data[j].Item_ID))
            {
                Debug.LogErrorFormat("Shop_Honor error in line {0}", j);
                continue;
            }
            _Datas.Add(data[j].Item_ID, data[j]);
        }
    }

}




public class Shop_Week : DataType.BaseData
{
    private static Shop_Week _Instance;
    private static Dictionary<int, RData> _Datas;
    public static List<RData> _DatasList;

    public Shop_Week()
    {
        _Instance = this;
        _Datas = new Dictionary<int, RData>();
    }

    public class RItem : DataType.ExcelData
    {
        public int ID;
        public int Num;

        public RItem()
        {

        }

        public override void Deserialize(streamCutter sc)
        {
            ID = (sc.getInt());
            Num = (sc.getInt());
        }
    }

    public class RFashionChip : DataType.ExcelData
    {
        public byte Color;
        public int Num;

        public RFashionChip()
        {

        }

        public override void Deserialize(streamCutter sc)
        {
            Color = (sc.getByte());
            Num = (sc.getInt());
        }
    }

    public class RData : DataType.ExcelData
    {
        public byte ID;
        public byte Day;
        public int Cash;
        public int Falg_I;
        public int Gold;
        public RItem Item;
        public RFashionChip FashionChip;
        public string EquipName;
        public string Name;
        public int ICON;

        public RData()
        {

        }

        /// <summary>
        /// Item and FashionChip are read inline in the middle of the row, so their own Deserialize
        /// methods consume the bytes between Gold and EquipName.
        /// </summary>
        public override void Deserialize(streamCutter sc)
        {
            ID = (sc.getByte());
            Day = (sc.getByte());
            Cash = (sc.getInt());
            Falg_I = (sc.getInt());
            Gold = (sc.getInt());

            Item = new RItem();
            Item.Deserialize(sc);
            FashionChip = new RFashionChip();
            FashionChip.Deserialize(sc);
            EquipName = TirmTrailingSpace(sc.getString(30));
            Name = TirmTrailingSpace(sc.getString(20));
            ICON = (sc.getInt());
        }
    }

    public static RData Data(int id)
    {
        return _Datas[id];
    }

    public override void Deserialize(byte[] datas)
    {
        streamCutter sc = new streamCutter(datas);
        var data = DataType.BaseData.Deserialize<RData>(sc, null);
        for(int j = 0;j<data.Count;j++)
        {
            // The key is the byte ID widened to int, so at most 256 distinct rows can be stored.
            if(_Datas.ContainsKey(data[j].ID))
            {
                Debug.LogErrorFormat("Shop_Week error in line {0}", j);
                continue;
            }
            _Datas.Add(data[j].ID, data[j]);
        }
        // Like Shop_Daily, this list keeps all parsed rows, duplicates included.
        _DatasList = data;
    }

}
