/*
 * Loads equipment parameter rows keyed by GID. Each row holds a level, an array of main attributes
 * and two sub-attribute values. The main attribute array is sized and indexed by
 * CGEngine.Role.E_MAIN_ATTR, and each named read-only property just picks one slot. Data returns a
 * zeroed row for an unknown GID, so those properties can be read without a null check.
 */
using UnityEngine;
using System.Collections.Generic;


public class Equip_para : DataType.BaseData
{
    // data begin -------
    public class RData : DataType.ExcelData    // ExcelData 有內部流水號  ; BaseData Load為 Exsel來源
    {
        public int GID;                                 // GID                    Int          4
        public byte LV;                                // LV                     Byte         1
        /// <summary>
        /// Its length comes from E_MAIN_ATTR._COUNT, so the number of attributes read per row
        /// follows that enum. It stays null on a newly constructed RData until Deserialize or clear
        /// runs.
        /// </summary>
        public ushort[] MainAttr;                            // 主屬性
                                                    // 最大血量               int          2
                                                    // 最大魔量               int          2
                                                    // 最大傷害               int          2
                                                    // 最小傷害               int          2
                                                    // 防禦力                 int          2
                                                    // 對魔防禦率             int          2
                                                    // 對懲防禦率             int          2
                                                    // 爆擊                   int          2
                                                    // 命中                   int          2
                                                    // 閃躲                   int          2
                                                    // 穩定度                 int          2
        public ushort SA_Base;                          // 副屬性基礎                Int          2
        public ushort SA_Ram;                           // 副屬性亂數                Int          2

        /// <summary>
        /// Each property reads one MainAttr slot chosen by its enum value. It throws
        /// NullReferenceException if MainAttr has not been allocated yet.
        /// </summary>
        public ushort MAX_HP { get { return MainAttr[(int)CGEngine.Role.E_MAIN_ATTR.E_MAIN_ATTR_MAX_HP]; } }
        public ushort MAX_SP { get { return MainAttr[(int)CGEngine.Role.E_MAIN_ATTR.E_MAIN_ATTR_MAX_SP]; } }
        public ushort Max_DMG{ get { return MainAttr[(int)CGEngine.Role.E_MAIN_ATTR.E_MAIN_ATTR_MAX_DMG]; } }
        public ushort Mini_DMG{ get { return MainAttr[(int)CGEngine.Role.E_MAIN_ATTR.E_MAIN_ATTR_MINI_DMG]; } }
        public ushort Armo{ get { return MainAttr[(int)CGEngine.Role.E_MAIN_ATTR.E_MAIN_ATTR_ARMO]; } }
        public ushort Shell_Proof{ get { return MainAttr[(int)CGEngine.Role.E_MAIN_ATTR.E_MAIN_ATTR_SHELL_PROOF]; } }
        public ushort Explo_Proof{ get { return MainAttr[(int)CGEngine.Role.E_MAIN_ATTR.E_MAIN_ATTR_EXPLO_PROOF]; } }
        public ushort Criticle{ get { return MainAttr[(int)CGEngine.Role.E_MAIN_ATTR.E_MAIN_ATTR_CRITICLE]; } }
        public ushort Hitablity{ get { return MainAttr[(int)CGEngine.Role.E_MAIN_ATTR.E_MAIN_ATTR_HITABLITY]; } }
        public ushort Dodg{ get { return MainAttr[(int)CGEngine.Role.E_MAIN_ATTR.E_MAIN_ATTR_DODG]; } }
        /// <summary>
        /// Tou reads the E_MAIN_ATTR_RESO slot.
        /// </summary>
        public ushort Tou{ get { return MainAttr[(int)CGEngine.Role.E_MAIN_ATTR.E_MAIN_ATTR_RESO]; } }

        public RData()
        {
        }

        public override void Deserialize(streamCutter sc)
        {
            GID = sc.getInt();
            LV = sc.getByte();

            // Reads _COUNT ushorts in enum order, then SA_Base and SA_Ram. Adding a value to the
            // enum changes how much each row consumes and shifts every field read after it.
            MainAttr = new ushort[(int)CGEngine.Role.E_MAIN_ATTR._COUNT];
            for (int i = 0; i < MainAttr.Length; i++)
            {
                MainAttr[i] = sc.getuShort();
            }

            SA_Base = sc.getuShort();

            SA_Ram = sc.getuShort();
        }

        /// <summary>
        /// Allocates a new MainAttr filled with zeros and resets every other field, so all
        /// attribute properties of the row return 0.
        /// </summary>
        public void clear()
        {
            GID = 0;
            LV = 0;

            MainAttr = new ushort[(int)CGEngine.Role.E_MAIN_ATTR._COUNT];
            for (int i = 0; i < MainAttr.Length; i++)
            {
                MainAttr[i] = 0;
            }

            SA_Base = 0;

            SA_Ram = 0;
        }
    }


    private static Equip_para _Instance;
    private static Dictionary<int, RData> _Datas;

    public Equip_para()
    {
        _Instance = this;
        _Datas = new Dictionary<int, RData>();
    }
    /// <summary>
    /// An unknown GID yields a new cleared row on each call rather than a shared default, so
    /// changes a caller makes to it reach no other caller.
    /// </summary>
    public static RData Data(int id)
    {
        if (_Datas.ContainsKey(id))
        {
            return _Datas[id];
        }

        RData data = new RData();
        data.clear();
        return data;
    }

    public override void Deserialize(byte[] datas)
    {
        streamCutter sc = new streamCutter(datas);
        List<RData> lst = Deserialize<RData>(sc);

        // LV is stored but is not part of the key. Two rows with the same GID and different LV
        // therefore count as duplicates, and the later one is logged and skipped.
        for (int i = 0; i < lst.Count; i++)
        {
            if (_Datas.ContainsKey(lst[i].GID))
            {
                Debug.LogErrorFormat("Equip_para error in line {0}", i);
                continue;
            }
            
            _Datas.Add(lst[i].GID, lst[i]);
        }

    }
}
