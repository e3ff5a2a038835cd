/*
 * Shows a special PvE boss panel. Start wires the close, ranking, attack and skill-reset buttons
 * and requests the boss info; the reply is stored in _src, and update_update fills the labels, the
 * boss tank image and five skill slots. Attack and skill reset both ask for confirmation, check
 * cash on the client, send a request and redraw the panel when it succeeds. The ranking button
 * fetches rank data and fills a shared custom-sort dialog with one row per entry.
 */
using UnityEngine;

public class msgbox_actext : msgbox_base {

	private RNet_SpecPveInfo	_src ;
	
	
	private void update_update(){
		string str ;
		str = game_global._string.UiString("2737") ;
		str = string.Format(str, _src.Level ) ;
		UILabel lab ;
		lab = transform.FindChild("View01").FindChild("Label_01").GetComponent<UILabel>() ;
		lab.text = str ;

		Mob_Main.RData r ;
		r = Mob_Main.Data( _src.MobID ) ;
		str = game_global._string.UiString("2738") ;
		str = string.Format(str, r.Name ) ;
		lab = transform.FindChild("View01").FindChild("Label_02").GetComponent<UILabel>() ;
		lab.text = str ;
		
		str = game_global._string.UiString("2740") ;
		str = string.Format(str, _src.FailCount ) ;
		lab = transform.FindChild("View01").FindChild("TANK_INFO").FindChild("item_info_2").GetComponent<UILabel>() ;
		lab.text = str ;
		
		str = game_global._string.UiString("2741") ;
		str = string.Format(str, _src.Damage ) ;
		lab = transform.FindChild("View01").FindChild("TANK_INFO").FindChild("item_info_3").GetComponent<UILabel>() ;
		lab.text = str ;
		UITexture tex ;
		tex = transform.FindChild("Tank").GetComponent<UITexture>() ;
		tex.mainTexture = game_global.create_tank_for_image_mob(_src.MobID) ;		
		// The texture is sized to its own pixel dimensions, and the -1 x scale on the next line
		// mirrors it horizontally.
		tex.SetDimensions( tex.mainTexture.width, tex.mainTexture.height ) ;
		tex.transform.localScale = new Vector3( -1, 1, 1) ;


		
		str = game_global._string.UiString("2742") ;
		lab = transform.FindChild("View01").FindChild("Label_04").GetComponent<UILabel>() ;
		lab.text = str ;
		
		str = game_global._string.UiString("2743") ;
		str = game_global.update_new_line(str) ;
		lab = transform.FindChild("View01").FindChild("Label_05").GetComponent<UILabel>() ;
		lab.text = str ;

		str = game_global._string.UiString("2744") ;
		lab = transform.FindChild("View01").FindChild("Label_06").GetComponent<UILabel>() ;
		lab.text = str ;
		
		str = game_global._string.UiString("2745") ;
		str = string.Format(str, PlayerData.SpecPve_CanAttackBossTime() ) ;
		lab = transform.FindChild("View01").FindChild("Label_07").GetComponent<UILabel>() ;
		lab.text = str ;

		// Five fixed slots "skill 1" to "skill 5" are filled from _src.Skill[0] to [4].
		Skill_a[] sa = new Skill_a[5] ;
		sa[0] = new Skill_a() ;
		sa[0].apply( transform.FindChild("skill 1"), _src.Skill[0]) ;
		sa[1] = new Skill_a() ;
		sa[1].apply( transform.FindChild("skill 2"), _src.Skill[1]) ;
		sa[2] = new Skill_a() ;
		sa[2].apply( transform.FindChild("skill 3"), _src.Skill[2]) ;
		sa[3] = new Skill_a() ;
		sa[3].apply( transform.FindChild("skill 4"), _src.Skill[3]) ;
		sa[4] = new Skill_a() ;
		sa[4].apply( transform.FindChild("skill 5"), _src.Skill[4]) ;
	}


	/// <summary>
	/// Handles both the initial info request and the skill-reset reply, since both return the full
	/// boss info.
	/// </summary>
	private void _on_056_010(int res, object o )
	{
		if( res != 0 ) return ;

		_src = (RNet_SpecPveInfo)o ;
		this.update_update() ;
	}

	void Start () {
		UIButton btn ;
		btn = transform.FindChild("X_BT").GetComponent<UIButton>() ;
		UIEventListener.Get(btn.gameObject).onClick = this.ButtonClose;

		btn = transform.FindChild("View01").FindChild("UI_count_button 1").GetComponent<UIButton>() ;
		UIEventListener.Get(btn.gameObject).onClick = this.ButtonSort;

		btn = transform.FindChild("View01").FindChild("UI_count_button 2").GetComponent<UIButton>() ;
		UIEventListener.Get(btn.gameObject).onClick = this.ButtonPk;

		btn = transform.FindChild("View01").FindChild("UI_count_button 3").GetComponent<UIButton>() ;
		UIEventListener.Get(btn.gameObject).onClick = this.ButtonSkill;

		NetManage.Init().SendMsg_056_010(this._on_056_010) ;
	}


