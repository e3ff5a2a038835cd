/*
 * Shows a world-map dialog for one area. Start finds the widgets, sets texts and button handlers,
 * and asks for the player's area. CreateMap only stores the requested area in MapArea_tmp. Update
 * rebuilds through _CreateMap when that area differs from the shown MapArea, when the boss-attack
 * count changes, or when PlayerData.NeedReflshMap is set. _CreateMap destroys the objects listed
 * in desObj, then draws the background, labels, bezier path dots, mission buttons and city
 * markers. Boss attacks use item 2010002 once no attempts are left, and extra attempts can be
 * bought up to a VIP-based daily limit.
 */
using UnityEngine;
using System.Collections.Generic;

public class msgbox_Map_Base : msgbox_base {
	#region Base
	/// <summary>
	/// Set to the most recently started instance.
	/// </summary>
	static public msgbox_Map_Base _Instance;
	
	public UISprite Black_ST;
	public UISprite Red_ST;
	
	public GameObject BT_Now;
	public GameObject BT_Red;
	public GameObject BT_Blue;
	public GameObject BT_Yellow;
	
	public UILabel lblTitle;
	public UILabel lblMapName;
	public UIButton goPrevBtn;
	public UIButton goNextBtn;
	public GameObject goNewArea;
	public UILabel lblEnemyLV;
	public UILabel lblAttackBossTime;
	public GameObject goNewBoss;
	
	/// <summary>
	/// MapArea is the area on screen and MapArea_tmp is the requested one. Update compares them to
	/// decide whether to rebuild.
	/// </summary>
	public byte MapArea;
	public byte MapArea_tmp;
	
	public byte CurrentArea;
	public byte CurrentMission;
	
	public byte NextArea;
	public byte NextMission;
	
	/// <summary>
	/// Caches the attempt count shown on screen, so Update can notice when it changes.
	/// </summary>
	public int AtkBossTime;
	
	/// <summary>
	/// Holds every clone made by _CreateMap so the next rebuild can destroy it.
	/// </summary>
	public List<GameObject> desObj;
	
	protected override void Awake()
	{
		base.Awake();
	}
	
	// Use this for initialization
	void Start ()
	{
		_Instance = this;
		
		desObj = new List<GameObject>();
		
		BT_Now = transform.FindChild("BT_Now").gameObject;
		BT_Red = transform.FindChild("BT_Red").gameObject;
		BT_Blue = transform.FindChild("BT_Blue").gameObject;
		BT_Yellow = transform.FindChild("BT_Yellow").gameObject;
		Black_ST = transform.FindChild("Map_line_point").GetComponent<UISprite>();
		Red_ST = transform.FindChild("Map_line_point 1").GetComponent<UISprite>();
		
		GameObject o;
		
		o = transform.FindChild("Title_base 1").gameObject;
		string _msg = game_global._string.UiString("300");
		lblTitle = o.FindChild("title_Label").GetComponent<UILabel>();
		lblTitle.text = _msg;
		
		o = transform.FindChild("X_BT").gameObject;
		UIEventListener.Get( o).onClick = ButtonClose;
		
		o = transform.FindChild("Steel").gameObject;
		_msg = game_global._string.UiString("304");
		UILabel lbl = o.FindChild("info_Label").GetComponent<UILabel>();
		lbl.text = _msg;
		
		lblAttackBossTime = o.FindChild("info_Label 1").GetComponent<UILabel>();

		UIEventListener.Get( o.FindChild("UI_Add_Button").gameObject).onClick = Button_BuyAttackBossTime;
		UIEventListener.Get( o.FindChild("UI_Boss_Button").gameObject).onClick = Button_AttackBoss;

        goNewBoss = o.FindChild("UI_New 1").gameObject;

		// Below 90 the boss button's animation is switched off.
		if (PlayerData.VictoryRatio < 90)
		{
			UnityEngine.Animator ani = o.FindChild("UI_Boss_Button").gameObject.GetComponent<UnityEngine.Animator>();
			ani.enabled = false;
		}
		
		o = transform.FindChild("MapName/INFO_button_R").gameObject;
		goPrevBtn = o.GetComponent<UIButton>();
		_msg = game_global._string.UiString("301");
		lbl = o.FindChild("R_Label").GetComponent<UILabel>();
		lbl.text = _msg;
		UIEventListener.Get( o).onClick = Button_Prev;
		
		o = transform.FindChild("MapName/INFO_button_Y").gameObject;
		goNextBtn = o.GetComponent<UIButton>();
		
		_msg = game_global._string.UiString("302");
		lbl = o.FindChild("Y_Label").GetComponent<UILabel>();
		lbl.text = _msg;
		UIEventListener.Get( o).onClick = Button_Next;
		
		o = transform.FindChild("MapName").gameObject;
		goNewArea = o.FindChild("UI_New").gameObject;
		goNewArea.SetActive(false);
		lblMapName = o.FindChild("Map_Label").GetComponent<UILabel>();
		
		lblEnemyLV = o.FindChild("EnemyLV").GetComponent<UILabel>();

        transform.FindChild("UI_boss_button_2").gameObject.SetActive(false);
		
		// Only records the request. The first Update does the drawing once it sees MapArea_tmp
		// differ from MapArea.
		CreateMap(PlayerData.Area);
		
		game_global._teach.set("s16",game_data.NewMapMission() );
		game_global._teach.set("s17", game_data.CurrMapMission());
		
		game_global._teach.set("s3");
		game_global._teach.Start(gameObject.name, this);
		
		return;
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Skips frames before Start has found the labels.
		if(lblMapName == null)
		{
			return ;
		}
		// A changed area or a changed attempt count rebuilds at once. The refresh flag is consumed
		// and reset only when neither of those applies.
		if(MapArea != MapArea_tmp || AtkBossTime != PlayerData.CanAttackBossTime())
		{
			_CreateMap(MapArea_tmp );
		}
		else if(PlayerData.NeedReflshMap)
		{
			PlayerData.NeedReflshMap = false;
			_CreateMap(MapArea_tmp );
		}
		return ;
	}
	void OnEnable() {}
	#endregion
	
