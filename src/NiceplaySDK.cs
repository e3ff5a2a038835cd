/*
 * Passes login, payment and account queries from C# to methods on the current Android activity.
 * Init must run before any other call, because it fetches the activity that every other method
 * calls into. StartNicePlayAuthClient copies the public app ID and key into private fields. The
 * two MyCard calls send those copied values, so they belong after auth has started. An image
 * string given to Setimage is sent when auth starts, and a built-in default is used when none was
 * set.
 */
using UnityEngine;
public static class NiceplaySDK
{
    static AndroidJavaClass NiceplayJavaClass;
    static AndroidJavaObject currentActivity;
    static string NPAppID;
    static string NPapikey;
	
	/// <summary>
	/// An empty value means no image was set, and StartNicePlayAuthClient then puts Defaultimage in
	/// its place.
	/// </summary>
	static string _base64image = string.Empty;
	
	/// <summary>
	/// Fallback image string, used when Setimage was never called or was called with an empty
	/// string.
	/// </summary>
	static string Defaultimage="/9j/4AAQSkZJRgABAQEAYABgAAD/2wBDAAIBAQIBAQICAgICAgICAwUDAwMDAwYEBAMFBwYHBwcGBwcICQsJCAgKCAcHCg0KCgsMDAwMBwkODw0MDgsMDAz/2wBDAQICAgMDAwYDAwYMCAcIDAwMDAwMDAwMDAwMDAwMDAwMDAwMDAwMDAwMDAwMDAwMDAwMDAwMDAwMDAwMDAwMDAz/wAARCAABAAEDASIAAhEBAxEB/8QAHwAAAQUBAQEBAQEAAAAAAAAAAAECAwQFBgcICQoL/8QAtRAAAgEDAwIEAwUFBAQAAAF9AQIDAAQRBRIhMUEGE1FhByJxFDKBkaEII0KxwRVS0fAkM2JyggkKFhcYGRolJicoKSo0NTY3ODk6Q0RFRkdISUpTVFVWV1hZWmNkZWZnaGlqc3R1dnd4eXqDhIWGh4iJipKTlJWWl5iZmqKjpKWmp6ipqrKztLW2t7i5usLDxMXGx8jJytLT1NXW19jZ2uHi4+Tl5ufo6erx8vP09fb3+Pn6/8QAHwEAAwEBAQEBAQEBAQAAAAAAAAECAwQFBgcICQoL/8QAtREAAgECBAQDBAcFBAQAAQJ3AAECAxEEBSExBhJBUQdhcRMiMoEIFEKRobHBCSMzUvAVYnLRChYkNOEl8RcYGRomJygpKjU2Nzg5OkNERUZHSElKU1RVVldYWVpjZGVmZ2hpanN0dXZ3eHl6goOEhYaHiImKkpOUlZaXmJmaoqOkpaanqKmqsrO0tba3uLm6wsPExcbHyMnK0tPU1dbX2Nna4uPk5ebn6Onq8vP09fb3+Pn6/9oADAMBAAIRAxEAPwD9zKKKK7DnP//Z";
	
    /// <summary>
    /// Read only when StartNicePlayAuthClient runs, so it must be set before that call. A later
    /// change reaches the MyCard calls only after auth is started again.
    /// </summary>
    public static string NiceplayAPPID = "??用戶申請";
    public static string NiceplayAPIKey = "??用戶申請";
    public static void Init()
    {
        NiceplayJavaClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        currentActivity = NiceplayJavaClass.GetStatic<AndroidJavaObject>("currentActivity");
    }
	public static void Setimage( string image )
	{
		_base64image = image;
	}
    public static void StartNicePlayAuthClient()
    {
        NPAppID = NiceplayAPPID;
        NPapikey = NiceplayAPIKey;
		// Once the default is swapped in it stays in place, so later auth starts send the same
		// image unless Setimage is called again.
		if( _base64image == string.Empty )
		{
			_base64image = Defaultimage;
		}
        currentActivity.Call("StartNicePlayAuthClient", NPAppID, NPapikey, _base64image, "YOUR_APP_ID");
    }
    public static void SetNiceplayCURRENCY(string sCURRENCY)
    {
        currentActivity.Call("SetCURRENCY", sCURRENCY);

    }
    public static void RegisterNiceplayGCM()
    {
        currentActivity.Call("RegisterGCM");
    }
    public static void NiceplayGoogleIAP(string BundleID, string base64, string serverID, string Username, string info = "")
    {
        currentActivity.Call("GoogleIAP", BundleID, base64, serverID, Username, info);
    }
    public static void NicePlayMyCardSerialNumber(string ServerID, string Username)
    {
        // Sends the ID and key captured at auth start. Before StartNicePlayAuthClient has run,
        // both static fields are still null.
        currentActivity.Call("NicePlayMyCardSerialNumber", NPAppID, NPapikey, ServerID, Username);
    }
    public static void NicePlayMyCardSmallPayment(string ServerID, string Username)
    {
        currentActivity.Call("NicePlayMyCardSmallPayment", NPAppID, NPapikey, ServerID, Username);
    }
    public static string GeNiceplaytUserid()
    {
        return currentActivity.Call<string>("GetUserid");
    }
    public static string GetNiceplaytoken()
    {
        return currentActivity.Call<string>("Gettoken");
    }
    public static string Loginsign()
    {
        return currentActivity.Call<string>("LoginSign");
    }
    public static int CheckLoginState()
    {
        int i = currentActivity.Call<int>("CheckLoingState");
        return i;
    }
}
