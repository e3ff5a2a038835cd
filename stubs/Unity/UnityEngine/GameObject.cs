// Stand-in for UnityEngine.GameObject: components, active flag, Find over the scene, SendMessage.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> m_Components = new List<Component>();
        internal readonly Transform m_Transform;
        internal bool m_ActiveSelf = true;
        internal readonly bool m_Scene;   // false: an asset (prefab template), no frames run on it
        internal bool m_Grows;            // a placeholder: grows the children and components asked of it
        internal HashSet<string> m_NoGrow; // child names its prefab says it never had (the code adds them)

        public GameObject(string name) : this(name, true, null) { }

        internal GameObject(string name, bool scene, Transform parent)
        {
            this.name = name;
            m_Scene = scene;
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            m_Transform.Link(parent);
        }

        public Transform transform { get { return m_Transform; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return m_ActiveSelf; } }
        public bool activeInHierarchy
        {
            get { return m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.m_GameObject.activeInHierarchy); }
        }
        internal bool Running { get { return m_Scene && !m_Destroyed && activeInHierarchy; } }

        public void SetActive(bool value)
        {
            if (value == m_ActiveSelf) return;
            m_ActiveSelf = value;
            Engine.Refresh(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            Attach(c);
            Engine.Wake(c);
            return c;
        }

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
            if (m_Scene && c is Behaviour) Engine.s_Live.Add((Behaviour)c);
        }

        public T GetComponent<T>() { object c = GetComponent(typeof(T)); return c == null ? default(T) : (T)c; }
        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
                if (type.IsInstanceOfType(c)) return c;
            return Placeholder.GrowComponent(this, type);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var list = new List<T>();
            Collect(this, typeof(T), includeInactive, list, false);
            return list.ToArray();
        }

        internal T GetComponentInChildren<T>()
        {
            var list = new List<T>();
            Collect(this, typeof(T), false, list, true);
            return list.Count > 0 ? list[0] : default(T);
        }

        static void Collect<T>(GameObject g, Type type, bool includeInactive, List<T> list, bool first)
        {
            if (!includeInactive && !g.activeInHierarchy) return;
            foreach (Component c in g.m_Components)
                if (type.IsInstanceOfType(c)) { list.Add((T)(object)c); if (first) return; }
            foreach (Transform t in g.m_Transform.m_Children)
            {
                Collect(t.m_GameObject, type, includeInactive, list, first);
                if (first && list.Count > 0) return;
            }
        }

        /// <summary>The active object with this name in the scene, or the one at this path ("root/child/...").</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
            foreach (GameObject r in Engine.s_Roots)
            {
                if (parts.Length == 2)
                {
                    if (r.name != parts[0] || !r.m_ActiveSelf) continue;
                    Transform t = r.m_Transform.Find(parts[1]);
                    if (t != null && t.m_GameObject.activeInHierarchy) return t.m_GameObject;
                }
                else
                {
                    GameObject g = FindActive(r, name);
                    if (g != null) return g;
                }
            }
            return null;
        }

        static GameObject FindActive(GameObject g, string name)
        {
            if (!g.m_ActiveSelf) return null;
            if (g.name == name) return g;
            foreach (Transform t in g.m_Transform.m_Children)
            {
                GameObject f = FindActive(t.m_GameObject, name);
                if (f != null) return f;
            }
            return null;
        }

        /// <summary>Calls the method of this name (any visibility, no or one parameter) on every MonoBehaviour of this active object.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            if (!activeInHierarchy) return;
            // When no component has a method of this name, this stub does nothing, while Unity's
            // SendMessage logs an error by default, because its default option requires a
            // receiver.
            foreach (Component c in m_Components.ToArray())
            {
                if (!(c is MonoBehaviour)) continue;
                for (Type t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    MethodInfo m = null;
                    foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (mi.Name == methodName && mi.GetParameters().Length <= 1) { m = mi; break; }
                    if (m == null) continue;
                    Engine.Invoke(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
                    break;
                }
            }
        }
    }
}
