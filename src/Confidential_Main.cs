/*
 * Loads a stage table and derives chain links and grade groups from it. Stages are linked in list
 * order through PreStage_ID and NextStage_ID, grouped by Grade into GradeList, and numbered within
 * each grade by MissionNo. GradeList exists only after Deserialize, so Data and GradeDataS rely on
 * it having run.
 */
using UnityEngine;
using System.Collections.Generic;

public class Confidential_Main : DataType.BaseData
{
	#region DataS
	public class RStage : DataType.ExcelData
	{
		public ushort Stage_ID;
		public string StageName;
		public byte Grade;
		public ushort Boss;
		public ushort Prestige;
		public string Info;
		public override void Deserialize(streamCutter sc)
		{
			Stage_ID = sc.getuShort();
			StageName = TirmTrailingSpace(sc.getString(4));
			Grade = sc.getByte();
			Boss = sc.getuShort();
			Prestige = sc.getuShort();
			Info = TirmTrailingSpace(sc.getString(50));
		}
	}
	public class RData
	{
		public ushort ID;
		RStage Stage;
		public ushort Stage_ID {get{return Stage.Stage_ID;}}
		public string StageName {get{return Stage.StageName;}}
		public byte Grade {get{return Stage.Grade;}}
		public ushort Boss {get{return Stage.Boss;}}
		public ushort Prestige {get{return Stage.Prestige;}}
		public string Info {get{return Stage.Info;}}
		public ushort PreStage_ID;
		public ushort NextStage_ID;
		public byte MissionNo;
		public RData(RStage data)
		{
			Stage = data;
		}
	}
	#endregion

	#region Rule S
	#endregion

	#region var
	static Confidential_Main _Instance;
	static Dictionary<ushort, RData> _Datas;
	static byte MaxGrade;
	static List<RData>[] GradeList;
	#endregion
	
	#region Constructor
	public Confidential_Main()
	{
		_Instance = this;
		_Datas = new Dictionary<ushort, RData>();
	}
	#endregion
	
	#region static access
	public static RData Data(ushort id)
	{
		if (_Datas.ContainsKey(id))
			return _Datas[id];
		else
		{
			// For an unknown id, returns a blank stage whose NextStage_ID points at the first
			// grade-1 stage.
			RStage stage = new RStage();
			RData data = new RData(stage);
			data.NextStage_ID = GradeDataS(1)[0].Stage_ID;
			return data;
		}
	}
	public static RData[] GradeDataS(byte grade)
	{
		// Grade 0 and grades above MaxGrade yield an empty array; otherwise ToArray returns a new
		// copy of that grade's list.
		if (grade >= GradeList.Length || grade == 0)
			return new RData[0];
		return GradeList[grade].ToArray();
	}
	#endregion
	
	#region override
	public override void Deserialize(byte[] datas)
	{
		streamCutter sc = new streamCutter(datas);
		List<RStage> list = Deserialize<RStage>(sc);
		RData pre = null;
		for (int i = 0; i < list.Count; i++)
		{
			if (_Datas.ContainsKey(list[i].Stage_ID))
			{
				Debug.LogErrorFormat("Confidential_Main error in line {0}", i);
				continue;
			}
			RData data = new RData(list[i]);
			_Datas.Add(data.Stage_ID, data);
			if (data.Grade > MaxGrade)
				MaxGrade = data.Grade;
			data.ID = (byte)(i + 1);
			// Links use only rows that reached _Datas, so a skipped duplicate is left out of the
			// chain. The first stage keeps PreStage_ID 0 and the last keeps NextStage_ID 0.
			if (pre != null)
			{
				data.PreStage_ID = pre.Stage_ID;
				pre.NextStage_ID = data.Stage_ID;
			}
			pre = data;
		}
		// Sized MaxGrade + 1 so each grade indexes its own slot directly. Slot 0 stays empty,
		// because grade-0 stages are not grouped and keep MissionNo 0.
		GradeList = new List<RData>[MaxGrade + 1];
		for (int i = 0; i < GradeList.Length; i++)
			GradeList[i] = new List<RData>();
		foreach (KeyValuePair<ushort, RData> pair in _Datas)
		{
			if (pair.Value.Grade > 0)
			{
				GradeList[pair.Value.Grade].Add(pair.Value);
				// MissionNo is the stage's 1-based position within its grade, in the order _Datas
				// is enumerated.
				pair.Value.MissionNo = (byte)GradeList[pair.Value.Grade].Count;
			}
		}
	}
	#endregion
}
