/*
 * Drives a two-panel element screen where the four elements are indexed fire 0, earth 1, wind 2,
 * water 3. In MindView01, _upType picks one element whose level bonuses and next-level
 * requirements are shown, and ButtonSpiUp checks those requirements before sending request
 * 050_001. In MindView02, players train (050_002 free, 050_003 for cash after a confirmation) or
 * move exp from the element in _changeType to one of the other three (050_004). update_update
 * snapshots each element's exp into the _old fields, and update_flog compares against that
 * snapshot after a successful reply to log the gains. Each success handler then re-runs
 * update_update, which takes a new snapshot.
 */
using UnityEngine;
using System.Collections.Generic;

public class msgbox_mind : msgbox_base
{
	/// <summary>
	/// Element index 0..3 shown on the level-up panel; TypeExp, TypeLv and the BufS lookups all
	/// read it.
	/// </summary>
	private int _upType;
	/// <summary>
	/// Exp values saved by update_update; update_flog subtracts them from the current values to get
	/// the gain.
	/// </summary>
	private int _oldFire;
	private int _oldWind;
	private int _oldEarth;
	private int _oldWater;
	/// <summary>
	/// Source element index for the transfer panel; ChangeList derives the three targets from it.
	/// </summary>
	private int _changeType;

	private void Start ()
	{
		UIButton button_close = transform.FindChild ("X_BT").GetComponent<UIButton> ();	
		UIEventListener.Get (button_close.gameObject).onClick = ButtonClose;	//注册按钮

		UIEventListener.Get(transform.FindChild ("UI_MindBT_1").gameObject).onClick = ButtonTemp;
		UIEventListener.Get(transform.FindChild ("UI_MindBT_2").gameObject).onClick = ButtonTemp;

		// Both panels are set up before the teaching system starts on this object.
		Start1 ();
		Start2 ();

		game_global._teach.Start(gameObject.name,this);
	}

	private void ButtonTemp(GameObject button)
	{

	}


	private void Update ()
	{
		Update1 ();
		Update2 ();
	}

	private void Start1 ()
	{
		Transform ButtonGmFire = transform.FindChild ("MindView01").FindChild ("UI_WarBT_1");
		UIEventListener.Get (ButtonGmFire.gameObject).onClick = ButtonFire;	//注册按钮
		ButtonGmFire = transform.FindChild ("MindView01").FindChild ("UI_WarBT_2");
		UIEventListener.Get (ButtonGmFire.gameObject).onClick = ButtonEarth;	//注册按钮
		ButtonGmFire = transform.FindChild ("MindView01").FindChild ("UI_WarBT_3");
		UIEventListener.Get (ButtonGmFire.gameObject).onClick = ButtonWind;	//注册按钮
		ButtonGmFire = transform.FindChild ("MindView01").FindChild ("UI_WarBT_4");
		UIEventListener.Get (ButtonGmFire.gameObject).onClick = ButtonWater;	//注册按钮

		Transform button_yes = transform.FindChild ("MindView01").FindChild ("WarView01").FindChild ("UI_button_Y");
		UIEventListener.Get (button_yes.gameObject).onClick = ButtonSpiUp;

		update_update ();
		// Handlers ignore their button argument, so passing null selects fire as the default
		// element.
		ButtonFire (null);
	}

	private void Update1 ()
	{
	}

	void update_update ()
	{
		// The label string ids map as 152 fire, 153 wind, 154 water, 155 earth, which is why the
		// lookup tables below are ordered {152,155,153,154} for indexes 0..3.
		UILabel info = transform.FindChild ("MindBT_info_1").GetComponent<UILabel> ();
		info.text = string.Format ("{0} {1}", game_global._string.UiString ("152"), PlayerData.Fire_Exp);
		_oldFire = PlayerData.Fire_Exp;

		info = transform.FindChild ("MindBT_info_2").GetComponent<UILabel> ();
		info.text = string.Format ("{0} {1}", game_global._string.UiString ("153"), PlayerData.Wind_Exp);
		_oldWind = PlayerData.Wind_Exp;

		info = transform.FindChild ("MindBT_info_3").GetComponent<UILabel> ();
		info.text = string.Format ("{0} {1}", game_global._string.UiString ("154"), PlayerData.Water_Exp);
		_oldWater = PlayerData.Water_Exp;

		info = transform.FindChild ("MindBT_info_4").GetComponent<UILabel> ();
		info.text = string.Format ("{0} {1}", game_global._string.UiString ("155"), PlayerData.Earth_Exp);
		_oldEarth = PlayerData.Earth_Exp;
	}

