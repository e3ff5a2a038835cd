// Stand-in for NGUI's input side (EventDelegate, UIEventListener, UIButton, UIToggle, UIInput): the host's tap sends OnClick as UICamera does.
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class EventDelegate
{
    public delegate void Callback();

    Callback mCallback;  // a delegate: a copy made by Instantiate has none, as in Unity

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        foreach (EventDelegate d in list)
            if (d.mCallback == callback) return d;
        var e = new EventDelegate { mCallback = callback };
        list.Add(e);
        return e;
    }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray()) if (d.mCallback != null) d.mCallback();
    }
}

public class UIEventListener : MonoBehaviour
{
    public delegate void VoidDelegate(GameObject go);

    public VoidDelegate onClick;

    // the project's own addition: one handler told of every tap on a listener (those added while the tap is handled
    // hear the next one: the tutorial's click step opened by a tap waits for another)
    static VoidDelegate click;
    public static void add_click(VoidDelegate d) { click += d; }
    public static void remove_click(VoidDelegate d) { click -= d; }

    void OnClick()
    {
        VoidDelegate all = click;
        if (onClick != null) onClick(gameObject);
        if (all != null) all(gameObject);
    }

    public static UIEventListener Get(GameObject go)
    {
        UIEventListener l = go.GetComponent<UIEventListener>();
        if (l == null) l = go.AddComponent<UIEventListener>();
        return l;
    }
}

public class UIButton : MonoBehaviour
{
    [SerializeField] bool mEnabled = true;  // stands for the button's collider: off, taps don't reach it
    [SerializeField] string mNormalSprite;

    public bool isEnabled { get { return enabled && mEnabled; } set { mEnabled = value; } }

    public string normalSprite
    {
        get { return mNormalSprite; }
        set
        {
            mNormalSprite = value;
            UISprite s = GetComponent<UISprite>();
            if (s != null && isEnabled) s.spriteName = value;
        }
    }
}

public class UIToggle : MonoBehaviour
{
    static List<UIToggle> list = new List<UIToggle>();

    public int group;
    public bool startsActive;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    bool mIsActive = true;
    bool mStarted;

    public bool value
    {
        get { return mStarted ? mIsActive : startsActive; }
        set { if (!mStarted) startsActive = value; else if (group == 0 || value) Set(value); }
    }

    void OnEnable() { list.Add(this); }
    void OnDisable() { list.Remove(this); }

    void Start()
    {
        mIsActive = !startsActive;
        mStarted = true;
        Set(startsActive, false);
    }

    void OnClick() { if (enabled) value = !value; }

    public void Set(bool state) { Set(state, true); }

    void Set(bool state, bool notify)
    {
        if (!mStarted) { mIsActive = state; startsActive = state; return; }
        if (mIsActive == state) return;
        if (group != 0 && state)
            foreach (UIToggle t in list.ToArray())
                if (t != this && t != null && t.group == group) t.Set(false, notify);
        mIsActive = state;
        if (notify) EventDelegate.Execute(onChange);
    }
}

public class UIInput : MonoBehaviour
{
    [SerializeField] string mValue = "";
    public string value { get { return mValue; } set { mValue = value ?? ""; } }
}