	void OnGUI()
	{
		
	}
	private void Button_CloseUI(GameObject go)
	{
		gameObject.SetActive(false);
	}
										 
	#region Button_action
	
	/// <summary>
	/// Finds the first box slot holding item 2010002 with nonzero capacity and sends a use request
	/// with that slot's index. The attack is queued right away, without waiting for a reply. If no
	/// slot matches, nothing happens.
	/// </summary>
	void _on_attBoss_continue_use_item()
	{
		for( int i=0; i<PlayerData.ItemData.ItemBox.Length; ++i)
		{
			DataType.RItem _item = PlayerData.ItemData.ItemBox[i];
			if(_item.Item_ID == 2010002 && _item.Capacity != 0)
			{
				NetManage.Init().SendMsg_020_021(null, _item.Ind);
				_on_attBoss_continue();
				return ;
			}
		}
	}
	/// <summary>
	/// Queues an attack of type 1 with the shown area and the player's current mission, then closes
	/// the dialog.
	/// </summary>
	void _on_attBoss_continue()
	{
		battle_ctrl._nextAttackInfo.Type(1, game_global._string.Flog("024"));
		battle_ctrl._nextAttackInfo.Push(MapArea);
		battle_ctrl._nextAttackInfo.Push(CurrentMission);
		ButtonClose(null);
	}

	/// <summary>
	/// With no attempts left, offers to use item 2010002 if the player has one, and otherwise shows
	/// a notice. With attempts left, the attack is queued directly.
	/// </summary>
	private void Button_AttackBoss(GameObject go)
	{
		if(PlayerData.CanAttackBossTime() == 0)
		{
			if(PlayerData.ItemData.HaveItemNum(2010002) != 0)
			{
				UI_Msgbox.MsgBox_Talk(this
				                      ,game_global._string.UiString("054")
				                      ,game_global._string.UiString("2610")
				                      ,_on_attBoss_continue_use_item
				                      );
				return ;
			}
			else if(PlayerData.ItemData.HaveItemNum(2010002) <= 0)
			{
				UI_Msgbox.MsgBox_Text(this
				                      ,game_global._string.UiString("054")
				                      ,game_global._string.UiString("306")
				                      );
				return ;
			}
		}
		_on_attBoss_continue();
	}
	