	/// <summary>
	/// Only a result of 0 refreshes; any other result is dropped without a message.
	/// </summary>
	private void _on_050_001 (int res,object o)
	{
		if (res != 0)
			return;
		
		update_update ();
		update_update2 ();
	}

	public void ButtonSpiUp (GameObject button)
	{
		// The requirements come from the level-table entry one above the selected element's
		// current level.
		int lv = TypeLv();
		Spirit_Main.RData d = Spirit_Main.Data(lv +1);
		// Checks run in order: player level, then gold, then the element's exp. The first failure
		// reports code 1101, 1102 or 1103 under "050_001", and no request is sent.
		if (d.Lv > PlayerData.Lv) {
			game_global._string.NetError (this, "050_001", 1101);
			return;
		}

		if (d.Money > PlayerData.GameGold) {
			game_global._string.NetError (this, "050_001", 1102);
			return;
		}

		if (d.Exp > TypeExp()) {
			game_global._string.NetError (this, "050_001", 1103);
			return;
		}
		
		NetManage.Init().SendMsg_050_001 (_on_050_001, (byte)_upType);
	}

	public void ButtonWater (GameObject button)
	{
		_upType = 3;
		update_update2 ();
	}

	public void ButtonWind (GameObject button)
	{
		_upType = 2;
		update_update2 ();
	}

	public void ButtonEarth (GameObject button)
	{
		_upType = 1;
		update_update2 ();
	}

	public void ButtonFire (GameObject button)
	{
		_upType = 0;
		update_update2 ();
	}

	/// <summary>
	/// Any _upType outside 0..3 yields 0; TypeLv follows the same pattern.
	/// </summary>
	private int TypeExp()
	{
		int v = 0;
		if (_upType == 0) {
			v = PlayerData.Fire_Exp;
		}
		
		if (_upType == 1) {
			v = PlayerData.Earth_Exp;
		}
		
		if (_upType == 2) {
			v = PlayerData.Wind_Exp;
		}
		if (_upType == 3) {
			v = PlayerData.Water_Exp;
		}
		return v;
	}

	private int TypeLv ()
	{
		int v = 0;
		if (_upType == 0) {
			v = PlayerData.Fire_Spi;
			
		}
		
		if (_upType == 1) {
			v = PlayerData.Earth_Spi;
			
		}
		
		if (_upType == 2) {
			v = PlayerData.Wind_Spi;
			
		}
		if (_upType == 3) {
			v =PlayerData.Water_Spi;
			
		}
		return v;
	}

	/// <summary>
	/// Returns a two-entry array: [0] is the last Data1 entry whose Rank is at most the current
	/// level, and [1] is the last whose Rank is at most level+1. For ranks 1,5,10 and level 4, [0]
	/// is rank 1 and [1] is rank 5. Either entry is null if no rank qualifies.
	/// </summary>
	private Spirit_Main.RData1[] ExtUpData()
	{

		Spirit_Main.RData1 d = null;
		Spirit_Main.RData1 d1 = null;
		int c = TypeLv();
		for (int i=0;i<Spirit_Main.Data1.Length;i++) {
			Spirit_Main.RData1 d2 = Spirit_Main.Data1[i];
			if (c >=d2.Rank) {
				d = d2;
			}
			if (c+1 >=d2.Rank) {
				d1 = d2;
			}
		}

		Spirit_Main.RData1[] r = new Spirit_Main.RData1[2];
		r[0] = d;// 当前等级
		r[1] = d1;// 下一等级
		return r;
	}

