/*
 * Loads rows of three strings keyed by the first one, Id, and returns them by key, falling back to
 * an empty row for unknown keys.
 */
using DataType;
using System.Collections.Generic;
using UnityEngine;


public class UiHelp_Main : DataType.BaseData
{
    private static UiHelp_Main _Instance;
    private static Dictionary<string, RData> _Datas;

    public UiHelp_Main()
    {
        _Instance = this;
        _Datas = new Dictionary<string, RData>();
    }

    public class RData : DataType.ExcelData
    {
        public string Id;
        public string Name;
        public string Desc;

        public RData()
        {

        }

        public override void Deserialize(streamCutter sc)
        {
            // The key is the value after TirmTrailingSpace, so lookups must pass that same form.
            Id = TirmTrailingSpace(sc.getString(20));
            Name = TirmTrailingSpace(sc.getString(10));
            Desc = TirmTrailingSpace(sc.getString(255));
        }
    }

    public static RData Data(string id)
    {
        if (_Datas.ContainsKey(id))
        {
            return _Datas[id];
        }
        // An unknown id gives a new RData whose strings are null, so callers reading Name or Desc
        // get null rather than an exception.
        return new RData();
    }

    public override void Deserialize(byte[] datas)
    {
        streamCutter sc = new streamCutter(datas);
        var data = DataType.BaseData.Deserialize<RData>(sc, null);
        for (int j = 0; j < data.Count; j++)
        {
            if (_Datas.ContainsKey(data[j].Id))
            {
                Debug.LogErrorFormat("UiHelp_Main error in line {0}", j);
                continue;
            }
            _Datas.Add(data[j].Id, data[j]);
        }
    }

}
