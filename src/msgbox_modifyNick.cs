/*
 * A single input dialog serves seven purposes chosen by _type (0 to 6): nickname, title text,
 * creating or finding a brigade, a typed confirmation, a numeric permit, and a code entry. Start
 * reads _type once, so it must be set before Start runs. Start binds Check_button to the matching
 * Enter handler and fills the title, prompt and info labels from the string table. Any other value
 * wires only the close button. Each handler checks the input field locally, then sends a NetManage
 * request whose callback inspects the result code and usually closes the dialog. For type 0,
 * Update keeps the cooldown text current.
 */
using UnityEngine;
using DataType;

public class msgbox_modifyNick : msgbox_base
{
	public int _type;
	
	/// <summary>
	/// Remaining nickname cooldown last written into the info label. Zero means no countdown is
	/// shown. Update compares against it so the label is rebuilt only when a displayed part
	/// changes.
	/// </summary>
	public System.TimeSpan edit_nick_time = new System.TimeSpan(0);
	
	void Start()
	{
		UIButton bt;
		
		bt = transform.FindChild("X_BT").GetComponent<UIButton>();
		UIEventListener.Get(bt.gameObject).onClick = ButtonClose;
		
		if (_type == 0)
		{
			bt = transform.FindChild("Check_button").GetComponent<UIButton>();
			UIEventListener.Get(bt.gameObject).onClick = EnterNick;
			
			transform.FindChild("Title_base 1").FindChild("Info_title").GetComponent<UILabel>().text = game_global._string.UiString("292"); //"變更名字";
			transform.FindChild("Label").GetComponent<UILabel>().text = game_global._string.UiString("289"); //"輸入名字";
			
			string str;
			
			// When the cooldown has passed, string 408 fills the wait slot. Otherwise the
			// remaining days, hours and minutes are formatted with 288. For example, 1 day 2 h 30
			// min 40 s left shows 1, 2, 30, and the seconds are dropped.
			if (PlayerData.Init().ServerTime >= PlayerData.NextEditNickTime)
			{
				str = string.Format(game_global._string.UiString("287"), PlayerData.EditNickNeedCash, game_global._string.UiString("408"));
			}
			else
			{
				System.TimeSpan ts = PlayerData.NextEditNickTime - PlayerData.Init().ServerTime;
			
				str = string.Format(game_global._string.UiString("287"), PlayerData.EditNickNeedCash, string.Format(game_global._string.UiString("288"), ts.Days, ts.Hours, ts.Minutes));
			
				// Stored so Update does not redraw until the minutes value changes.
				edit_nick_time = ts;
			}
			
			str = game_global.update_new_line(str);
			
			transform.FindChild("Top_info").FindChild("info_1").GetComponent<UILabel>().text = str;
		}
		
		else if (_type == 1)
		{
			bt = transform.FindChild("Check_button").GetComponent<UIButton>();
			UIEventListener.Get(bt.gameObject).onClick = EnterName;
			
			transform.FindChild("Title_base 1").FindChild("Info_title").GetComponent<UILabel>().text = game_global._string.UiString("293"); //"變更稱號";
			transform.FindChild("Label").GetComponent<UILabel>().text = game_global._string.UiString("290"); //"輸入稱號";
			
			string str;
			
			str = game_global._string.UiString("291");
			
			str = game_global.update_new_line(str);
			
			transform.FindChild("Top_info").FindChild("info_1").GetComponent<UILabel>().text = str;
		}
		
		else if (_type == 2)
		{
			bt = transform.FindChild("Check_button").GetComponent<UIButton>();
			UIEventListener.Get(bt.gameObject).onClick = EnterCreateLengue;
			
			transform.FindChild("Title_base 1").FindChild("Info_title").GetComponent<UILabel>().text = game_global._string.UiString("2565"); //"創立軍團";
			transform.FindChild("Label").GetComponent<UILabel>().text = game_global._string.UiString("2566"); //"輸入名稱";
			
			string str;
			
			str = game_global._string.UiString("2567");
			
			str = game_global.update_new_line(str);
			
			transform.FindChild("Top_info").FindChild("info_1").GetComponent<UILabel>().text = str;
		}
		
		else if (_type == 3)
		{
			bt = transform.FindChild("Check_button").GetComponent<UIButton>();
			UIEventListener.Get(bt.gameObject).onClick = EnterFindLengue;
			
			transform.FindChild("Title_base 1").FindChild("Info_title").GetComponent<UILabel>().text = game_global._string.UiString("2568"); //"查詢軍團";
			transform.FindChild("Label").GetComponent<UILabel>().text = game_global._string.UiString("2569"); //"軍團編號";
			
			string str;
			
			str = game_global._string.UiString("2570");
			
			str = game_global.update_new_line(str);
			
			transform.FindChild("Top_info").FindChild("info_1").GetComponent<UILabel>().text = str;
		}
		
		else if (_type == 4)
		{
			bt = transform.FindChild("Check_button").GetComponent<UIButton>();
			UIEventListener.Get(bt.gameObject).onClick = EnterFreeClass;
			
			transform.FindChild("Title_base 1").FindChild("Info_title").GetComponent<UILabel>().text = game_global._string.UiString("2588");
			
			string str;
			
			str = string.Format(game_global._string.UiString("2589"), game_global._string.UiString("2591"));
			
			transform.FindChild("Label").GetComponent<UILabel>().text = str;
			
			str = game_global._string.UiString("2590");
			
			str = game_global.update_new_line(str);
			
			transform.FindChild("Top_info").FindChild("info_1").GetComponent<UILabel>().text = str;
		}
		
		else if (_type == 5)
		{
			bt = transform.FindChild("Check_button").GetComponent<UIButton>();
			UIEventListener.Get(bt.gameObject).onClick = EnterClassPower;
			
			transform.FindChild("Title_base 1").FindChild("Info_title").GetComponent<UILabel>().text = game_global._string.UiString("2592");
			transform.FindChild("Label").GetComponent<UILabel>().text = game_global._string.UiString("2593");
			
			string str;
			
			str = game_global._string.UiString("2594");
			
			str = game_global.update_new_line(str);
			
			transform.FindChild("Top_info").FindChild("info_1").GetComponent<UILabel>().text = str;
		}
		
		else if (_type == 6)
		{
			bt = transform.FindChild("Check_button").GetComponent<UIButton>();
			UIEventListener.Get(bt.gameObject).onClick = EnterCDKey;
			
			transform.FindChild("Title_base 1").FindChild("Info_title").GetComponent<UILabel>().text = game_global._string.UiString("2675");
			transform.FindChild("Label").GetComponent<UILabel>().text = game_global._string.UiString("2676");
			
			string str;
			
			str = game_global._string.UiString("2677");
			
			str = game_global.update_new_line(str);
			
			transform.FindChild("Top_info").FindChild("info_1").GetComponent<UILabel>().text = str;
		}
	}
	
