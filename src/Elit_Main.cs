/*
 * Loads a table of rows, each a one-byte Kind followed by two RBuf entries, from a byte array into
 * a static dictionary keyed by Kind. The constructor creates that dictionary, so an instance must
 * exist before Deserialize or Data runs. A row whose Kind is already stored is logged with its
 * list index and skipped, so the first row for a Kind wins.
 */
using UnityEngine;
using System.Collections.Generic;


public class Elit_Main : DataType.BaseData
{
    // data begin -------
    public class RBuf : DataType.ExcelData    // ExcelData 有內部流水號  ; BaseData Load為 Exsel來源
    {
        public ushort ID;                                   // 神器ID 對應Item表
        public byte Value;                               // 參數值 對應Equip_para表

        public RBuf()
        {
        }

        public override void Deserialize(streamCutter sc)
        {
            this.ID     = sc.getuShort();
            this.Value  = sc.getByte();
           
        }
    }
    public class RData : DataType.ExcelData    // ExcelData 有內部流水號  ; BaseData Load為 Exsel來源
    {
        public byte Kind;
        public RBuf[] Buf;

        public RData()
        {
        }


        /// <summary>
        /// Reads Kind and then exactly two RBuf entries in sequence. The count of two is fixed, so
        /// every source row must carry two entries or all following rows fall out of alignment.
        /// </summary>
        public override void Deserialize(streamCutter sc)
        {
            Kind    = sc.getByte();

            Buf = new RBuf[2];
            for (int i = 0; i < Buf.Length; i++ )
            {
                Buf[i] = new RBuf();
                Buf[i].Deserialize(sc);
            }     
        }
    }

    private static Elit_Main _Instance;
    private static Dictionary<int, RData> _Datas;

    public Elit_Main()
    {
        _Instance = this;
        _Datas = new Dictionary<int, RData>();
    }
    /// <summary>
    /// Uses the indexer, so an id that was never loaded throws KeyNotFoundException instead of
    /// returning a blank row.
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
            if (_Datas.ContainsKey(lst[i].Kind))
            {
                Debug.LogErrorFormat("Elit_Main error in line {0}", i);
                continue;
            }
            _Datas.Add(lst[i].Kind, lst[i]);
        }

    }



}
