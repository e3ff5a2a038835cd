// Stand-in for Unity's player loop (stand-in only: Engine), with Time, coroutines and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>Runs the frames of the scene; the host and the tests call it.</summary>
    public static class Engine
    {
        internal struct Pending
        {
            public Object obj; public float at;
            public Pending(Object obj, float at) { this.obj = obj; this.at = at; }
        }

        internal static readonly List<GameObject> s_Roots = new List<GameObject>();
        internal static readonly List<Behaviour> s_Live = new List<Behaviour>();
        internal static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        internal static readonly List<Pending> s_Destroy = new List<Pending>();
        static int s_Pass, s_Frame;

        /// <summary>The scene's root objects, in creation order.</summary>
        public static GameObject[] Roots { get { return s_Roots.ToArray(); } }

        const int AWAKE = 0, ONENABLE = 1, START = 2, UPDATE = 3, FIXEDUPDATE = 4, LATEUPDATE = 5, ONDISABLE = 6, ONDESTROY = 7;
        static readonly string[] s_Names = { "Awake", "OnEnable", "Start", "Update", "FixedUpdate", "LateUpdate", "OnDisable", "OnDestroy" };
        static readonly Dictionary<Type, MethodInfo[]> s_Methods = new Dictionary<Type, MethodInfo[]>();

        /// <summary>One frame (1/30 s): Start, Update, FixedUpdate, LateUpdate, the coroutines, then what Destroy marked.</summary>
        public static void Step()
        {
            // Time advances a fixed 1/30 s per Step, whatever real time passes, while Unity's
            // Time.time follows the real length of each frame.
            Time.time = ++s_Frame / 30f;
            Behaviour[] live = s_Live.ToArray();
            foreach (Behaviour b in live)
            {
                if (!b.m_On || b.m_Started) continue;
                b.m_Started = true;
                IEnumerator r = Call(b, START) as IEnumerator;
                if (r != null) ((MonoBehaviour)b).StartCoroutine(r);
            }
            // FixedUpdate runs here exactly once per Step, between Update and LateUpdate; in Unity
            // it runs on its own fixed timestep before Update, zero or more times in a frame.
            foreach (int k in new[] { UPDATE, FIXEDUPDATE, LATEUPDATE })
                foreach (Behaviour b in live)
                    if (b.m_On && b.m_Started) Call(b, k);
            // Coroutines resume here only after LateUpdate; in Unity, those waiting on null,
            // WaitForSeconds, WWW or another coroutine resume after Update and before LateUpdate,
            // and only WaitForEndOfFrame waits for the end of the frame.
            RunCoroutines(false);
            RunCoroutines(true);
            foreach (Pending p in s_Destroy.ToArray())
                if (p.at <= Time.time) { s_Destroy.Remove(p); DestroyNow(p.obj); }
        }

        /// <summary>Forgets every object, coroutine and pending destroy, the loaded resources and the time.</summary>
        public static void Reset()
        {
            foreach (GameObject g in s_Roots) Forget(g);
            s_Roots.Clear(); s_Live.Clear(); s_Coroutines.Clear(); s_Destroy.Clear();
            Resources.Clear();
            Time.time = 0f;
            s_Frame = 0;
            Application.quitRequested = false;
            AndroidJavaObject.Reset();
            PlayerPrefs.Reset();
        }

        static void Forget(GameObject g)
        {
            g.m_Destroyed = true;
            foreach (Component c in g.m_Components) c.m_Destroyed = true;
            foreach (Transform t in g.m_Transform.m_Children) Forget(t.m_GameObject);
        }

        // ---- lifecycle ----

        /// <summary>After a change of active flag or parent: Awake/OnEnable/OnDisable through the tree as needed.</summary>
        internal static void Refresh(GameObject g)
        {
            foreach (Component c in g.m_Components.ToArray()) Wake(c);
            foreach (Transform t in g.m_Transform.m_Children.ToArray()) Refresh(t.m_GameObject);
        }

        /// <summary>Brings one behaviour to its state: Awake once when its object runs, OnEnable/OnDisable on change.</summary>
        internal static void Wake(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b == null) return;
            bool run = b.m_GameObject.Running && !b.m_Destroyed;
            if (run && !b.m_Awoken)
            {
                b.m_Awoken = true;
                Call(b, AWAKE);
                run = b.m_GameObject.Running && !b.m_Destroyed;
            }
            bool on = run && b.enabled;
            if (on == b.m_On) return;
            b.m_On = on;
            Call(b, on ? ONENABLE : ONDISABLE);
        }

        static object Call(Behaviour b, int k)
        {
            MethodInfo m = Methods(b.GetType())[k];
            return m == null ? null : Invoke(b, m, null);
        }

        internal static object Invoke(object target, MethodInfo m, object[] args)
        {
            try { return m.Invoke(target, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return null; }
        }

        static MethodInfo[] Methods(Type type)
        {
            MethodInfo[] ms;
            if (s_Methods.TryGetValue(type, out ms)) return ms;
            ms = new MethodInfo[s_Names.Length];
            if (typeof(MonoBehaviour).IsAssignableFrom(type))
                for (int k = 0; k < ms.Length; k++)
                    for (Type t = type; ms[k] == null && t != typeof(MonoBehaviour); t = t.BaseType)
                        ms[k] = t.GetMethod(s_Names[k], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            return s_Methods[type] = ms;
        }

        static void DestroyNow(Object o)
        {
            if (o.m_Destroyed) return;
            GameObject g = o as GameObject;
            Component c = o as Component;
            if (g != null)
            {
                if (!g.m_Scene) { Debug.LogError("Destroying assets is not permitted: " + g.name); return; }
                g.m_Transform.Unlink();
                Kill(g);
            }
            else if (c is Transform) Debug.LogError("Can't destroy Transform component of " + c.name);
            else if (c != null) { c.m_GameObject.m_Components.Remove(c); KillComponent(c); }
            else o.m_Destroyed = true;
        }

        static void Kill(GameObject g)
        {
            foreach (Component c in g.m_Components.ToArray()) KillComponent(c);
            foreach (Transform t in g.m_Transform.m_Children.ToArray()) Kill(t.m_GameObject);
            g.m_Destroyed = true;
        }

        static void KillComponent(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b != null)
            {
                if (b.m_On) { b.m_On = false; Call(b, ONDISABLE); }
                if (b.m_Awoken) Call(b, ONDESTROY);
                s_Live.Remove(b);
            }
            c.m_Destroyed = true;
        }

        // ---- Instantiate ----

        /// <summary>Copies the tree with its components and their serialized fields (references inside the tree follow the copy).</summary>
        internal static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            map = map ?? new Dictionary<Object, Object>();
            GameObject root = CopyNode(src, null, map);
            root.name = src.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> kv in map)
                if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, map, 0);
            Refresh(root);
            return root;
        }

        static GameObject CopyNode(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject g = new GameObject(src.name, true, parent);
            g.m_ActiveSelf = src.m_ActiveSelf;
            g.m_Grows = src.m_Grows;
            g.m_NoGrow = src.m_NoGrow;
            Transform t = g.m_Transform, s = src.m_Transform;
            t.m_LocalPosition = s.m_LocalPosition; t.m_LocalScale = s.m_LocalScale; t.m_Rotation = s.m_Rotation;
            map[src] = g; map[s] = t;
            foreach (Component c in src.m_Components)
            {
                if (c is Transform) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                g.Attach(n);
                map[c] = n;
            }
            foreach (Transform ch in s.m_Children) CopyNode(ch.m_GameObject, t, map);
            return g;
        }

        static readonly object s_Skip = new object();

        /// <summary>Copies what Unity serializes: public or [SerializeField] fields that are not [NonSerialized] or readonly
        /// (Object references, values, arrays and lists of them, and [Serializable] classes of the game, 10 deep as Unity).</summary>
        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            for (Type t = src.GetType(); t != null && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0 || !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    object v = CopyValue(f.GetValue(src), map, depth);
                    if (v != s_Skip) f.SetValue(dst, v);
                }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            if (v == null) return null;
            Object o = v as Object;
            if (!ReferenceEquals(o, null)) { Object n; return map.TryGetValue(o, out n) ? n : o; }
            Type t = v.GetType();
            if (t.IsValueType || v is string) return v;
            if (v is Delegate) return s_Skip;
            Array a = v as Array;
            if (a != null)
            {
                Array c = (Array)a.Clone();
                for (int i = 0; i < c.Length; i++) c.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                return c;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList l = (IList)Activator.CreateInstance(t);
                foreach (object e in (IList)v) l.Add(CopyValue(e, map, depth));
                return l;
            }
            if ((t.Attributes & TypeAttributes.Serializable) == 0 || t.Namespace != null && t.Namespace.StartsWith("System") || depth >= 10
                || t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) == null) return s_Skip;
            object copy = Activator.CreateInstance(t, true);
            CopyFields(v, copy, map, depth + 1);
            return copy;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine c = new Coroutine(owner, routine);
            s_Coroutines.Add(c);
            Advance(c);
            return c;
        }

        static void Advance(Coroutine c)
        {
            c.m_Pass = s_Pass;
            bool more;
            try { more = c.m_Routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more) { Finish(c); return; }
            object y = c.m_Routine.Current;
            if (y is IEnumerator) y = StartCoroutine(c.m_Owner, (IEnumerator)y);
            c.m_Wait = y;
            if (y is WaitForSeconds) c.m_Until = Time.time + ((WaitForSeconds)y).m_Seconds;
            if (y is Coroutine) ((Coroutine)y).m_Waiter = c;
        }

        static void Finish(Coroutine c)
        {
            c.m_Done = true;
            s_Coroutines.Remove(c);
            Coroutine w = c.m_Waiter;
            if (w != null && !w.m_Done && w.m_Wait == c && w.m_Pass != s_Pass && w.m_Owner.m_GameObject.Running) Advance(w);
        }

        static bool Ready(Coroutine c, bool endOfFrame)
        {
            object w = c.m_Wait;
            if (w is WaitForEndOfFrame) return endOfFrame;
            if (endOfFrame) return false;
            if (w is WaitForSeconds) return Time.time >= c.m_Until;
            if (w is Coroutine) return ((Coroutine)w).m_Done;
            if (w is WWW) return ((WWW)w).isDone;
            return true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            s_Pass++;
            foreach (Coroutine c in s_Coroutines.ToArray())
            {
                if (c.m_Done || c.m_Pass == s_Pass) continue;
                if (c.m_Owner.m_Destroyed || !c.m_Owner.m_GameObject.Running) { c.m_Done = true; s_Coroutines.Remove(c); continue; }
                if (Ready(c, endOfFrame)) Advance(c);
            }
        }
    }

    public static class Time
    {
        /// <summary>Seconds of play: advances 1/30 s each Engine.Step.</summary>
        public static float time { get; internal set; }
        /// <summary>
        /// deltaTime is fixed at 1/30 s here, while Unity reports the measured length of the last
        /// frame.
        /// </summary>
        public static float deltaTime { get { return 1f / 30f; } }
    }

    public class YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour m_Owner;
        internal readonly IEnumerator m_Routine;
        internal object m_Wait;
        internal float m_Until;
        internal bool m_Done;
        internal int m_Pass;
        internal Coroutine m_Waiter;
        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { m_Owner = owner; m_Routine = routine; }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float m_Seconds;
        public WaitForSeconds(float seconds) { m_Seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
}
