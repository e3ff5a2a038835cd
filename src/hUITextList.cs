/*
 * Keeps a rolling text view of the last 20 lines and rewrites all of them into textLabel. If no
 * label is assigned, it uses the UILabel on the same object.
 */
using System.Collections.Generic;
using UnityEngine;

// 文字列表 (戰鬥訊息/聊天): 每行一段, 只留最後幾行, 顯示在 textLabel
public class hUITextList : MonoBehaviour
{
	public UILabel textLabel;

	const int _max = 20;
	List<string> _lines = new List<string>();

	void Awake()
	{
		if (textLabel == null)
			textLabel = GetComponent<UILabel>();
	}

	public void Add(string text)
	{
		push(text);
		apply();
	}

	// 取代最後一行 (倒數用)
	public void AddReplaceEnd(string text)
	{
		// On an empty list nothing is removed, and the text is just appended.
		if (_lines.Count > 0)
			_lines.RemoveAt(_lines.Count - 1);
		Add(text);
	}

	// 聊天內容 PlayerData.TalkMsg
	public void SetForPlayerDataString()
	{
		_lines.Clear();
		// Each message becomes something like "14:05 name: text", and only the newest 20 remain.
		foreach (RNet_Talk t in PlayerData.TalkMsg)
			push(string.Format("{0:HH:mm} {1}: {2}", t.Time, t.Nick, t.Msg));
		apply();
	}

	void push(string text)
	{
		_lines.Add(text);
		if (_lines.Count > _max)
			_lines.RemoveAt(0);
	}

	void apply()
	{
		textLabel.text = string.Join("\n", _lines.ToArray());
	}
}
