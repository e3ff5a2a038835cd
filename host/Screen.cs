// The scene as Unity's scene file had it, and the text screen: show, click, type, wait.
using System.Collections.Generic;
using System.Diagnostics;
using System.Text;
using System.Threading;
using UnityEngine;

namespace Host
{
    public static class Screen
    {
        public const float FrameTime = 1f / 30;

        // the scene's root objects: Main, the NGUI root with its camera, and the loading screen under it
        public static void Build()
        {
            Engine.Reset();
            var main = new GameObject("Main");
            var root = new GameObject("UI Root(2dUI)");
            Child(root, "Camera").AddComponent<Camera>();
            GameObject loading = Child(root, "UI_Loading");
            Child(loading, "2D Sprite").AddComponent<UI2DSprite>();
            Child(loading, "01").AddComponent<UITexture>();
            Child(loading, "02").AddComponent<UITexture>();
            Child(Child(loading, "03").AddComponent<UITexture>().gameObject, "Label").AddComponent<UILabel>();
            Child(loading, "ver").AddComponent<UILabel>();
            // as a scene loads: every object is there before the first Awake
            Add(main, System.Type.GetType("Main, Game"));
            Add(loading, System.Type.GetType("UI_Loading, Game"));
        }

        static GameObject Child(GameObject parent, string name)
        {
            var go = new GameObject(name);
            go.transform.parent = parent.transform;
            return go;
        }

        static void Add(GameObject go, System.Type behaviour)
        {
            if (behaviour != null) go.AddComponent(behaviour);
        }

        // runs frames at about 30 a second for that long (at least one)
        public static void Wait(float seconds)
        {
            var clock = Stopwatch.StartNew();
            for (int frame = 1; ; frame++)
            {
                Engine.Step();
                if (Application.quitRequested) return;
                int ms = (int)(frame * FrameTime * 1000 - clock.ElapsedMilliseconds);
                if (ms > 0) Thread.Sleep(ms);
                if (clock.Elapsed.TotalSeconds >= seconds - 0.001) return;
            }
        }

        // one command line: show, click PATH, type PATH TEXT, wait SECONDS
        public static string Run(string line)
        {
            string[] w = line.Trim().Split(' ', 2);
            string arg = w.Length > 1 ? w[1].Trim() : "";
            switch (w[0])
            {
                case "show": return Show();
                case "click": return Click(arg);
                case "type":
                    // names hold spaces: the path is the first part of the line that names one object
                    string err;
                    for (int i = arg.IndexOf(' '); i > 0; i = arg.IndexOf(' ', i + 1))
                        if (Find(arg.Substring(0, i), out err) != null) return Type(arg.Substring(0, i), arg.Substring(i + 1));
                    return Type(arg, "");
                case "wait":
                    float s;
                    if (!float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out s)) return "wait SECONDS";
                    Wait(s);
                    return "";
                case "": return "";
                default: return "commands: show, click PATH, type PATH TEXT, wait SECONDS, quit";
            }
        }

        // the active objects, one a line, indented by depth, with what a player sees on them
        public static string Show()
        {
            var sb = new StringBuilder();
            foreach (var o in Active())
            {
                sb.Append(' ', 2 * o.Depth).Append(o.Key);
                foreach (Component c in Own(o.Go))
                {
                    if (c is UILabel l) sb.Append(" \"").Append(Flat(l.text)).Append('"');
                    else if (c is UIInput i) sb.Append(" input=\"").Append(Flat(i.value)).Append('"');
                    else if (c is UIToggle t) sb.Append(t.value ? " [x]" : " [ ]");
                    else if (c is UIProgressBar p) sb.Append(" bar=").Append((int)System.Math.Round(p.value * 100)).Append('%');
                    else if (c is UISprite s && s.spriteName != null) sb.Append(" sprite=").Append(s.spriteName);
                    else if (c is UITexture x && x.mainTexture != null) sb.Append(" texture=").Append(x.mainTexture.name);
                    else if (c is UI2DSprite d && d.sprite2D != null) sb.Append(" sprite=").Append(d.sprite2D.name);
                    else if (c is UIButton b && !b.isEnabled) sb.Append(" (disabled)");
                }
                sb.Append('\n');
            }
            return sb.ToString();
        }

        // a tap: NGUI's camera sends OnClick to the object's behaviours (UIEventListener, UIToggle, the game's own)
        public static string Click(string path)
        {
            string err;
            GameObject go = Find(path, out err);
            if (go == null) return err;
            UIButton b = Own<UIButton>(go);
            if (b != null && !b.isEnabled) return path + ": disabled";
            go.SendMessage("OnClick");
            return "";
        }

        // what the keyboard leaves in an input field
        public static string Type(string path, string text)
        {
            string err;
            GameObject go = Find(path, out err);
            if (go == null) return err;
            UIInput input = Own<UIInput>(go);
            if (input == null) return path + ": no input here";
            input.value = text;
            return "";
        }

        // the object's own components, without growing any on a placeholder
        static List<Component> Own(GameObject go)
        {
            return new List<Component>(go.GetComponentsInChildren<Component>(true)).FindAll(c => c.gameObject == go);
        }

        static T Own<T>(GameObject go) where T : Component
        {
            return (T)Own(go).Find(c => c is T);
        }

        static string Flat(string s) { return s.Replace("\n", "\\n"); }

        class Item { public GameObject Go; public int Depth; public string Key, Path; }

        // the active tree in order; a name shared by active siblings gets [n]
        static List<Item> Active()
        {
            var all = new List<Item>();
            var roots = new List<Transform>();
            foreach (GameObject r in Engine.Roots) roots.Add(r.transform);
            Walk(roots, 0, "", all);
            return all;
        }

        static void Walk(List<Transform> level, int depth, string prefix, List<Item> all)
        {
            var count = new Dictionary<string, int>();
            foreach (Transform t in level)
                if (t.gameObject.activeSelf) count[t.name] = count.TryGetValue(t.name, out int n) ? n + 1 : 1;
            var seen = new Dictionary<string, int>();
            foreach (Transform t in level)
            {
                if (!t.gameObject.activeSelf) continue;
                seen[t.name] = seen.TryGetValue(t.name, out int k) ? k + 1 : 1;
                string key = count[t.name] > 1 ? t.name + "[" + seen[t.name] + "]" : t.name;
                var it = new Item { Go = t.gameObject, Depth = depth, Key = key, Path = prefix + key };
                all.Add(it);
                var children = new List<Transform>();
                for (int i = 0; i < t.childCount; i++) children.Add(t.GetChild(i));
                Walk(children, depth + 1, it.Path + "/", all);
            }
        }

        // a full path as show prints it, or its end part or the object's name when that is unique
        static GameObject Find(string path, out string err)
        {
            var found = new List<Item>();
            foreach (Item it in Active())
                if (it.Path == path || it.Path.EndsWith("/" + path) || it.Go.name == path) found.Add(it);
            err = found.Count == 0 ? path + ": not on screen" : path + ": " + found.Count + " objects: " + string.Join(", ", found.ConvertAll(i => i.Path));
            return found.Count == 1 ? found[0].Go : null;
        }
    }
}