	private void update_update2 ()
	{
		int lv = TypeLv();

		Spirit_Main.RData1[] r = ExtUpData();
		Spirit_Main.RData1 dd = r[0];
		Spirit_Main.RData1 dd1 = r[1];

		// Start as fresh structs so the labels have values even when ExtUpData returns null
		// entries.
		Spirit_Main.RBuf bb = new Spirit_Main.RBuf();// 加成百分比_1
		Spirit_Main.RBuf bb1 = new Spirit_Main.RBuf();// 加成百分比_2
		Spirit_Main.RBuf bb2 = new Spirit_Main.RBuf();// 加成百分比_下1
		Spirit_Main.RBuf bb3 = new Spirit_Main.RBuf();// 加成百分比_下2

		if (dd != null) {
			bb = dd.BufS[_upType, 0];
			bb1 = dd.BufS[_upType, 1];
		}

		if (dd1 != null) {
			bb2 = dd1.BufS[_upType, 0];
			bb3 = dd1.BufS[_upType, 1];
		}


		UILabel info = transform.FindChild ("MindView01").FindChild ("WarView01").FindChild ("war_info_1").GetComponent<UILabel> ();
		info.text = string.Format ("{0} + {1}%", game_global._string.UiString ((156+_upType).ToString()), bb.Value);
		info = transform.FindChild ("MindView01").FindChild ("WarView01").FindChild ("Sprite_1").FindChild ("info_1").GetComponent<UILabel> ();
		info.text = string.Format (game_global._string.UiString ("160"), lv);
		info = transform.FindChild ("MindView01").FindChild ("WarView01").FindChild ("Sprite_2").FindChild ("info_5").GetComponent<UILabel> ();
		// If the next level is past Spirit_Main.MaxRank, string 2616 replaces the next-level text.
		if (lv+1 <= Spirit_Main.MaxRank)
			info.text =  string.Format (game_global._string.UiString ("161"), lv+1);
		else
			info.text =  game_global._string.UiString ("2616");
		info = transform.FindChild ("MindView01").FindChild ("WarView01").FindChild ("Sprite_1").FindChild ("info_2").GetComponent<UILabel> ();
		info.text = string.Format (game_global._string.UiString ("162"), bb.Value);
		info = transform.FindChild ("MindView01").FindChild ("WarView01").FindChild ("Sprite_2").FindChild ("info_6").GetComponent<UILabel> ();
		if (lv+1 <= Spirit_Main.MaxRank)
			info.text = string.Format (game_global._string.UiString ("162"), bb2.Value);
		else
			info.text = string.Format (game_global._string.UiString ("162"), "--");

		info = transform.FindChild ("MindView01").FindChild ("WarView01").FindChild ("Sprite_1").FindChild ("info_3").GetComponent<UILabel> ();
		info.text = string.Empty;
		UILabel info1 = transform.FindChild ("MindView01").FindChild ("WarView01").FindChild ("Sprite_2").FindChild ("info_8").GetComponent<UILabel> ();
		info1.text = string.Empty;
		Spirit_Main.RData d;
		Spirit_Main.RData d1;
		int n = 1;
		// At level 0 the first level's entry is used only to get buff ids, and n = 0 multiplies
		// its values so the current bonus shows as zero.
		if (lv == 0) {// 判断等级
			d = Spirit_Main.Data (1); // 第1等1级
			n = 0;
		} else
			d = Spirit_Main.Data (lv); // 当前
		d1 = Spirit_Main.Data (lv + 1); // 下级
		Spirit_Main.RBuf b = d.BufS [_upType, 0];
		Spirit_Main.RBuf b1 = d1.BufS [_upType, 0];
		// Both the current and next labels stay empty unless the current level's buff has a
		// non-zero id.
		if (b.ID != 0) {
			info.text = string.Empty;
			if (b.ID != 0)// 判断灵气加值
				info.text = string.Format (game_global._string.Elit (b.ID.ToString ()), b.Value * n);
			
			info1.text = string.Empty;
			if (b1.ID != 0)
				info1.text = string.Format (game_global._string.Elit (b1.ID.ToString ()), b1.Value);
		}
		info = transform.FindChild ("MindView01").FindChild ("WarView01").FindChild ("Sprite_1").FindChild ("info_4").GetComponent<UILabel> ();
		info.text = string.Empty;
		info1 = transform.FindChild ("MindView01").FindChild ("WarView01").FindChild ("Sprite_2").FindChild ("info_7").GetComponent<UILabel> ();
		info1.text = string.Empty;
		b = d.BufS [_upType, 1];
		b1 = d1.BufS [_upType, 1];

		if (b.ID != 0) {
			info.text = string.Empty;
			if (b.ID != 0)// 判断灵气加值
				info.text = string.Format (game_global._string.Elit (b.ID.ToString ()), b.Value * n);
			
			info1.text = string.Empty;
			if (b1.ID != 0)
				info1.text = string.Format (game_global._string.Elit (b1.ID.ToString ()), b1.Value);
		}

		info = transform.FindChild ("MindView01").FindChild ("WarView01").FindChild ("L_info_3").GetComponent<UILabel> ();
		// The requirement lines read d1, the same next-level entry that ButtonSpiUp checks.
		info.text = string.Format (game_global._string.UiString ("164"), d1.Lv);
		info = transform.FindChild ("MindView01").FindChild ("WarView01").FindChild ("L_info_4").GetComponent<UILabel> ();
		info.text = string.Format (game_global._string.UiString ("165"), 
			game_global._string.UiString ((new int[]{152,155,153,154})[_upType].ToString ()), d1.Exp);
		info = transform.FindChild ("MindView01").FindChild ("WarView01").FindChild ("L_info_5").GetComponent<UILabel> ();
		info.text = string.Format (game_global._string.UiString ("166"), d1.Money);

		// Data1 entries 0..3 go to these labels in order, so the third entry shows in P_info_04
		// and the fourth in P_info_03. The loop reads four Data1 entries.
		string[] L = new string[] { "P_info_01", "P_info_02", "P_info_04", "P_info_03" };
		for (int i=0; i<4; i++) {
			string content;
			int rank = Spirit_Main.Data1[i].Rank;
			int id = Spirit_Main.Data1[i].BufS[_upType,0].ID;
			int val = Spirit_Main.Data1[i].BufS[_upType,0].Value;
			content = string.Format (
				game_global._string.UiString ("2537")
				, rank
				, game_global._string.Elit(id.ToString()), val
				);
			// Ranks already reached get string 2563 appended and are wrapped in an NGUI colour
			// tag.
			if (lv>=rank) {
				content += game_global._string.UiString("2563");
				content = string.Format("[b5d45d]{0}[-]",content);
			}
			info =  transform.FindChild ("MindView01").FindChild ("WarView01").FindChild (L[i]).GetComponent<UILabel> ();
			info.text = content;
		}
	}