	void Update()
	{
		if (_type == 0)
		{
            if (PlayerData.Init().ServerTime >= PlayerData.NextEditNickTime)
            {
                // Redraws once, when the cooldown that Start or Update last showed runs out.
                // Resetting to zero stops this branch from redrawing every frame.
                if (edit_nick_time.TotalSeconds > 0)
                {
                    edit_nick_time = new System.TimeSpan(0);
                    string str;
                    str = string.Format(game_global._string.UiString("287"), PlayerData.EditNickNeedCash, game_global._string.UiString("408"));
                    str = game_global.update_new_line(str);
                    UILabel ll = transform.FindChild("Top_info").FindChild("info_1").GetComponent<UILabel>();
                    ll.text = str;
                }
            }
            else
            {
                System.TimeSpan ts = PlayerData.NextEditNickTime - PlayerData.Init().ServerTime;

                // For example, if 0 d 0 h 5 min was shown, the label is rebuilt when the remaining
                // time drops to 0 d 0 h 4 min 59 s, because Minutes becomes 4.
                if (ts.Days != edit_nick_time.Days || ts.Hours != edit_nick_time.Hours || ts.Minutes != edit_nick_time.Minutes)
                {
                    string str;
                    str = string.Format(game_global._string.UiString("287"), PlayerData.EditNickNeedCash, string.Format(game_global._string.UiString("288"), ts.Days, ts.Hours, ts.Minutes));
                    edit_nick_time = ts;
                    str = game_global.update_new_line(str);
                    UILabel ll = transform.FindChild("Top_info").FindChild("info_1").GetComponent<UILabel>();
                    ll.text = str;
                }
            }
		}
	}
	
