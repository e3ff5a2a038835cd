/*
 * Connects the SDK hooks to a Java-side talderio SDK through the current Unity activity, and
 * reports roles and purchases to the talderio web API and the game server. main_init must run
 * first, because it fetches the activity that the Java calls go through. buy_cash starts a Google
 * purchase and turns on listening, and update then drains the activity's event queue, turning each
 * finished purchase into a server message. Entering a server fetches the purchases that are still
 * open over HTTP and sends them the same way.
 */
using UnityEngine;
using System.Collections;

public class sdk_android_talderio : sdk_base {

    /// <summary>
    /// Set by main_init; the getters return empty strings while it is null, but the purchase,
    /// login-start and queue calls use it unchecked.
    /// </summary>
    AndroidJavaClass _jc;
    AndroidJavaObject _jo;

    string _lastResult;
    delegate void cb_func(WWW w);

    /// <summary>
    /// Set to 1 after login_test first succeeds.
    /// </summary>
    int _firstLogin;
    /// <summary>
    /// Nonzero while the Java event queue is being drained; set by buy_cash, reset by update.
    /// </summary>
    int _isListen;

    /// <summary>
    /// Single pending response handler; a later request replaces it, and WaitForRequest clears it
    /// after each response, successful or not.
    /// </summary>
    cb_func _cb;

    public sdk_android_talderio(){ }

    //角色資料

    string GetAccount() {
        if (_jo == null) return string.Empty;
        return _jo.Call<string>("GetAccount");
    }
    string GetGameID() {
        if (_jo == null) return string.Empty;
        return _jo.Call<string>("GetGameID");
    }
    string GetFacebookID() {
        if (_jo == null) return string.Empty;
        return _jo.Call<string>("GetFacebookID");
    }
    string GetCharacterID(){
        return PlayerData.Init().GUID.ToString();
    }
    /// <summary>
    /// The checksum covers the fixed server id and the player GUID.
    /// </summary>
    string GetCheckSum() {
        if (_jo == null) return string.Empty;
        return _jo.Call<string>("GetCheckSum", GetServerID(), GetCharacterID());
    }
    string GetServerID()
    {
        return "NT_001";
    }

    void CreateCharacter() {
        var tmp_post = new System.Collections.Generic.Dictionary<string, string>();
        tmp_post["playerid"] = GetAccount();
        tmp_post["gameid"] = GetGameID();
        tmp_post["serverid"] = GetServerID();
        tmp_post["roleid"] = GetCharacterID();
        tmp_post["checksum"] = GetCheckSum();
        POST("https://api.talderio.com.tw/api/1_0/general/CreateRole.aspx", tmp_post, false);
    }

    /// <summary>
    /// Sends the pairs as form fields; when wait is true, Main runs WaitForRequest as a coroutine,
    /// which calls the pending _cb on success.
    /// </summary>
    public WWW POST(string url, System.Collections.Generic.Dictionary<string, string> post, bool wait) {
            WWWForm form = new WWWForm();
            foreach (var key_val in post)
            {
                Debug.Log(key_val.Key + "=" + key_val.Value);
                form.AddField(key_val.Key, key_val.Value);
            }

            var w = new WWW(url, form);
            if (wait)
                Main.MainCoroutine(WaitForRequest(w));
            else
                WaitForRequest(w);
            return w;
    }

    IEnumerator WaitForRequest(WWW www)
    {
        yield return www;
        if (www.error == null)//WWW 完成
        {
            Debug.Log("WWW Ok!: " + www.text);
            _lastResult = www.text;
            if (_cb != null)
                _cb(www);
        }
        else//WWW 不完成
        {
            Debug.Log("WWW Error: " + www.error);
            _lastResult = www.error;
        }

        // Also cleared on error, so a failed request drops its handler without calling it.
        _cb = null;
    }

    public override void main_init() {

        _jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        _jo = _jc.GetStatic<AndroidJavaObject>("currentActivity");

        _lastResult = "null";
        _firstLogin = 0;
    }

    void GoogleBuy(string productID) {
	    Debug.Log ("unity GoogleBuy:"+productID);
        _jo.Call("google_buy", GetServerID(), GetCharacterID(), productID);
    }

    public override void ui_login_start() {
        _jo.Call("Start_taldeRioSDK");
    }

    /// <summary>
    /// Returns 1 only on the first call where an account is available; every later call returns 0.
    /// </summary>
    public override int login_test() {
        if (login() == 0)
        {
            return 0;
        }

        if (_firstLogin != 0)
        {
            return 0;
        }


        _firstLogin = 1;

        return 1;
    }