	private void Start2 ()
	{
		UIButton button_yesa1 = transform.FindChild ("MindView02").FindChild ("UI_button_G").GetComponent<UIButton> ();
		UIEventListener.Get (button_yesa1.gameObject).onClick = ButtonWork;
		button_yesa1 = transform.FindChild ("MindView02").FindChild ("UI_button_Y").GetComponent<UIButton> ();
		UIEventListener.Get (button_yesa1.gameObject).onClick = ButtonWorkEx;

		Transform ButtonGmFire = transform.FindChild ("MindView02").FindChild ("UI_WarBT_1");
		UIEventListener.Get (ButtonGmFire.gameObject).onClick = ButtonChange1;	//注册按钮
		ButtonGmFire = transform.FindChild ("MindView02").FindChild ("UI_WarBT_2");
		UIEventListener.Get (ButtonGmFire.gameObject).onClick = ButtonChange2;	//注册按钮
		ButtonGmFire = transform.FindChild ("MindView02").FindChild ("UI_WarBT_3");
		UIEventListener.Get (ButtonGmFire.gameObject).onClick = ButtonChange3;	//注册按钮
		ButtonGmFire = transform.FindChild ("MindView02").FindChild ("UI_WarBT_4");
		UIEventListener.Get (ButtonGmFire.gameObject).onClick = ButtonChange4;	//注册按钮

		Transform button_yesa2 = transform.FindChild ("MindView02").FindChild ("WarView05").FindChild ("UI_button_G01");
		UIEventListener.Get (button_yesa2.gameObject).onClick = ButtonTo1;
		button_yesa2 = transform.FindChild ("MindView02").FindChild ("WarView05").FindChild ("UI_button_G02");
		UIEventListener.Get (button_yesa2.gameObject).onClick = ButtonTo2;
		button_yesa2 = transform.FindChild ("MindView02").FindChild ("WarView05").FindChild ("UI_button_G03");
		UIEventListener.Get (button_yesa2.gameObject).onClick = ButtonTo3;

		UISprite sprite_item = transform.FindChild ("MindView02").FindChild ("WarView05").FindChild ("W_base01").FindChild ("Sprite").GetComponent<UISprite> ();
		game_data.object_item_icon (sprite_item, 1011010);

		update_update21 ();
		ButtonChange1 (null);
	}

	private void Update2 ()
	{
	}

	void update_update21 ()
	{
		UILabel info = transform.FindChild ("MindView02").FindChild ("Sprite_1").FindChild ("info_2").GetComponent<UILabel> ();
		// Shows the free training count out of its maximum, then the cash price of a paid
		// training.
		info.text = string.Format (game_global._string.UiString ("167"), PlayerData.FreeFreeSpiritTrainTime(), PlayerData.MaxFreeSpiritTrainTime());
		info = transform.FindChild ("MindView02").FindChild ("Sprite_2").FindChild ("info_6").GetComponent<UILabel> ();
		info.text = string.Format (game_global._string.UiString ("168"), PlayerData.HowMuchCashToSpiritTrain());
	}

