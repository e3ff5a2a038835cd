/*
 * Small helpers: FindChild lets a GameObject or Component call Transform.FindChild, ToInt gives 0
 * for text that int.TryParse rejects, and ToByteArray returns UTF-8 bytes.
 */
using UnityEngine;

public static class Extension
{
    // 名稱或 "a/b/c" 路徑的子物件
    public static Transform FindChild(this GameObject go, string name)
    {
        return go.transform.FindChild(name);
    }

    public static Transform FindChild(this Component c, string name)
    {
        return c.transform.FindChild(name);
    }

    public static int ToInt(this string s)
    {
        int n;
        return int.TryParse(s, out n) ? n : 0;
    }

    public static byte[] ToByteArray(string s)
    {
        return System.Text.Encoding.UTF8.GetBytes(s);
    }
}
