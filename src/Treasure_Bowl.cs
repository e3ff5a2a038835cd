/*
 * Loads a table of rows keyed by the byte No, each with a price, a flag and a profit range, into a
 * static dictionary that the constructor builds and Deserialize fills.
 */
using System.Collections.Generic;
using DataType;
using UnityEngine;


public class Treasure_Bowl : DataType.BaseData
{
    private static Treasure_Bowl _Instance;
    private static Dictionary<int, RData> _Datas;
    public static Dictionary<int, RData> _All;

    public Treasure_Bowl()
    {
        _Instance = this;
        _Datas = new Dictionary<int, RData>();

    }

    public class RData : DataType.ExcelData
    {
        public byte No;
        public int Price;
        public ushort Flag_I;
        public int Min_Profit;
        public int Max_Profit;

        public RData()
        {

        }

        public override void Deserialize(streamCutter sc)
        {
            No = (sc.getByte());
            Price = (sc.getInt());
            Flag_I = (sc.getuShort());
            Min_Profit = (sc.getInt());
            Max_Profit = (sc.getInt());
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
            if(_Datas.ContainsKey(data[j].No))
            {
                Debug.LogErrorFormat("Treasure_Bowl error in line {0}", j);
                continue;
            }
            _Datas.Add(data[j].No, data[j]);
        }
        // _All refers to the same dictionary object as _Datas, so it sees the same rows. A later
        // constructor call replaces _Datas but leaves _All on the old dictionary until Deserialize
        // runs again.
        _All = _Datas;
    }

}
