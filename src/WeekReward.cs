/*
 * Loads a table of rows keyed by the byte ID, each naming a day, an occupation value and one item
 * with its count and color, into a static dictionary, and keeps the full parsed list in _Lists.
 */
using System.Collections.Generic;
using DataType;
using UnityEngine;


public class WeekReward : DataType.BaseData
{
    private static WeekReward _Instance;
    private static Dictionary<int, RData> _Datas;
    public static List<RData> _Lists;

    public WeekReward()
    {
        _Instance = this;
        _Datas = new Dictionary<int, RData>();
    }

    public class RData : DataType.ExcelData
    {
        public byte ID;
        public byte Day;
        public byte Occupation;
        public int Flag_I;
        public int ItemID;
        public int ItemNum;
        public byte ItemColor;
        public byte Item_Elit;

        public RData()
        {

        }

        public override void Deserialize(streamCutter sc)
        {
            ID = (sc.getByte());
            Day = (sc.getByte());
            Occupation = (sc.getByte());
            Flag_I = (sc.getInt());
            ItemID = (sc.getInt());
            ItemNum = (sc.getInt());
            ItemColor = (sc.getByte());
            Item_Elit = (sc.getByte());
        }
    }

    public static RData Data(int id)
    {
        // Throws KeyNotFoundException for an ID that was not loaded, and only 0 to 255 can ever be
        // present since ID is a byte.
        return _Datas[id];
    }

    public override void Deserialize(byte[] datas)
    {
        streamCutter sc = new streamCutter(datas);
        var data = DataType.BaseData.Deserialize<RData>(sc, null);
        for(int j = 0;j<data.Count;j++)
        {
            if(_Datas.ContainsKey(data[j].ID))
            {
                Debug.LogErrorFormat("WeekReward error in line {0}", j);
                continue;
            }
            _Datas.Add(data[j].ID, data[j]);
        }
       // The list includes rows skipped as duplicate IDs, in buffer order.
       _Lists = data;
    }

}
