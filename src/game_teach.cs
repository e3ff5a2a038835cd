/*
 * Drives scripted tutorials defined in a localized XML file and tracks their progress in a saved
 * table of counters. Start takes a screen key, stores the level and power counters, lets check
 * queue at most one entry whose conditions all pass, and plays the queued entry with a matching
 * screen key. That entry's id counter is then incremented and saved so it is not queued again.
 * Each TeachPlay walks the steps of its play element and moves on by calling Play itself, at once
 * or from a UI or network callback. Steps reach the shared instance through game_global._teach,
 * and a delay step installs _setCall so every counter write re-tests its wait.
 */
using UnityEngine;
using System.Collections;
using System.Security;
using System.Collections.Generic;

public class game_teach
{
    //callback
    public delegate void on_check (SecurityElement cf);
    public delegate void on_set ();
    public on_check _check = null;
    /// <summary>
    /// Invoked after every counter write by either set overload. A delay step assigns it and clears
    /// it when the step ends, and as a single field it holds one waiter at a time.
    /// </summary>
    public on_set _setCall = null;

    //teach info
    private SecurityElement _xml = null;
    //state save
    private SecurityElement _save = null;
    //current state
    private string _open = null;
    //list..
    private List<TeachPlay> _ready = null;
    /// <summary>
    /// Play that is running; Start refuses to begin another until this reports IsFinish.
    /// </summary>
    private TeachPlay _curr = null;

    /// <summary>
    /// Per-id counters for ignore_push and ignore_pop, kept in memory only, unlike the saved
    /// counts.
    /// </summary>
    private Dictionary<string, object> _dict = null;
    private Transform _guide_tf = null;
    /// <summary>
    /// Loads "teach", or "teach_" plus the language when one is set. The "teach" save node holds
    /// one child per id with a count attribute.
    /// </summary>
    public game_teach()
    {
        string path = "teach";
        if (game_global._language != string.Empty)
            path += string.Format("_{0}", game_global._language);
        string data = ((TextAsset)bundle_loader.LoadData(path)).text;
        
        Mono.Xml.SecurityParser xml = new Mono.Xml.SecurityParser();
        xml.LoadXml(data);
        _xml = xml.ToXml();

        _save = bundle_loader.LoadSave("teach");
        _ready = new List<TeachPlay>();

        _dict = new Dictionary<string, object>();
    }
    /// <summary>
    /// Finds the first queued play captured under the given screen key, or null.
    /// </summary>
    private TeachPlay is_ready_open (string tag)
    {
        foreach (TeachPlay tp in _ready) {
            if (tp._open == tag)
                return tp;
        }

        return null;
    }
    /// <summary>
    /// Finds a queued play by the id attribute of its play element.
    /// </summary>
    private TeachPlay is_ready_tag (string tag)
    {
        foreach (TeachPlay tp in _ready) {
            if (tp._play.Attribute("id") == tag)
                return tp;
        }
        
        return null;
    }
    /// <summary>
    /// Returns the count from before the decrement: after two pushes it returns 2 and leaves 1. An
    /// unknown or zero id returns 0 and stays unchanged.
    /// </summary>
    public int ignore_pop(string id)
    {
        int curr = 0;
        if (_dict.ContainsKey (id))
            curr = (int)_dict[id];
        if (curr == 0)
            return curr;
        _dict[id] = curr - 1;
        return curr;
    }
    public void ignore_push (string id)
    {
        int curr = 0;
        if (_dict.ContainsKey (id))
            curr = (int)_dict[id];
        curr++;
        _dict[id] = curr;
    }
    /// <summary>
    /// An id with no save entry counts as 0, and a non-numeric count attribute makes int.Parse
    /// throw.
    /// </summary>
    public int count (string id)
    {
        if (_save.Children == null)
            return 0;
        foreach (SecurityElement se in _save.Children) {
            if (se.Tag == id)
                return int.Parse(se.Attribute("count"));
        }

        return 0;
    }
    /// <summary>
    /// Returns the save child tagged id, creating and appending an empty one when it is absent;
    /// both branches end the same way.
    /// </summary>
    private SecurityElement get (string id)
    {
        SecurityElement se1;
        if (_save.Children == null) {
            se1 = new SecurityElement(id);
            _save.AddChild(se1);
            return se1;
        } else {
            foreach (SecurityElement se2 in _save.Children) {
                if (se2.Tag == id)
                    return se2;
            }

            se1 = new SecurityElement(id);
            _save.AddChild (se1);
            return se1;
        }
    }
    /// <summary>
    /// Overwrites the count, then notifies _setCall, so the level and power writes in Start also
    /// wake a waiting delay step.
    /// </summary>
    public void set (string id, int count)
    {
        SecurityElement se = get (id);
        string scount = count.ToString();
        Hashtable ht = se.Attributes;
        if (ht == null) {
            se.AddAttribute ("count", scount);
        } else {
            ht ["count"] = scount;
            se.Attributes = ht;
        }

        if (_setCall != null)
            _setCall ();
    }

