// Stand-in for JSONObject (Defective Studios' "JSON Object" Unity asset): a small JSON tree, parser and writer.
using System.Collections.Generic;
using System.Globalization;
using System.Text;

public class JSONObject
{
    public enum Type { NULL, STRING, NUMBER, OBJECT, ARRAY, BOOL }

    public Type type = Type.NULL;
    public List<JSONObject> list;
    public List<string> keys;
    public string str;  // kept as written between the quotes, escapes and all, like the asset does
    public double n;
    bool b;

    public JSONObject(Type t)
    {
        type = t;
        if (t == Type.ARRAY || t == Type.OBJECT) list = new List<JSONObject>();
        if (t == Type.OBJECT) keys = new List<string>();
    }

    public JSONObject(string str, int maxDepth = -2, bool storeExcessLevels = false, bool strict = false)
    {
        if (str == null) return;
        int i = 0;
        try
        {
            JSONObject v = Parse(str, ref i);
            type = v.type; list = v.list; keys = v.keys; this.str = v.str; n = v.n; b = v.b;
        }
        catch (System.Exception) { type = Type.NULL; }  // the asset too leaves bad text as a null object
    }

    JSONObject() { }

    public static JSONObject CreateStringObject(string val) { return new JSONObject { type = Type.STRING, str = val }; }

    public void Add(JSONObject obj)
    {
        if (type != Type.ARRAY) { type = Type.ARRAY; if (list == null) list = new List<JSONObject>(); }
        list.Add(obj);
    }

    public void AddField(string name, JSONObject obj)
    {
        if (obj == null) return;
        if (type != Type.OBJECT)
        {
            if (keys == null) keys = new List<string>();
            if (type == Type.ARRAY) for (int i = 0; i < list.Count; i++) keys.Add(i.ToString());
            else if (list == null) list = new List<JSONObject>();
            type = Type.OBJECT;
        }
        keys.Add(name);
        list.Add(obj);
    }

    public void AddField(string name, string val) { AddField(name, CreateStringObject(val)); }
    public void AddField(string name, int val) { AddField(name, new JSONObject { type = Type.NUMBER, n = val }); }

    public void SetField(string name, JSONObject obj)
    {
        int i = type == Type.OBJECT ? keys.IndexOf(name) : -1;
        if (i >= 0) { keys.RemoveAt(i); list.RemoveAt(i); }
        AddField(name, obj);
    }

    public void SetField(string name, int val) { SetField(name, new JSONObject { type = Type.NUMBER, n = val }); }

    public JSONObject GetField(string name)
    {
        int i = type == Type.OBJECT ? keys.IndexOf(name) : -1;
        return i >= 0 ? list[i] : null;
    }

    public bool HasField(string name) { return type == Type.OBJECT && keys.Contains(name); }

    public JSONObject this[string index] { get { return GetField(index); } set { SetField(index, value); } }

    public JSONObject this[int index]
    {
        get { return list != null && index >= 0 && index < list.Count ? list[index] : null; }
        set { if (list != null && index >= 0 && index < list.Count) list[index] = value; }
    }

    public override string ToString()
    {
        var sb = new StringBuilder();
        Write(sb);
        return sb.ToString();
    }

    void Write(StringBuilder sb)
    {
        switch (type)
        {
            case Type.STRING: sb.Append('"').Append(str).Append('"'); break;
            case Type.NUMBER: sb.Append(n.ToString(CultureInfo.InvariantCulture)); break;
            case Type.BOOL: sb.Append(b ? "true" : "false"); break;
            case Type.OBJECT:
            case Type.ARRAY:
                sb.Append(type == Type.OBJECT ? '{' : '[');
                for (int i = 0; i < list.Count; i++)
                {
                    if (i > 0) sb.Append(',');
                    if (type == Type.OBJECT) sb.Append('"').Append(keys[i]).Append("\":");
                    list[i].Write(sb);
                }
                sb.Append(type == Type.OBJECT ? '}' : ']');
                break;
            default: sb.Append("null"); break;
        }
    }

    static void Skip(string s, ref int i) { while (i < s.Length && char.IsWhiteSpace(s[i])) i++; }

    static string ReadString(string s, ref int i)
    {
        int start = ++i;
        while (s[i] != '"') i += s[i] == '\\' ? 2 : 1;
        return s.Substring(start, i++ - start);
    }

    static JSONObject Parse(string s, ref int i)
    {
        Skip(s, ref i);
        char c = s[i];
        if (c == '{' || c == '[')
        {
            var o = new JSONObject(c == '{' ? Type.OBJECT : Type.ARRAY);
            char end = c == '{' ? '}' : ']';
            i++;
            Skip(s, ref i);
            if (s[i] == end) { i++; return o; }
            while (true)
            {
                if (c == '{')
                {
                    Skip(s, ref i);
                    o.keys.Add(ReadString(s, ref i));
                    Skip(s, ref i);
                    if (s[i++] != ':') throw new System.FormatException();
                }
                o.list.Add(Parse(s, ref i));
                Skip(s, ref i);
                if (s[i] == end) { i++; return o; }
                if (s[i++] != ',') throw new System.FormatException();
            }
        }
        if (c == '"') return CreateStringObject(ReadString(s, ref i));
        int j = i;
        while (j < s.Length && ",}] \t\r\n".IndexOf(s[j]) < 0) j++;
        string w = s.Substring(i, j - i);
        i = j;
        if (w == "null") return new JSONObject();
        if (w == "true" || w == "false") return new JSONObject { type = Type.BOOL, b = w == "true" };
        return new JSONObject { type = Type.NUMBER, n = double.Parse(w, CultureInfo.InvariantCulture) };
    }
}
