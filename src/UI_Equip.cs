/*
 * Drives the equipment screen: ten fixed slot cells, each bound to an equipment kind 1 to 10, plus
 * labels for the player's stats, elemental values and the displayed tank. _initialize builds the
 * controls once, and initialize_update redraws from PlayerData by blanking every slot and
 * refilling it from EquipS.EQ. New-item marks pass through _news: notify_update records positions,
 * and initialize_update adds slots that were flagged before the blanking, then re-applies every
 * recorded mark. Slot clicks, the power button and auto-equip all end in initialize_update once
 * the dialog closes or the server replies.
 */
using System;
using UnityEngine;


public class UI_Equip : UIBase
{

	private UILabel _name;
	private UILabel _hp;
	private UILabel _sp;
	private UILabel _attr1;
	private UILabel _attr2;
	private UILabel _lv;
	private UILabel _power;

	/// <summary>
	/// Ten slot cells; cell i has _kind i+1.
	/// </summary>
	private itemGrid [] _es;
	/// <summary>
	/// Indices into _es that are waiting for a new-item mark, with -1 marking a free entry;
	/// notify_update allocates it.
	/// </summary>
	private int [] _news;

	/// <summary>
	/// Last dialog opened from a slot.
	/// </summary>
	private msgbox_base _dlg;

    private UIButton _info=null;
	
    private GameObject _tbg = null;
    /// <summary>
    /// Help text looked up by this object's name; when it is null the help button is hidden.
    /// </summary>
    private string _help = null;

    protected override void Awake()
    {
        base.Awake();

        // 屬性說明
        _info = (UIButton)transform.FindChild("UI_Fitout_base").FindChild("Blue_Button_01").GetComponent<UIButton>();
        UIEventListener.Get(_info.gameObject).onClick = ButtonInfo;

        // 能量分配
        UIButton power_b = transform.FindChild("UI_Fitout_base").FindChild("UI_Fitout_base_1").FindChild("morepowerBT").GetComponent<UIButton>();
        UIEventListener.Get(power_b.gameObject).onClick = ButtonMind;

        // 自動穿戴
        UIButton anto_dress = (UIButton)transform.FindChild("UI_INFO_01_button").GetComponent<UIButton>();
        UIEventListener.Get(anto_dress.gameObject).onClick = ButtonAutoChange;

        // 說明   
        UIButton helpQ = transform.FindChild("Q_BT ").GetComponent<UIButton>();
        UIEventListener.Get(helpQ.gameObject).onClick = ButtonHelp;
        _help = game_global._help.Get(gameObject.name);
        if (_help==null)
        {
            helpQ.gameObject.SetActive(false);
        }
    }

    private void ButtonHelp(GameObject button)
    {
        // Shows the help text and hides the dialog's own help button when the dialog has one.
        msgbox_base q = UI_Msgbox.MsgBox_TextEx(null,string.Empty,_help,null);
        if (q.Q_BT != null)
        {
            q.Q_BT.gameObject.SetActive(false);
        }
    }

    void Start()
    {
        _initialize();
    }

