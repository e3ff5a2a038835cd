/*
 * Reads two consecutive tables from one buffer: rank rows keyed by Rank, then an array of rank
 * buff rows exposed as Data1. Deserialize first takes two leading bytes and passes them to the two
 * BaseData.Deserialize calls, so the rank rows must be consumed fully before the second table
 * starts. While loading, it tracks the highest rank and a running experience total for each row.
 */
using System.Collections.Generic;
using DataType;
using UnityEngine;


public class Spirit_Main : DataType.BaseData
{
    private static Spirit_Main _Instance;
    private static Dictionary<int, RData> _Datas;
    public static RData1[] Data1;
    public static int MaxRank;

    public Spirit_Main()
    {
        _Instance = this;
        _Datas = new Dictionary<int, RData>();

        MaxRank = 0;
    }

    public class RBuf : DataType.ExcelData
    {
        public ushort ID;
        public ushort Value;

        public RBuf()
        {

        }

        public override void Deserialize(streamCutter sc)
        {
            ID = (sc.getuShort());
            Value = (sc.getuShort());
        }
    }

    public class RData : DataType.ExcelData
    {
        public ushort Rank;
        public int Exp;
        public int Money;
        public byte Lv;

        public RBuf[,] BufS;

        public int TExp;

        public RData()
        {
            // The constructor fills all eight buff slots, so an RData returned for a missing rank
            // still has non-null entries.
            BufS = new RBuf[4, 2];
            for (int i = 0; i < BufS.GetLongLength(0); i++)
            {
                for (int j = 0; j < BufS.GetLongLength(1); j++)
                {
                    BufS[i, j] = new RBuf();
                }
            }
        }

        public override void Deserialize(streamCutter sc)
        {
            Rank = (sc.getuShort());
            Exp = (sc.getInt());
            Money = (sc.getInt());
            Lv = (sc.getByte());
            for (int i = 0; i < BufS.GetLongLength(0); i++)
            {
                for (int j = 0; j < BufS.GetLongLength(1); j++)
                {
                    BufS[i, j] = new RBuf();
                    BufS[i, j].Deserialize(sc);
                }
            }
        }
    }

    public static RData Data(int id)
    {
        if (_Datas.ContainsKey(id))
        {
            return _Datas[id];
        }
        // A missing rank returns a fresh RData with zero fields and default buffs rather than
        // throwing.
        return new RData();
    }


    public class RData1 : DataType.ExcelData
    {
        public ushort Rank;

        public RBuf[,] BufS;

        public RData1()
        {
            BufS = new RBuf[4, 2];
            for (int i = 0; i < BufS.GetLongLength(0); i++)
            {
                for (int j = 0; j < BufS.GetLongLength(1); j++)
                {
                    BufS[i, j] = new RBuf();
                }
            }
        }

        public override void Deserialize(streamCutter sc)
        {
            Rank = (sc.getuShort());
            for (int i = 0; i < BufS.GetLongLength(0); i++)
            {
                for (int j = 0; j < BufS.GetLongLength(1); j++)
                {
                    BufS[i, j] = new RBuf();
                    BufS[i, j].Deserialize(sc);
                }
            }
        }
    }
    public override void Deserialize(byte[] datas)
    {
        streamCutter sc = new streamCutter(datas);

        // Both bytes are read before any row, so they sit at the start of the buffer ahead of the
        // first table.
        var T = sc.getByte();
        var S = sc.getByte();

        var Data = DataType.BaseData.Deserialize<RData>(sc, T);
        for (int j = 0; j < Data.Count; j++)
        {
            if (_Datas.ContainsKey(Data[j].Rank))
            {
                Debug.LogErrorFormat("Spirit_Main error in line {0}", j);
                continue;
            }
            _Datas.Add(Data[j].Rank, Data[j]);
            // MaxRank is the largest Rank among accepted rows, not the row count.
            if (Data[j].Rank > MaxRank)
            {
                MaxRank = Data[j].Rank;
            }
            // TExp is a running sum of Exp from the second row on, and the first row keeps 0. With
            // Exp values of 10, 20 and 30, the TExp values are 0, 20 and 50.
            if (j != 0)
            {
                Data[j].TExp = Data[j - 1].TExp + Data[j].Exp;
            }
        }

        var Data1 = DataType.BaseData.Deserialize<RData1>(sc, S);
        // The class name is needed here because the local variable Data1 hides the static field of
        // the same name.
        Spirit_Main.Data1 = Data1.ToArray();
    }

}