    //teach action callback
    public void set (string id)
    {
        // Increments the count. A missing or empty value is read as 0, so a fresh entry becomes 1
        // through either branch.
        SecurityElement se = get (id);
        string scount = se.Attribute ("count");
        if (scount == null || scount == string.Empty)
            scount = "0";

        Hashtable ht = se.Attributes;
        if (ht == null) {
            se.AddAttribute ("count", "1");
        } else {
            ht ["count"] = (int.Parse(scount) + 1).ToString();
            se.Attributes = ht;
        }

        
        if (_setCall != null)
            _setCall ();
    }

    /// <summary>
    /// Splits at the first occurrence of sym into left side, sym and right side. For example,
    /// "{s4}+=10" with "+=" gives "{s4}", "+=", "10". Returns null when sym is absent.
    /// </summary>
    private string[] split_sym(string s, string sym)
    {
        int curr = s.IndexOf (sym, 0);
        if (curr == -1)
            return null;

        string[] sa = new string[3];
        sa[0] = s.Substring (0, curr);
        sa[1] = sym;
        sa[2] = s.Substring (curr + sym.Length);

        return sa;
    }
    private string[] split_sym(string s)
    {
        string[] sa = null;

        // Two-character operators are tried before the bare "+" and "-" they contain; trying "+"
        // first would split "{a}+=3" into "{a}", "+", "=3".
        sa = split_sym (s, "==");
        if (sa != null)
            return sa;

        sa = split_sym (s, "!=");
        if (sa != null)
            return sa;

        sa = split_sym (s, "+=");
        if (sa != null)
            return sa;

        sa = split_sym (s, "-=");
        if (sa != null)
            return sa;

        sa = split_sym (s, "+");
        if (sa != null)
            return sa;

        sa = split_sym (s, "-");
        if (sa != null)
            return sa;

        return null;
    }
    /// <summary>
    /// Maps symbols to integer tests: "+=" is greater-or-equal, "-=" less-or-equal, "+" greater and
    /// "-" less. An unknown symbol yields false.
    /// </summary>
    private bool __if__ (int ls, string cs, int rs)
    {
        if (cs == "==")
            return (ls == rs);
        if (cs == "!=")
            return (ls != rs);
        if (cs == "+=")
            return (ls >= rs);
        if (cs == "-=")
            return (ls <= rs);
        if (cs == "+")
            return (ls > rs);
        if (cs == "-")
            return (ls < rs);
        return false;
    }
    /// <summary>
    /// Text conditions support only equality and inequality; other symbols yield false.
    /// </summary>
    private bool __if__ (string ls, string cs, string rs)
    {
        Debug.Log (ls + cs + rs);
        if (cs == "==")
            return (ls == rs);
        if (cs == "!=")
            return (ls != rs);
        return false;
    }
    /// <summary>
    /// Evaluates a condition string. For "{s4}+=10", the name between the braces, s4, is read with
    /// count and compared with 10. "{open}" instead compares the current screen key as text. A
    /// string with no operator leaves sa null, so indexing it throws NullReferenceException.
    /// </summary>
    public bool check (string s_if)
    {
        string[] sa = split_sym (s_if);
        if (sa [0] == "{open}")
            return __if__ (_open, sa [1], sa [2]);
        
        // The name is taken from the second character up to the first closing brace.
        int curr = sa [0].IndexOf ('}');
        curr = count (sa [0].Substring (1, curr - 1));
        
        return __if__ (curr, sa [1], int.Parse (sa [2]));
    }
    /// <summary>
    /// Scans entries in document order, skipping those already played (nonzero count) or already
    /// queued. It queues the first entry whose check conditions all pass, and the final break
    /// limits each call to one new entry.
    /// </summary>
    private void check ()
    {
        foreach (SecurityElement se in _xml.Children) {
            string id = se.Attribute ("id");
            
            if (count (id) != 0)
                continue;
            if (is_ready_tag (id) != null)
                continue;

            SecurityElement check = game_global.XmlGetChild (se, "check");
            int iter = 0;
            // Stops at the first failing condition; iter becomes nonzero only then.
            foreach (SecurityElement ce in check.Children) {
                if (!this.check (ce.Attribute ("if"))) {
                    iter ++;
                    break;
                }
            }

            if (iter != 0)
                continue;
            
            TeachPlay tp = new TeachPlay ();
            // The play keeps the screen key it was queued under, so Start can run it only with
            // that key.
            tp._open = _open;
            tp._sour = se;
            tp._play = game_global.XmlGetChild (se, "play");
            _ready.Add (tp);

            break;
        }
    }
    /// <summary>
    /// Returns without doing anything while the current play still has steps left.
    /// </summary>
    public void Start (string open, msgbox_base parent)
    {
        //open
        if (_curr != null) {
            if (!_curr.IsFinish())
                return;
            else
                _curr = null;
        }
        _open = open;

        // Level and power are written as counters s4 and s5 before checking, so conditions such as
        // "{s4}+=10" see current values.
        set ("s4", (int)PlayerData.Lv);
        set ("s5", PlayerData.Power);

        check ();
        TeachPlay tp = is_ready_open (open);
        if (tp == null)
            return;

        tp._parent = parent;
        tp.Play (0);
        _curr = tp;

        // Incrementing the entry's id counter makes count nonzero, which keeps check from queuing
        // it again; the change is saved at once.
        set (tp._sour.Attribute ("id"));
        bundle_loader.Save ();

        // Other queued plays stay in the list for later calls with their own screen key.
        _ready.Remove (tp);
    }