	/// <summary>
	/// Runs once, because _name doubles as the done flag, so Start and initialize_update may call
	/// it in either order.
	/// </summary>
	void _initialize()
	{
		if (_name != null)return;

		_name = transform.FindChild("UI_Fitout_base")
						 .FindChild("JOB_base")
						 .FindChild("job_Label")
						 .GetComponent<UILabel>();

		_hp = transform.FindChild("UI_Fitout_base")
						 .FindChild("HP_SP")
						 .FindChild("HP_GROUP")
						 .FindChild("h_Label")
						 .GetComponent<UILabel>();
		
		_sp = transform.FindChild("UI_Fitout_base")
						 .FindChild("HP_SP")
						 .FindChild("SP_GROUP")
						 .FindChild("s_Label")
						 .GetComponent<UILabel>();
		
		_attr1 = transform.FindChild("UI_Fitout_base")
						 .FindChild("Label")
						 .GetComponent<UILabel>();
		
		_attr2 = transform.FindChild("UI_Fitout_base")
						 .FindChild("Label 1")
						 .GetComponent<UILabel>();
		
		_lv = transform.FindChild("UI_Fitout_base")
						 .FindChild("UI_POWER")
						 .FindChild("LV")
						 .GetComponent<UILabel>();
		
		_power = transform.FindChild("UI_Fitout_base")
						 .FindChild("UI_POWER")
						 .FindChild("POWER")
						 .GetComponent<UILabel>();

		//讀入道具
		Transform gk = transform.FindChild("UI_Fitout_base")
			 					.FindChild("UI_ICON_ALL");
				
		UnityEngine.Object src = (GameObject)bundle_loader.LoadUI("obj_item");

		// Slot positions are placed by hand: even indices in the left column at x -248, odd
		// indices in the right column at x 247.9.
		_es = new itemGrid[10];
		GameObject go ;

		Vector3 [] padding = new Vector3[10];
		padding[0] = new Vector3( -248.0f, -231.2f);
		padding[1] = new Vector3(  247.9f, -231.2f);
		padding[2] = new Vector3( -248.0f, -108.7f);
		padding[3] = new Vector3(  247.9f, -108.7f);
		padding[4] = new Vector3( -248.0f,  272.0f);
		padding[5] = new Vector3(  247.9f,  272.0f);
		padding[6] = new Vector3( -248.0f,  151.2f);
		padding[7] = new Vector3(  247.9f,  151.2f);
		padding[8] = new Vector3( -248.0f,   30.4f);
		padding[9] = new Vector3(  247.9f,   30.4f);

		for (int i=0;i < 10; i++)
		{
			go = (GameObject)Instantiate(src);
			go.transform.parent =  gk;
			go.transform.localPosition = padding[i];
			go.transform.localScale = new Vector3(1, 1, 1);
			_es[i] = go.GetComponent<itemGrid>();
            _es[i].update_depth(3);
			// Kinds 1 to 10 are unique, so GetKindp(k) finds cell k-1.
			_es[i]._kind = i+1;
			_es[i]._call = itemCall;
		}
        UILabel lite_title = transform.FindChild("UI_Fitout_base").FindChild("UI_Fitout_base_1").FindChild("morepowerBT").FindChild("morepowere_Label").GetComponent<UILabel>();
        lite_title.text = game_global._string.UiString("2532");

        _tbg = transform.FindChild("UI_Fitout_base").FindChild("UI_TANK-BASE").gameObject;
        
        UITexture q_bg = transform.FindChild("BG").GetComponent<UITexture>();
        q_bg.mainTexture = (Texture)bundle_loader.LoadMap_Texture("FitOut_BG");

        UITexture[] charator = new UITexture[3];
        charator[0] = transform.FindChild("CH01").GetComponent<UITexture>();
        charator[0].gameObject.SetActive(false);
        charator[1] = transform.FindChild("CH02").GetComponent<UITexture>();
        charator[1].gameObject.SetActive(false);
        charator[2] = transform.FindChild("CH03").GetComponent<UITexture>();
        charator[2].gameObject.SetActive(false);

        // Occupation 1, 2 or 3 picks one portrait; any other value leaves all three hidden.
        if (PlayerData.Occupation == 1)
        {
            charator[0].mainTexture   = (Texture)bundle_loader.LoadMap_Texture("Character_01");
            charator[0].gameObject.SetActive(true);
        }
        if (PlayerData.Occupation == 2)
        {
            charator[1].mainTexture = (Texture)bundle_loader.LoadMap_Texture("Character_02");
            charator[1].gameObject.SetActive(true);
        }
        if (PlayerData.Occupation == 3)
        {
            charator[2].mainTexture = (Texture)bundle_loader.LoadMap_Texture("Character_03");
            charator[2].gameObject.SetActive(true);
        }
	}
	
	/// <summary>
	/// Linear search by kind, returning null when no cell matches.
	/// </summary>
	itemGrid GetKindp(int k)
	{
		for(int i = 0; i < _es.Length; i++)
		{
			itemGrid g = _es[i];
			if( g._kind == k)
			{
				return g;
			}
		}
		return null;
	}
	
	/// <summary>
	/// An empty slot entry yields null; otherwise the item's kind picks the cell.
	/// </summary>
	itemGrid GetKindp(DataType.REquip m)
	{
		if (m.Item_ID == game_data.ITEM_INVALID)
		{
			return null;
		}
		int k = game_data.object_Kind(m);
		
		return GetKindp(k);
	}
	
