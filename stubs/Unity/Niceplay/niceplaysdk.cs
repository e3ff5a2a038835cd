// Stand-in for the Niceplay (9splay) iOS sign-in binding: one local account (GAME_ACCOUNT, default guest), empty token and sign.
using System;

public class niceplaysdk
{
    public void Setid(string appId, string apiKey, string appStoreId) { }

    public void _Auth9splay() { }

    public string _getUID()
    {
        string account = Environment.GetEnvironmentVariable("GAME_ACCOUNT");
        return string.IsNullOrEmpty(account) ? "guest" : account;
    }

    public string _gettoken() { return ""; }

    public string _getsign() { return ""; }
}
