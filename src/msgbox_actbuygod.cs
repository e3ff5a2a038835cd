/*
 * Runs a limited-purchase event window. Attach takes the server event record, loads its banner,
 * binds up to ten fixed list rows to the event items and selects the first one. Selecting a row
 * highlights it, fills in the description and image, and stores the row in _f, which _buy then
 * checks for cash and remaining purchases before sending the buy request. When a purchase
 * succeeds, the reply looks up the same event ID in NetManage's latest event list, rebinds the
 * rows and reselects _f.
 */
using UnityEngine;

public class msgbox_actbuygod : msgbox_base {

	private		RNet_ServerActive	_rsa ;
	private		TAE_BuyElit			_src ;
	private		Gift_l[]			_gl ;
	private		Gift_l				_f ;

	/// <summary>
	/// Public text shown in red above the cash line; update_update only reads it.
	/// </summary>
	public		string _timeString ;
	public		UIButton	_btn ;

	public void Attach( RNet_ServerActive rsa )
	{
		_rsa 		= rsa ;
		_src 	= (TAE_BuyElit)_rsa.Event.Item;

		// The banner texture name comes from the event ID, so ID 11 loads "board_11_01".
		string str = string.Format("board_{0}_01",_rsa.ID ) ;
		UITexture img ;
		img = transform.FindChild("top_info").FindChild("Texture").GetComponent<UITexture>() ;
		img.mainTexture = (Texture)bundle_loader.LoadEtc(str) ;

		_btn = transform.FindChild("top_info").FindChild("info_2").FindChild("button_01").GetComponent<UIButton>();

		UIScrollView sv ;
		sv = transform.FindChild("Info_List_10717").FindChild("Info_List").GetComponent<UIScrollView>() ;
		sv.gameObject.GetComponent<UIPanel>().depth = Plane()+3 ;

		// The layout has ten fixed slots named "List_01 (0)" to "List_01 (9)". All start hidden,
		// and update_update shows one for each event item.
		_gl = new Gift_l[10] ;
		for( int i = 0 ; i < 10 ; i ++ ){

			str = string.Format("List_01 ({0})",i ) ;
			_gl[i] = new Gift_l() ;
			_gl[i]._parent = this ;
			_gl[i].Attach( sv.FindChild("Grid").FindChild(str) ) ;
			_gl[i].view(false) ;
		}

		UIButton btn ;
		btn = transform.FindChild("Info_List_10717").FindChild("List_right_3-5").FindChild("Button_01").GetComponent<UIButton>();
		UIEventListener.Get(btn.gameObject).onClick = this._buy;
		
		update_update() ;
		// With no items nothing is selected and _f stays unset.
		if( _src.Info.Length != 0 ){
			click_gift( _gl[0] ) ;
		}
	
	}

	private void _buy(GameObject button )
	{
		string str ;
		// A row with no item reports price 9999.
		if( _f.price() > PlayerData.Cash ){
			str = game_global._string.Flog("078") ;
			game_global.fast_log( str, 1, 0, 0 ) ;
			return ;
		}

		if( _f.spare_buy_number() == 0 ){
			str = game_global._string.Flog("094") ;
			game_global.fast_log( str, 1, 0, 0 ) ;
			return ;
		}

		NetManage.Init().SendMsg_070_020(this._on_070_020, _f._r.ID ) ;
	}

	private void _on_070_020(int res, object o ){
		if( res != 0 ) return ;

		string str = game_global._string.Flog("057") ;
		game_global.fast_log( str, 0, 1, 0 ) ;

		RNet_ServerActive[] all  ;
		// The stored event record is replaced by the fresh one with the same ID; if that ID is
		// missing, nothing is refreshed.
		all = NetManage.Init()._001_103_d ;
		int i ;
		for( i = 0 ; i < all.Length ; i ++ ){
			if( all[i].ID == _rsa.ID ){
				_rsa 	= all[i] ;
				_src 	= (TAE_BuyElit)_rsa.Event.Item;
				update_update() ;
				// _f is the same row object, now rebound to the updated item, so its remaining
				// count and texts are current.
				click_gift( _f ) ;
				break ;
			}
		}
	}

