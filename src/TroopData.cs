/*
 * Holds two troop tables, each read from a byte buffer into a static int-keyed dictionary:
 * Troop_Grow is keyed by Lv and Troop_Main by ID. For both, the constructor must run first to
 * create the dictionary. Deserialize then adds rows, keeping the first one for each key, and Data
 * looks rows up, throwing KeyNotFoundException for keys never loaded.
 */
using DataType;
using System.Collections.Generic;
using UnityEngine;


public class Troop_Grow : DataType.BaseData
{
    private static Troop_Grow _Instance;
    private static Dictionary<int, RData> _Datas;

    public Troop_Grow()
    {
        _Instance = this;
        _Datas = new Dictionary<int, RData>();

    }

    public class RData : DataType.ExcelData
    {
        public int Lv;
        public int PowerUp;
        public int Gold;
        public int Cash;

        public RData()
        {

        }

        /// <summary>
        /// Four ints in this order form one row, with the key field Lv read first.
        /// </summary>
        public override void Deserialize(streamCutter sc)
        {
            Lv = (sc.getInt());
            PowerUp = (sc.getInt());
            Gold = (sc.getInt());
            Cash = (sc.getInt());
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
            if(_Datas.ContainsKey(data[j].Lv))
            {
                Debug.LogErrorFormat("Troop_Grow error in line {0}", j);
                continue;
            }
            _Datas.Add(data[j].Lv, data[j]);
        }
    }

}



public class Troop_Main : DataType.BaseData
{
    private static Troop_Main _Instance;
    private static Dictionary<int, RData> _Datas;
    /// <summary>
    /// Set after loading to the full parsed list in buffer order, including rows dropped from the
    /// dictionary as duplicates.
    /// </summary>
    public static List<RData> _DatasList;

    public Troop_Main()
    {
        _Instance = this;
        _Datas = new Dictionary<int, RData>();
    }

    public class RData : DataType.ExcelData
    {
        public int ID;
        public string Name;
        public int Icon;
        public int Power;
        public int Cash;
        public int Kind;

        public RData()
        {

        }

        /// <summary>
        /// Name sits between ID and Icon in the layout, and the 30 passed to getString is part of
        /// that layout.
        /// </summary>
        public override void Deserialize(streamCutter sc)
        {
            ID = (sc.getInt());
            Name = TirmTrailingSpace(sc.getString(30));
            Icon = (sc.getInt());
            Power = (sc.getInt());
            Cash = (sc.getInt());
            Kind = (sc.getInt());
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
            if(_Datas.ContainsKey(data[j].ID))
            {
                // The log index j is the zero-based position in the parsed list.
                Debug.LogErrorFormat("Troop_Main error in line {0}", j);
                continue;
            }
            _Datas.Add(data[j].ID, data[j]);
        }
        _DatasList = data;
    }

}
