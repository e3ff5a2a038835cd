/*
 * Entry shown for one day after PlayerData.TreasureBowlTime, with the hours and minutes left.
 * Clicking opens a collect box whose button buys the next Treasure_Bowl tier. _data1 counts the
 * tiers already bought and is rebuilt from player flags each time the box opens. A successful
 * server reply logs the price and the returned cash, adds one marker picture, advances _data1 and
 * refreshes the box text. _lastBox keeps the open box so the reply handler and the refresh can
 * reach it.
 */
using UnityEngine;

/** 開機公告欄的内容：聚寶盆. 過期消失型
 */
public class item_main_va1 : item_main_va {
	private int _data1;
	private msgbox_base _lastBox;
	public System.DateTime _ct;	// 開啟時間
	
	/// <summary>
	/// A nonzero res is dropped without any message. oo[0] carries the tier byte and oo[1] the
	/// returned cash.
	/// </summary>
	void _on_070_030(int res, object o){
		if (res!=0) return;
		object[] oo = (object[])o;
		byte what = (byte)oo[0];
		int retcash = (int)oo[1];
		Treasure_Bowl.RData rd = Treasure_Bowl.Data(what);
		string capstr = game_global._string.Flog("092");
		capstr = string.Format(capstr, rd.Price, retcash);
		game_global.fast_log(capstr, 0,1,0);
		msgbox_actlvup t_mb = (msgbox_actlvup)_lastBox;
		var pos1 = new Vector2(72, 100);
		var pos2 = new Vector2(0,156);
		// Markers stack 156 units down per tier from (72,100), so tier 0 sits at y 100 and tier 2
		// at y 412.
		t_mb.AddPic(pos1.x, pos1.y+pos2.y*_data1);
		_data1++;
		init_collect_bix();
	}
	void _buy_collect(GameObject button){
		// _data1 equal to the tier count means every tier has been bought.
		if (_data1>=Treasure_Bowl._All.Count){
			// 已經賣完了
			string txt = game_global._string.Flog("090");
			game_global.fast_log(txt, 1,0,0);
			return;
		}
		// 現金夠嗎?
		Treasure_Bowl.RData rd = Treasure_Bowl.Data(_data1);
		if (rd.Price>PlayerData.Cash){
			string txt = game_global._string.Flog("078");
			game_global.fast_log(txt, 1,0,0);
			return;
		}
		NetManage.Init().SendMsg_070_030(_on_070_030, rd.No);
	}
	
	void init_collect_bix(){
		msgbox_actlvup t_mb = (msgbox_actlvup)_lastBox;
		// Time left until one day after TreasureBowlTime. For example, 22 h 30 min left formats as
		// 22 and 30.
		System.TimeSpan tssp = PlayerData.TreasureBowlTime.AddDays(1)-PlayerData.Init().ServerTime;
		int v1 = tssp.Hours;
		int v2 = tssp.Minutes;
		string capstr = string.Empty;
		capstr = game_global._string.UiString("2702");
		capstr = string.Format(capstr, v1, v2);
		string cashstr = game_global._string.UiString("2510");
		cashstr = string.Format(cashstr, PlayerData.Cash);
		t_mb._txt1.text = capstr + "\n" + cashstr;
	}
	
	void ButtonCollect(GameObject button){
		msgbox_base tmpmb = UI_Msgbox.MsgBox_collect(null);
		msgbox_actlvup tmpmb2 = ((msgbox_actlvup)tmpmb);
		tmpmb2.Initialize();
		_lastBox = tmpmb;
		UILabel tmpla = tmpmb2._btn1.FindChild("Save_Label").GetComponent<UILabel>();
		tmpla.text = game_global._string.UiString("2706");
		tmpmb2._btn1.gameObject.SetActive(true);
		UIEventListener.Get(tmpmb2._btn1.gameObject).onClick = _buy_collect;
		
		string tmps1 = "mainBanner_02_01";	// 文字區貼圖
		tmpmb2._pic1.mainTexture = (Texture)bundle_loader.LoadEtc(tmps1);
		tmps1 = "mainBanner_02_02";	// 選項卡貼圖
		tmpmb2.AttachPic(tmps1);
		
		init_collect_bix();
		int ii;
		// Counts the leading tiers whose flag is set. The first missing record or unset flag stops
		// the count, which then becomes the next tier to buy.
		for (ii=0; ii<Treasure_Bowl._All.Count; ii++){
			Treasure_Bowl.RData rd = Treasure_Bowl.Data(ii);
			if (rd==null){ break; }
			if (!PlayerData.FlagS_Infinity(rd.Flag_I)){
				break;
			}
		}
		_data1 = ii;
		var pos1 = new Vector2(72, 100);
		var pos2 = new Vector2(0,156);
		for (int jj=0; jj<ii; jj++){
			tmpmb2.AddPic(pos1.x, pos1.y+pos2.y*jj);
		}
	}

	protected override void OnApply(){
		_ct = PlayerData.TreasureBowlTime;
		_tf.gameObject.SetActive(false);
		// A zero timestamp keeps the entry hidden.
		if (game_data.TimeIsZero(PlayerData.TreasureBowlTime)) return;
		System.TimeSpan rgts = PlayerData.Init().ServerTime - PlayerData.TreasureBowlTime;
		// Once a full day has passed the entry stays hidden, while 23 h 59 min still shows it.
		if (rgts.Days>=1) return;
		_tf.FindChild("Shiny_G 1").gameObject.SetActive(false);
		_tf.gameObject.SetActive(true);
		UIEventListener.Get(_tf.gameObject).onClick = ButtonCollect;
		UISprite tmpsp = _tf.FindChild("01_TOPGIFT_1").GetComponent<UISprite>();
		tmpsp.spriteName = "02_TOPGIFT_01";
		
		rgts = PlayerData.TreasureBowlTime.AddDays(1)-PlayerData.Init().ServerTime;
		int v1 = rgts.Hours;
		int v2 = rgts.Minutes;
		string capstr = string.Empty;
		capstr = game_global._string.UiString("2702");
		capstr = string.Format(capstr, v1, v2);
		UILabel tmpla = _tf.FindChild("01_Label").GetComponent<UILabel>();
		tmpla.text = capstr;
	}
	
	/** 外部叫用, 更新某些資料
	 */
	public void ReApply(){
		OnApply();
	}
	
	void Start () {
	
	}
	
	void Update () {
	
	}
	
}
