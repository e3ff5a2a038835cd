/*
 * Loads the VIP level table keyed by the byte Lv and derives summary values while loading. During
 * Deserialize, thirteen of the byte fields become running totals across rows, MaxLv tracks the
 * highest level, and the three bMercExercise level fields record the lowest level whose running
 * total for that field is nonzero. The constructor resets only the dictionary, so these static
 * summaries carry over if the table is loaded again.
 */
using DataType;
using System.Collections.Generic;
using UnityEngine;


public class Vip_Main : DataType.BaseData
{
    private static Vip_Main _Instance;
    private static Dictionary<byte, RData> _Datas;
    public static int MaxLv;

    /// <summary>
    /// These start at 100 and are only ever lowered, so each stays 100 if no row below level 100
    /// has a nonzero total for its field.
    /// </summary>
    public static int bMercExerciseA_Lv = 100;
    public static int bMercExerciseB_Lv = 100;
    public static int bMercExerciseC_Lv = 100;

    public Vip_Main()
    {
        _Instance = this;
        _Datas = new Dictionary<byte, RData>();
    }

    public class RData : DataType.ExcelData
    {
        public byte Lv;
        public int Exp;
        public byte FastFight;
        public byte AtkBoss;
        public byte BuyGameGold;
        public byte Spirit;
        public byte Confidential;
        public byte ShopStore;
        public byte bConfidential;
        public byte bAtkBossA;
        public byte bMercExerciseA;
        public byte bMercExerciseB;
        public byte bMercExerciseC;
        public byte bBrigadeA;
        public byte bBrigadeB;
        public byte bBrigadeC;
        public byte bFightBoxA;
        public byte bFightBoxB;
        public byte bFightBoxC;
        public byte bDisEQ;
        public byte bAtkBossB;
        public byte Brifage_AtkPveTime;
        public string Name;
        public int Flag_I;
        public int NeedGold;
        public string ExplainA;
        public string ExplainB;

        public RData()
        {

        }

        /// <summary>
        /// After Lv and Exp come twenty byte fields, then the name, two ints and two explanation
        /// strings, and the reads must stay in this order.
        /// </summary>
        public override void Deserialize(streamCutter sc)
        {
            Lv = (sc.getByte());
            Exp = (sc.getInt());
            FastFight = (sc.getByte());
            AtkBoss = (sc.getByte());
            BuyGameGold = (sc.getByte());
            Spirit = (sc.getByte());
            Confidential = (sc.getByte());
            ShopStore = (sc.getByte());
            bConfidential = (sc.getByte());
            bAtkBossA = (sc.getByte());
            bMercExerciseA = (sc.getByte());
            bMercExerciseB = (sc.getByte());
            bMercExerciseC = (sc.getByte());
            bBrigadeA = (sc.getByte());
            bBrigadeB = (sc.getByte());
            bBrigadeC = (sc.getByte());
            bFightBoxA = (sc.getByte());
            bFightBoxB = (sc.getByte());
            bFightBoxC = (sc.getByte());
            bDisEQ = (sc.getByte());
            bAtkBossB = (sc.getByte());
            Brifage_AtkPveTime = (sc.getByte());
            Name = TirmTrailingSpace(sc.getString(30));
            Flag_I = (sc.getInt());
            NeedGold = (sc.getInt());
            ExplainA = TirmTrailingSpace(sc.getString(80));
            ExplainB = TirmTrailingSpace(sc.getString(80));
        }
    }

    /// <summary>
    /// Indexer lookup, so a level not in the table throws KeyNotFoundException.
    /// </summary>
    public static RData Data(byte id)
    {
        return _Datas[id];
    }

    public override void Deserialize(byte[] datas)
    {
        streamCutter sc = new streamCutter(datas);
        var data = DataType.BaseData.Deserialize<RData>(sc, null);
        for (int j = 0; j < data.Count; j++)
        {
            // A repeated Lv is skipped before it is added to the totals or the summaries.
            if (_Datas.ContainsKey(data[j].Lv))
            {
                Debug.LogErrorFormat("Vip_Main error in line {0}", j);
                continue;
            }
            _Datas.Add(data[j].Lv, data[j]);
            // Each row adds the previous row's already-summed value, so the stored numbers are
            // cumulative in buffer order, not Lv order. With per-row bBrigadeA values of 1, 0 and
            // 2, the stored values become 1, 1 and 3.
            if (j != 0)
            {
                data[j].bConfidential += data[j - 1].bConfidential;
                data[j].bAtkBossA += data[j - 1].bAtkBossA;
                data[j].bMercExerciseA += data[j - 1].bMercExerciseA;
                data[j].bMercExerciseB += data[j - 1].bMercExerciseB;
                data[j].bMercExerciseC += data[j - 1].bMercExerciseC;
                data[j].bBrigadeA += data[j - 1].bBrigadeA;
                data[j].bBrigadeB += data[j - 1].bBrigadeB;
                data[j].bBrigadeC += data[j - 1].bBrigadeC;
                data[j].bFightBoxA += data[j - 1].bFightBoxA;
                data[j].bFightBoxB += data[j - 1].bFightBoxB;
                data[j].bFightBoxC += data[j - 1].bFightBoxC;
                data[j].bDisEQ += data[j - 1].bDisEQ;
                data[j].bAtkBossB += data[j - 1].bAtkBossB;
            }
            if (data[j].Lv > MaxLv)
            {
                MaxLv = data[j].Lv;
            }
            {
                // This check runs after accumulation, so it tests the running total. With per-row
                // bMercExerciseA values of 0, 0 and 1 at levels 1, 2 and 3, the totals are 0, 0
                // and 1, and bMercExerciseA_Lv becomes 3.
                if (data[j].bMercExerciseA != 0 && data[j].Lv < bMercExerciseA_Lv)
                {
                    bMercExerciseA_Lv = data[j].Lv;
                }
                if (data[j].bMercExerciseB != 0 && data[j].Lv < bMercExerciseB_Lv)
                {
                    bMercExerciseB_Lv = data[j].Lv;
                }
                if (data[j].bMercExerciseC != 0 && data[j].Lv < bMercExerciseC_Lv)
                {
                    bMercExerciseC_Lv = data[j].Lv;
                }
            }
        }
    }

}