	/// <summary>
	/// For each element with a positive gain since the snapshot, logs one line. A gain above 130
	/// uses message 032 and a magenta colour; smaller gains use 025 in green. Zero or negative
	/// changes log nothing.
	/// </summary>
	void update_flog ()
	{
		int c = PlayerData.Fire_Exp - _oldFire;
		if (c > 0) {
			if (c > 130)
				game_global.fast_log (string.Format (game_global._string.Flog ("032"), game_global._string.Flog ("026"), c), 255f, 0f, 255f);
			else
				game_global.fast_log (string.Format (game_global._string.Flog ("025"), game_global._string.Flog ("026"), c), 0f, 1f, 0f);
		}
		c = PlayerData.Earth_Exp - _oldEarth;
		if (c > 0) {
			if (c > 130)
				game_global.fast_log (string.Format (game_global._string.Flog ("032"), game_global._string.Flog ("027"), c), 255f, 0f, 255f);
			else
				game_global.fast_log (string.Format (game_global._string.Flog ("025"), game_global._string.Flog ("027"), c), 0f, 1f, 0f);
		}
		c = PlayerData.Wind_Exp - _oldWind;
		if (c > 0) {
			if (c > 130)
				game_global.fast_log (string.Format (game_global._string.Flog ("032"), game_global._string.Flog ("028"), c), 255f, 0f, 255f);
			else
				game_global.fast_log (string.Format (game_global._string.Flog ("025"), game_global._string.Flog ("028"), c), 0f, 1f, 0f);
		}
		c = PlayerData.Water_Exp - _oldWater;
		if (c > 0) {
			if (c > 130)
				game_global.fast_log (string.Format (game_global._string.Flog ("032"), game_global._string.Flog ("029"), c), 255f, 0f, 255f);
			else
				game_global.fast_log (string.Format (game_global._string.Flog ("025"), game_global._string.Flog ("029"), c), 0f, 1f, 0f);
		}
	}

	private void _on_050_002 (int res,object o)
	{
		if (res != 0)
			return;
		// Logging must come before update_update, which overwrites the _old snapshot the gains are
		// measured against.
		update_flog ();
		update_update ();
		update_update21 ();
	}

	public void ButtonWork (GameObject button)
	{
		// With no free trainings left, reports 1101 and sends nothing.
		if (PlayerData.FreeFreeSpiritTrainTime() == 0)
		{
			game_global._string.NetError(this,"050_002",1101);
			return;
		}
		
		
		NetManage.Init().SendMsg_050_002 (_on_050_002);
	}

	private void _on_050_003 (int res,object o)
	{
		if (res != 0)
			return;
		update_flog ();
		update_update ();
		update_update21 ();
	}

	/// <summary>
	/// Runs only when the confirmation dialog is accepted, so the paid request waits for the
	/// player.
	/// </summary>
	private void _onExResult ()
	{
		NetManage.Init().SendMsg_050_003 (_on_050_003);
	}

	public void ButtonWorkEx (GameObject button)
	{
		string r;
		// Too little cash logs message 321 in red and opens no dialog.
		if (PlayerData.Cash < PlayerData.HowMuchCashToSpiritTrain())
		{
			r = game_global._string.UiString("321");
			game_global.fast_log (r, 1f, 0f, 0f);
			return;
		}
		r = string.Format(game_global._string.UiString("169"),PlayerData.HowMuchCashToSpiritTrain());
		UI_Msgbox.MsgBox_Talk (this
			, string.Empty
		                       , r
			, new msgbox_talk.callback_enter (_onExResult)
			);
	}

	public void ButtonChange1 (GameObject button)
	{
		_changeType = 0;
		update_update22 ();
	}

	public void ButtonChange2 (GameObject button)
	{
		_changeType = 1;
		update_update22 ();
	}

	public void ButtonChange3 (GameObject button)
	{
		_changeType = 2;
		update_update22 ();
	}

	public void ButtonChange4 (GameObject button)
	{
		_changeType = 3;
		update_update22 ();
	}

