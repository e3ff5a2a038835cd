/*
 * Builds a two-page mission window: page one holds the daily missions, a progress bar and four
 * reward buttons, and page two holds achievement rows. Start wires the buttons, creates one row
 * per daily mission and Achievement_Main.MaxKind hidden achievement rows, then lays both lists out
 * with sort_day and sort_career. Both sorts stack rows 150 units apart downward, with unfinished
 * or claimable entries in the top group and the rest below. update_bar turns
 * PlayerData.DailyMissionCompValue into the bar width, the four threshold markers and the gift
 * button states. The gift buttons keep a back reference to this window so they can open message
 * boxes from it.
 */
using UnityEngine;

public class msgbox_achieve : msgbox_base {

	public bool _waitCareer ;
	
	/// <summary>
	/// Page one container holding the daily list, the bar and the gift buttons; _v2 is page two
	/// holding the achievement list.
	/// </summary>
	private Transform	_v1 ;
	private Transform	_v2 ;
	

	
	void Start () {
		_waitCareer = false ;
		
		// close 
		UIButton btn ;
		btn = transform.FindChild("X_BT").GetComponent<UIButton>() ;
		UIEventListener.Get(btn.gameObject).onClick = this.ButtonClose;


		// 容器
		_v1 = transform.FindChild("v1") ;
		_v2 = transform.FindChild("v2") ;
		UIScrollView sv ;
		sv = _v1.FindChild("View_1").GetComponent<UIScrollView>() ;
		// Both scroll panels get the same depth, three above Plane().
		sv.GetComponent<UIPanel>().depth = Plane()+3 ;
		sv = _v2.FindChild("Source_2").GetComponent<UIScrollView>() ;
		sv.GetComponent<UIPanel>().depth = Plane()+3 ;

		// 切換
		Transform tf ;
		tf = transform.FindChild("ToggleBT_1") ;
		UIEventListener.Get(tf.gameObject).onClick = this.ButtonView1;

		tf = transform.FindChild("ToggleBT_2") ;
		UIEventListener.Get(tf.gameObject).onClick = this.ButtonView2;

		//CDKEY
		tf = transform.FindChild("CDKey_button") ;
		UIEventListener.Get(tf.gameObject).onClick = this.ButtonCDKey;


		// 每日任務
		tf = _v1.FindChild("View_1").FindChild("Sprite01");
		// One prefab is loaded here and cloned once per daily mission.
		GameObject tod_load = (GameObject)bundle_loader.LoadUI( "obj_dayAchieve" );
		GameObject tod ;
		itemDayAchieve day ;
		int i ;

		Vector2 old = new Vector2( 0, -150 ) ;

		_aday = new itemDayAchieve[DailyMission_Main._All.Count];
		for( i = 0 ; i < DailyMission_Main._All.Count ; i++ ){
			tod = (GameObject)Instantiate(tod_load) ;
			tod.transform.parent 		= tf ;
			// Provisional slot (row 2 starts at y = -300); sort_day moves every row again right
			// after the loop.
			tod.transform.localPosition = new Vector3( 0, old.y * i,  1 );
			tod.transform.localScale 	= new Vector3( 1, 1, 1 );
			
			day = tod.GetComponent<itemDayAchieve>() ;
			// sort_day later reads _d.ID to check whether this mission is complete.
			day._d 		= DailyMission_Main._All[i] ;
			day._parent = this ;
			_aday[i]	= day ;
		}
		
		sort_day() ;



		// 成就
		tod_load = (GameObject)bundle_loader.LoadUI( "obj_career" );
		tf = _v2.FindChild("Source_2").FindChild("Sprite01");

		// The pool is sized to every achievement kind, and each row stays hidden until sort_career
		// gives it an id.
		_allCarees = new itemCareer[Achievement_Main.MaxKind] ;
		for( i = 0 ; i < _allCarees.Length ; i ++ ){
			tod = (GameObject)Instantiate(tod_load) ;
			tod.transform.parent = tf ;
			tod.transform.localScale = new Vector3( 1, 1, 1 );
			tod.gameObject.SetActive(false);
			_allCarees[i] = tod.GetComponent<itemCareer>() ;
			_allCarees[i]._parent = this ;
		}
		
		sort_career() ;
		

		btn = _v1.transform.FindChild("Front_button").GetComponent<UIButton>() ;
		UIEventListener.Get(btn.gameObject).onClick = this.ButtonGetAll;


		// 條
		_bar 	= new okBar[4] ;
		_bar[0] = new okBar() ;
		_bar[0].attach(_v1.FindChild("OK_BAR").FindChild("bar_NG"));
		
		_bar[1] = new okBar() ;
		_bar[1].attach(_v1.FindChild("OK_BAR").FindChild("bar_NG (1)"));

		_bar[2] = new okBar() ;
		_bar[2].attach(_v1.FindChild("OK_BAR").FindChild("bar_NG (2)"));

		_bar[3] = new okBar() ;
		_bar[3].attach(_v1.FindChild("OK_BAR").FindChild("bar_NG (3)"));

		_gift	= new btnGift[4] ;
		_gift[0] = new btnGift();
		// _id must be set before attach, because attach uses it to look up the reward and choose
		// the frame tint.
		_gift[0]._id = 1 ;
		_gift[0]._parent = this ;
		_gift[0].attach(_v1.FindChild("Gift_BT").FindChild("Gift_01_button"));

		_gift[1] = new btnGift();
		_gift[1]._id = 2 ;
		_gift[1]._parent = this ;
		_gift[1].attach(_v1.FindChild("Gift_BT").FindChild("Gift_01_button (1)"));

		_gift[2] = new btnGift();
		_gift[2]._id = 3 ;
		_gift[2]._parent = this ;
		_gift[2].attach(_v1.FindChild("Gift_BT").FindChild("Gift_01_button (2)"));

		_gift[3] = new btnGift();
		_gift[3]._id = 4 ;
		_gift[3]._parent = this ;
		_gift[3].attach(_v1.FindChild("Gift_BT").FindChild("Gift_01_button (3)"));

		// This has to run after both _bar and _gift are filled, since it writes to both.
		update_bar() ;
	
		// The window always opens on page one.
		ButtonView1(null) ;

		game_global._teach.Start( gameObject.name, this ) ;
	}
	
	
	/// <summary>
	/// Stable split of the daily rows: incomplete missions keep their order at the top and
	/// completed ones follow. With five missions where the 2nd and 4th are complete, rows 1, 3 and
	/// 5 go to y 0, -150, -300 and rows 2 and 4 to -450, -600.
	/// </summary>
	public void sort_day()
	{
		itemDayAchieve[] n	= new itemDayAchieve[_aday.Length] ;
		itemDayAchieve[] y	= new itemDayAchieve[_aday.Length] ;

		int ni = 0 ;
		int yi = 0 ;
		int i ;
		for( i = 0 ; i < _aday.Length ; i ++ ){
			if( PlayerData.DailyMissionIsComp(_aday[i]._d.ID) ){
				y[yi] = _aday[i] ;
				yi ++ ;
			}else{
				n[ni] = _aday[i] ;
				ni ++;
			}
		}


		Vector2 old = new Vector2( 0, -150 ) ;
		int show = 0 ;

		for( i = 0 ; i < n.Length ; i ++ ){
			// Both arrays are full length, so the first null slot marks the end of that group.
			if( n[i] == null) break ;
			n[i].transform.localPosition = new Vector3( 0, old.y * show,  1 );
			show ++ ;
		}

		for( i = 0 ; i < y.Length ; i ++ ){
			if( y[i] == null) break ;
			y[i].transform.localPosition = new Vector3( 0, old.y * show,  1 );
			show ++ ;
		}
	}

