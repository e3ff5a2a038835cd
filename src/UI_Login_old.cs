/*
 * An older login screen. Start wires only btn_login1 (to ButtonClickX, which connects to a fixed
 * host) and hides the other buttons. Connect switches to the loading view, sets the language from
 * checkboxes and starts the connection. Update starts data loading once, when NetManage signals,
 * and shows download counts.
 */
using UnityEngine;

public class UI_Login_old : UIBase
{
	GameObject	_view1	= null;
	GameObject	_view2	= null;
	public static UI_Login_old	obj = null;
	UILabel _txtDownload = null;
	int 	_count;
	
	void Start()
	{
		obj = this;
		
		_view1 = transform.FindChild("view1").gameObject;
		_view2 = transform.FindChild("view2").gameObject;
		
		UIButton but = _view1.FindChild("btn_login1").GetComponent<UIButton>();
		UIEventListener.Get(but.gameObject).onClick = ButtonClickX;
		but = _view1.FindChild("btn_login2").GetComponent<UIButton>();
		but.gameObject.SetActive(false);
		but = _view1.FindChild("btn_login3").GetComponent<UIButton>();
		but.gameObject.SetActive(false);

		but = _view1.FindChild("btn").GetComponent<UIButton>();
		but.gameObject.SetActive(false);

		_txtDownload = _view2.FindChild("Loading").FindChild("Label").GetComponent<UILabel>();
		_view1.SetActive(true);
		_view2.SetActive(false);
		_count = 0;
	}

	public void Connect(string ip) 
	{
		_view1.SetActive(false);
		_view2.SetActive(true);

		// The cn checkbox is read last, so it wins if both are set; if neither is set, _language
		// is left unchanged.
		UIToggle tog = _view1.FindChild("Checkbox lang default").GetComponent<UIToggle>();
		if(tog.value)
		{
			game_global._language = string.Empty;
		}
		tog = _view1.FindChild("Checkbox lang cn").GetComponent<UIToggle>();
		if(tog.value)
		{
			game_global._language = "cn";
		}

		if(ip == string.Empty)
		{
			game_global._serverHost = "127.0.0.1";
			if(!NetManage.Connected) NetManage.StartConnect();
		}
		else
		{
			game_global._serverHost = ip;
			if(!NetManage.Connected) NetManage.StartConnect(ip);
		}
	}
	
	void Update()
	{
		// _count makes StartLoadData start only once, even if _startLoader is set again.
		if( NetManage.Init()._startLoader!=0 && _count==0 )
		{
			NetManage.Init()._startLoader = 0;
			_count++;
			Main.MainCoroutine(Main.StartLoadData());
		}
		
		if(_view2.activeSelf && _txtDownload!=null)
		{
			_txtDownload.text = string.Format("正在讀取遊戲資料...{0} / {1}", bundle_loader._downloadCurr, bundle_loader._downloadCount);
		}
	}
	
	void ButtonClick(GameObject button)
	{
		Connect(string.Empty);
	}

	void ButtonClick1(GameObject button)
	{
		Connect ("203.0.113.10");
	}
	
	void ButtonClick2(GameObject button)
	{
		Connect ("192.168.1.13");
	}
	
	void ButtonClick3(GameObject button)
	{
		Connect ("192.168.1.8");
	}

	void ButtonClickX(GameObject button)
	{
		Connect ("203.0.113.11");
	}
}