	private int ExpVal (int v)
	{
		int n = 0;
		if (v == 0)
			n = PlayerData.Fire_Exp;
		if (v == 1)
			n = PlayerData.Earth_Exp;
		if (v == 2)
			n = PlayerData.Wind_Exp;
		if (v == 3)
			n = PlayerData.Water_Exp;
		return n;
	}

	private int ExpPage2 ()
	{
		return ExpVal (_changeType);
	}

	/// <summary>
	/// Returns the indexes 0..3 without the source, in ascending order; for _changeType 1 that is
	/// [0,2,3]. update_update22 and _enterTo both index this list, so a target slot always means
	/// the same element in both.
	/// </summary>
	private List<int> ChangeList ()
	{
		List<int> l = new List<int>();
		l.Add (0);
		l.Add (1);
		l.Add (2);
		l.Add (3);

		l.Remove(_changeType);
		return l;
	}

	private void update_update22 ()
	{
		Color[] c = new Color[]{
			new Color (255f / 255f, 99f / 255f, 86f / 255f)//fire
			, new Color (201f / 255f, 156f / 255f, 12f / 255f) //earth
				,new Color (93f / 255f, 105f / 255f, 58f / 255f)//wind
				,new Color (7f / 255f, 83f / 255f,  154f / 255f) // water
			};

		UISprite[] s = new UISprite[4];
		s[0] = transform.FindChild ("MindView02").FindChild ("WarView05").FindChild ("W_base01").GetComponent<UISprite> ();
		s[1] = transform.FindChild ("MindView02").FindChild ("WarView05").FindChild ("W_base02").GetComponent<UISprite> ();
		s[2] = transform.FindChild ("MindView02").FindChild ("WarView05").FindChild ("W_base03").GetComponent<UISprite> ();
		s[3] = transform.FindChild ("MindView02").FindChild ("WarView05").FindChild ("W_base04").GetComponent<UISprite> ();

		UILabel[] l = new UILabel[4];
		l[0] = transform.FindChild ("MindView02").FindChild ("WarView05").FindChild ("W_base01").FindChild ("W_info_01").GetComponent<UILabel> ();
		l[1] = transform.FindChild ("MindView02").FindChild ("WarView05").FindChild ("W_base02").FindChild ("W_info_02").GetComponent<UILabel> ();
		l[2] = transform.FindChild ("MindView02").FindChild ("WarView05").FindChild ("W_base03").FindChild ("W_info_02").GetComponent<UILabel> ();
		l[3] = transform.FindChild ("MindView02").FindChild ("WarView05").FindChild ("W_base04").FindChild ("W_info_02").GetComponent<UILabel> ();

		int[] lStr = new int[]{152,155,153,154};

		// Slots 1..3 show the three targets in ChangeList order with the amount gained, and slot 0
		// shows the source with the amount spent.
		List<int> vv = ChangeList();
		for (int i=0;i<vv.Count;i++) {
			int v = vv[i];
			s[i+1].color = c[v];
			l[i+1].text = string.Format ("{0} {1}", game_global._string.UiString (lStr[v].ToString()), PlayerData.SpiritTransformElement2);
		}
		s[0].color = c[_changeType];
		l[0].text = string.Format ("{0}\n{1}", game_global._string.UiString (lStr[_changeType].ToString()), PlayerData.SpiritTransformElement1);
	}

	private void _on_050_004 (int res,object o)
	{
		// Unlike the other handlers, this one reports the failing result code to the player.
		if (res != 0)
		{
			game_global._string.NetError(this,"050_004",res);
			return;
		}
		update_flog ();
		update_update ();
		update_update21 ();
	}

	/// <summary>
	/// dv is a slot in ChangeList: ButtonTo1..3 pass 0..2. With _changeType 1, ButtonTo2 passes 1
	/// and the target is element 2. The source needs at least SpiritTransformElement1 exp, or 1101
	/// is reported.
	/// </summary>
	private void _enterTo (int dv)
	{
		int nowFrom = ExpPage2 ();
		if (nowFrom < PlayerData.SpiritTransformElement1) {
			game_global._string.NetError(this,"050_004",1101);
			return;
		}
		List<int> f3 = ChangeList();
		int c = f3[dv];
		NetManage.Init().SendMsg_050_004 (_on_050_004, (byte)_changeType,(byte)c);
	}

	public void ButtonTo3 (GameObject button)
	{
		_enterTo (2);
	}

	public void ButtonTo2 (GameObject button)
	{
		_enterTo (1);
	}

	public void ButtonTo1 (GameObject button)
	{
		_enterTo (0);
	}
}
