/*
 * Runs the battle-screen HUD. Awake caches eight health bars and hides them, wires the chat-panel
 * buttons to their handlers, and publishes the bars and the instance through static fields. Start
 * fills the labels and textures, hands the red label to battle_ctrl, and asks the server for chat
 * data. Button handlers either open dialogs through UI_Msgbox or send network messages, and the
 * callbacks refresh the chat list or show results. Deferred actions pass a command string to
 * addComa, and OnComa handles those same strings. The boss button queues the next attack into
 * battle_ctrl._nextAttackInfo, spending an item when no free attempts remain.
 */
using UnityEngine;

public class UI_Fight : UIBase
{
	public static HpBar[]	_hpBar = null;
	/// <summary>
	/// Set only at the end of Awake, so it stays null until the bars and buttons are wired.
	/// </summary>
	public static UI_Fight	_instance = null;
	public static R_num		_rNum = null;
	
	UIButton		_count = null;
	UIButton		_mmap = null;
	UIButton		_qset = null;
	UIButton		_qfight = null;
	UIButton		_change_map = null;
	UIButton		_channel = null;
	UILabel			_mapName = null;
	UILabel			_fLab = null;
	GameObject		_talk = null;
	hUITextList		_talkList = null;
	hUITextList		_battleList = null;
	
	protected override void Awake()
	{
		base.Awake();

		_hpBar = new HpBar[8];

		// Indices 0–3 take side "a" children 4,3,2,1 and indices 4–7 take side "b" children
		// 1,2,3,4, so the array runs from the far end of side a to the far end of side b.
		_hpBar[0] = transform.FindChild("HpBar").FindChild("a").FindChild("4").GetComponent<HpBar>();
		_hpBar[1] = transform.FindChild("HpBar").FindChild("a").FindChild("3").GetComponent<HpBar>();
		_hpBar[2] = transform.FindChild("HpBar").FindChild("a").FindChild("2").GetComponent<HpBar>();
		_hpBar[3] = transform.FindChild("HpBar").FindChild("a").FindChild("1").GetComponent<HpBar>();
		_hpBar[4] = transform.FindChild("HpBar").FindChild("b").FindChild("1").GetComponent<HpBar>();
		_hpBar[5] = transform.FindChild("HpBar").FindChild("b").FindChild("2").GetComponent<HpBar>();
		_hpBar[6] = transform.FindChild("HpBar").FindChild("b").FindChild("3").GetComponent<HpBar>();
		_hpBar[7] = transform.FindChild("HpBar").FindChild("b").FindChild("4").GetComponent<HpBar>();
		
		// All bars start hidden and must be activated individually elsewhere.
		for(int i=0 ; i<_hpBar.Length ; i++)
		{
			_hpBar[i].gameObject.SetActive(false);
		}
		
		_count = transform.FindChild("CHAT_BASE").FindChild("UI_count_button").GetComponent<UIButton>();
		UIEventListener.Get(_count.gameObject).onClick = ButtonCount;
		_mmap = transform.FindChild("CHAT_BASE").FindChild("UI_boss_button").GetComponent<UIButton>();
		UIEventListener.Get(_mmap.gameObject).onClick = ButtonMmap;
		_qset = transform.FindChild("CHAT_BASE").FindChild("map_fight set").GetComponent<UIButton>();
		UIEventListener.Get(_qset.gameObject).onClick = ButtonQset;
		_qfight = transform.FindChild("CHAT_BASE").FindChild("map_fight").GetComponent<UIButton>();
		UIEventListener.Get(_qfight.gameObject).onClick = ButtonQFight;
		_change_map = transform.FindChild("CHAT_BASE").FindChild("map_button").GetComponent<UIButton>();
		UIEventListener.Get(_change_map.gameObject).onClick = ButtonCmap;
		UIButton but = transform.FindChild("CHAT_BASE").FindChild("UI_chat_button").GetComponent<UIButton>();
		UIEventListener.Get(but.gameObject).onClick = ButtonTalk;
		// The chat button is kept as _channel so ButtonTalk can relabel its Ch_Label child for the
		// current mode.
		_channel = but;

		but = transform.FindChild("Talk").FindChild("UI_INFO_01_button").GetComponent<UIButton>();
		UIEventListener.Get(but.gameObject).onClick = ButtonTalkSend;

		_rNum = transform.FindChild("Rnum").GetComponent<R_num>();
			
		_instance = this;
	}
	