	void _on_065_070(int res, object o)
	{
		// A non-zero result leaves the dialog open with no message.
		if (res != 0)
			return;
			
		string str;
		
		str = game_global._string.Flog("050");
		
		game_global.fast_log(str, 0.0f, 1.0f, 0.0f);
		
		ButtonClose(null);
	}
	
	void EnterClassPower(GameObject button)
	{
		UIInput ip;
		
		ip = transform.FindChild("Talk").FindChild("Control - Simple Input Field").GetComponent<UIInput>();

        int permit = 0;

        // Text that isn't a valid int, including one too large for int, leaves permit at 0.
        int.TryParse(ip.value, out permit);
		
		// Values of 2,000,000,000 or more are refused before any request is sent.
		if (permit >= 2000000000)
		{
			string str;
		
			str = game_global._string.Flog("049");
			
			game_global.fast_log(str, 1.0f, 0.0f, 0.0f);
			
			return;
		}
		
		// The brigade's current Bulletin is sent unchanged together with the new number.
		NetManage.Init().SendMsg_065_070(_on_065_070, PlayerData.BrigadeInfo.Bulletin, permit);
	}
	
	void _on_065_100(int res, object o)
	{
		if (res != 0)
			return;

		string str;
		
		str = game_global._string.Flog("048");
		
		game_global.fast_log(str, 0.0f, 1.0f, 0.0f);
		
		NotifyBack("close", null);
	}
	
	void EnterFreeClass(GameObject button)
	{
		UIInput ip;

		ip = transform.FindChild("Talk").FindChild("Control - Simple Input Field").GetComponent<UIInput>();
		
		// Start inserted string 2591 into the prompt through 2589, so the user must retype exactly
		// that text. Any other input is refused.
		if (ip.value != game_global._string.UiString("2591"))
		{
			string str;
		
			str = game_global._string.Flog("047");
			
			game_global.fast_log(str, 1.0f, 0.0f, 0.0f);
			
			return;
		}
		
		NetManage.Init().SendMsg_065_100(_on_065_100);
	}
	
	void _on_065_040(int res, object o)
	{
		// On failure a message is logged and the dialog stays open. On success the response object
		// is kept in _data before closing.
		if (res != 0)
		{
			string str;
		
			str = game_global._string.Flog("045");
			
			game_global.fast_log(str, 1.0f, 0.0f, 0.0f);
			
			return;
		}
		
		_data = o;
		
		ButtonClose(null);
	}
	
	void EnterFindLengue(GameObject button)
	{
		UIInput ip;

		ip = transform.FindChild("Talk").FindChild("Control - Simple Input Field").GetComponent<UIInput>();

        int n = 0;

        // Non-numeric input is sent as id 0.
        int.TryParse(ip.value, out n);

        NetManage.Init().SendMsg_065_040(_on_065_040, n);
	}
	
	void _on_065_010(int res, object o)
	{	
		// Result 0 logs success and closes. Result 51 reports a net error. Every other code
		// returns silently and leaves the dialog open.
		switch (res)
		{
		default:
			return;
			
		case 0:
			string str;
			
			str = game_global._string.Flog("043");
			
			game_global.fast_log(str, 0.0f, 1.0f, 0.0f);
			
			ButtonClose(null);
			
			return;
			
		case 51:
			game_global._string.NetError_fastlog(this, "065_010", res);
			
			return;
		}
	}
	
