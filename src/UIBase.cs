/*
 * A command bus for pages. addComa queues a named command with optional data and a delay, and each
 * DeliverComa hands every due command to all live UIBase pages through OnComa. Pages join the
 * static list in Awake, so a subclass that overrides Awake must call base.Awake.
 */
using System.Collections.Generic;
using UnityEngine;

// 頁面的基底: 指令匯流排 addComa → 延遲後交給每個頁面的 OnComa
public class UIBase : MonoBehaviour
{
    public class coma
    {
        public string _com;
        public object _d;
    }

    class pending
    {
        public coma _c;
        public float _time;
    }

    static List<UIBase> _pages = new List<UIBase>();
    static List<pending> _queue = new List<pending>();

    protected virtual void Awake()
    {
        _pages.Add(this);
    }

    void OnDestroy()
    {
        _pages.Remove(this);
    }

    public virtual void OnComa(coma a)
    {
    }

    public static void addComa(string com, float delay = 0)
    {
        addComa(com, null, delay);
    }

    public static void addComa(string com, object d, float delay)
    {
        pending p = new pending();
        p._c = new coma();
        p._c._com = com;
        p._c._d = d;
        p._time = Time.time + delay;
        _queue.Add(p);
    }

    // UIManage 每個畫面呼叫: 時間到的指令交給所有頁面
    public static void DeliverComa()
    {
        for (int i = 0; i < _queue.Count; )
        {
            pending p = _queue[i];
            if (p._time > Time.time)
            {
                i++;
                continue;
            }
            _queue.RemoveAt(i);
            // Delivery loops over a snapshot, so pages created or destroyed inside OnComa are safe
            // to handle. i is not advanced after RemoveAt, and a zero-delay command queued during
            // delivery is already due and is handled in the same pass.
            foreach (UIBase page in _pages.ToArray())
                page.OnComa(p._c);
        }
    }
}
