/*
 * Loads equipment rows keyed by Equip_Id. In the same pass, it groups rows tied to a skill by
 * SkillID into six-slot arrays indexed by skill level. Each row is read as fixed-width fields, and
 * its three strings are cut at fixed lengths and stripped of trailing spaces. Lookups return blank
 * objects instead of throwing when an id is unknown, and OutListData hands out a copy of the list
 * of loaded rows.
 */
using UnityEngine;
using System.Collections.Generic;

public class Equip_Main : DataType.BaseData
{
    // data begin -------
    public class RData : DataType.ExcelData    // ExcelData 有內部流水號  ; BaseData Load為 Exsel來源
    { 
        public int Equip_Id        ;   // 裝備ID                 Int          4
        public int Icon       ;   // Icon                   Int          4
        public string Name       ;   // 名稱                   String       30
        public byte Kind       ;   // 類別                   Byte         1
        public byte Occupation ;   // 職業                   Byte         1
        public string MOB        ;   // 性別                   String       6
        public byte Leader     ;   // 隊長專用               Byte         1
        public byte Stackable  ;   // 疊加機制               Byte         1
        public int Sellgold     ;  // 賣出價格               Int          4
        public ushort SkillID     ;  //  需求技能               ushort         2
        public byte SkillLv     ;  // 最低等級               Byte         1
        public string Discription  ;// 物品描述               String        50

        public RData()
        {
           
        }


		/// <summary>
		/// The field order and the string widths 30, 6 and 50 must match the source layout;
		/// otherwise every later field and row shifts.
		/// </summary>
		public override void Deserialize(streamCutter sc)
		{
			Equip_Id         = sc.getInt();
			Icon        = sc.getInt();
            Name        = DataType.BaseData.TirmTrailingSpace(sc.getString(30)); 
			Kind        = sc.getByte();
			Occupation  = sc.getByte();
            MOB         = DataType.BaseData.TirmTrailingSpace(sc.getString(6));
			Leader      = sc.getByte();
			Stackable   = sc.getByte();
			Sellgold    = sc.getInt();
            SkillID     = sc.getuShort();
            SkillLv     = sc.getByte();
            Discription = DataType.BaseData.TirmTrailingSpace(sc.getString(50));
		}
    }
    /// <summary>
    /// Holds the rows for one skill, with slot n holding the row whose SkillLv is n + 1. Slots
    /// without a row keep a blank RData rather than null.
    /// </summary>
    public class RSkillIdEQ
    {
        public ushort ID;
        public RData[] DataS;

        public RSkillIdEQ()
        {
            ID = 0;   // 技能 ID
            DataS = new RData[6];
            for (int i = 0; i < this.DataS.Length; i++ )
            {
                this.DataS[i] = new RData();
            }
        }
    }

    private static Equip_Main _Instance;
	private static Dictionary<int, RData> _Datas;
    private static Dictionary<ushort, RSkillIdEQ> _SkillIdToData;

    public Equip_Main()
    {
		_Instance = this;
		_Datas = new Dictionary<int, RData>();
        _SkillIdToData = new Dictionary<ushort, RSkillIdEQ>();
    }

    /// <summary>
    /// Returns a new list, so adding or removing entries does not change the table; the RData
    /// objects themselves are shared.
    /// </summary>
    public static List<RData> OutListData()
    {
        return new List<RData>(_Datas.Values);
    }

    public static RData Data(int id)
    {
        if (_Datas.ContainsKey(id))
        {
            return _Datas[id];
        }

        return new RData();
    }

    /// <summary>
    /// An unknown skill id gets a new RSkillIdEQ with ID 0 and six blank rows.
    /// </summary>
    public static RSkillIdEQ SkillIdToData(ushort id)
    {
        if (_SkillIdToData.ContainsKey(id))
        {
            return _SkillIdToData[id];
        }

        return new RSkillIdEQ();
    }
    public override void Deserialize(byte[] datas)
    {
        streamCutter sc = new streamCutter(datas);       
        List<RData> lst = Deserialize<RData>(sc);
        for (int i = 0; i < lst.Count; i++)
        {
            if (_Datas.ContainsKey(lst[i].Equip_Id))
            {
                Debug.LogErrorFormat("Equip_Main error in line {0}", i);
                continue;
            }
            _Datas.Add(lst[i].Equip_Id, lst[i]);

            // 技能裝備
            if (lst[i].SkillID != 0 && lst[i].SkillLv != 0)
            {
                // Only rows with both a nonzero SkillID and a nonzero SkillLv reach here. For
                // example, SkillID 12 with SkillLv 3 lands in DataS[2] of the entry for 12. A
                // later row with the same SkillID and SkillLv replaces the earlier one in that
                // slot, while both rows stay in _Datas.
                RSkillIdEQ data;
                if (_SkillIdToData.TryGetValue(lst[i].SkillID, out data))
                {
                    data.DataS[lst[i].SkillLv - 1] = lst[i];
                }
                else
                {
                    data = new RSkillIdEQ();
                    data.ID = lst[i].SkillID;
                    data.DataS[lst[i].SkillLv - 1] = lst[i];
                    _SkillIdToData.Add(data.ID, data);
                }
            }
        }
    }
}
