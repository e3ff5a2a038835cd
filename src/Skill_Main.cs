/*
 * Loads the skill table into a ushort-keyed dictionary and also groups rows by their Ocupation
 * value from 1 to 3. The constructor creates the dictionary and three empty group lists,
 * Deserialize fills both, and Data and OcupToData read them afterwards.
 */
using System.Collections.Generic;
using DataType;
using UnityEngine;


public class Skill_Main : DataType.BaseData
{
    private static Skill_Main _Instance;
    private static Dictionary<ushort, RData> _Datas;
    /// <summary>
    /// The index is Ocupation minus one: slot 0 holds Ocupation 1 and slot 2 holds Ocupation 3.
    /// </summary>
    private static List<RData>[] _OcupToData;
    public Skill_Main()
    {
        _Instance = this;
        _Datas = new Dictionary<ushort, RData>();
        _OcupToData = new List<RData>[3];
        for (int i = 0; i < _OcupToData.Length; i++)
        {
            _OcupToData[i] = new List<RData>();
        }
    }

    public class RData : DataType.ExcelData
    {
        public ushort Id;
        public string Name;
        public byte Lv;
        public byte Ocupation;
        public byte Target;
        public byte Sp;

        public RData()
        {

        }

        public override void Deserialize(streamCutter sc)
        {
            Id = (sc.getuShort());
            Name = TirmTrailingSpace(sc.getString(5));
            Lv = (sc.getByte());
            Ocupation = (sc.getByte());
            Target = (sc.getByte());
            Sp = (sc.getByte());
        }
    }

    public static RData Data(ushort id)
    {
        return _Datas[id];
    }

    /// <summary>
    /// Out-of-range values, including 0, get a new empty list. Valid ones get the shared cached
    /// list, so a caller that edits it changes what later calls return.
    /// </summary>
    public static List<RData> OcupToData(byte ocupation)
    {
        if(ocupation <= 0 || ocupation > 3)
        {
            return new List<RData>();
        }
        return _OcupToData[ocupation-1];
    }

    public override void Deserialize(byte[] datas)
    {
        streamCutter sc = new streamCutter(datas);
        var data = DataType.BaseData.Deserialize<RData>(sc, null);
        for (int j = 0; j < data.Count; j++)
        {
            if (_Datas.ContainsKey(data[j].Id))
            {
                Debug.LogErrorFormat("Skill_Main error in line {0}", j);
                continue;
            }
            _Datas.Add(data[j].Id, data[j]);
            // Rows with Ocupation 0 or above 3 are still stored in the dictionary but belong to no
            // group.
            if (data[j].Ocupation > 0 && data[j].Ocupation <= 3)
            {
                _OcupToData[data[j].Ocupation-1].Add(data[j]);
            }
        }
    }

}
