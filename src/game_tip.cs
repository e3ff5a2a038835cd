/*
 * Marks UI objects with a badge when tip entries from a localized XML file become due, and records
 * clicks in a saved table. update tests each entry by player level and by a daily reset clock.
 * new_tip finds the target object by its path under the 2D UI root, records it in _aaA and shows
 * or creates an s_tip child there. A global click listener hides the badge on the clicked object
 * and saves the server time of the click under the tip's tag, which later tests read back.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Security;
using System.Collections.Generic;

public class game_tip
{
    /// <summary>
    /// Pairs a UI object with the tag of the tip shown on it, so clicks can be traced back to the
    /// tip.
    /// </summary>
    private class AAA
    {
        public GameObject g;
        public string id;
    }

    private SecurityElement _xml = null;
    private SecurityElement _save = null;

    private List<AAA> _aaA = null;

    /// <summary>
    /// The click listener is registered here, so every UI click reaches __on_click__.
    /// </summary>
    public game_tip ()
    {
        string path = "tip";
        if (game_global._language != string.Empty)
            path += string.Format("_{0}", game_global._language);
        string data = ((TextAsset)bundle_loader.LoadData(path)).text;

        Mono.Xml.SecurityParser xml = new Mono.Xml.SecurityParser();
        xml.LoadXml(data);
        _xml = xml.ToXml();

        _save = bundle_loader.LoadSave ("tip");
        UIEventListener.add_click (__on_click__);
        _aaA = new List<AAA> ();
    }


    private void __on_click__ (GameObject g)
    {
        // The s_tip child is hidden on any clicked object, even one not listed in _aaA.
        Transform tt = g.FindChild ("s_tip");
        if (tt != null)
            tt.gameObject.SetActive (false);

        for (int i=0; i<_aaA.Count; i++) {
            if (_aaA [i].g != g)
                continue;

            //if tag is exsit and tip has no reset time, do not pop or save any information
            if (is_tag(_aaA[i].id) == true && has_reset_time(_aaA[i].id) == false)
                return;

            // Stores the click as server-time ticks, which check_timeReset turns back into a time
            // with DateTime(long).
            SecurityElement se = get_tag (_aaA [i].id);
            if (se == null) {
                se = new SecurityElement (_aaA [i].id);
                _save.AddChild (se);
            }

            string sxx = string.Format ("{0}", PlayerData.Init().ServerTime.Ticks);
            Hashtable ht = se.Attributes;
            if (ht == null) {
                se.AddAttribute ("click_time", sxx);
            } else {
                ht["click_time"] = sxx;
                se.Attributes = ht;
            }

            bundle_loader.Save ();

            break;
        }
    }

    /// <summary>
    /// True when the element XmlGetChild returns for id has a non-empty reset_time.
    /// </summary>
    private bool has_reset_time (string id)
    {
        SecurityElement se = game_global.XmlGetChild (_xml, id);
        return se != null && !string.IsNullOrEmpty (se.Attribute ("reset_time"));
    }

    /// <summary>
    /// Reports the optional str text, then walks path one segment at a time from the UI root. If
    /// any segment is missing, the tip is dropped without being recorded, so a later update tries
    /// again.
    /// </summary>
    private void new_tip (SecurityElement se)
    {
        string path = se.Attribute ("str");
        if (path != null && path != string.Empty) {
            game_global.fast_log (path, 0f, 1f, 0f);
        }

        //set tip...
        path = se.Attribute ("path");
        Transform ax = GameObject.Find ("UI Root(2dUI)").transform;
        Transform tf = ax;
        string[] _string = path.Split ("/".ToCharArray ());
        for (int j=0; j<_string.Length; j++) {
            tf = tf.FindChild (_string [j]);
            if (tf == null)
                return;
        }
        

        AAA xx = new AAA ();
        xx.g = tf.gameObject;
        xx.id = se.Tag;
        _aaA.Add (xx);




        // An existing badge is reused instead of a second one being created.
        Transform t = tf.FindChild ("s_tip");
        if (t != null) {
            t.gameObject.SetActive (true);
            return;
        }

        GameObject go = (GameObject)bundle_loader.LoadUI ("obj_tip");
        GameObject go2 = (GameObject)GameObject.Instantiate (go);
        go2.transform.parent = tf.transform;
        go2.transform.localScale = go.transform.localScale;
        go2.transform.localPosition = new Vector3 (0f, 0f, 0f);
        go2.SetActive (true);
        go2.name = "s_tip";
        
        // Placing the badge one depth above its target keeps it drawn on top.
        UIWidget ui = tf.GetComponent<UIWidget> ();
        UIWidget ui2 = go2.GetComponent<UIWidget> ();
        if (ui != null && ui2 != null) {
            ui2.depth = ui.depth + 1;
        }
    }

    /// <summary>
    /// Returns 1 when a reset is due. reset_time is "H:m:s" on the current server date. With reset
    /// 05:00:00, a click at 06:00 today falls after the reset moment and gives 0, while a click
    /// yesterday gives 1. A missing save entry or click time also gives 1.
    /// </summary>
    private int check_timeReset (SecurityElement ax)
    {
        string str = ax.Attribute ("reset_time");
        if (string.IsNullOrEmpty (str))
            return 0;
        
        string[] ss = str.Split (":".ToCharArray ());
        SecurityElement se = get_tag (ax.Tag);
        if (se == null)
            return 1;
        string sz = se.Attribute ("click_time");
        if (string.IsNullOrEmpty (sz))
            return 1;
        
        DateTime now = new DateTime (PlayerData.Init().ServerTime.Year, PlayerData.Init().ServerTime.Month, 
                                     PlayerData.Init().ServerTime.Day, int.Parse (ss [0]), int.Parse (ss [1]),
                                     int.Parse (ss [2]));
        DateTime rc = new DateTime(long.Parse(sz));
        if (now < rc)
            return 0;
        return 1;
    }
    /// <summary>
    /// Returns 1 once the player reaches lv and the tip has no save entry; an entry without lv
    /// gives 0.
    /// </summary>
    private int check_level (SecurityElement ax)
    {
        string str = ax.Attribute ("lv");
        if (string.IsNullOrEmpty (str))
            return 0;
        
        int level = int.Parse (str);
        if (PlayerData.Lv < level)
            return 0;

        if (is_tag(ax.Tag) == true)
            return 0;
        return 1;
    }
    /// <summary>
    /// A tip is shown when either test returns 1 and its tag is not already in _aaA.
    /// </summary>
    public void update ()
    {
        if (_xml.Children == null)
            return;

        foreach (SecurityElement se in _xml.Children) {
            int sxx = 0;
            sxx += check_level (se);
            sxx += check_timeReset (se);
            if (sxx == 0)
                continue;

            int iff = 0;
            for (iff=0; iff<_aaA.Count; iff++) {
                if (_aaA[iff].id == se.Tag)
                    break;
            }
            if (iff != _aaA.Count)
                continue;
            new_tip (se);
        }
    }
    public bool is_tag (string id)
    {
        if (_save.Children == null)
            return false;

        foreach (SecurityElement se in _save.Children) {
            if (se.Tag == id)
                return true;
        }

        return false;
    }
    public SecurityElement get_tag (string id)
    {
        if (_save.Children == null)
            return null;

        foreach (SecurityElement se in _save.Children) {
            if (se.Tag == id)
                return se;
        }

        return null;
    }

    void Start ()
    {
    }
    
    void Update ()
    {
    }
}