	public void sort_career()
	{
		// 帶解析的變成客戶端的表現順序
		int[] use = PlayerData.Achievement_List() ;
		int show = 0 ;
		int i  ;

		for( i = 0 ; i < _allCarees.Length ; i ++ ){
			_allCarees[i].gameObject.SetActive(false) ;
		}

		for( i = 0 ; i < use.Length ; i ++ ){
			// Zero entries are skipped, so achievement row k gets the k-th nonzero id from the
			// player's list.
			if( use[i] == 0 ) continue ;
			_allCarees[show]._id = use[i] ;
			// The row is refreshed before the partition below reads its _isGet and _isCheck flags.
			_allCarees[show].check_update();
			_allCarees[show].gameObject.SetActive(true) ;
			show ++ ;
		}


		// 做出動態的排序
		itemCareer	c ;
		itemCareer[]	n	= new itemCareer[_allCarees.Length] ;
		itemCareer[]	y	= new itemCareer[_allCarees.Length] ;

		int ni = 0 ;
		int yi = 0 ;
		for( i = 0 ; i < _allCarees.Length ; i ++ ){
			c = _allCarees[i]  ;
			if( c == null){ continue ; }
			if( c.gameObject.activeSelf == false){ continue ; }
			// Claimed rows and rows whose _isCheck is false go to the lower group; only unclaimed
			// rows with _isCheck set stay on top.
			if( c._isGet ){
				y[yi] = c ;
				yi ++ ;
			}else{
				if( ! c._isCheck ){
					y[yi] = c ;
					yi ++ ;
				}else{
					n[ni] = c ;
					ni ++;
				}
			}
		}

		Vector2 old = new Vector2( 0, -150 ) ;
		show = 0 ;

		for( i = 0 ; i < n.Length ; i ++ ){
			c = n[i] ;
			if ( c == null) break ;
			c.transform.localPosition = new Vector3( 0, old.y * show,  1 );
			show ++ ;
		}

		for( i = 0 ; i < y.Length ; i ++ ){
			c = y[i] ;
			if ( c == null) break ;
			c.transform.localPosition = new Vector3( 0, old.y * show,  1 );
			show ++ ;
		}

		UIScrollView	sv ;
		sv = _v2.FindChild("Source_2").GetComponent<UIScrollView>() ;
		// The scroll view is reset after the rows move so the view starts at the top of the new
		// order.
		sv.ResetPosition() ;
	}
	