    //guide...
    public void StartGuide (string name)
    {
        // Activates the "tip" child of the guide root's direct child with this name. Nothing
        // happens if no root has been set or no child matches.
        Transform t = _guide_tf;
        Transform guide = null;
        if (t == null)
            return;

        for (int i=0; i<t.childCount; i++) {
            Transform curr = t.GetChild (i);
            if (curr.name == name) {
                guide = curr;
                break;
            }
        }
        if (guide == null)
            return;

        guide.FindChild ("tip").gameObject.SetActive (true);
    }
    /// <summary>
    /// Replaces the guide root only with a non-null transform; null keeps the previous root.
    /// </summary>
    public void StartGuide (Transform tf)
    {
        if (tf != null)
            _guide_tf = tf;
    }

    /// <summary>
    /// Runs one play element as a step machine. _curr indexes its children, and each handler either
    /// calls Play with the next index at once or leaves that to a UI or network callback.
    /// </summary>
    public class TeachPlay
    {
        public string _open = null;
        public SecurityElement _sour = null;
        public SecurityElement _play = null;
        public int _curr = 0;

        public msgbox_base _parent = null;
        private itemTeach _it = null;
        private float _delay_t = 0f;
        /// <summary>
        /// True once _curr has moved past the last step, which also happens when a failed get step
        /// jumps to the end.
        /// </summary>
        public bool IsFinish ()
        {
            if (_curr >= _play.Children.Count)
                return true;
            return false;
        }
        /// <summary>
        /// Sort order for the overlay: five above the parent dialog, or 25 with no parent.
        /// </summary>
        private int Plane ()
        {
            if (_parent != null)
                return _parent.Plane () + 5;
            return 25;
        }
        /// <summary>
        /// A tag not listed here runs nothing and does not advance, so the play stays unfinished at
        /// that step.
        /// </summary>
        public void Play (int curr)
        {
            _curr = curr;
            if (_curr >= _play.Children.Count)
                return;

            SecurityElement se = (SecurityElement)_play.Children [_curr];
            if (se.Tag == "ignore") {
                _on_ignore (se);
            } else if (se.Tag == "tip") {
                _on_tip (se);
            } else if (se.Tag == "set") {
                _on_set (se);
            } else if (se.Tag == "get") {
                _on_get (se);
            } else if (se.Tag == "talk") {
                _on_talk (se);
            } else if (se.Tag == "click") {
                _on_click (se);
            } else if (se.Tag == "delay") {
                _on_delay (se);
            } else if (se.Tag == "count") {
                _on_count (se);
            }
        }
        /// <summary>
        /// Raises the in-memory ignore counter named by val and moves on at once.
        /// </summary>
        private void _on_ignore (SecurityElement p)
        {
            string str = p.Attribute ("val");
            game_global._teach.ignore_push (str);
            Play (_curr + 1);
        }
        /// <summary>
        /// Sends the val number to the server without a callback and continues without waiting for
        /// a reply.
        /// </summary>
        private void _on_count (SecurityElement p)
        {
            string val = p.Attribute ("val");
            NetManage.Init().SendMsg_005_005 (null, int.Parse (val));
            Play (_curr + 1);
        }
        private void _on_tip (SecurityElement p)
        {
            string str = p.Attribute ("val");
            game_global._teach.StartGuide (str);
            Play (_curr + 1);
        }
        /// <summary>
        /// val has the form "{name}=number": it is split on '=' and the text between the braces is
        /// taken as the name. For example, "{guide}=1" sets guide to 1 and then saves.
        /// </summary>
        private void _on_set (SecurityElement p)
        {
            string vs = p.Attribute ("val");
            string[] ss = vs.Split("=".ToCharArray());
            
            int curr = ss [0].IndexOf ('}');
            vs = ss [0].Substring (1, curr - 1);
            
            game_global._teach.set (vs, int.Parse(ss[1]));
            bundle_loader.Save ();
            if (vs == "guide")
                game_global._teach.StartGuide ((Transform)null);
            Play (_curr + 1);
        }
        /// <summary>
        /// Called through _setCall after each counter write. The step keeps waiting while its if
        /// condition is true, and until time seconds have passed since it began. It is re-tested
        /// only when a counter is written, not every frame.
        /// </summary>
        private void _on_delay_continue ()
        {
            SecurityElement se = (SecurityElement)_play.Children [_curr];
            string str = se.Attribute ("if");
            if (str != null && str != string.Empty) {
                if (game_global._teach.check (str) == true)
                    return;
            }

            str = se.Attribute ("time");
            if (str != null && str != string.Empty) {
                float xt = _delay_t + int.Parse(str);
                if (Time.time < xt)
                    return;
            }
            
            // Clearing _setCall before advancing keeps later writes from re-entering this finished
            // step.
            game_global._teach._setCall = null;
            GameObject.Destroy (_it.gameObject);
            _it = null;
            this.Play (_curr + 1);
        }

