/*
 * Reads a buffer that starts with a table of set rows and continues with day rows, each day
 * holding fifteen item entries. Deserialize reads the sets first, passing 4 to the loader, then
 * the days, numbering each day from 1 by its position and keying the dictionary by that number.
 * Data finds a day by number and Set scans the set array by ID, and both return a new empty object
 * when nothing matches. Deserialize must run before Set, since FSetS is only assigned there.
 */
using System.Collections.Generic;
using DataType;
using UnityEngine;


public class WeekActive_Main : DataType.BaseData
{
    private static WeekActive_Main _Instance;
    private static Dictionary<int, RData> _Datas;
    private static RSet[] FSetS;
    public static List<RData> _All;

    public WeekActive_Main()
    {
        _Instance = this;
        _Datas = new Dictionary<int, RData>();
    }

    public class RSet : DataType.ExcelData
    {
        public int ID;
        public ushort Completion;
        public ushort D_Flag_I;
        public int[] RewardID;

        public RSet()
        {

        }

        public override void Deserialize(streamCutter sc)
        {
            ID = (sc.getInt());
            Completion = (sc.getuShort());
            D_Flag_I = (sc.getuShort());
            // Each set carries exactly seven reward ids, read in a fixed run after D_Flag_I.
            RewardID = new int[7];
            for (int i = 0; i < RewardID.Length; i++)
            {
                RewardID[i] = (sc.getInt());
            }
        }
    }

    public class RItem : DataType.ExcelData
    {
        public byte ID;
        public ushort DayFlag_I;
        public ushort DayFlag_T;
        public byte ActiveNo;
        public int Time;
        public int Param1;
        public byte N1;
        public string Name;
        public string Discriptio;

        public RItem()
        {

        }

        public override void Deserialize(streamCutter sc)
        {
            ID = (sc.getByte());
            DayFlag_I = (sc.getuShort());
            DayFlag_T = (sc.getuShort());
            ActiveNo = (sc.getByte());
            Time = (sc.getInt());
            Param1 = (sc.getInt());
            N1 = (sc.getByte());
            Name = TirmTrailingSpace(sc.getString(30));
            Discriptio = TirmTrailingSpace(sc.getString(50));
        }
    }

    public class RData : DataType.ExcelData
    {
        public byte Day;
        public RItem[] ItemS;

        public RData()
        {

        }

        /// <summary>
        /// Day is not read from the buffer; the parent assigns it after parsing.
        /// </summary>
        public override void Deserialize(streamCutter sc)
        {
            ItemS = new RItem[15];
            for(int i = 0;i< ItemS.Length;i++)
            {
                ItemS[i] = new RItem();
                ItemS[i].Deserialize(sc);
            }
        }
    }


    public static RData Data(int id)
    {
        if(_Datas.ContainsKey(id))
        {
            return _Datas[id];
        }
        return new RData();
    }

    public static RSet Set(int id)
    {
        // A linear scan that returns the first set whose ID matches. A miss gives an RSet with ID
        // 0 and a null RewardID array.
        for(int i = 0;i<FSetS.Length;i++)
        {
            if(FSetS[i].ID == id)
            {
                return FSetS[i];
            }
        }
        return new RSet();
    }

    public override void Deserialize(byte[] datas)
    {
        streamCutter sc = new streamCutter(datas);

        FSetS = DataType.BaseData.Deserialize<RSet>(sc,4).ToArray();

        var data = DataType.BaseData.Deserialize<RData>(sc, null);
        _All = data;
        for(int j = 0;j<data.Count;j++)
        {
            // Day follows list position, so the third parsed row becomes Day 3. A collision can
            // only come from the byte cast wrapping once j + 1 passes 255.
            data[j].Day = (byte)(j + 1);
            if(_Datas.ContainsKey(data[j].Day))
            {
                Debug.LogErrorFormat("WeekActive_Main error in line {0}", j);
                continue;
            }
            _Datas.Add(data[j].Day, data[j]);
        }
    }

}