	void Start() 
	{
		// This lookup must come before the next lines, which share the label with battle_ctrl.
		_fLab = transform.FindChild("FLabel").GetComponent<UILabel>();
		_fLab.color = new Color(1,0,0);
		_fLab.text = string.Empty;
		battle_ctrl._this._f_lab = _fLab;
		
		UnityEngine.Texture tt = Resources.Load<UnityEngine.Texture>("Default/Render/left");
		UITexture tex = transform.FindChild("TextureL").GetComponent<UITexture>();
		tex.mainTexture = tt;
		tt = Resources.Load<UnityEngine.Texture>("Default/Render/right");
		tex = transform.FindChild("TextureR").GetComponent<UITexture>();
		tex.mainTexture = tt;
		
		_mapName = transform.FindChild("CHAT_BASE").FindChild("UI_Place").FindChild("P_Label").GetComponent<UILabel>();
		// The argument is ignored, so null is passed here to show the current map name at startup.
		_on_close_mapbox(null);
		
		_talk = transform.FindChild("Talk").gameObject;
		_talk.SetActive(false);
		
		_talkList = transform.FindChild("CHAT_BASE").FindChild("Text_Box (1)").GetComponent<hUITextList>();
		// The chat list starts hidden while the battle log stays visible; ButtonTalk swaps the
		// two.
		_talkList.gameObject.SetActive(false);
		
		_battleList = transform.FindChild("CHAT_BASE").FindChild("Text_Box").GetComponent<hUITextList>();
		
		// The reply goes to _on_001_201, which fills the chat list.
		NetManage.Init().SendMsg_001_200(_on_001_201);
	}

	/// <summary>
	/// Ignores the result code and payload and always rebuilds the chat list from player data,
	/// after both the initial request and each sent message.
	/// </summary>
	void _on_001_201 (int res, object o)
	{
		_talkList.SetForPlayerDataString();
	}
	
	void ButtonTalkSend(GameObject button)
	{
		UIInput ipt = transform.FindChild("Talk").FindChild("Control - Simple Input Field").GetComponent<UIInput>();
		string str = ipt.value;
		// Empty input sends nothing; the field is cleared before sending so the same text is not
		// resent.
		if( str == string.Empty) return;
		ipt.value = string.Empty;
		NetManage.Init().SendMsg_001_201(_on_001_201, str);
	}
	
	/// <summary>
	/// Toggles between chat mode (input panel plus chat list) and battle-log mode, keyed on whether
	/// the input panel is active.
	/// </summary>
	void ButtonTalk(GameObject button)
	{
		if(!_talk.activeSelf)
		{
			_talk.SetActive(true);
			_talkList.gameObject.SetActive(true);
			_battleList.gameObject.SetActive(false);
			_channel.FindChild("Ch_Label").GetComponent<UILabel>().text = game_global._string.UiString("2545");
		}
		else
		{
			_talk.SetActive(false);
			_talkList.gameObject.SetActive(false);
			_battleList.gameObject.SetActive(true);
			_channel.FindChild("Ch_Label").GetComponent<UILabel>().text = game_global._string.UiString("2546");
		}
	}
	
	public void update_map_name()
	{
		_on_close_mapbox(null);
	}

	/// <summary>
	/// Shared by Start, update_map_name and the map dialog's close callback, which is why it takes
	/// an unused dialog argument.
	/// </summary>
	void _on_close_mapbox(msgbox_base g)
	{
		_mapName.text = game_data.current_map_name();
	}
	
	void ButtonCmap(GameObject button)
	{
		msgbox_base mb = UI_Msgbox.MsgBox_Map(null);
		// The map name label refreshes when the map dialog closes.
		mb.__close__ = this._on_close_mapbox;
	}
	
	void ButtonQFight_OK()
	{
		NetManage.Init().SendMsg_010_005(_on_010_005);
	}

	void ButtonQBuyCash()
	{
		// OnComa later matches this exact string to open the store dialog.
		addComa("open msgbox_storeValue", 0.5f);
	}

	void _on_010_005 (int res, object o)
	{
		// A result of 0 means the payload is an RNet_OfflineFt to show; any other code goes to the
		// network error display tagged "010_005".
		if(res==0)
		{
			UI_Msgbox.MsgBox_Outline(null, (RNet_OfflineFt)o);
		}
		else
		{
			game_global._string.NetError(null, "010_005", res);
		}
	}
	
