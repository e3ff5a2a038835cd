/*
 * Keeps the login account and password in PlayerPrefs. The static fields load once, when the class
 * is first used, and are empty if nothing was saved. Later changes stay in memory until
 * SavePlayerPrefab writes and flushes them.
 */
using UnityEngine;

// 本機保存的帳號與密碼 (PlayerPrefs)
public static class SystemFile
{
    // Niceplay 登入結果
    public class NsPlay
    {
        public bool use;
        public int uid;
        public string token;
        public string sign;

        // 向自己的 server 登入用: 帳號是 Niceplay 的 uid, 密碼是它給的 token
        public string Account { get { return uid.ToString(); } }
        public string Password { get { return token; } }
    }

    public static string Account = PlayerPrefs.GetString("Account", string.Empty);
    public static string Password = PlayerPrefs.GetString("Password", string.Empty);
    public static NsPlay nsplay = new NsPlay();

    public static void SavePlayerPrefab()
    {
        PlayerPrefs.SetString("Account", Account);
        PlayerPrefs.SetString("Password", Password);
        PlayerPrefs.Save();
    }
}
