/*
 * Base behaviour for popup boxes: it wires an optional help button, links boxes into a back chain,
 * and offers hooks for close, update and upward notifications. AttachParent hides the parent and
 * links the two boxes both ways. ButtonClose runs the close hook, shows the parent again and
 * destroys the box, and NotifyBack walks the same _back chain.
 */
using UnityEngine;

public class msgbox_base : MonoBehaviour
{
    public close_call       __close__;
    public update_call      __update__;
    
    public object           _data;
    public msgbox_base      _next;
    public msgbox_base      _back;

    public UIButton         Q_BT;

    string                  _help;


    public delegate void close_call(msgbox_base g);
    public delegate void update_call(msgbox_base g);

    UIButton GetButtonCustom(string s)
    {
        // Inactive children are searched too, and the first button whose trimmed name matches is
        // returned, or null if none does.
        foreach (UIButton g in gameObject.GetComponentsInChildren<UIButton>(true))
        {
            string l       = g.name.Trim();
            if (l == s)
                return g;
        }
        return null;
    }

    protected virtual void Awake()
    {
        Q_BT            = GetButtonCustom("Q_BT");
        if (Q_BT != null)
        {
            UIEventListener.Get(Q_BT.gameObject).onClick = this.ButtonQ;

            // The help key is derived from the object name, e.g. "mb_shop(Clone)" becomes
            // "UI_shop". The raw name is the fallback, and the button hides when neither yields
            // help.
            string name    = gameObject.name;
            name    = name.Replace("mb_", "UI_");
            name    = name.Replace("(Clone)", string.Empty);
            _help          = game_global._help.Get(name);
            if (_help == null)
                _help = game_global._help.Get(gameObject.name);

            if (_help == null)
                Q_BT.gameObject.SetActive(false);
        }

        game_global.set_change_language(gameObject);
    }

    public void ButtonQ(GameObject button)
    {
        open_help(this.name);
    }

    void open_help(string id)
    {
        msgbox_base mb  = UI_Msgbox.MsgBox_TextEx(this, string.Empty, _help, null);
        // The help box's own help button is hidden, so help cannot open more help.
        if (mb.Q_BT != null)
            mb.Q_BT.gameObject.SetActive(false);
    }

    public virtual object GetSource()
    {
        return null;
    }

    public void UpdateAll()
    {
        if (__update__ != null)
            __update__(this);
    }

    public void AttachParent(msgbox_base parent)
    {
        if (parent == null)
            return;

        parent._next    = this;
        _back           = parent;

        _back.gameObject.SetActive(false);
    }

    public void ButtonClose(GameObject button)
    {
        // Order matters here: the close hook runs first, then the parent is shown again, and only
        // then is this object destroyed.
        if (__close__ != null)
            __close__(this);

        if (_back != null)
            _back.gameObject.SetActive(true);

        UI_Msgbox._Destroy(gameObject);
    }

    public int Plane()
    {
        // The parent transform must carry a UIPanel. Child panels add offsets to this depth so
        // they draw above it.
        UIPanel p   = transform.parent.GetComponent<UIPanel>();
        return p.depth;
    }

    protected virtual void OnNotify(string msg, object o)
    {

    }

    protected void NotifyBack(string msg, object o)
    {
        // Every box from this one back along _back gets OnNotify, nearest first.
        OnNotify(msg, o);

        if (_back != null)
            _back.NotifyBack(msg, o);
    }

    protected void CreateTeach(int start_x, int start_y, int end_x, int end_y)
    {
        GameObject src;
        GameObject g;
        itemTeach o;

	    src		    = (GameObject)bundle_loader.LoadUI("obj_teach");
	    g			= (GameObject)Instantiate(src);
        g.transform.parent = this.transform;
        g.transform.localPosition = new Vector3(0, 0, 0);
        g.transform.localScale = new Vector3(1, 1, 1);

        o           = g.GetComponent<itemTeach>();
	    // The corners become a Rect of origin and size: (10, 20, 110, 70) gives x 10, y 20, width
	    // 100, height 50.
	    o._perspective = new Rect(start_x, start_y, end_x - start_x, end_y - start_y);
	    o.Init_Teach(Plane() + 5);
    }
}