	/// <summary>
	/// Redraws everything from PlayerData. It can run before Start because it calls _initialize
	/// first.
	/// </summary>
	public void initialize_update()
	{
		_initialize();

		_name.text = PlayerData.Nick;
		_hp.text   = PlayerData.MAX_HP.ToString();
		_sp.text   = PlayerData.MAX_SP.ToString();
		
		// The templates carry %1 to %5 placeholders, replaced one by one with the stat values.
		string aa=game_global._string.UiString("025");
		aa = game_global.update_new_line(aa);
		aa=aa.Replace("%1",PlayerData.Str.ToString());
		aa=aa.Replace("%2",PlayerData.Dex.ToString());
		aa=aa.Replace("%3",PlayerData.Tac.ToString());
		aa=aa.Replace("%4",PlayerData.Def.ToString());
		_attr1.text = aa;
		
		 aa=game_global._string.UiString("026");
		aa = game_global.update_new_line(aa);
		aa=aa.Replace("%1",PlayerData.Max_DMG.ToString());
		aa=aa.Replace("%2",PlayerData.Mini_DMG.ToString());
		aa=aa.Replace("%3",PlayerData.Armo.ToString());
		aa=aa.Replace("%4",PlayerData.Dodg.ToString());
        aa = aa.Replace("%5", PlayerData.Hitablity.ToString()); 
		_attr2.text = aa;
		
		aa = game_global._string.UiString("027");
		aa+=PlayerData.Lv.ToString();
		_lv.text = aa;
		
		aa = game_global._string.UiString("028");
		aa += PlayerData.Power.ToString();
		_power.text = aa;
		
		//重置裝備道具
		int i;
		// Placeholder with the invalid item id, used to blank each slot.
		DataType.REquip pt = new DataType.REquip();
		pt.Item_ID = game_data.ITEM_INVALID;
		for(i = 0; i< _es.Length; i++)
		{
			// Before blanking, a slot flagged new has its index stored in the first free _news
			// entry. For example, with _news all -1 and cell 3 flagged new, _news[0] becomes 3.
			if (_es[i].is_new())
			{
				for(int j = 0; j < _news.Length; j++)
				{
					if (_news[j] != -1)
					{
						continue;
					}
					_news[j] = i;
					break;
				}
			}
			_es[i].initialize(pt);
		}
		
		//依序更新裝備道具
		for( i = 0;i < PlayerData.EquipS.EQ.Length; i ++)
		{
			pt = PlayerData.EquipS.EQ[i];
			itemGrid itg = GetKindp(pt);
			if (itg == null)continue;
			itg.initialize(pt);
		}
		
		// Re-applies the mark to each recorded cell and frees the entry, so _news is all -1
		// afterwards.
		for(i = 0; i < _news.Length; i ++)
		{
			if (_news[i] == -1)continue;
			_es[_news[i]].notifyNew();
			_news[i] = -1;
		}
		
		// 四極
		UILabel a = transform.FindChild("UI_Fitout_base").FindChild("UI_Fitout_base_1").FindChild("F_BASE").FindChild("F_Label").GetComponent<UILabel>();
		// Each elemental label formats its own string with one value.
		a.text = string.Format(game_global._string.UiString("125"),PlayerData.Wind_Spi);
		
		a = transform.FindChild("UI_Fitout_base").FindChild("UI_Fitout_base_1").FindChild("R_BASE").FindChild("R_Label").GetComponent<UILabel>();
		a.text =  string.Format(game_global._string.UiString("126"),PlayerData.Water_Spi);
		
		a = transform.FindChild("UI_Fitout_base").FindChild("UI_Fitout_base_1").FindChild("W_BASE").FindChild("W_Label").GetComponent<UILabel>();
		a.text =  string.Format(game_global._string.UiString("124"),PlayerData.Fire_Spi);
		
		a = transform.FindChild("UI_Fitout_base").FindChild("UI_Fitout_base_1").FindChild("P_BASE").FindChild("P_Label").GetComponent<UILabel>();
		a.text =  string.Format(game_global._string.UiString("127"),PlayerData.Earth_Spi);
		
		update_tank();
	}
	
	private void dlg_update(msgbox_base g)
	{
		initialize_update();
	}
	