        /// <summary>
        /// Shows an overlay without a hand and records the start time; from then on the step waits
        /// for _setCall.
        /// </summary>
        private void _on_delay (SecurityElement p)
        {
            game_global._teach._setCall = _on_delay_continue;

            GameObject go = (GameObject)bundle_loader.LoadUI ("obj_teach");
            GameObject go2 = (GameObject)GameObject.Instantiate (go);
            go2.transform.parent = GameObject.Find("UI Root(2dUI)").transform;
            go2.transform.localPosition = new Vector3 (0f, 0f, 0f);
            go2.transform.localScale = new Vector3 (1f, 1f, 1f);


            itemTeach it = go2.GetComponent<itemTeach> ();
            it.show_hand (false);
            it.Init_Teach2 (this.Plane());
            _it = it;
            _delay_t = Time.time;
        }
        /// <summary>
        /// rect is "xmin,ymin,xmax,ymax", so "10,20,110,70" becomes Rect(10,20,100,50). A missing
        /// attribute, fewer than four numbers or a non-number skips the step.
        /// </summary>
        private void _on_click (SecurityElement p)
        {
            int _xmin, _ymin, _xmax, _ymax;
            try {
                string str = p.Attribute ("rect");
                string[] ss = str.Split (",".ToCharArray());
                _xmin = int.Parse (ss [0]);
                _ymin = int.Parse (ss [1]);
                _xmax = int.Parse (ss [2]);
                _ymax = int.Parse (ss [3]);
            } catch {
                Play (_curr + 1);
                return;
            }
            
            GameObject go = (GameObject)bundle_loader.LoadUI ("obj_teach");
            GameObject go2 = (GameObject)GameObject.Instantiate (go);
            go2.transform.parent = GameObject.Find("UI Root(2dUI)").transform;
            go2.transform.localPosition = new Vector3 (0f, 0f, 0f);
            go2.transform.localScale = new Vector3 (1f, 1f, 1f);
            
            
            itemTeach it = go2.GetComponent<itemTeach> ();
            it._perspective = new Rect (_xmin, _ymin, _xmax - _xmin, _ymax - _ymin);

            string hand = p.Attribute ("hand");
            if (hand == null)
                hand = "0";
            it.show_hand (hand == "1");
            it.Init_Teach (this.Plane());
            
            // Listens for any UI click, so the next click anywhere ends the step.
            UIEventListener.add_click (this._continue_click);
            _it = it;
        }
        /// <summary>
        /// The null check ignores a click that arrives after the overlay has already been removed.
        /// </summary>
        private void _continue_click (GameObject go)
        {
            if (_it == null)
                return;
            
            UIEventListener.remove_click (this._continue_click);
            GameObject.Destroy (_it.gameObject);
            _it = null;
            Play (_curr + 1);
        }
        /// <summary>
        /// Opens one talk overlay, which _talk_next and _talk_back then page through consecutive
        /// talk steps in place.
        /// </summary>
        private void _on_talk (SecurityElement p)
        {
            GameObject go = (GameObject)bundle_loader.LoadUI ("obj_teach");
            GameObject go2 = (GameObject)GameObject.Instantiate (go);
            go2.transform.parent = GameObject.Find("UI Root(2dUI)").transform;
            go2.transform.localPosition = new Vector3 (0f, 0f, 0f);
            go2.transform.localScale = new Vector3 (1f, 1f, 1f);
            
            
            itemTeach it = go2.GetComponent<itemTeach> ();
            it.Init_Talk (this.Plane(),
                          _talk_back,
                          _talk_next);
            it.SetString (p.Attribute ("str"));

            _it = it;
        }
        /// <summary>
        /// If the next step is another talk, only the text and index change. A non-talk next step
        /// closes the overlay and plays that step. At the last step, _curr is moved past the end so
        /// IsFinish turns true.
        /// </summary>
        private void _talk_next (GameObject button)
        {
            if (_curr + 1 >= _play.Children.Count) {
                _curr ++;
                GameObject.Destroy (_it.gameObject);
                return;
            }
            
            SecurityElement p = (SecurityElement)_play.Children [_curr + 1];
            if (p.Tag != "talk") {
                GameObject.Destroy (_it.gameObject);
                Play (_curr + 1);
                return;
            }
            
            _it.SetString (p.Attribute ("str"));
            _curr ++;
        }
        /// <summary>
        /// Goes back only to an adjacent earlier talk step; at step 0, or when the previous step is
        /// not a talk, nothing happens.
        /// </summary>
        private void _talk_back (GameObject button)
        {
            if (_curr == 0)
                return;
            
            SecurityElement p = (SecurityElement)_play.Children [_curr - 1];
            if (p.Tag != "talk")
                return;
            
            _it.SetString (p.Attribute ("str"));
            _curr --;
        }

