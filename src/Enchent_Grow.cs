/*
 * Loads enhancement-level rows keyed by Enchent_LV. While loading, it fills each row's TClass_
 * with running totals of the per-class Class_ bonuses. The totals are summed in the order the rows
 * appear in the list, not in level order.
 */
using UnityEngine;
using System.Collections.Generic;


public class Enchent_Grow : DataType.BaseData
{
    // data begin -------
    public class RData : DataType.ExcelData    // ExcelData 有內部流水號  ; BaseData Load為 Exsel來源
    {
        public byte Enchent_LV;         // 強化等級
        public byte[] Class_;           // 各職業加成
        public ushort ELV_cost;          // 強化消耗
        /// <summary>
        /// Holds the running total for each class column. It is allocated at construction, so the
        /// blank row returned by Data still has five zeros here.
        /// </summary>
        public int[] TClass_ = new int[5];    // 總合

        public RData()
        {
        }


        public override void Deserialize(streamCutter sc)
        {
            this.Enchent_LV = sc.getByte();

            Class_ = new byte[5];
            for (int i = 0; i < Class_.Length; i++)
            {
                Class_[i] = sc.getByte();
            }

            this.ELV_cost = sc.getuShort();
        }
    }


    private static Enchent_Grow _Instance;
    private static Dictionary<byte, RData> _Datas;

    public Enchent_Grow()
    {
        _Instance = this;
        _Datas = new Dictionary<byte, RData>();
    }
    /// <summary>
    /// An unknown level returns a new blank RData whose Class_ is null and whose TClass_ holds only
    /// zeros.
    /// </summary>
    public static RData Data(byte id)
    {
        RData r;
        if (_Datas.TryGetValue(id, out r))
        {
            return r;
        }
        return new RData();
    }

    public override void Deserialize(byte[] datas)
    {
        streamCutter sc = new streamCutter(datas);
        List<RData> lst = Deserialize<RData>(sc);

        for (int i = 0; i < lst.Count; i++)
        {
            if (_Datas.ContainsKey(lst[i].Enchent_LV))
            {
                Debug.LogErrorFormat("Enchent_Grow error in line {0}", i);
                continue;
            }
            _Datas.Add(lst[i].Enchent_LV, lst[i]);
            

            // Row 0 copies its own bonuses, and each later row adds its bonus to the previous list
            // row's total. For example, if one column has Class_ values 2, 3 and 5 in rows 0, 1
            // and 2, TClass_ becomes 2, 5 and 10.
            for (int j = 0; j < lst[i].TClass_.Length; j++)
            {
                if (i == 0)
                {
                    lst[i].TClass_[j] = lst[i].Class_[j];
                    continue;
                }

                lst[i].TClass_[j] = lst[i - 1].TClass_[j] + lst[i].Class_[j];


            }

        }

    }

 
}
