/*
 * Runs the login screen. On start it downloads a server list XML for the current build and
 * compares its Game version with the local one. On a mismatch it opens an update link; otherwise
 * it fills four server slots and wires their buttons. Slot 0 holds the selected server, slots 1 to
 * 3 show entries from the Server list, and a saved last_server.xml can override slot 0. SDK login
 * reveals the slots only after a passed version check, Enter saves the choice and connects, and
 * Update polls login, handles Escape and times out a pending connection.
 */
using UnityEngine;
using System.Collections;
using System.Security;
using System;
using System.Collections.Generic;
public class UI_Login : UIBase
{
	/// <summary>
	/// Pairs one server XML element with a slot transform; apply hides the slot when there is no
	/// element, else writes the name and flag attributes into its two child labels.
	/// </summary>
	public class Serv_a
	{
		public SecurityElement	_d;
		public Transform		_tf;
		
		public void apply()
		{
			if(_d == null)
			{
				_tf.gameObject.SetActive(false);
				return;
			}
			_tf.gameObject.SetActive(true);
			UILabel l1 = _tf.FindChild("info_1").GetComponent<UILabel>();
			UILabel l2 = _tf.FindChild("Label").GetComponent<UILabel>();

			l1.text = string.Empty;
			l2.text = string.Empty;

			l1.text = _d.Attribute("name");
			l2.text = _d.Attribute("flag");
		}
	}
	
	public static UI_Login	obj = null;
	public static string	_serverName;
	public Serv_a[] _ap;
	SecurityElement	_data;
	SecurityElement	_ver;
	GameObject		_ui_all;
	/// <summary>
	/// True only when the Game element's ver attribute equals bundle_loader._VER; ButtonLoginSDK
	/// shows the server view only when this is set.
	/// </summary>
	bool			_ver_ckeck;
	/// <summary>
	/// -1 means no connection attempt is pending; otherwise Time.time when Connect ran, which
	/// Update compares against a 30 second limit.
	/// </summary>
	float			_connectTime;

	IEnumerator Start()
	{
		// Requests every character of the text resource in the dynamic font texture, so labels
		// using this font have those glyphs ready.
		TextAsset txt = (TextAsset)Resources.Load("default/U3400");
		string chineseTxt = txt.text;
		UIFont font = transform.FindChild("Label").GetComponent<UILabel>().bitmapFont;
		font.dynamicFont.RequestCharactersInTexture(chineseTxt);

		UI2DSprite us2 = transform.FindChild("2D Sprite").GetComponent<UI2DSprite>();
		us2.sprite2D = Resources.Load<Sprite>("PreLoad/loading_talderio");
		
		obj = this;
		
		_connectTime = -1;
		
		transform.FindChild("view1").gameObject.SetActive(false);
		transform.FindChild("view2").gameObject.SetActive(true);
		UIEventListener.Get(transform.FindChild("view2").FindChild("UI_INFO_02_button").gameObject).onClick = ButtonLoginSDK;
		transform.FindChild("view3").gameObject.SetActive(false);
		
		string GameVer = bundle_loader._VER;
		string _VER_A = bundle_loader._VER_A;

		Mono.Xml.SecurityParser ser_b = new Mono.Xml.SecurityParser();

		string url = "https://files.example/game/tank/android/"+GameVer+"/"+_VER_A+"/files/server.xml";
		WWW w = new WWW(url);
		yield return w;
		
		// Runs after the download ends, whether it succeeded or failed.
		sdk_final._inst.ui_login_start();

		string ss;
		if( string.IsNullOrEmpty(w.error) )
		{
			ss = w.text;
			ser_b.LoadXml(ss);
			_data = ser_b.ToXml();
			_ver = game_global.XmlGetChild(_data, "Game");
		}
		else
		{
			_ver = new SecurityElement("Game");
			_ver.AddAttribute("ver", "0.0.0.0");
			ss = string.Format("market://details?id={0}", Application.bundleIdentifier);
			_ver.AddAttribute("new_link", ss);
		}
		_ver_ckeck = _ver.Attribute("ver") == GameVer;
		// On mismatch the label is shown, the update link opened and the coroutine ends before _ap
		// is created.
		if( !_ver_ckeck )
		{
			transform.FindChild("Label").gameObject.SetActive(true);
			open_url ();
			yield break;
		}
		
		_ap = new Serv_a[4];
		
		for(int i=0 ; i<_ap.Length ; i++)
		{
			_ap[i] = new Serv_a();
		}
		
		_ap[0]._tf = transform.FindChild("view1").FindChild("Best_Server");
		_ap[1]._tf = transform.FindChild("view1").FindChild("Server_1");
		_ap[2]._tf = transform.FindChild("view1").FindChild("Server_1 (1)");
		_ap[3]._tf = transform.FindChild("view1").FindChild("Server_1 (2)");
		// No slot has an element yet, so this pass hides all four; they stay hidden if the list
		// has no children.
		for(int i=0 ; i<_ap.Length ; i++)
		{
			_ap[i].apply();
		}
		
		if(_data.Children == null)
		{
			yield break;
		}
		_data = game_global.XmlGetChild(_data, "Server");
		int j=1;
		// Walks Server children from last to first into slots 1 to 3; with 5 children slots 1, 2,
		// 3 get children 4, 3, 2, and with 2 children slot 3 stays null and hidden.
		for(int i=_data.Children.Count-1 ; i>=0 ; i--)
		{
			_ap[j]._d = (SecurityElement) _data.Children[i];
			j++;
			if(j>3)
			{
				break;
			}
		}
		_ap[0]._d = _ap[1]._d;
		
		// A saved entry is swapped for the listed element with the same name, so the saved ip is
		// not reused; if no name matches, slot 1 is selected instead.
		ss = bundle_loader.ReadFile("last_server.xml");
		if(ss!=null && ss!=string.Empty)
		{
			ser_b.LoadXml(ss);
			_ap[0]._d = ser_b.ToXml();
			
			int i;
			for(i=0 ; i<_data.Children.Count ; i++)
			{
				SecurityElement tmps = (SecurityElement) _data.Children[i];
				if(tmps.Attribute("name") == _ap[0]._d.Attribute("name"))
				{
					_ap[0]._d = tmps;
					break;
				}
			}
			
			if(i == _data.Children.Count)
			{
				_ap[0]._d = _ap[1]._d;
			}
		}
		
		for(int i=0 ; i<_ap.Length ; i++)
		{
			_ap[i].apply();
		}
		
		UIEventListener.Get(_ap[1]._tf.gameObject).onClick = ButtonServ1;
		UIEventListener.Get(_ap[2]._tf.gameObject).onClick = ButtonServ2;
		UIEventListener.Get(_ap[3]._tf.gameObject).onClick = ButtonServ3;

		Transform tf = transform.FindChild("view1").FindChild("UI_INFO_01_button");
		UIEventListener.Get(tf.gameObject).onClick = ButtonEnter;
		tf = transform.FindChild("view1").FindChild("UI_INFO_02_button");
		UIEventListener.Get(tf.gameObject).onClick = ButtonViewAllServer;
		tf = transform.FindChild("view1").FindChild("UI_INFO_03_button");
		UIEventListener.Get(tf.gameObject).onClick = ButtonQuit;
		
		// The all-servers panel starts hidden and gets the Server element and a back-reference to
		// this screen.
		_ui_all = (GameObject) Instantiate(bundle_loader.LoadUI("mb_0143"));
		_ui_all.transform.parent = transform;
		_ui_all.transform.localPosition = new Vector3(1,1,1);
		_ui_all.transform.localScale = new Vector3(1,1,1);
		UI_AllServer all = _ui_all.GetComponent<UI_AllServer>();
		all._data = _data;
		all._pl = this;
		_ui_all.SetActive(false);
	}