	private void update_update()
	{
		UILabel lab ;
		lab = transform.FindChild("top_info").FindChild("info_2").GetComponent<UILabel>();
		string st ;
		st = string.Format("[FF0000]{0}[-]", _timeString ) ;
		string cash ;
		cash = game_global._string.UiString("2510") ;
		cash = string.Format(cash, PlayerData.Cash ) ;
		lab.text = st + "\n" + cash ;

		// Every item row is re-attached, which rewrites its label, and reset to the unselected
		// colour.
		for( int i = 0 ; i < _src.Info.Length ; i ++ )
		{
			_gl[i].Attach( _src.Info[i]) ;
			_gl[i].view(true) ;
			_gl[i].enable(false) ;
		}
	}


	private void click_gift( Gift_l p ){
		UILabel label;

		for( int i = 0 ; i < _gl.Length ; i ++ ){
			_gl[i].enable(false) ;
		}
		p.enable(true) ;

		label = transform.FindChild("Info_List_10717").FindChild("List_right_3-5").FindChild("info_Label")
						 .GetComponent<UILabel>() ;

		// Description keys are built from GiftNo, so gift 3 reads strings "2707.3" and "2708.3".
		string a = string.Format("2707.{0}", p._r.GiftNo ) ;
		a = game_global._string.UiString(a) ;
		a = game_global.update_new_line(a) ;
		
		string b = string.Format("2708.{0}", p._r.GiftNo ) ;
		b = game_global._string.UiString(b) ;
		b = game_global.update_new_line(b) ;

		label.text = a + "\n" + b ;
		
		UITexture tex;
		tex = transform.FindChild("Info_List_10717").FindChild("List_right_3-5").FindChild("Texture").GetComponent<UITexture>();
		tex.mainTexture = (Texture)bundle_loader.LoadEtc( p.gift_image() ) ;

		_f = p ;
	}

	void Start () {
		UIButton btn ;
		btn = transform.FindChild("X_BT").GetComponent<UIButton>() ;
		UIEventListener.Get(btn.gameObject).onClick = this.ButtonClose;
	}

	void Update () {
	
	}


	/// <summary>
	/// A list row. Attach(Transform) binds the UI once and must come first, because Attach(item)
	/// writes to _lab.
	/// </summary>
	private class Gift_l 
	{

		private Transform		_tf ;
		private UILabel			_lab ;
		public TAE_BuyElit.RAE_BuyElit_Item 		_r ;

		public msgbox_actbuygod					_parent ;

		public string gift_image(){
			if( _r == null ){
				return "board_11_02_1" ;
			}
			return string.Format("board_11_02_{0}",_r.GiftNo ) ;
		}

		public int price(){
			// With no item these fallbacks make the row look too expensive and already bought out.
			if( _r == null ) return 9999 ;
			return _r.Price ;
		}

		public int already_buy_number(){
			if( _r == null ) return 99 ;
			return PlayerData.FlagS_Temporary(_r.Flag_T) ;
		}

		public int spare_buy_number(){
			// Clamped at zero, so MaxTime 3 with 5 already bought leaves 0.
			int i = _r.MaxTime - already_buy_number() ;
			if( i < 0 ) i = 0 ;
			return i ;
		}

		public void Attach( TAE_BuyElit.RAE_BuyElit_Item r){
			_r = r ;
			string str = game_global._string.UiString("2682") ;
			str = game_global.update_new_line(str) ;
			if( _r == null ){
				str = string.Format(str, "爽爽包", 99) ;
			}else{
				TGift g ;
				g = GiftMgr.Data( _r.GiftNo ) ;
				str = string.Format(str, g.Note, spare_buy_number() ) ;
			}
			_lab.text = str ;
		}

		public void Attach( Transform tf )
		{
			_tf = tf ;
			_tf.FindChild("List_black").gameObject.SetActive(false) ;
			UIEventListener.Get(_tf.gameObject).onClick = this.on_click;
			_lab = _tf.FindChild("P_Label").GetComponent<UILabel>() ;
		}

		private void on_click(GameObject button ){
				_parent.click_gift( this ) ;
		}

		public void view(bool b){
			_tf.gameObject.SetActive(b) ;
		}

		public void enable(bool b){
			// The selected row turns green and the others orange.
			_tf.GetComponent<UISprite>().color = b ? new Color(148/255.0f, 255/255.0f, 14/255.0f ): new Color(255/255.0f, 100/255.0f, 0/255.0f ) ;
		}
	}
}
