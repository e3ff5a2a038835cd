/*
 * Builds random nicknames from the nickname table. Deserialize sorts each row's Text into the
 * first-part or second-part list by Kind, and GetRandomNick joins one random entry from each list.
 * Rows with any other Kind are logged and dropped.
 */
using UnityEngine;
using System.Collections.Generic;

public class Nick_Text : DataType.BaseData
{
	#region DataS
	// Kind 1 = 暱稱前段, 2 = 暱稱後段
	public class RData : DataType.ExcelData
	{
		public byte Kind;
		public string Text;
		public override void Deserialize(streamCutter sc)
		{
			Kind = sc.getByte();
			Text = TirmTrailingSpace(sc.getString(4));
		}
	}
	#endregion

	#region Rule S
	#endregion

	#region var
	static Nick_Text _Instance;
	static List<string> _First;
	static List<string> _Second;
	/// <summary>
	/// One Random instance, created with the class and shared by all calls, so successive nicknames
	/// come from one sequence.
	/// </summary>
	static System.Random _Random = new System.Random();
	#endregion
	
	#region Constructor
	public Nick_Text()
	{
		_Instance = this;
		_First = new List<string>();
		_Second = new List<string>();
	}
	#endregion
	
	#region static access
	// 隨機取一個前段加一個後段
	public static string GetRandomNick()
	{
		// Both lists must be non-empty: Random.Next(0) returns 0, and indexing an empty list then
		// throws ArgumentOutOfRangeException. With 3 first parts and 5 second parts there are 15
		// combinations; a text that repeats in the table is picked more often.
		return _First[_Random.Next(_First.Count)] + _Second[_Random.Next(_Second.Count)];
	}
	#endregion
	
	#region override
	public override void Deserialize(byte[] datas)
	{
		streamCutter sc = new streamCutter(datas);
		List<RData> list = Deserialize<RData>(sc);
		for (int i = 0; i < list.Count; i++)
		{
			if (list[i].Kind == 1)
				_First.Add(list[i].Text);
			else if (list[i].Kind == 2)
				_Second.Add(list[i].Text);
			else
				Debug.LogErrorFormat("Nick_Text error in line {0}", i);
		}
	}
	#endregion
}
