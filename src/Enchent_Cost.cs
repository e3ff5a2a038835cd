/*
 * Loads rows of a GID followed by five ushort values from a byte array into a static dictionary
 * keyed by GID. Any repeated GID is logged with its list index and skipped, so the first one is
 * kept.
 */
using UnityEngine;
using System.Collections.Generic;


public class Enchent_Cost : DataType.BaseData
{
    // data begin -------
    public class RData : DataType.ExcelData    // ExcelData 有內部流水號  ; BaseData Load為 Exsel來源
    {
        public int GID;                 //
        public ushort[] Class_;         //需要數量

        public RData()
        {
        }


        public override void Deserialize(streamCutter sc)
        {
            this.GID = sc.getInt();

            // Always reads five values, one after another, directly after GID.
            Class_ = new ushort[5];
            for (int i = 0; i < Class_.Length; i++)
            {
                Class_[i] = sc.getuShort();
            }
        }
    }


    private static Enchent_Cost _Instance;
    private static Dictionary<int, RData> _Datas;

    public Enchent_Cost()
    {
        _Instance = this;
        _Datas = new Dictionary<int, RData>();
    }
    /// <summary>
    /// Throws KeyNotFoundException for a GID that was not loaded; unlike some other tables, there
    /// is no blank fallback.
    /// </summary>
    public static RData Data(int id)
    {
        return _Datas[id];
    }

    public override void Deserialize(byte[] datas)
    {
        streamCutter sc = new streamCutter(datas);
        List<RData> lst = Deserialize<RData>(sc);

        for (int i = 0; i < lst.Count; i++)
        {
            if (_Datas.ContainsKey(lst[i].GID))
            {
                Debug.LogErrorFormat("Enchent_Cost error in line {0}", i);
                continue;
            }
            _Datas.Add(lst[i].GID, lst[i]);
        }

    }
}
