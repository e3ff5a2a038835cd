// Stand-in for the game's missing prefabs and scenes: placeholder objects that grow on demand (see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Text.RegularExpressions;

namespace UnityEngine
{
    /// <summary>
    /// A prefab is the text "&lt;name&gt;.prefab": a line names classes on its root ("msgbox_mail"), or a child path,
    /// its classes and public field values ("list/sort_2: itemSort _M=M_LV", values may be "quoted text").
    /// A placeholder object and every child it grows make the children (Transform.Find/FindChild) and components
    /// (GetComponent) the code asks of it; a line "!name" says the prefab had no child of that name (the code adds it),
    /// so no object of the prefab grows one.
    /// </summary>
    internal static class Placeholder
    {
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();
        static readonly Regex s_Token = new Regex("(\\S+?)=(\"[^\"]*\"|\\S*)|(\\S+)");

        internal static Transform GrowChild(Transform parent, string name)
        {
            GameObject p = parent.m_GameObject;
            if (!p.m_Grows || p.m_NoGrow.Contains(name)) return null;
            GameObject g = new GameObject(name, p.m_Scene, parent);
            g.m_Grows = true;
            g.m_NoGrow = p.m_NoGrow;
            return g.m_Transform;
        }

        internal static Component GrowComponent(GameObject g, Type type)
        {
            if (!g.m_Grows || type.IsAbstract || type == typeof(Transform) || !typeof(Component).IsAssignableFrom(type)) return null;
            return g.AddComponent(type);
        }

        /// <summary>The template object (not in the scene) the prefab text describes.</summary>
        internal static GameObject Prefab(string name, string text)
        {
            GameObject root = new GameObject(name, false, null);
            root.m_Grows = true;
            root.m_NoGrow = new HashSet<string>();
            foreach (string raw in text.Split('\n'))
            {
                string line = raw.Trim();
                if (line.StartsWith("!"))
                {
                    root.m_NoGrow.Add(line.Substring(1));
                    continue;
                }
                Transform t = root.m_Transform;
                int colon = line.IndexOf(':'), value = line.IndexOfAny(new[] { '=', '"' });
                if (colon >= 0 && (value < 0 || colon < value))
                {
                    string path = line.Substring(0, colon).Trim();
                    if (path.Length > 0) t = t.Find(path);
                    line = line.Substring(colon + 1);
                }
                Component last = null;
                foreach (Match m in s_Token.Matches(line))
                {
                    if (m.Groups[3].Success)
                    {
                        Type type = FindType(m.Groups[3].Value);
                        if (type == null) Debug.LogError("prefab " + name + ": no class " + m.Groups[3].Value);
                        else last = t.m_GameObject.GetComponent(type);
                    }
                    else if (last != null) Set(last, m.Groups[1].Value, m.Groups[2].Value.Trim('"'), root.m_Transform);
                }
            }
            return root;
        }

        /// <summary>A field of an Object type takes the object at the value's path from the prefab's root.</summary>
        static void Set(Component c, string member, string value, Transform root)
        {
            for (Type t = c.GetType(); t != null; t = t.BaseType)
            {
                const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                FieldInfo f = t.GetField(member, all);
                PropertyInfo p = f == null ? t.GetProperty(member, all) : null;
                if (f == null && (p == null || !p.CanWrite)) continue;
                Type type = f != null ? f.FieldType : p.PropertyType;
                try
                {
                    object v = typeof(Object).IsAssignableFrom(type) ? Reference(root.Find(value), type)
                        : type.IsEnum ? Enum.Parse(type, value, true) : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
                    if (f != null) f.SetValue(c, v); else p.SetValue(c, v);
                }
                catch (Exception e) { Debug.LogError("prefab value " + member + "=" + value + ": " + e.Message); }
                return;
            }
            Debug.LogError("prefab: no field " + member + " in " + c.GetType().Name);
        }

        static object Reference(Transform t, Type type)
        {
            return type == typeof(GameObject) ? (object)t.m_GameObject : t.m_GameObject.GetComponent(type);
        }

        /// <summary>A component class by name (or full name), from any loaded assembly; the game's are in "Game".</summary>
        static Type FindType(string name)
        {
            Type found;
            if (s_Types.TryGetValue(name, out found)) return found;
            try { Assembly.Load("Game"); } catch (Exception) { }
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a != typeof(Component).Assembly && !Array.Exists(a.GetReferencedAssemblies(), n => n.Name == "UnityEngine")) continue;
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
                foreach (Type t in types)
                    if (t != null && (t.Name == name || t.FullName == name) && typeof(Component).IsAssignableFrom(t)) found = t;
                if (found != null) break;
            }
            if (found != null) s_Types[name] = found;
            return found;
        }
    }
}
