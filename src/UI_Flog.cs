/*
 * Holds a shared static list of colored lines. Add keeps at most 5 lines, each with an expiry
 * time, and every frame any UI_Flog instance drops the expired lines and redraws its label.
 */
using System.Collections.Generic;
using UnityEngine;

// 飄字訊息 (game_global.fast_log): 每行顯示幾秒後消失
public class UI_Flog : MonoBehaviour
{
	class line
	{
		public string _text;
		public float _end;
	}

	const float _show = 3f;
	const int _max = 5;
	static List<line> _lines = new List<line>();

	UILabel _label;

	static public void Add(string text, Color c)
	{
		line l = new line();
		// Wraps the text in an NGUI color tag: Color(1,0,0) gives "[FF0000]text[-]", and channels
		// above 1 are capped at FF.
		l._text = string.Format("[{0:X2}{1:X2}{2:X2}]{3}[-]", Mathf.Min((int)(c.r * 255), 255), Mathf.Min((int)(c.g * 255), 255), Mathf.Min((int)(c.b * 255), 255), text);
		l._end = Time.time + _show;
		_lines.Add(l);
		if (_lines.Count > _max)
			_lines.RemoveAt(0);
	}

	void Start()
	{
		_label = transform.FindChild("Label").GetComponent<UILabel>();
	}

	void Update()
	{
		_lines.RemoveAll(l => l._end <= Time.time);
		_label.text = string.Join("\n", _lines.ConvertAll(l => l._text));
	}
}
