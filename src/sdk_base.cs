/*
 * Provides the default behaviour for every SDK hook: login succeeds at once, login_test returns 0,
 * a failed login reopens the login UI, and registration sends the saved account. sdk_final._inst
 * holds the single shared instance, a talderio Android implementation.
 */
using UnityEngine;
/// <summary>
/// sdk就是,在我們資料還沒確認前的過渡期
/// </summary>
public class sdk_base {

    public sdk_base() { }

	public virtual void main_init() { }

    public virtual void ui_login_start() { }

    public virtual void myCard_smallPayment() {}
    public virtual void myCard_serialNumber() { }

    /// <summary>
    /// Returns 1 when credentials are ready; subclasses return 0 while they are not.
    /// </summary>
    public virtual int login() { return 1; }
	public virtual int login_test() { return 0; }
    public virtual void login_stop() { }
    public virtual void login_fail()
    {
        UIManage.OpenUI("UI_Login");
    }
    public virtual void buy_cash(string productID) {
        Debug.Log("unity editor buy_cash :" + productID);
    }
    public virtual void create_character() { }

    public virtual void enter_server() { }

    public virtual void register_server_account(string user, string pwd)
    {
        //連到我們自己的server註冊login
        NetManage.Init().SendMsg_001_001(0, SystemFile.Account, SystemFile.Password);
    }

	public virtual void update(){
	}
}
public static class sdk_final
{
    public static sdk_base _inst = new sdk_android_talderio();
}