	/// <summary>
	/// Maps the daily score onto a 450-unit bar where 25, 50 and 75 percent sit at 50, 75 and 100
	/// points. Score 30 gives (30+5)/2 = 17.5 percent, width 78. Score 60 gives 25+(63-50) = 38
	/// percent, width 171. Score 120 gives 75+20*50/100 = 85 percent, width 382.
	/// </summary>
	public void update_bar(){
		int score = PlayerData.DailyMissionCompValue ;
		UILabel 	numL ;
		numL = transform.FindChild("v1").FindChild("Black_base").FindChild("Count_Label_2").GetComponent<UILabel>();
		numL.text = score.ToString() ;

		int[] allScore = new int[4] ;
		allScore[0] = 50 ;
		allScore[1] = 75 ;
		allScore[2] = 100 ;
		allScore[3] = 150 ;
		
		int i ;
		for( i = 0 ; i < 4 ; i ++ ){
			// A reached threshold swaps its number label for the finished label.
			_bar[i].set_finish( PlayerData.DailyMissionCompValue >= allScore[i] ) ;
		}
		
		float ps = 0 ;
		if( score <= allScore[0]){
			score += 5 ;
			ps = score/2f ;
		}else if( score <= allScore[1]){
			score += 3 ;
			ps = 25 ;
			score -= allScore[0] ;
			ps += score ;
		}else if( score <= allScore[2]){
			ps = 50 ;
			score -= allScore[1] ;
			ps += score ;
		}else if( score <= allScore[3]){
			ps = 75 ;
			score -= allScore[2] ;
			// Integer arithmetic: 21 points over 100 add 21*50/100 = 10, not 10.5.
			ps += (score * 50/100) ;
		}

		i = (int)(ps*450f/100f) ;
		// Only the first bar's fill sprite is resized, so it spans the whole track.
		_bar[0]._bar.GetComponent<UIWidget>().width = i ;

		for( i = 0 ; i < 4 ; i ++ ){
			// A gift becomes claimable once its threshold is reached; set_button still shows
			// claimed gifts as taken.
			_gift[i].set_button( PlayerData.DailyMissionCompValue >= allScore[i] ) ;
		}
	}
	
	void Update () {
	
	}

	void ButtonCDKey(GameObject button )
	{
		msgbox_base msg ;
		msg = UI_Msgbox.MsgBox_ModifyNick( this ) ;
		// Reuses the nickname dialog for code entry, setting its _type to 6 right after it is
		// created.
		msg.GetComponent<msgbox_modifyNick>()._type = 6 ;
	}

	void ButtonGetAll(GameObject button )
	{
		// Claimed gifts return at once, but each gift below its threshold opens its own
		// requirement message.
		for( int i = 0 ; i < 4 ; i ++ ){
			_gift[i].ButtonEnter(null) ;
		}
	}

	void ButtonView1(GameObject button )
	{
		_v1.gameObject.SetActive(true) ;
		_v2.gameObject.SetActive(false) ;
	}

	void ButtonView2(GameObject button )
	{
		_v1.gameObject.SetActive(false) ;
		_v2.gameObject.SetActive(true) ;
	}




	private okBar[]		_bar ;
	private btnGift[]	_gift ;
	private itemCareer[] 	_allCarees ;
	private itemDayAchieve[] 		_aday ;


	/// <summary>
	/// Wraps one threshold marker: a number label, an OK label and a fill sprite.
	/// </summary>
	private class okBar 
	{
		public UISprite		_bar ;
		
		private UILabel		_num ;
		private UILabel		_finish ;
		
		
		public okBar (){
		}
		
