/*
 * Equipment detail panel. Before Start runs, the caller sets the mode and record through Attach,
 * optional button text through SetText, and _txtEq and _cmdp. Start spawns an itemGrid icon, fills
 * every label from _src through game_data and the UI string table, then lets the mode choose the
 * base colour and whether the equip button or the checkbox shows. Equip clicks go to _event, and
 * the checkbox state is read and written through is_check and set_check.
 */
using UnityEngine;

public class itemInfo : itemBase {
	public enum Mode {
		M_USE_ING,
		M_SELECT,
		M_ELIT,
	}
	
	public delegate void OnMessage(itemInfo p);
	//
	public OnMessage		_event;
	//
	public DataType.REquip		_src;
	//
	public string				_txtEq;
	public Cmd					_cmdp;
	//
	private Mode			_M;
	//
	private UILabel			_jobName;
	private itemGrid		_ig;
	private UIButton		_btnEquip;
	private GameObject		_check;
	private string			_txt;
	
	/// <summary>
	/// Carries the initial checkbox state for M_ELIT; without it the box starts checked.
	/// </summary>
	public class Cmd {
		public bool check;
	}
	
	public void Attach(Mode M,DataType.REquip src) {
		_M=M;
		_src=src;
	}
	
	public void SetText(string txt) {
		_txt=txt;
	}
	
	// Use this for initialization
	void Start () {
		GameObject _loada=(GameObject)bundle_loader.LoadUI("obj_item");
		GameObject _loadd;
	
		// 아이템.
		_loadd=(GameObject)GameObject.Instantiate(_loada);
		_loadd.transform.parent=this.transform;
		_loadd.transform.localPosition=new Vector3(+77,-71,1);
		_loadd.transform.localScale=new Vector3(1,1,1);
		_ig=_loadd.GetComponent<itemGrid>();
		// Runs right after Instantiate and before the grid's own Start, so _frame is already set
		// and the grid's empty-slot fallback is skipped.
		_ig.initialize(_src);
		//
		_jobName=transform.FindChild("Job_name").GetComponent<UILabel>();
		_jobName.text=_txtEq;
		//
		UILabel _l;
		_l=transform.FindChild("item_name").GetComponent<UILabel>();
		// An Item_ID of 0 shows UI string 2660 instead of an object name.
		if (_src.Item_ID==0) _l.text=game_global._string.UiString("2660");
		else _l.text=game_data.object_name(_src.Item_ID);
		//
		_l=transform.FindChild("LV 4").GetComponent<UILabel>();
		_l.text=game_data.GetEquipMainHelp(_src);
		//
		_l=transform.FindChild("item_info_1").GetComponent<UILabel>();
		_l.text=string.Format(game_global._string.UiString("2500"),_src.Power);
		_l=transform.FindChild("item_info_2").GetComponent<UILabel>();
		_l.text=string.Format(game_global._string.UiString("2501"),_src.SuperPower());
		//
		_l=transform.FindChild("item_info_3").GetComponent<UILabel>();
		// These templates use a "%d" token replaced as text, not string.Format placeholders.
		_l.text=game_global._string.UiString("030").Replace("%d",_src.Str.ToString());
		_l=transform.FindChild("item_info_4").GetComponent<UILabel>();
		_l.text=game_global._string.UiString("031").Replace("%d",_src.Dex.ToString());
		_l=transform.FindChild("item_info_5").GetComponent<UILabel>();
		_l.text=game_global._string.UiString("032").Replace("%d",_src.Tac.ToString());
		_l=transform.FindChild("item_info_6").GetComponent<UILabel>();
		_l.text=game_global._string.UiString("033").Replace("%d",_src.Def.ToString());
		//
		_l=transform.FindChild("item_info_7").GetComponent<UILabel>();
		_l.text=string.Format(game_global._string.UiString("2502"),_src.Elit_Star.ToString());
		//
		_l=transform.FindChild("item_info_8").GetComponent<UILabel>();
		_l.text=game_data.object_starAttr(_src);
		//
		_l=transform.FindChild("item_info_10").GetComponent<UILabel>();
		_l.text=string.Empty;
		//
		_l=transform.FindChild("item_info_10 (1)").GetComponent<UILabel>();
		_l.text=string.Empty;
		//
		_l=transform.FindChild("item_info_10 (2)").GetComponent<UILabel>();
		_l.text=string.Empty;
		//
		_l=transform.FindChild("item_info_10 (3)").GetComponent<UILabel>();
		_l.text=string.Empty;
		//
		_l=transform.FindChild("Weapon").FindChild("Weapon_Label").GetComponent<UILabel>();
		_l.text=game_global._string.KindName(game_data.object_Kind(_src).ToString());
		//
		_btnEquip=transform.FindChild("INFO_button_G").GetComponent<UIButton>();
		if (_txt!=null) {
			_btnEquip.FindChild("G_Label").GetComponent<UILabel>().text=_txt;
		}
		//
		_check=transform.FindChild("Control - Simple Checkbox").gameObject;
		//
		UISprite _base;
		_base=GetComponent<UISprite>();
		//
		switch (_M) {
		case Mode.M_ELIT:
			_base.color=new Color(1,1,1,1);
			_btnEquip.gameObject.SetActive(false);
			_check.gameObject.SetActive(true);
			_check.GetComponent<UIToggle>().value=true;
			if (_cmdp!=null) {
				_check.GetComponent<UIToggle>().value=_cmdp.check;
			}
			break;
			
		case Mode.M_USE_ING:
			_base.color=new Color(1,0.4f,0,1);
			_btnEquip.gameObject.SetActive(false);
			_check.gameObject.SetActive(false);
			break;
			
		default:
			_base.color=new Color(1,1,1,1);
			_btnEquip.gameObject.SetActive(true);
			UIEventListener.Get(_btnEquip.gameObject).onClick=ButtonEquip;
			_check.gameObject.SetActive(false);
			break;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	//
	public bool is_check() {
		// _check is found in Start, so this and set_check need Start to have run.
		return _check.GetComponent<UIToggle>().value;
	}
	public void set_check(bool b) {
		_check.GetComponent<UIToggle>().value=b;
	}
	
	//
	public void ButtonEquip (GameObject button) {
		if (_event!=null) {
			_event(this);
		}
	}
}
