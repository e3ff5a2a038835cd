/*
 * Connects the SDK hooks to an iOS Niceplay object created in main_init, which must run first.
 * login always reports success after copying the object's uid, token and sign into
 * SystemFile.nsplay.
 */
using UnityEngine;

public class sdk_ios_niceplay : sdk_base
{
    public niceplaysdk NPsdk;
    public sdk_ios_niceplay() { }

    public override void ui_login_start()
    {
        NPsdk._Auth9splay();
    }

    public override void main_init()
    {
		NPsdk = new niceplaysdk ();
        NPsdk.Setid(NiceplaySDK.NiceplayAPPID, NiceplaySDK.NiceplayAPIKey, "YOUR_APP_STORE_ID");
    }

    public override void login_fail()
    {
        NPsdk._Auth9splay();
    }

    public override int login()
    {
        string uid = NPsdk._getUID();
        string token = NPsdk._gettoken();
        string sign = NPsdk._getsign();
        Debug.Log(uid);

        SystemFile.nsplay.use = true;
        // Throws if the uid is not a decimal integer.
        SystemFile.nsplay.uid = System.Convert.ToInt32(uid);
        SystemFile.nsplay.token = token;
        SystemFile.nsplay.sign = sign;
        return 1;
    }
}
