/*
 * Loads the reward table from a byte buffer into a static lookup keyed by ushort Id. The
 * constructor creates the empty dictionary, Deserialize reads every row through one streamCutter
 * and adds it, and the static Data method reads from that dictionary. Construction must therefore
 * come before Deserialize, and both before any lookup. Each row carries two level entries and
 * three box entries, read inline after the name.
 */
using System.Collections.Generic;
using DataType;
using UnityEngine;


public class Reward_Main : DataType.BaseData
{
    private static Reward_Main _Instance;
    private static Dictionary<ushort, RData> _Datas;

    public Reward_Main()
    {
        _Instance = this;
        _Datas = new Dictionary<ushort, RData>();
    }

    public class RData : DataType.ExcelData
    {
        public ushort Id;
        public string Name;

        public RLvEQ[] LvEQ;

        public class RLvEQ : DataType.ExcelData
        {
            public int Level;
            public ushort Ratio;

            public RLvEQ()
            {

            }

            public override void Deserialize(streamCutter sc)
            {
                Level = (sc.getInt());
                Ratio = (sc.getuShort());
            }
        }


        public RDrop[] Box;

        public class RDrop : DataType.ExcelData
        {
            public int ID;
            public ushort Present;

            public RDrop()
            {
            }

            public override void Deserialize(streamCutter sc)
            {
                ID = (sc.getInt());
                Present = (sc.getuShort());
            }
        }

        public RData()
        {

        }

        /// <summary>
        /// Fields are read in the order the buffer holds them, and the fixed counts of 2 level
        /// entries and 3 drops are part of that layout, so changing either array size shifts every
        /// later field and row.
        /// </summary>
        public override void Deserialize(streamCutter sc)
        {
            Id = (sc.getuShort());
            Name = TirmTrailingSpace(sc.getString(20));

            LvEQ = new RLvEQ[2];
            for (int i = 0; i < LvEQ.Length; i++)
            {
                LvEQ[i] = new RLvEQ();
                LvEQ[i].Deserialize(sc);
            }
            Box = new RDrop[3];
            for (int i = 0; i < Box.Length; i++)
            {
                Box[i] = new RDrop();
                Box[i].Deserialize(sc);
            }
        }
    }

    public static RData Data(ushort id)
    {
        // Uses the dictionary indexer, so an id that was never loaded throws KeyNotFoundException
        // instead of returning null.
        return _Datas[id];
    }

    public override void Deserialize(byte[] datas)
    {
        streamCutter sc = new streamCutter(datas);
        var data = DataType.BaseData.Deserialize<RData>(sc, null);
        for(int j = 0;j<data.Count;j++)
        {
            // When an Id repeats, the first row is kept and the later one is dropped, with its
            // zero-based row index j logged.
            if(_Datas.ContainsKey(data[j].Id))
            {
                Debug.LogErrorFormat("Reward_Main error in line {0}", j);
                continue;
            }
            _Datas.Add(data[j].Id, data[j]);
        }
    }

}