	void ButtonQFight(GameObject button)
	{
		// N1 of this record fills the %hours placeholder below.
		Base_Main.RData _fast_fight_cd_time = Base_Main.Data(301);		// 快速戰鬥 CD 時間
		string str;

		// With no fast fights left, the dialog compares the FastFight allowance of the current VIP
		// level with the next one and offers ButtonQBuyCash.
		if(PlayerData.CanFastFightTime()==0)
		{
			str = string.Format(game_global._string.UiString("375"), PlayerData.VIP, Vip_Main.Data(PlayerData.VIP).FastFight, PlayerData.VIP+1, Vip_Main.Data((byte)(PlayerData.VIP+1)).FastFight);

			msgbox_talk msg = (msgbox_talk) UI_Msgbox.MsgBox_Talk(null, game_global._string.UiString("061"), str, game_global._string.UiString("376"), ButtonQBuyCash);
		}
		else
		{
			// The message text is chosen by whether any fast fights have been used, then its
			// placeholders are filled.
			if(PlayerData.FastFightTime() < 1)
			{
				str = game_global._string.UiString("374");
			}
			else
			{
				str = game_global._string.UiString("060");
			}

			// Cost tiers by FastFightTime: 0→0, 1–2→20, 3–5→50, 6–9→100, 10–14→250, 15 or
			// more→500; for example, 7 uses gives 100.
			int ryby = 0;
			int times = PlayerData.FastFightTime();
			if(times == 0)
			{
				ryby = 0;
			}
			else if(times <= 2)
			{
				ryby = 20;
			}
			else if(times <= 5)
			{
				ryby = 50;
			}
			else if(times <= 9)
			{
				ryby = 100;
			}
			else if(times <= 14)
			{
				ryby = 250;
			}
			else
			{
				ryby = 500;
			}
			
			// Replacements are literal; a placeholder missing from the text is skipped, and
			// unknown tokens stay as written.
			str = str.Replace("%hours", _fast_fight_cd_time.N1.ToString());
			str = str.Replace("%daimond", ryby.ToString());
			str = str.Replace("%vip", PlayerData.VIP.ToString());
			str = str.Replace("%time", PlayerData.CanFastFightTime().ToString());
			str = str.Replace("%date", Base_Main.Data(302).N1.ToString());
		
			// Confirming sends 010_005; the result arrives in _on_010_005.
			UI_Msgbox.MsgBox_Talk(null, game_global._string.UiString("061"), str, ButtonQFight_OK);
		}
	}
	
	void ButtonQset(GameObject button)
	{
		UI_Msgbox.MsgBox_Qset(null);
	}
	
	void to_play_boss(msgbox_base dlg)
	{
		addComa("open cmap", 0.25f);
	}

	/// <summary>
	/// Uses the first ItemBox slot holding item 2010002 with nonzero Capacity, sends 020_021 for
	/// that slot without waiting for a reply, and queues the attack at once. If no slot matches,
	/// nothing happens.
	/// </summary>
	void _on_attBoss_continue_use_item ()
	{
		for(int i=0 ; i<PlayerData.ItemData.ItemBox.Length ; i++)
		{
			DataType.RItem ri = PlayerData.ItemData.ItemBox[i];
			if( ri.Item_ID == 2010002 && ri.Capacity != 0 )
			{
				NetManage.Init().SendMsg_020_021(null, ri.Ind);
				_on_attBoss_continue ();
				return;
			}
		}
	}

	void _on_attBoss_continue ()
	{
		// Sets attack type 1 with a log text, then pushes area and mission in that order.
		battle_ctrl._nextAttackInfo.Type(1, game_global._string.Flog("024"));
		battle_ctrl._nextAttackInfo.Push(PlayerData.Area);
		battle_ctrl._nextAttackInfo.Push(PlayerData.Mission);
	}
	
	void ButtonMmap(GameObject button)
	{
		// The "new" marker clears on every press, before any check.
		transform.FindChild("CHAT_BASE").FindChild("UI_boss_button").FindChild("obj_new").gameObject.SetActive(false);

		// With no free boss attempts, holding item 2010002 leads to a confirm dialog; otherwise
		// only a log message is shown.
		if(PlayerData.CanAttackBossTime()==0)
		{
			if(PlayerData.ItemData.HaveItemNum(2010002)!=0)
			{
				UI_Msgbox.MsgBox_Talk(null, game_global._string.UiString("054"), game_global._string.UiString("2610"), _on_attBoss_continue_use_item);
			}
			else
			if(PlayerData.ItemData.HaveItemNum(2010002)<=0)
			{
				string str = game_global._string.UiString("306");
				game_global.fast_log(str);
			}
		}
		else
		{
			_on_attBoss_continue ();
		}
	}
	
	void ButtonCount(GameObject button)
	{
		UI_Msgbox.MsgBox_Count(null);
	}

	public void initialize_update ()
	{
		// The marker shows only when VictoryRatio is exactly 100.
		if(PlayerData.VictoryRatio == 100) transform.FindChild("CHAT_BASE").FindChild("UI_boss_button").FindChild("obj_new").gameObject.SetActive(true);
	}

	public override void OnComa (coma a)
	{
		// "open cmap" is queued by to_play_boss and reopens the map dialog.
		if(a._com == "open cmap")
		{
			ButtonCmap(null);
		}
		else
		if(a._com == "open msgbox_storeValue")
		{
			UI_Msgbox.MsgBox_StoreValue(null);
		}
	}
}
