/*
 * Loads a table of rows keyed by int ID, each holding eleven int amounts, four byte counters and
 * three item id and count pairs. The constructor creates the dictionary, Deserialize fills it from
 * a streamCutter and keeps the first row for each ID, and Data reads from it afterwards.
 */
using System.Collections.Generic;
using DataType;
using UnityEngine;


public class Teach_Item : DataType.BaseData
{

    private static Teach_Item _Instance;
    private static Dictionary<int, RData> _Datas;

    public Teach_Item()
    {
        _Instance = this;
        _Datas = new Dictionary<int, RData>();
    }

    public class RItem : DataType.ExcelData
    {
        public int ItemID;
        public int ItemNum;

        public RItem()
        {

        }

        public override void Deserialize(streamCutter sc)
        {
            ItemID = (sc.getInt());
            ItemNum = (sc.getInt());
        }
    }

    public class RData : DataType.ExcelData
    {
        public int ID;
        public int Flag_I;
        public int GameGold;
        public int Cash;
        public int Fire_Exp;
        public int Earth_Exp;
        public int Wind_Exp;
        public int Water_Exp;
        public int Material;
        public int Honor;
        public int Reputation;
        public byte Free_AtkBoss;
        public byte Free_FastAtk;
        public byte Free_CustomItem;
        public byte Free_SpiritTrain;

        public RItem[] ItemS;

        public RData()
        {

        }

        /// <summary>
        /// Field reads follow the buffer order, and the three ItemS entries come last, each reading
        /// its own id and count.
        /// </summary>
        public override void Deserialize(streamCutter sc)
        {
            ID = (sc.getInt());
            Flag_I = (sc.getInt());
            GameGold = (sc.getInt());
            Cash = (sc.getInt());
            Fire_Exp = (sc.getInt());
            Earth_Exp = (sc.getInt());
            Wind_Exp = (sc.getInt());
            Water_Exp = (sc.getInt());
            Material = (sc.getInt());
            Honor = (sc.getInt());
            Reputation = (sc.getInt());
            Free_AtkBoss = (sc.getByte());
            Free_FastAtk = (sc.getByte());
            Free_CustomItem = (sc.getByte());
            Free_SpiritTrain = (sc.getByte());
            ItemS = new RItem[3];
            for (int i = 0; i < ItemS.Length; i++)
            {
                ItemS[i] = new RItem();
                ItemS[i].Deserialize(sc);
            }
        }
    }

    /// <summary>
    /// The byte parameter widens to int, so only IDs from 0 to 255 can be looked up here, and a
    /// missing one throws KeyNotFoundException.
    /// </summary>
    public static RData Data(byte id)
    {
        return _Datas[id];
    }

    public override void Deserialize(byte[] datas)
    {
        streamCutter sc = new streamCutter(datas);
        var data = DataType.BaseData.Deserialize<RData>(sc, null);
        for(int j = 0;j<data.Count;j++)
        {
            // On a repeated ID the first row wins, and the later row's index j is logged.
            if(_Datas.ContainsKey(data[j].ID))
            {
                Debug.LogErrorFormat("Teach_Item error in line {0}", j);
                continue;
            }
            _Datas.Add(data[j].ID, data[j]);
        }
    }

}