	void update_tank()
	{
		// The tank image comes from the kind-1 equipped item unless a fashion entry is set.
		DataType.REquip pt = game_data.object_kind(PlayerData.EquipS , 1);
		UITexture tt = transform.FindChild("Tank").GetComponent<UITexture>();
		UILabel sl   = transform.FindChild("UI_Fitout_base").FindChild("S_Label").GetComponent<UILabel>();

        if (PlayerData.FashionEQ==0)
        {
            tt.mainTexture = game_global.create_tank_for_image(pt.Item_ID);
            sl.text = game_global._string.Flog("233");
        }else
        {
            Avatar_Main.RFashionEQ fit = game_data.Fash_Ptr(PlayerData.FashionEQ);
            tt.mainTexture = game_global.create_tank_for_image2(fit.MOB);
            sl.text = fit.Name;
        }
		
		// Centres the texture on x = -171: a texture 200 wide gets its left edge at -171 - 100 =
		// -271.
		tt.GetComponent<UIWidget>().SetRect( -171- tt.mainTexture.width/2,
		                                    324,
		                                    tt.mainTexture.width,
		                                    tt.mainTexture.height);

        //座標翻轉
        tt.transform.localScale = new Vector3(-1, 1, 1);


        //更新星等
        Transform[] go = new Transform[5];
        go[0] = base.transform.FindChild("UI_Fitout_base").FindChild("Star").FindChild("Star (5)");
        go[1] = base.transform.FindChild("UI_Fitout_base").FindChild("Star").FindChild("Star (4)");
        go[2] = base.transform.FindChild("UI_Fitout_base").FindChild("Star").FindChild("Star (3)");
        go[3] = base.transform.FindChild("UI_Fitout_base").FindChild("Star").FindChild("Star (2)");
        go[4] = base.transform.FindChild("UI_Fitout_base").FindChild("Star").FindChild("Star (1)");
        for (int i = 0; i < go.Length; i++)
        {
            go[i].gameObject.SetActive(false);
        }

        // Stars are listed from "Star (5)" downward, so a level of 2 shows "Star (5)" and "Star
        // (4)".
        int lv = PlayerData.FashionStar(PlayerData.FashionEQ);
        for (int i = 0; i < lv; i++)
        {
            go[i].gameObject.SetActive(true);
        }
	}
	
	//能量分配
	void ButtonMind(GameObject button)
	{
		// Below level 20 an error message is shown instead of the dialog.
		if(PlayerData.Lv < 20)
		{
			// 此功能等級20以後開放  除外
			game_global._string.NetError(null,"sys_err",12);
			return;
		}
		msgbox_base dlg = UI_Msgbox.MsgBox_Mind(null);
		dlg.__close__ = dlg_update;
		
	}

    //自動替換
    void ButtonAutoChange(GameObject button)
    {
        // 逐一搜尋最佳裝備穿戴
        for (int i = 1; i <= 10; i++)
        {
            DataType.REquip src;
            DataType.REquip target = game_data.object_kind(PlayerData.EquipS, i);
            
            game_data.MoreGood_Equip(i, PlayerData.Occupation, target, out src);
            if (src != null)
            {
                NetManage.Init().SendMsg_020_002(_on_020_002, src.Ind);
            }
        }

        // Clears the new mark on every slot once the requests have been sent.
        for (int i = 1; i <= 10; i++)
        {
            itemGrid tt = GetKindp(i);
            tt.notifyNew(false);
        }
    }

    // 穿戴送交後內容
    private void _on_020_002(int res, object o)
    {
        // Redraws the whole screen whatever the result code is.
        dlg_update(null);
    }

    //詳細屬性
    private void ButtonInfo(GameObject button)
    {
        msgbox_base dlg = UI_Msgbox.MsgBox_Info(null);
    }

	/// <summary>
	/// An empty slot opens the change dialog for its kind; a filled slot opens the item icon
	/// dialog. Either dialog redraws the screen on update or close.
	/// </summary>
	public void itemCall(itemGrid g)
	{
		//增加 裝備
		//1.已經有裝備->卸除
		//2.沒有裝備->查看装备
		
		if (g._src.Item_ID == game_data.ITEM_INVALID)
		{
			_dlg = UI_Msgbox.MsgBox_ChangeEquip(null);
			_dlg.GetComponent<msgbox_change>().Attach(g._kind,g._src);
		}else
		{
			_dlg = UI_Msgbox.MsgBox_Icon(null);
			((msgbox_icon)_dlg.GetComponent<msgbox_icon>()).Attach(g);
		}
		_dlg.__update__ = dlg_update;
		_dlg.__close__  = dlg_update;
	}

	/// <summary>
	/// Resets _news to -1, then records position j of each EquipS.EQ entry that game_data reports
	/// as new for kind j+1. These positions are later used as _es indices, so position j maps to
	/// cell j. The marks appear on the next initialize_update.
	/// </summary>
	private void notify_update()
	{
		if (_news == null || _news.Length == 0)
		{
			_news = new int [10];
		}
		int i;
		for( i = 0; i < _news.Length; i++)
		{
		    _news[i] = -1;	
		}

		i = 0;
		for(int j = 0; j < PlayerData.EquipS.EQ.Length; j++)
		{
		    if (game_data.is_new_icon(PlayerData.EquipS.EQ[j],j+1,(int)PlayerData.Occupation))
			{
				_news[i] = j; i++;
			}	
		}
	}
	
	// 字串消息
    public override void OnComa(UIBase.coma coma)
    {
        // Only records the marks; the display changes on the next redraw.
        if (coma._com == "notify update 10")
        {
            notify_update();
        }
    }
}
