/*
 * Builds and redraws one item slot. initialize_create looks up the child widgets once and loads
 * the shared "icon" atlas. A public initialize overload then fills _src (equipment) or _src2
 * (plain item) and calls the private initialize, which runs apply_src or apply_src2 for whichever
 * source has a valid ID and falls back to a placeholder in its catch. SetMode then resets which
 * child widgets are visible, so the overloads set effects, the count label and the lock after
 * calling it. A click clears the new-marker and forwards to _call; update_depth shifts widget
 * depths and records the base depth that drill markers use.
 */
using UnityEngine;
using System;

public class itemGrid : itemBase {
	public enum Mode {
		M_DEFAULT,
		M_SELECT,
	}
	
	public delegate void click_call(itemGrid g);
	
	UISprite			_base;
	UISprite			_frame;
	UISprite			_icon;
	UISprite			_lock;
	GameObject			_effect;
	GameObject			_effect2;
	UILabel				_label;
	UILabel				_text;
	UILabel				_num;
	UIButton			_button;
	IconUpdate			_tupd;
	/// <summary>
	/// Four drill markers, created lazily by apply_src and reused afterwards; after
	/// game_data.object_gem fills them, only those whose isEnable is true are shown.
	/// </summary>
	itemDrill[]			_drill;
	
	//
	public DataType.REquip		_src;
	public DataType.RItem		_src2;
	public DataType.RStoreItem	_src3;
	public Equip_para.RData		_para;
	public Equip_Main.RData		_main;
	public int					_kind;
	public click_call			_call;
	/// <summary>
	/// Position of the count label as laid out in the prefab; "xN" counts are placed here.
	/// </summary>
	Vector3						_num_src_localpostion;
	/// <summary>
	/// Sixty units above the prefab position, used for the "+N" enchant text; for example, a prefab
	/// position of (10,-30,0) gives (10,30,0).
	/// </summary>
	Vector3						_num_localpostion;
	//
	Mode						_mode;
	//
	static UIAtlas				_default;
	/// <summary>
	/// Placeholder records reused by every slot's catch branch, so the name written there is
	/// whatever the most recent failing slot set.
	/// </summary>
	static Equip_Main.RData		_d_main;
	static Equip_para.RData		_d_para;
	
	/// <summary>
	/// Set by update_depth; drill markers get _baseDepth+5 when they are created, and it is 0 if
	/// update_depth has not run.
	/// </summary>
	int			_baseDepth;
	