        /// <summary>
        /// A nonzero result logs the error code and jumps to the end of the play, dropping the
        /// remaining steps. Zero logs success and advances.
        /// </summary>
        private void _on_005_004 (int res, object o)
        {
            GameObject.Destroy (_it.gameObject);
            string str;
            
            if (res != 0) {
                str = game_global._string.Flog ("062");
                str = string.Format ("{0}, errCode={1}", str, res);
                
                game_global.fast_log (str, 1f, 0f, 0f);
                Play (_play.Children.Count);
            } else {
                str = game_global._string.Flog ("061");
                game_global.fast_log (str, 0f, 1f, 0f);
                Play (_curr + 1);
            }
        }

        /// <summary>
        /// Shows an overlay and requests the id from the server; the play advances only when
        /// _on_005_004 receives the reply.
        /// </summary>
        private void _on_get (SecurityElement p)
        {
            GameObject go = (GameObject)bundle_loader.LoadUI ("obj_teach");
            GameObject go2 = (GameObject)GameObject.Instantiate (go);
            go2.transform.parent = GameObject.Find("UI Root(2dUI)").transform;
            go2.transform.localPosition = new Vector3 (0f, 0f, 0f);
            go2.transform.localScale = new Vector3 (1f, 1f, 1f);
            
            
            itemTeach it = go2.GetComponent<itemTeach> ();
            it._perspective = new Rect (0f, 0f, 1f, 1f);
            it.show_hand (false);
            it.Init_Teach (this.Plane());
            _it = it;
            
            NetManage.Init().SendMsg_005_004 (_on_005_004, int.Parse (p.Attribute ("id")));
        }
    }
}