	void ButtonSkill(GameObject button )
	{
		// A zero first skill is treated as having nothing to reset, so a log is shown instead of
		// the dialog.
		if( _src.Skill[0] == 0 ){
			string err ;
			err = game_global._string.Flog("104") ;
			game_global.fast_log( err, 1, 0, 0 ) ;
			return ;
		}
		
		
		string str ;
		str = game_global._string.UiString("2752") ;
		UI_Msgbox.MsgBox_Talk( this, null, str, this._on_reset_skill  ) ;			


	}

	void _on_reset_skill(){

		// The reset cost of 200 is checked on the client before the request is sent.
		if( PlayerData.Cash < 200 ){
			string err ;
			err = game_global._string.Flog("078") ;
			game_global.fast_log( err, 1, 0, 0 ) ;
			return ;
		}

		NetManage.Init().SendMsg_056_020(this._on_056_010) ;
	}

	void ButtonPk(GameObject button )
	{
		// If attempts remain, a type-6 battle is queued, the page switches to battle and this
		// window closes; otherwise the player is offered the purchase price.
		if( PlayerData.SpecPve_CanAttackBossTime() > 0 ) {
			battle_ctrl._nextAttackInfo.Type( 6, game_global._string.Flog("103") )  ;
			battle_ctrl._nextAttackInfo.Push(false ) ;
			UIBase.addComa("change page battle",0.25f);
			ButtonClose(null) ;
			return ;
		}
		
		
		string str ;
		str = game_global._string.UiString("2754") ;
		str = string.Format(str, PlayerData.SpecPve_BuyAttackBossTimeNeedCash() ) ;
		UI_Msgbox.MsgBox_Talk( this, null, str, this._on_buy_battle ) ;			
	}
	
	void _on_buy_battle()
	{
		if( PlayerData.Cash < PlayerData.SpecPve_BuyAttackBossTimeNeedCash() ){
			string err ;
			err = game_global._string.Flog("078") ;
			game_global.fast_log( err, 1, 0, 0 ) ;
			return ;
		}
		NetManage.Init().SendMsg_100_001(_on_buy_battle_result,32) ;
	}
	
	void _on_buy_battle_result(int res, object o )
	{
		if( res != 0 ) return ;
		
		// The redraw updates Label_07 with the new remaining attack count.
		update_update() ;
	}

	void ButtonSort(GameObject button )
	{
		NetManage.Init().SendMsg_001_220(this._on_001_220,6) ;
	}

	void _on_001_220(int res, object o )
	{
		if( res != 0 ) return ;

		object[] src = (object[])o ;
		// The ranking list is at index 4 of the reply array.
		RNet_SpecPveRankS all = (RNet_SpecPveRankS)src[4] ;
		
		// rank 
		msgbox_base msg ;
		msg = UI_Msgbox.MsgBox_SortCustom( this ) ;
		msgbox_customSort m = msg.GetComponent<msgbox_customSort>() ;
		m.Detail() ;

		// The dialog's three tab buttons are hidden because this ranking has only one view.
		m._btn[0].gameObject.SetActive(false) ;
		m._btn[1].gameObject.SetActive(false) ;
		m._btn[2].gameObject.SetActive(false) ;
		
		
		m._title.text = game_global._string.UiString("2753") ;
		m._info[0].text =  game_global._string.UiString("171") ;
		m._info[1].text =  string.Empty ;

		itemSortCustom[] itemS = null ;
		
		itemS = new itemSortCustom[all.Data.Length] ;
		for( int i = 0 ; i < all.Data.Length ; i ++ ){
			RNet_SpecPveRank us = all.Data[i] ;
			
			itemSortCustom item = game_data.new_rank_user(us.Nick,us.Lv,us.Rank,us.Level,us.Occupation,us.PID) ;
			
			itemS[i] = item ;
			itemS[i]._parent 	= m ;
			string str ;

			str = game_global._string.UiString("2753") ;
			// Each row's second info label shows the title string followed by ".Level".
			str = string.Format("{0}.{1}",str,us.Level) ;
			item._info[1].text = str ;
			
		}
		
		// The rows are handed to the dialog only after all of them are built.
		m._item = itemS ;
	}

	void Update () {
	
	}

	/// <summary>
	/// Fills one skill slot; a skill value of 0 hides the icon and clears the name.
	/// </summary>
	private class Skill_a
	{
		private Transform		transform ;

		public Skill_a() {}

		public void apply( Transform tf, int skill )
		{
			transform = tf ;
			UISprite i ;
			i = transform.FindChild("pic_0").GetComponent<UISprite>() ;
			if( skill == 0 ){
				i.gameObject.SetActive(false) ;
			}else{
				i.gameObject.SetActive(true) ;
				game_data.skill_icon( i, skill ) ;
			}
			
			
			UILabel l ;
			l = transform.FindChild("Skill_n").GetComponent<UILabel>() ;
			l.text = "" ;
			if( skill != 0 ){
				l.text = game_data.skill_name(skill) ;
			}
		}
	}
}