	// Use this for initialization
	void Start () {
		// _frame is still null only when no initialize call has run yet, so an untouched slot
		// initializes itself with an equipment ID of ITEM_INVALID.
		if (_frame==null) {
			DataType.REquip t=new DataType.REquip();
			t.Item_ID=game_data.ITEM_INVALID;

			initialize(t);
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Drives the IconUpdate timer each frame; its OnStart and OnRun hooks are empty here.
		_tupd.Loop();
	}
	
	public bool is_new() {
		// Before initialize_create has built _tupd this reports false; the notifyNew overloads
		// have no such guard and need _tupd to exist.
		if (_tupd==null) return false;
	
		return _tupd._new.activeSelf;
	}
	public void notifyNew() {
		_tupd._new.SetActive(true);
	}
	public void notifyNew(bool b) {
		_tupd._new.SetActive(b);
	}
	
	public Mode GetMode() {
		return _mode;
	}
	public void SetMode(Mode m) {
		// 초기화.
		initialize_create();
		//
		_mode=m;
		
		// Both modes show the icon and label and hide the text, count, lock and new marker; they
		// differ in the main effect, and M_SELECT also replaces _src with a blank record, resets
		// the colours and reruns initialize, so the slot is redrawn from _src2 or from the
		// placeholder.
		switch (_mode) {
		case Mode.M_DEFAULT:
			_text.gameObject.SetActive(false);	// false
			_num.gameObject.SetActive(false);	// false
			_icon.gameObject.SetActive(true);	// true
			_lock.gameObject.SetActive(false);	// false
			_label.gameObject.SetActive(true);	// true
			_tupd._new.gameObject.SetActive(false);	// false
			_effect.gameObject.SetActive(true);		// true
			_effect2.gameObject.SetActive(false);	// false
			break;
		case Mode.M_SELECT:
			_text.gameObject.SetActive(false);	// 		 false
			_num.gameObject.SetActive(false);	//		 false
			_icon.gameObject.SetActive(true);	// 		 true
			_lock.gameObject.SetActive(false);	// 		 false
			_label.gameObject.SetActive(true);	// 		 true
			_tupd._new.gameObject.SetActive(false);	// 		 false
			_effect.gameObject.SetActive(false);	//		 false
			_effect2.gameObject.SetActive(false);   //		 false
			//
			_src=new DataType.REquip();
			//
			set_color(0);
			initialize ();
			break;
		}
	}
	/// <summary>
	/// The new-marker is cleared before the callback runs, so the callback already sees is_new
	/// return false.
	/// </summary>
	void ButtonClick(GameObject button) {
		// 초기화.
		if (_tupd._new.gameObject.activeSelf) _tupd._new.gameObject.SetActive(false);

		if (_call!=null) {
			_call(this);
			return ;
		}
	}
	
	// -------------------------------------------------------
	//	update icon!
	// -------------------------------------------------------
	private class IconUpdate : game_global.TimeCallBack {
		public GameObject		_new;
		
		// --------------timer!
		protected override void OnStart() {
		}
		protected override void OnRun() {
		}
	}
	
	// -------------------------------------------------------
	//	initalize_create().
	// -------------------------------------------------------
	void initialize_create() {
		// A set _frame means the lookups are done, which lets every public entry call this method
		// repeatedly without reloading anything.
		if (_frame!=null) return ;
		//
		_tupd=new IconUpdate();
		//
		_base=transform.FindChild("base").GetComponent<UISprite>();
		_frame=transform.FindChild("frame").GetComponent<UISprite>();
		_icon=transform.FindChild("icon").GetComponent<UISprite>();
		_tupd._new=transform.FindChild("new").gameObject;
		_lock=transform.FindChild("lock").GetComponent<UISprite>();
		_effect=transform.FindChild("effect").gameObject;
		_effect2=transform.FindChild("effect_2").gameObject;
		_label=transform.FindChild("label").GetComponent<UILabel>();
		_button=transform.FindChild("button").GetComponent<UIButton>();
		_text=transform.FindChild("text").GetComponent<UILabel>();
		_num=transform.FindChild("lbl_num").GetComponent<UILabel>();
		_num_src_localpostion=_num.transform.localPosition;
		_num_localpostion=_num_src_localpostion+new Vector3(0,60,0);
		UIEventListener.Get(_button.gameObject).onClick=ButtonClick;
		//
		if (_default==null) {
			_default=((GameObject)bundle_loader.LoadAtlas("icon")).GetComponent<UIAtlas>();
			_d_main=new Equip_Main.RData();
			_d_para=new Equip_para.RData();
		}
		//
		_src=new DataType.REquip();
		_src2=new DataType.RItem();
	}
	
	// -------------------------------------------------------
	//	등급에따른 색깔 ($)
	// -------------------------------------------------------
	void set_color(int c) {
		// Grades 1 to 4 tint the frame and base with fixed pairs; 0 and any other value set both
		// to white, so for example initialize_avater's Kind-1 gives white for Kind 1 and grade 4
		// for Kind 5.
		switch (c) {
		case 1:		_frame.color= new Color (0.4f		,1f			,0.3882353f		); _base.color=new Color ( 0.2901961f	,0.38431373f	,0.18431373f	);	break;
		case 2:		_frame.color= new Color (0.08235294f	,0.8784314f	,1f				); _base.color=new Color ( 0.02745098f	,0.3254902f		,0.6039216f		);	break;
		case 3:		_frame.color= new Color (1f			,0.19215687f	,0.79607844f	); _base.color=new Color ( 0.5058824f	,0.22745098f	,0.2901961f		);	break;
		case 4:		_frame.color= new Color (1f			,0.5294118f	,0.27058825f	); _base.color=new Color ( 0.59607846f	,0.39607844f	,0.21568628f	);	break;
		case 0:		default:	_base.color= new Color (1f		,1f		,1f			); 	_frame.color=new Color ( 1f			,1f		,1f			);	break;
		}
	}
	
	// -------------------------------------------------------
	//	$
	// -------------------------------------------------------
	void apply() {
		// The sprite name comes from _main.Icon; if the atlas lacks that sprite, Kind 12 entries
		// take a skill icon looked up by SkillID and everything else takes a fixed fallback
		// sprite.
		string file;
		
		file=_main.Equip_Id.ToString();
		file=_main.Icon.ToString(); // 최종!			
		
		if (game_global.is_sprite(_default,file)) {
			_icon.atlas=_default;
			_icon.spriteName=file;
		}
		else{
			if (_main.Kind==12) {
				game_data.skill_icon(_icon,_main.SkillID);
			} else {
				_icon.atlas=_default;
				_icon.spriteName="0000000";
			}
		}
	}
	// -------------------------------------------------------
	//	$ (DataType.REquip)
	// -------------------------------------------------------
	void apply_src() {
		// Both tables are looked up by the same ID; the label shows the kind name in colour markup
		// followed by _para.LV, for example "... LV3".
		_para=Equip_para.Data(_src.Item_ID);
		_main=Equip_Main.Data(_src.Item_ID);
		// 아이콘 적용.
		apply();
		set_color(_src.Color);
		_label.text=string.Format("[fff100]{0}[-] LV{1}",game_data.object_Kind_name(_kind),_para.LV);

		//
		int i;
		
		if (_drill==null) {
			float _beginy=-32.0f;
			float _width=21.0f;
			Vector2 _beginv=new Vector2(-33.0f,_beginy);
			Vector2 _wwwwwww=new Vector2(_width,0);
			
			// 드릴 아이템 로드.
			_drill=new itemDrill[4];
			//
			GameObject _loada=(GameObject)bundle_loader.LoadUI("obj_drill");
			GameObject _loadd;
			for (i=0;i<_drill.Length;i++) {
				_loadd=(GameObject)GameObject.Instantiate(_loada);
				_loadd.transform.parent=this.transform;
				_loadd.transform.localScale=new Vector3(1,1,1);
				_drill[i]=_loadd.GetComponent<itemDrill>();
				// The depth is fixed when the marker is created, so update_depth has to run before
				// the first equipment is applied for the markers to follow a raised base.
				_drill[i].GetComponent<UIWidget>().depth=_baseDepth+5;
				_drill[i].GetComponent<UIWidget>().SetRect(0,0,20,20);
				_drill[i].gameObject.SetActive(false);
				// Markers run left to right 21 units apart, at x = -33, -12, 9 and 30, with y -32
				// and z 1.
				_loadd.transform.localPosition=new Vector3(_beginv.x+_wwwwwww.x*i,_beginv.y,1);		
			}
		}
		// 드릴장식.
		game_data.object_gem(_src,_drill);
		//
		for (i=0;i<_drill.Length;i++) {
			// Disabled markers stay hidden, because the private initialize has already hidden all
			// four.
			if (_drill[i].isEnable()) 
				_drill[i].gameObject.SetActive(true);
		}
	}
	
	// -------------------------------------------------------
	//	$ (DataType.RItem)
	// -------------------------------------------------------
	void apply_src2() {
		// No Equip_para lookup on this path, so _para keeps its previous value.
		_main=Equip_Main.Data(_src2.Item_ID);
		// 아이콘 적용.
		apply();
		set_color(0);
		// Frame tint by ID range, each range twelve IDs wide, with the base left white by
		// set_color(0); for example, ID 2011030 falls in the second range.
		if (_src2.Item_ID>=2011013 && _src2.Item_ID<=2011024) {
			_frame.color=new Color(0.70980394f,0.83137256f,0.3647059f);
		}
		if (_src2.Item_ID>=2011025 && _src2.Item_ID<=2011036) {
			_frame.color=new Color(0.0f,0.8235294f,1.0f);
		}
		if (_src2.Item_ID>=2011037 && _src2.Item_ID<=2011048) {
			_frame.color=new Color(1.0f,0.0f,1.0f);
		}
		if (_src2.Item_ID>=2011049 && _src2.Item_ID<=2011060) {
			_frame.color=new Color(1.0f,0.5294118f,0.27058825f);
		}
		//
		_label.text=_main.Name;
	}
	
	// -------------------------------------------------------
	//	* (Dir Caller)
	// -------------------------------------------------------
	void initialize() {
	// Hides the drills first. When both IDs are valid, equipment takes precedence over the item.
	// When neither is valid, the throw sends control into the catch, so missing data and any
	// exception raised while applying share one placeholder path.
	try {
		// 드릴 초기화!
		if (_drill!=null) {
			for (int i=0;i<_drill.Length;i++) {
				_drill[i].gameObject.SetActive(false);
			}
		}
		//
		_effect2.gameObject.SetActive(false);
		if (_src.Item_ID!=game_data.ITEM_INVALID) {
			apply_src();
		} else if (_src2.Item_ID!=game_data.ITEM_INVALID) {
			apply_src2();
		}
		else {
			throw new Exception();
		}
	}
	catch (Exception) {
		// The placeholder name embeds the equipment ID; for example, ID 5 gives "(5)NULL".
		_d_main.Name="("+_src.Item_ID+")NULL";
		_d_para.LV=0;
		_para=_d_para;
		_main=_d_main;
		set_color(0);
		// A nonzero _kind keeps the kind name on the label; otherwise the label is blank.
		if (_kind!=0) {
			_label.text=game_data.object_Kind_name(_kind);
		}else{
			_label.text=string.Empty;
		}
		_icon.atlas=_default;
		_icon.spriteName="icon_0";
	}
	}
	
	// -------------------------------------------------------
	//	* (Dir Caller)
	// -------------------------------------------------------
	void _init_requip(int itemID) {
		// This local shadows the _para field. A blank REquip carrying only the ID is returned
		// early when no para record exists.
		Equip_para.RData _para=Equip_para.Data(itemID);
		
		_src=new DataType.REquip();
		_src.Item_ID=itemID;
		if (_para==null) return ;
		
		// 그냥 아잉템의 성능을 찍어준거다. $ ^_^
		if (_para.MAX_HP!=0) _src.Main_p1=_para.MAX_HP;
		if (_para.MAX_SP!=0) _src.Main_p1=_para.MAX_SP;
		//
		if (_para.Max_DMG!=0) { _src.Main_p1=_para.Max_DMG; _src.Main_p2=_para.Mini_DMG; }
		//
		if (_para.Armo!=0) _src.Main_p1=_para.Armo;
		if (_para.Shell_Proof!=0) _src.Main_p1=_para.Shell_Proof;
		if (_para.Explo_Proof!=0) _src.Main_p1=_para.Explo_Proof;
		//
		if (_para.Criticle!=0) 		_src.Main_p1=_para.Criticle;
		if (_para.Hitablity!=0) 	_src.Main_p1=_para.Hitablity;
		if (_para.Dodg!=0) 			_src.Main_p1=_para.Dodg;
		if (_para.Tou!=0) 			_src.Main_p1=_para.Tou;
	}
	
	// --------------------------------------------------------------------------------
	public void initialize_cashflow(Cashflow_Main.RData _ref) {
		initialize_create();
		
		_src2=new DataType.RItem();
		_src.Color=0;
		_src.Elit_Star=0;
		_src.Elit_Kind=0;
		initialize();
		
		// Runs after initialize because it rewrites visibility, so the effect, label and icon
		// overrides below come after it.
		SetMode(Mode.M_DEFAULT);
		
		_effect.gameObject.SetActive(false);
		_effect2.gameObject.SetActive(false);
		_label.text=string.Empty;
		_icon.atlas=_default;
		// This icon replaces whatever initialize drew; the sprite name is the ICON value as text.
		_icon.spriteName=_ref.ICON.ToString();
		//
		set_color(0);
	}
	// -------------------------------------------------------
	public void initialize_weekReward(WeekReward.RData d) {
		initialize_create();
		
		_src2=new DataType.RItem();
		_src.Color=d.ItemColor;
		// Any nonzero elite kind counts as one star.
		_src.Elit_Star=(byte)((d.Item_Elit==0)? 0 : 1);
		_src.Elit_Kind=d.Item_Elit;
		initialize();
		
		SetMode(Mode.M_DEFAULT);
		set_color(_src.Color);
		//
		_effect.gameObject.SetActive(false);
		_effect2.gameObject.SetActive(false);
		// Kinds 1 and 2 show the main effect, kind 3 shows both effects, and every other kind
		// shows neither.
		if (_src.Elit_Kind==1 || _src.Elit_Kind==2) 
			_effect.gameObject.SetActive(true);
		if (_src.Elit_Kind==3) { 
			_effect.gameObject.SetActive(true);
			_effect2.gameObject.SetActive(true); }
		//
		_label.text=game_data.object_name(d.ItemID);
		_icon.atlas=_default;
		_icon.spriteName=d.ItemID.ToString();
		//
		if (d.ItemNum>1) {
			_num.gameObject.SetActive(true);
			_num.text=string.Format("x{0}",d.ItemNum);
			_num.transform.localPosition=_num_src_localpostion;
		}
		//
		_call=_on_info;
	}
	// -------------------------------------------------------
	public void initialize_custom(string icon,int num) {
		initialize_create();
		
		_src2=new DataType.RItem();
		_src.Color=0;
		_src.Elit_Star=0;
		_src.Elit_Kind=0;
		initialize();
		
		SetMode(Mode.M_DEFAULT);
		
		_effect.gameObject.SetActive(false);
		_effect2.gameObject.SetActive(false);
		// The icon string must parse as an int here, and again in _on_info when clicked.
		_label.text=game_data.object_name(int.Parse(icon));
		_icon.atlas=_default;
		_icon.spriteName=icon;
		//
		if (num>1) {
			_num.gameObject.SetActive(true);
			_num.text=string.Format("x{0}",num);
			_num.transform.localPosition=_num_src_localpostion;
		}
		//
		_call=_on_info;
	}
	void _on_info(itemGrid item) {
		// Fits only slots whose sprite name is a numeric item ID, as set by initialize_weekReward
		// and initialize_custom.
		int id=int.Parse(_icon.spriteName);
		msgbox_base m=UI_Msgbox.MsgBox_ItemInfo(UI_Msgbox.LastMessageBox());
		msgbox_itemInfo s=m.GetComponent<msgbox_itemInfo>();
		s.set_object(id);
		return ;
	}
	// -------------------------------------------------------
	public void initialize_fastStone(int stone_idx) {
		initialize_create();
		
		_src2=new DataType.RItem();
		// The stone index doubles as the colour grade, and set_color(stone_idx) applies it again
		// after SetMode.
		_src.Color=(byte)stone_idx;
		_src.Elit_Star=0;
		_src.Elit_Kind=0;
		initialize();
		
		SetMode(Mode.M_DEFAULT);
		
		_effect.gameObject.SetActive(false);
		_effect2.gameObject.SetActive(false);
		_label.text=string.Empty;
		_icon.atlas=_default;
		_icon.spriteName="2031006";
		//
		set_color(stone_idx);
	}
	// -------------------------------------------------------
	public void initialize_avater(Avatar_Main.RFashionEQ _ref) {
		initialize_create();
		
		_src2=new DataType.RItem();
		// The icon value is used as the equipment ID; the set_color(Kind-1) below overrides the
		// grade-4 tint that initialize applies.
		_init_requip(_ref.ICON);
		_src.Color=4;
		_src.Elit_Star=0;
		_src.Elit_Kind=0;
		initialize();
		
		SetMode(Mode.M_DEFAULT);
		_effect.gameObject.SetActive(false);
		_effect2.gameObject.SetActive(false);
		//
		set_color(_ref.Kind-1);
		//
		_label.text=string.Empty;
	}
	public void initialize_blcakMarket(int itemID,int star_kind) {
		initialize_create();
		
		_src2=new DataType.RItem();
		_init_requip(itemID);
		_src.Color=4;
		_src.Elit_Star=1;
		// Effects follow star_kind: nonzero shows the main effect, and 3 also shows the second.
		_src.Elit_Kind=(byte)star_kind;
		initialize();
		
		SetMode(Mode.M_DEFAULT);
		_effect.gameObject.SetActive(_src.Elit_Kind!=0);
		_effect2.gameObject.SetActive(_src.Elit_Kind==3);
	}
	// -------------------------------------------------------
	public void initialize(DataType.RStoreItem p_) {
		initialize_create();
		
		_src3=p_;
		Equip_Main.RData _d=Equip_Main.Data(p_.ItemID);
		// Kinds 1 to 10 take the equipment route with the store's colour and elite kind; any other
		// kind becomes a plain item carrying the store capacity.
		if (_d.Kind>=1 && _d.Kind<=10) {
			_init_requip(p_.ItemID);
			_src.Color=p_.EQColor;
			_src.Elit_Kind=p_.EQElitKind;
			initialize (_src);
			return ;
		}
		
		DataType.RItem _t=new DataType.RItem();
		_t.Item_ID=p_.ItemID;
		_t.Capacity=p_.Capacity;
		initialize(_t);
	}
	
	// 아이템 갯수.
	public void initialize(DataType.RItem p_) {
		// The count label is always shown on this path, even for 0 or 1, for example "x1".
		initialize_create();
		
		_src=new DataType.REquip();
		_src2=p_;
		initialize();
	
		SetMode(Mode.M_DEFAULT);
		_num.gameObject.SetActive(true);
		_num.text=string.Format("x{0}",p_.Capacity);
		_num.transform.localPosition=_num_src_localpostion;
		//
		_effect.gameObject.SetActive(false);
	}
	/// <summary>
	/// Changes only the text and visibility, not the label position.
	/// </summary>
	public void set_capacity(int v) {
		_num.gameObject.SetActive(true);
		_num.text=string.Format("x{0}",v);
	}
	
	// 아이템 등급
	public void initialize(DataType.REquip p_) {
		initialize_create();
		
		_src=p_;
		if (_src==null) {
			_src=new DataType.REquip();
		}
		_src2=new DataType.RItem();
		initialize();
	
		SetMode(Mode.M_DEFAULT);
		//
		if (_src.Enchent>0) {
			_num.gameObject.SetActive(true);
			_num.text=string.Format("+{0}",_src.Enchent);
			_num.transform.localPosition=_num_localpostion;
		}
		_effect.gameObject.SetActive(_src.Elit_Kind!=0);
		_effect2.gameObject.SetActive(_src.Elit_Kind==3);
		//
		_lock.gameObject.SetActive(_src.Lock==1);
	}
	
	// 깊이를 더해준다.
	public void update_depth(int depth) {
		UIWidget _w;
		//
		foreach (Transform k in transform) {
		_w=k.GetComponent<UIWidget>();
		if (_w==null) continue ;
		//
		_w.depth=_w.depth+depth;
		}
		// effect 넣어주기.
		if (_effect==null) {
			// Looked up here because this may run before initialize_create.
			_effect=transform.FindChild("effect").gameObject;
		}
		foreach (Transform k in _effect.transform) {
		_w=k.GetComponent<UIWidget>();
		if (_w==null) continue ;
		//
		_w.depth=_w.depth+depth;
		}
		//
		_baseDepth=depth;
	}
}