	void open_url()
	{
		string tmp = Application.bundleIdentifier;
		Application.OpenURL(_ver.Attribute("new_link"));
	}
	
	void ButtonViewAllServer (GameObject button)
	{
		_ui_all.SetActive(true);
	}
	
	public	void ButtonLoginSDK (GameObject button)
	{
		// Proceeds only when the SDK login call returns 1.
		if(sdk_final._inst.login()!=1) return;
		if(_ver_ckeck)
		{
			transform.FindChild("view1").gameObject.SetActive(true);
			transform.FindChild("view2").gameObject.SetActive(false);
		}
	}

	public void ButtonEnter(GameObject button)
	{
		if(_ap[0]._d == null)
			return;

		// The first space-separated word of the name, lowercased, becomes _serverName, e.g. "Alpha
		// 01" gives "alpha"; the whole element is saved so the next start can restore it.
		string[] st = _ap[0]._d.Attribute("name").Split(' ');
		string tmp = st[0].ToLower();
		_serverName = tmp;
		bundle_loader.SaveFile("last_server.xml", _ap[0]._d.ToString());
		
		tmp = _ap[0]._d.Attribute("ip");
		Connect(tmp);
	}
	
	void ButtonQuit(GameObject button)
	{
		Application.Quit();
	}
	
	/// <summary>
	/// Each slot button copies its element into slot 0 and redraws it; the copied element may be
	/// null, which hides slot 0.
	/// </summary>
	void ButtonServ1(GameObject button)
	{
		_ap[0]._d = _ap[1]._d;
		_ap[0].apply();
	}
	
	void ButtonServ2(GameObject button)
	{
		_ap[0]._d = _ap[2]._d;
		_ap[0].apply();
	}
	
	void ButtonServ3(GameObject button)
	{
		_ap[0]._d = _ap[3]._d;
		_ap[0].apply();
	}
	
	void Update()
	{
		if( Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor )
		{
			if(Input.GetKey(KeyCode.Escape))
			{
				// While connecting (view3 shown) Escape is ignored; otherwise it returns to the
				// SDK login view and stops the SDK login.
				if(transform.FindChild("view3").gameObject.activeSelf)
				{
					return;
				}
				if(_ui_all != null)
					_ui_all.SetActive(false);
				transform.FindChild("view1").gameObject.SetActive(false);
				transform.FindChild("view2").gameObject.SetActive(true);
				sdk_final._inst.login_stop();
				return;
			}
		}

		// Polled every frame, so a login finished on the SDK side takes the same path as the
		// button.
		if(sdk_final._inst.login_test() == 1)
		{
			ButtonLoginSDK (null);
		}
		
		if(_connectTime != -1)
		{
			// After 30 seconds the timer is cleared, view2 is shown again over view3, a page is
			// opened and the socket closed.
			if(Time.time - _connectTime >= 30.0f)
			{
				_connectTime = -1;
				transform.FindChild("view2").gameObject.SetActive(true);

				Application.OpenURL(@"https://www.facebook.com/example-game-page/?ref=hl");
				NetManage.CloseSocket();
			}
		}

		// Once the player has a non-zero level the screen deactivates itself, which also stops
		// this polling.
		if(PlayerData.Lv != 0)
			gameObject.SetActive(false);
	}

	public void Connect(string ip) 
	{
		game_global._language = string.Empty;
		
		// An empty ip selects the local host and the parameterless StartConnect; either way a
		// connection starts only when none is open.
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

		_ui_all.SetActive(false);
		_connectTime = Time.time;
		
		transform.FindChild("view1").gameObject.SetActive(false);
		transform.FindChild("view2").gameObject.SetActive(false);
		transform.FindChild("view3").gameObject.SetActive(true);
	}
}