	/// <summary>
	/// Daily purchases are capped by the VIP level's AtkBoss value. At the cap the message gives
	/// the current limit and, below max VIP, the next level's limit. Example: VIP 2 with 3 of 3
	/// bought shows both VIP 2's and VIP 3's limits. The message then offers the store.
	/// </summary>
	private void Button_BuyAttackBossTime(GameObject go)
	{
		string _msg;
		
		if (PlayerData.BuyAttackBossTimeForDay >= Vip_Main.Data(PlayerData.VIP).AtkBoss)
		{
			if (PlayerData.VIP >= Vip_Main.MaxLv)
			{
				_msg = string.Format(game_global._string.UiString("378.1")
				                     ,PlayerData.VIP
				                     ,Vip_Main.Data(PlayerData.VIP).AtkBoss
				                     );
			}
			else
			{
				_msg = string.Format(game_global._string.UiString("378"), 
				                     PlayerData.VIP,
				                     Vip_Main.Data(PlayerData.VIP).AtkBoss,
				                     PlayerData.VIP + 1,
				                     Vip_Main.Data((byte)(PlayerData.VIP+1)).AtkBoss	
				                     );
			}
			
			msgbox_talk _m = (msgbox_talk) UI_Msgbox.MsgBox_Talk (null
			                                                      ,game_global._string.UiString("054")
			                                                      ,_msg
			                                                      ,game_global._string.UiString("376")
			                                                      ,ButtonQBuyCash
			                                                      );
			return ;
		}

		// Template arguments: the number of the next purchase, its cash price, the VIP level, the
		// purchases left today, and N1 of Base_Main entry 302.
		_msg = string.Format(game_global._string.UiString("2531"), 
		                     (PlayerData.BuyAttackBossTimeForDay+1),
		                     PlayerData.BuyAttackBossTimeNeedCash(),
		                     PlayerData.VIP,
		                     Vip_Main.Data(PlayerData.VIP).AtkBoss-PlayerData.BuyAttackBossTimeForDay,
		                     Base_Main.Data(302).N1);
		
		UI_Msgbox.MsgBox_Talk (null
		                       ,game_global._string.UiString("054")
		                       ,_msg,
		                       _onResult_buyAttack
		                       );
		
	}
	void ButtonQBuyCash()
	{
		ButtonClose(null);
		UIBase.addComa("open msgbox_storeValue");
	}
	/// <summary>
	/// Checks cash locally before sending purchase request 100_001 with argument 2.
	/// </summary>
	void _onResult_buyAttack()
	{
		string _msg;
		if (PlayerData.Cash < PlayerData.BuyAttackBossTimeNeedCash())
		{
			_msg = game_global._string.UiString("321");
			game_global.fast_log(_msg,1,0,0);
			return ;
		}

		_msg = game_global._string.Flog("057");
		game_global.fast_log(_msg,0,1,0);
		NetManage.Init().SendMsg_100_001(null, 2);
	}
	
	/// <summary>
	/// Only records the request. Update redraws on its next frame.
	/// </summary>
	private void Button_Next(GameObject go)
	{
		CreateMap((byte)(MapArea + 1));
	}
	
	private void Button_Prev(GameObject go)
	{
		CreateMap((byte)(MapArea - 1));
	}
	
