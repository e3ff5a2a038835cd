// Stand-in for UnityEngine.Object: name, Instantiate, Destroy, and Unity's "a destroyed object equals null".
using System;

namespace UnityEngine
{
    public class Object
    {
        internal bool m_Destroyed;
        string m_Name = "";

        public virtual string name { get { return m_Name; } set { m_Name = value; } }

        public static implicit operator bool(Object exists) { return !ReferenceEquals(exists, null) && !exists.m_Destroyed; }
        public static bool operator ==(Object x, Object y) { bool a = x, b = y; return a || b ? ReferenceEquals(x, y) : true; }
        public static bool operator !=(Object x, Object y) { return !(x == y); }

        public static Object Instantiate(Object original) { return Clone(original); }
        public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original); }
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            Object o = Clone(original);
            Transform t = o is GameObject ? ((GameObject)o).transform : o is Component ? ((Component)o).transform : null;
            if (t != null) { t.position = position; t.rotation = rotation; }
            return o;
        }

        /// <summary>
        /// A null original throws NullReferenceException here, unlike Unity, which throws
        /// ArgumentException.
        /// </summary>
        static Object Clone(Object original)
        {
            if (original is GameObject) return Engine.CloneTree((GameObject)original, null);
            Component c = original as Component;
            if (c != null) { var map = new System.Collections.Generic.Dictionary<Object, Object>(); Engine.CloneTree(c.gameObject, map); return map[c]; }
            // Any other object gets a shallow memberwise copy that shares its reference fields,
            // unlike Unity, which copies serialized data.
            Object o = (Object)original.MemberwiseClone();
            o.name = original.name + "(Clone)";
            return o;
        }

        /// <summary>Removed at the end of the frame (or of the first frame at least t seconds later).</summary>
        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t) { if (obj) Engine.s_Destroy.Add(new Engine.Pending(obj, Time.time + t)); }
        public static void DestroyObject(Object obj) { Destroy(obj); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }
}