		public void attach(Transform tf){
			_num  = tf.FindChild("NG_Label").GetComponent<UILabel>() ;
			// _bar is public because update_bar sets the fill width directly.
			_bar  = tf.FindChild("bar_OK").GetComponent<UISprite>() ;
			_finish = tf.FindChild("OK_Label").GetComponent<UILabel>() ;
		}
		
		public void set_finish(bool b){
			_num.gameObject.SetActive(!b) ;
			_finish.gameObject.SetActive(b) ;
		}
	}

	/// <summary>
	/// One daily reward button. _id (1 to 4) selects the threshold, the reward record and the frame
	/// tint.
	/// </summary>
	private class btnGift 
	{
		private UISprite	_background ;
		private UISprite	_frame ;
		private Transform	_already_get ;
		private Transform	_star ;
		
		
		public int			_id ;
		
		public msgbox_achieve 	_parent ;

		private bool		_isGet ;
		private bool		_Check ;
		private MissionReward_main.RData _reward ;
		
		public btnGift (){
		}
		
		public void attach(Transform tf){

			_reward = MissionReward_main.Data(_id) ;

			_frame	= tf.FindChild("Sprite").GetComponent<UISprite>() ;

			if(_id == 1 ){
				_frame.color = new Color( 189/255.0f, 255/255.0f, 0/255.0f ) ;
			}
			if(_id == 2 ){
				_frame.color = new Color( 0/255.0f, 213/255.0f, 255/255.0f ) ;
			}
			if(_id == 3 ){
				_frame.color = new Color( 140/255.0f, 73/255.0f, 255/255.0f ) ;
			}
			if(_id == 4 ){
				_frame.color = new Color( 255/255.0f, 153/255.0f, 0/255.0f ) ;
			}

			_background= tf.GetComponent<UISprite>() ;
			_background.color = new Color( 255/255.0f,255/255.0f,255/255.0f) ;

			_already_get = tf.FindChild("ok_check") ;
			_star		 = tf.FindChild("Shiny_G 1") ;

			// The claimed flag is read from PlayerData only here; after that, ButtonEnter sets it
			// locally.
			_isGet = PlayerData.DailyMission_getReward(_id) ;
			// Starts out locked; update_bar then calls set_button with the real threshold result.
			set_button(false) ;

			UIButton btn = tf.GetComponent<UIButton>(); 
			UIEventListener.Get(btn.gameObject).onClick = this.ButtonEnter;
		}

		public void set_button(bool check)
		{
			// ButtonEnter reads this stored flag to decide between claiming and explaining.
			_Check = check ;
			if( _isGet ){
				_already_get.gameObject.SetActive(true) ;
				_star.gameObject.SetActive(false) ;
			}else{
				_already_get.gameObject.SetActive(false) ;
				if( check ){
					_background.color = new Color( 255/255.0f,255/255.0f,255/255.0f) ;
					_star.gameObject.SetActive(true) ;
				}else{
					_background.color = new Color( 64/255.0f,64/255.0f,64/255.0f) ;
					_star.gameObject.SetActive(false) ;
				}
			}
		}

		public void ButtonEnter(GameObject button )
		{
			if( _isGet ) return ;

			// Below threshold: shows the required score all[_id-1] and the reward text. Gift 1
			// shows level-scaled amounts, so level 5 gives 50000 and 10000.
			if( ! _Check ){
				int[] all 	= new int[4] ;
				all[0] = 50 ;
				all[1] = 75 ;
				all[2] = 100 ;
				all[3] = 150 ;
				string msg ;
				msg = game_global._string.UiString("258") ;
				msg = game_global.update_new_line(msg) ;

				if( _id == 1 ){
					string a ;
					a = game_global._string.UiString("2668") ;
					a = string.Format(a, PlayerData.Lv*10000, PlayerData.Lv*2000) ;
					msg = string.Format(msg, all[_id-1], a ) ;
				}else{
					msg = string.Format(msg, all[_id-1], MissionReward_main.Data(_id).ExplainA ) ;
				}
				UI_Msgbox.MsgBox_Text( _parent, game_global._string.UiString("259"), msg, null ) ;
				return ;
			}

			int[] r ;
			r = new int[1] ;
			r[0] = _id ;
			// Claims this single gift id from the server.
			NetManage.Init().SendMsg_005_002(this._on_005_002,r) ;

			// The button is marked taken as soon as the request is sent; _on_005_002 does nothing
			// with the reply.
			_isGet = true ;
			_already_get.gameObject.SetActive(true) ;
			_star.gameObject.SetActive(false) ;
		}

		private void _on_005_002(int res, object o )
		{
		}

	}
}
