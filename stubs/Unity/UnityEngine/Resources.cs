// Stand-in for UnityEngine.Resources, AssetBundle and Caching: assets are files (Resources folder) or zip entries (bundles).
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    public static class Resources
    {
        static string s_Folder;
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();
        static SortedDictionary<string, string> s_Index;

        /// <summary>Stand-in only: the Resources folder; default Resources/ beside the program.</summary>
        public static string folder
        {
            get { return s_Folder ?? Path.Combine(AppContext.BaseDirectory, "Resources"); }
            set { s_Folder = value; Clear(); }
        }

        /// <summary>The asset at this path (without extension, any letter case), or null.</summary>
        public static Object Load(string path) { return Load(path, null); }
        public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }

        static Object Load(string path, Type type)
        {
            string file;
            return Index().TryGetValue(path.Replace('\\', '/').Trim('/').ToLowerInvariant(), out file) ? Asset(file, type) : null;
        }

        /// <summary>The assets of this type in the folder at this path (and below).</summary>
        public static Object[] LoadAll(string path, Type systemTypeInstance)
        {
            string key = path.Replace('\\', '/').Trim('/').ToLowerInvariant();
            var list = new List<Object>();
            foreach (KeyValuePair<string, string> kv in Index())
            {
                if (kv.Key != key && !kv.Key.StartsWith(key + "/")) continue;
                Object o = Asset(kv.Value, systemTypeInstance);
                if (o != null && systemTypeInstance.IsInstanceOfType(o)) list.Add(o);
            }
            return list.ToArray();
        }

        /// <summary>
        /// UnloadUnusedAssets frees nothing here and only returns a new AsyncOperation, unlike
        /// Unity, which unloads assets that nothing references any more.
        /// </summary>
        public static AsyncOperation UnloadUnusedAssets() { return new AsyncOperation(); }

        /// <summary>Path without extension, lower case -> file (read once; Engine.Reset reads the folder again).</summary>
        static SortedDictionary<string, string> Index()
        {
            if (s_Index != null) return s_Index;
            s_Index = new SortedDictionary<string, string>(StringComparer.Ordinal);
            string d = folder;
            if (!Directory.Exists(d)) return s_Index;
            foreach (string f in Directory.GetFiles(d, "*", SearchOption.AllDirectories))
            {
                string rel = Path.GetRelativePath(d, f).Replace('\\', '/');
                string key = rel.Substring(0, rel.Length - Path.GetExtension(rel).Length).ToLowerInvariant();
                if (!s_Index.ContainsKey(key) || string.CompareOrdinal(f, s_Index[key]) < 0) s_Index[key] = f;
            }
            return s_Index;
        }

        internal static void Clear() { s_Cache.Clear(); s_Index = null; }

        static Object Asset(string file, Type type)
        {
            string ext = Path.GetExtension(file);
            string key = file + "|" + Make.Kind(ext, type).Name;
            Object o;
            if (!s_Cache.TryGetValue(key, out o))
                s_Cache[key] = o = Make.Asset(Path.GetFileNameWithoutExtension(file), ext, File.ReadAllBytes(file), type);
            return Make.As(o, type);
        }
    }

    public class AsyncOperation : YieldInstruction { }

    public sealed class AssetBundle : Object
    {
        readonly List<string> m_Names = new List<string>();
        readonly Dictionary<string, KeyValuePair<string, byte[]>> m_Entries = new Dictionary<string, KeyValuePair<string, byte[]>>(StringComparer.OrdinalIgnoreCase);
        readonly Dictionary<string, Object> m_Loaded = new Dictionary<string, Object>(StringComparer.OrdinalIgnoreCase);

        AssetBundle() { }

        /// <summary>Opens a bundle: a zip whose entries are its assets, by file name without extension.</summary>
        public static AssetBundle CreateFromMemoryImmediate(byte[] binary)
        {
            AssetBundle ab = new AssetBundle();
            using (ZipArchive zip = new ZipArchive(new MemoryStream(binary), ZipArchiveMode.Read))
                foreach (ZipArchiveEntry e in zip.Entries)
                {
                    if (e.Name.Length == 0) continue;
                    MemoryStream m = new MemoryStream();
                    using (Stream s = e.Open()) s.CopyTo(m);
                    string n = Path.GetFileNameWithoutExtension(e.Name);
                    if (!ab.m_Entries.ContainsKey(n)) ab.m_Names.Add(n);
                    ab.m_Entries[n] = new KeyValuePair<string, byte[]>(Path.GetExtension(e.Name), m.ToArray());
                }
            return ab;
        }

        public Object mainAsset { get { return m_Names.Count > 0 ? LoadAsset(m_Names[0]) : null; } }
        public Object LoadAsset(string name) { return LoadAsset(name, null); }
        public T LoadAsset<T>(string name) where T : Object { return LoadAsset(name, typeof(T)) as T; }

        public Object[] LoadAllAssets()
        {
            Object[] all = new Object[m_Names.Count];
            for (int i = 0; i < all.Length; i++) all[i] = LoadAsset(m_Names[i]);
            return all;
        }

        Object LoadAsset(string name, Type type)
        {
            KeyValuePair<string, byte[]> e;
            if (!m_Entries.TryGetValue(name, out e)) return null;
            string key = name + "|" + Make.Kind(e.Key, type).Name;
            Object o;
            if (!m_Loaded.TryGetValue(key, out o))
                m_Loaded[key] = o = Make.Asset(m_Names.Find(n => string.Equals(n, name, StringComparison.OrdinalIgnoreCase)), e.Key, e.Value, type);
            return Make.As(o, type);
        }

        /// <summary>Frees the bundle's files; with true, what was loaded from it goes too.</summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            m_Names.Clear();
            m_Entries.Clear();
            if (unloadAllLoadedObjects) m_Loaded.Clear();
        }
    }

    public static class Caching
    {
        /// <summary>Nothing is cached here: downloads are read anew.</summary>
        public static bool CleanCache() { return true; }
    }

    /// <summary>Makes an asset from a file: .prefab a placeholder prefab, .bytes/.txt/.xml/.lua a TextAsset, else blank art.</summary>
    internal static class Make
    {
        internal static Type Kind(string ext, Type type)
        {
            switch (ext.ToLowerInvariant())
            {
                case ".prefab": return typeof(GameObject);
                case ".bytes": case ".txt": case ".xml": case ".lua": return typeof(TextAsset);
            }
            bool other = type != null && typeof(Object).IsAssignableFrom(type) && !type.IsAbstract && type != typeof(GameObject)
                && !type.IsAssignableFrom(typeof(Texture2D)) && !typeof(Component).IsAssignableFrom(type) && type != typeof(TextAsset);
            return other ? type : typeof(Texture2D);
        }

        internal static Object Asset(string name, string ext, byte[] bytes, Type type)
        {
            Type kind = Kind(ext, type);
            Object o;
            if (kind == typeof(GameObject)) return Placeholder.Prefab(name, TextAsset.Text(bytes));
            if (kind == typeof(TextAsset)) return new TextAsset(name, bytes);
            Texture2D tex = new Texture2D(0, 0);
            tex.LoadImage(bytes);
            if (kind == typeof(Texture2D)) o = tex;
            else if (kind == typeof(Sprite)) o = Sprite.Create(tex, new Rect(0, 0, tex.width, tex.height), new Vector2(0.5f, 0.5f));
            else o = (Object)Activator.CreateInstance(kind, true);
            o.name = tex.name = name;
            return o;
        }

        /// <summary>The asset as the type asked; a prefab asked as a component gives that component of its root.</summary>
        internal static Object As(Object o, Type type)
        {
            if (type == null || type.IsInstanceOfType(o)) return o;
            GameObject g = o as GameObject;
            return g != null && typeof(Component).IsAssignableFrom(type) ? g.GetComponent(type) : null;
        }
    }
}