    public override int login() {

        if (GetAccount() == string.Empty)
            return 0;

        return 1;
    }
    public override void enter_server()
    {
        CreateCharacter();

        var tmp_post = new System.Collections.Generic.Dictionary<string, string>();
        tmp_post["playerid"] = GetAccount();
        tmp_post["gameid"] = GetGameID();
        tmp_post["serverid"] = GetServerID();
        tmp_post["roleid"] = GetCharacterID();
        tmp_post["checksum"] = _jo.Call<string>("GetCheckSum3", GetServerID(),GetCharacterID());

        _cb = finish_incomplete;
        POST("https://api.talderio.com.tw/api/1_0/general/RequestIncompletePurchase.aspx", tmp_post, true); 
    }
    void finish_incomplete(WWW w)
    {
        JSONObject json = new JSONObject(w.text);
        // Does nothing unless the reply has both errorCode and scode and errorCode is 0.
        if (!json.HasField("errorCode"))
            return;

        if (!json.HasField("scode"))
            return;

        if (json["errorCode"].n != 0)
            return;

        // Example: scode A,B, splits into A, B and an empty entry; the empty entry is skipped, so
        // two messages go out.
        var strs = json["scode"].str.Split(',');
        for (int i = 0; i < strs.Length; ++i)
        {
            RNet_taldeRioPurchase tmp_data = new RNet_taldeRioPurchase();
            tmp_data.mcode = GetMCode();
            tmp_data.scode = strs[i];
            if (string.IsNullOrEmpty(tmp_data.scode)) 
                continue;

            tmp_data.Gameid = GetGameID();
            tmp_data.Playerid = GetAccount();
            tmp_data.Serverid = GetServerID();
            tmp_data.Roleid = GetCharacterID();
            tmp_data.Checksum = _jo.Call<string>("GetCheckSum2", tmp_data.mcode, tmp_data.scode, tmp_data.Serverid, tmp_data.Roleid);
            NetManage.Init().SendMsg_001_021(tmp_data);
        }
        
    }
    public override void register_server_account(string user, string pwd){
        // The incoming user and pwd are ignored; the account is the talderio account prefixed with
        // 92g_, sent with a fixed password and registration type 3.
        user = string.Format("92g_{0}", GetAccount());
        pwd = string.Format("YOUR_ACCOUNT_PASSWORD");
        SystemFile.Account = user;
        Debug.Log("talderio");
        Debug.Log(user);
        NetManage.Init().SendMsg_001_001(3, user, pwd);
    }
    public override void buy_cash(string productID) {
        GoogleBuy(productID);
        _isListen = 1;
    }
	public override void update()
	{
	    if (_isListen == 0)
            return;

        // d_size is the number of entries waiting in the Java event queue.
        int a = _jo.Call<int>("d_size");
        if (a == 0)
            return;

        listen_update();
        // Listening continues while entries remain and stops once the queue reports 0.
        _isListen = _jo.Call<int>("d_size");
	}
	string GetMCode()
    {
        // Joins the player GUID and the current local time, with > between them.
        return string.Format("{0}>{1}", PlayerData.Init().GUID, System.DateTime.Now.ToString());
    }
    void listen_update() {
        // Pops one entry; the string null marks an empty queue and ends the recursion.
        string a = _jo.Call<string>("d_pop",1);
        Debug.Log("talderio:" + a);
        if (a == "null")
            return ;

        if (a == "PurchaseFinished")
        {
            // A PurchaseFinished entry is followed by three more; the first two are popped only to
            // remove them, and the third is the scode.
            string a1 = _jo.Call<string>("d_pop",1);
            string a2 = _jo.Call<string>("d_pop",1);
            string scode = _jo.Call<string>("d_pop", 1);
            string mcode = GetMCode();
            
            RNet_taldeRioPurchase tmp_data = new RNet_taldeRioPurchase();
            tmp_data.mcode = mcode;
            tmp_data.scode = scode;
            tmp_data.Gameid = GetGameID();
            tmp_data.Playerid = GetAccount();
            tmp_data.Serverid = GetServerID();
            tmp_data.Roleid = GetCharacterID();
            tmp_data.Checksum = _jo.Call<string>("GetCheckSum2", mcode, scode, tmp_data.Serverid,tmp_data.Roleid);
            a = string.Format("mcode={0},scode={1},gameid={2},playerid={3},serverid={4},roleid={5},checksum={6}", tmp_data.mcode, tmp_data.scode, tmp_data.Gameid, tmp_data.Playerid, tmp_data.Serverid, tmp_data.Roleid, tmp_data.Checksum);
            Debug.Log(a);
            NetManage.Init().SendMsg_001_021(tmp_data);
        }
        // Recurses until the queue yields null, so one call drains every pending entry.
        listen_update();
    }
}
