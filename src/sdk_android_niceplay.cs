/*
 * Connects the SDK hooks to the Niceplay SDK on Android. ui_login_start opens the auth client, and
 * login_test then polls it until it reports state 2. After that, login copies the SDK's uid, token
 * and sign into SystemFile.nsplay. The two static fields carry this polling state from one call to
 * the next.
 */
using UnityEngine;

public class sdk_android_niceplay : sdk_base
{
    /// <summary>
    /// Last value from CheckLoginState; login reads credentials only when it is 2.
    /// </summary>
    public static int _loginstate = 0;
    /// <summary>
    /// While true, login_test polls the SDK; cleared when a login succeeds or login_stop runs.
    /// </summary>
    public static bool _loginlisten;

    public sdk_android_niceplay() { }


    public override void myCard_serialNumber()
    {
        NiceplaySDK.NicePlayMyCardSerialNumber(PlayerData.DB_id.ToString(), PlayerData.Init().GUID.ToString());
    }
    public override void myCard_smallPayment()
    {
        NiceplaySDK.NicePlayMyCardSmallPayment(PlayerData.DB_id.ToString(), PlayerData.Init().GUID.ToString());
    }

    public override void ui_login_start() {
        TextAsset jbytes = bundle_loader.LoadData("niceplayimage") as TextAsset;
        if (jbytes != null)
        {
            NiceplaySDK.Setimage(jbytes.ToString());
        }
        NiceplaySDK.StartNicePlayAuthClient();
        NiceplaySDK.RegisterNiceplayGCM();

        _loginlisten = true;
    }

    public override void main_init()
    {
        NiceplaySDK.Init();
    }

    public override void login_fail()
    {
        NiceplaySDK.StartNicePlayAuthClient();
    }

    public override void buy_cash(string productID)
    {
        NiceplaySDK.NiceplayGoogleIAP(productID, GLOBALCONST.GOOGLE_PUBLIC_KEY, PlayerData.DB_id.ToString(), PlayerData.Init().GUID.ToString(),string.Empty);
    }

	public override int login_test()
	{
        if (_loginlisten)
        {
            _loginstate = NiceplaySDK.CheckLoginState();
            if (_loginstate == 2)
            {
                _loginlisten = false;
                return 1;
            }
        }
		return 0;
	}
    public override void login_stop()
    {
        _loginstate = 0;
        _loginlisten = false;
    }

	public override int login() {
        // Before the login has finished, restarts the auth client, resumes polling and returns 0.
        if (_loginstate != 2)
        {
            NiceplaySDK.StartNicePlayAuthClient();
            _loginlisten = true;
            return 0; 
        }
        string uid = NiceplaySDK.GeNiceplaytUserid();
        string token = NiceplaySDK.GetNiceplaytoken();
        string sign = NiceplaySDK.Loginsign();
        Debug.Log(uid);

        SystemFile.nsplay.use = true;
        // Convert.ToInt32 throws a FormatException if the SDK's uid is not a decimal integer.
        SystemFile.nsplay.uid = System.Convert.ToInt32(uid);
        SystemFile.nsplay.token = token;
        SystemFile.nsplay.sign = sign;
        return 1;
    }
    public override void register_server_account(string user,string pwd)
    {
        // Ignores the user and pwd arguments; the account is the Niceplay account prefixed with
        // nsp_, sent with registration type 1.
        SystemFile.Account = string.Format("nsp_{0}", SystemFile.nsplay.Account);
        NetManage.Init().SendMsg_001_001(1, SystemFile.nsplay.Account, SystemFile.nsplay.Password);
    }
}