	protected void CreateMap(byte areaID)
	{
		MapArea_tmp = areaID;
	}
	/// <summary>
	/// Rebuilds the whole map for one area. Objects from the last build are destroyed first, and
	/// the Hand pointer is hidden until a red mission button shows it again.
	/// </summary>
	protected void _CreateMap(byte areaID)
	{
		GameObject _hand = transform.FindChild("Hand").gameObject;
		_hand.SetActive(false);
		for(int i=0; i<desObj.Count; ++i)
		{
			Destroy( desObj[i]);
		}
		// An Area of 0 means there is no data for this area, so the dialog closes.
		Map_Mission.RData _RD = Map_Mission.Data(areaID);
		if(_RD.Area == 0)
		{ // 到頂
			gameObject.SetActive(false);
			ButtonClose(null);
			return ;
		}
		
		MapArea = areaID;
		
		CurrentArea = PlayerData.Area;
		CurrentMission = PlayerData.Mission;
		
		NextArea = PlayerData.NextArea;
		NextMission = PlayerData.NextMission;
		
		//地圖名稱
		lblTitle.text = _RD.Discription;
		
		//map
		string szBgName;
		// The background name is "1", the area as two digits, then "00". Area 5 gives "10500".
		string tmp =  string.Format("{0:00}",MapArea);
		szBgName = "1"+tmp+"00";
		UITexture _tex = transform.FindChild("Map").GetComponent<UITexture>();
		_tex.mainTexture = (Texture)bundle_loader.LoadMap_Texture(szBgName);
		
		// The map name and enemy level come from the player's location, not from the area on
		// screen.
		Map_Main.RData __Map_Main = Map_Main.Data(PlayerData.Location());
		lblMapName.text =  __Map_Main.Name;
		
		lblEnemyLV.text =  string.Format(game_global._string.UiString("303"), __Map_Main.LV);
		
		AtkBossTime = PlayerData.CanAttackBossTime();
		lblAttackBossTime.text = string.Format(game_global._string.UiString("305"), AtkBossTime);
		
		// Prev is off at area 1. Next is off when the following area has no data or when the shown
		// area is the player's NextArea.
		goPrevBtn.isEnabled = (areaID == 1) ? false : true;
		
		bool _next = true;
		if( Map_Mission.Data( areaID + 1).Area == 0)
		{
			_next = false;
		}
		else if(areaID == NextArea)
		{
			_next = false;
		}
		goNextBtn.isEnabled = _next;
		
		// The new-area badge shows when the next area is the one just ahead, it exists, and its
		// missions are not all done.
		goNewArea.SetActive(((byte)(areaID+1) == NextArea) && (NextMission < Map_Mission.Data(NextArea).MissionNum) && (Map_Mission.Data( (byte)(areaID+1)).Area != 0));
		goNewBoss.SetActive((CurrentArea == NextArea) &&(CurrentMission == NextMission));
		
		// Path dots stop for areas beyond NextArea. Inside NextArea they stop before index
		// NextMission, so NextMission 3 draws segments 0, 1 and 2.
		for( int i=0; i<_RD.Misssion.Length; ++i)
		{
			if(areaID > NextArea)
			{
				break;
			}
			if(areaID == NextArea && i >= NextMission)
			{
				break;
			}
			Map_Mission.RMisssion _RM = _RD.Misssion[i];
			if(_RM.PointDes > 0)
			{
				List<Vector2> pointLst = new List<Vector2>();
				pointLst.Add(new Vector2(_RM.StartPosX,_RM.StartPosY));				
				pointLst.Add(new Vector2(_RM.StartVectorX,_RM.StartVectorY));
				pointLst.Add(new Vector2(_RM.EndVectorX,_RM.EndVectorY));
				
				// 結束點
				pointLst.Add(new Vector2(_RM.EndPosX,_RM.EndPosY));
				
				int count = _RM.PointDes;
				
				if (count % 2 != 0)
					++count;
				// Four control points (start, two handles, end) give a cubic curve, sampled into
				// PointDes positions.
				List<Vector3> lst = bezier_line.bezierPt(pointLst, _RM.PointDes);
				
				// In NextArea the last drawn segment, where i+1 >= NextMission, uses the red dot.
				GameObject _BC = Black_ST.gameObject;
				if(areaID > NextArea)
				{
					_BC = Red_ST.gameObject;
				}
				else if(areaID >= NextArea)
				{
					if(i+1>=NextMission)
					{
						_BC = Red_ST.gameObject;
					}
				}
				for( int j=0; j<lst.Count; ++j)
				{
					GameObject point = NGUITools.AddChild(_BC.transform.parent.gameObject, _BC);
					
					desObj.Add( point);
					
					point.transform.localPosition = lst[j];
					UISprite _st = point.GetComponent<UISprite>();
					_st.MakePixelPerfect();
					
					point.SetActive(true);
					
				}
			}
		}
		// Buttons go one index further than the dots, up to NextMission inclusive. With
		// NextMission 3, buttons 0 to 3 are drawn and button 3 is red.
		for (int i = 0; i < _RD.Misssion.Length; ++i)
		{
			if(areaID > PlayerData.NextArea)
			{ // 不須在 Create
				break;
			}
			if(areaID == NextArea && i > NextMission)
			{ // 不須在 Create
				break;
			}
			GameObject mission = BT_Blue;
			// The current position wins over every other colour.
			if(areaID == CurrentArea && i == CurrentMission)
			{ // 當前
				mission = BT_Now;
			}
			else if(areaID > NextArea)
			{ // 後頭
				mission = BT_Red;
			}
			else if(areaID == NextArea && i+1 > NextMission)
			{ // 後頭
				mission = BT_Red;
			}

			Map_Mission.RMisssion _RM = _RD.Misssion[i];
			Vector3 thisScale = mission.transform.localScale;
			GameObject point = NGUITools.AddChild(mission.transform.parent.gameObject, mission);
			desObj.Add( point);
			Vector3 _v = new Vector3(
				_RM.StartPosX,
				_RM.StartPosY,
				1
				);
			
			point.transform.localPosition = _v ;
			UISprite _st = point.GetComponent<UISprite>();
			_st.MakePixelPerfect();

			point.transform.localScale = mission.transform.localScale;
			// Each red button moves the hand to 20 right and 50 up of it, so the last red button
			// keeps the hand.
			if(mission == BT_Red)
			{
				_hand.SetActive(true);
				_hand.transform.localPosition = new Vector3(_v.x + 20, _v.y+50, _v.z);
			}

			// The name encodes the area and index: area 4, index 7 gives "misssion_004_007".
			// Button_MoveMission parses this name.
			point.name = string.Format("misssion_{0:000}_{1:000}",areaID,i);
			UIEventListener.Get(point).onClick = Button_MoveMission;
			
			point.SetActive(true);
		}
		GameObject city;
		// One yellow marker per city. Kind 1 shrinks the sprite to zero, so only its label stays
		// visible.
		for( int i=0; i<_RD.City.Length; ++i)
		{
			
			city = BT_Yellow;
			
			Map_Mission.RCity _RC = _RD.City[i];
			
			GameObject point1 = NGUITools.AddChild(city.transform.parent.gameObject, city);

			desObj.Add( point1);
			
			UISprite _st = point1.GetComponent<UISprite>();
			
			point1.transform.localPosition = new Vector3(_RC.PosX, _RC.PosY, 1);
			_st.MakePixelPerfect();
			
			//城鎮名稱
			if(string.IsNullOrEmpty( _RC.Discription) == false)
			{
				UILabel _label = point1.FindChild("Label").GetComponent<UILabel>();
				// The label is wrapped in NGUI colour tags and moved below the sprite by half its
				// height plus 10.
				_label.text = "[8f]"+_RC.Discription+"[-]";
				Vector3 _v3 = new Vector3(0, -_st.height/2-10, 0);
				_label.transform.localPosition += _v3;
				_label.gameObject.SetActive(true);
			}
			
			if(_RC.kind == 1)
			{
				_st.width = 0;
				_st.height = 0;
			}
			point1.SetActive(true);
		}
	}
	
	/// <summary>
	/// Requests the player's current area. The redraw happens on the next Update.
	/// </summary>
	public void Reflash()
	{
		CreateMap(PlayerData.Area);
	}

	/// <summary>
	/// Reads the area and mission back from the button name. Clicks on the current spot or beyond
	/// NextArea/NextMission are ignored. Any other click sends move request 021_005.
	/// </summary>
	private void Button_MoveMission(GameObject go)
	{
		char[] c = {'_'};
		string[] sz = go.name.Split(c);
		
		byte area = System.Convert.ToByte(sz[1]);
		byte mission = System.Convert.ToByte(sz[2]);
		
		if(PlayerData.Area == area && PlayerData.Mission == mission)
		{ //在同一個地方按下和房前所在地同樣被動不予以處裡	
			return ;
		}
		
		if(area > PlayerData.NextArea)
		{
			return ;
		}
		if(area == PlayerData.NextArea)
		{
			if( mission > PlayerData.NextMission)
			{
				return ;
			}
		}
		NetManage.Init().SendMsg_021_005(area, mission);
	}
	#endregion
}