	void EnterCreateLengue(GameObject button)
	{
		UIInput ip;

		// The cash check comes before the input is read, so a player without enough cash never has
		// the name checked.
		if (PlayerData.Cash < PlayerData.CreateBrigadeNeedCash)
		{
			game_global._string.NetError(this, "sys_err", 4);
			
			return;
		}
		
		ip = transform.FindChild("Talk").FindChild("Control - Simple Input Field").GetComponent<UIInput>();
		
		// Length counts UTF-16 characters. More than 6 is refused, while an empty name is still
		// sent.
		if (ip.value.Length > 6)
		{
			game_global.fast_log(game_global._string.Flog("053"), 1.0f, 0.0f, 0.0f);
			
			return;
		}
		
		NetManage.Init().SendMsg_065_010(_on_065_010, ip.value);
	}
	
	void _on_060_030(int res, object o)
	{
		if (res != 0)
			return;
		
		ButtonClose(null);
	}
	
	void EnterName(GameObject button)
	{
		UIInput ip;

		ip = transform.FindChild("Talk").FindChild("Control - Simple Input Field").GetComponent<UIInput>();
		
		// Titles may be up to 20 characters. Longer input opens a message box instead of sending.
		if (ip.value.Length > 20)
		{
			UI_Msgbox.MsgBox_Text((msgbox_base)this, game_global._string.UiString("413"), game_global._string.UiString("412"), null); //"名稱過長", "稱號最長20個字母"
			
			return;
		}
		
		NetManage.Init().SendMsg_060_030(_on_060_030, ip.value);
	}
	
	void _on_060_010(int res, object o)
	{
		if (res != 0)
		{
			game_global._string.NetError(this, "060_010", res);
			
			return;
		}
		
		ButtonClose(null);
	}
	
	void EnterNick(GameObject button)
	{
		UIInput ip;

        // The cooldown is checked first, then length, then cash. Start and Update use >= for the
        // same comparison, so at the exact moment both agree that editing is allowed.
        if (PlayerData.NextEditNickTime > PlayerData.Init().ServerTime)
		{
		    System.TimeSpan ts = PlayerData.NextEditNickTime - PlayerData.Init().ServerTime;

		    string str = string.Format(game_global._string.UiString("288"), ts.Days, ts.Hours, ts.Minutes);

            str = string.Format(game_global._string.UiString("410"), str); //變更名字下次時間(速度)
            
            UI_Msgbox.MsgBox_Text((msgbox_base)this, game_global._string.UiString("292"), str, null); //"變更名字", "變更名字下次時間(速度)"

			return;
		}
		
		ip = transform.FindChild("Talk").FindChild("Control - Simple Input Field").GetComponent<UIInput>();
		
		if (ip.value.Length > 6)
		{
			UI_Msgbox.MsgBox_Text((msgbox_base)this, game_global._string.UiString("292"), game_global._string.UiString("409"), null); //"變更名字", "名字最長為6個字(英文12字母)"
			
			return;
		}
		
		if (PlayerData.Cash < PlayerData.EditNickNeedCash)
		{
			game_global._string.NetError(this, "sys_err", 4);
			
			return;
		}
		
		NetManage.Init().SendMsg_060_010(_on_060_010, ip.value);
	}
	
	void EnterCDKey(GameObject button)
	{
		string str;
		
		UIInput ip;
		
		ip = transform.FindChild("Talk").FindChild("Control - Simple Input Field").GetComponent<UIInput>();
		
		str = ip.value;
  		
  		// An empty field does nothing. Any other text is sent with no callback, and the dialog
  		// closes at once without waiting for a reply.
  		if (str == string.Empty)
			return;
		
		NetManage.Init().SendMsg_002_015(null, str);
		
		ButtonClose(null);
	}
}
