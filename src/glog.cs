/*
 * Keeps the most recent 100 log lines in one static list shared by every instance, echoing each
 * line to the Unity console. Add works with no instance present. OnGUI draws the newest lines that
 * fit on screen and needs a GLog component in the scene.
 */
using UnityEngine;

using System;
using System.Collections.Generic;

using static game_protocol;

public class GLog : MonoBehaviour {

    class StringLog
    {
        public String s;
        public DateTime t;

        public String _s;
    }
    private static List<StringLog> _log;

    public static void Add(String s)
    {
        Debug.Log(s);

        if (_log == null)
        {
            _log = new List<GLog.StringLog>();
        }
        // Drops the oldest entry first, so the list never exceeds 100 entries.
        if (_log.Count >= 100)
        {
            _log.RemoveAt(0);
        }

        StringLog sl = new GLog.StringLog();
        sl.s = s;
        sl.t = DateTime.Now;
        // The display text is built once, when the line is added. Time parts are unpadded, so 9:05
        // shows as "9:5".
        sl._s = string.Format("{0} {1}:{2}:{3}.{4} >> {5}", sl.t.ToShortDateString(),
            sl.t.Hour, sl.t.Minute, sl.t.Second, sl.t.Millisecond, sl.s);

        _log.Add(sl);
    }

    #region MonoBehaviour

    // Use this for initialization
    void Start()
    {
        GLog.Add("GLog Start.");
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnGUI()
    {
        if (_log == null)
        {
            return;
        }

        int fontSize = 20;

        // Rows that fit on screen; a height of 1080 gives 54. Negative start indices are skipped,
        // so a short log draws from the top.
        int n = Screen.height / fontSize;

        int line = 0;
        for (int i = _log.Count - n; i < _log.Count; ++i)
        {
            if (i < 0)
            {
                continue;
            }
            StringLog sl = _log[i];
            GUI.Label(new Rect(5, line * fontSize, Screen.width, fontSize), sl._s);
            line += 1;
        }
    }

    #endregion
}
