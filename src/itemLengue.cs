/*
 * One row of a list owned by msgbox_league, filled from _d and tinted yellow when its ID equals
 * the player's GUID, with clicks passed to the parent's on_click. Selection lives only in the Base
 * sprite's alpha: set_select writes 0.5 or 0, and is_select treats any nonzero alpha as selected.
 */
using UnityEngine;

public class itemLengue : itemBase {
	public msgbox_league			_parent;
	public RNet_BrigadeInfoA		_d;
	
	// Use this for initialization
	void Start () {
		UIEventListener.Get(gameObject).onClick=ButtonClick;
		update_update();
	}
	
	public void update_update() {
		// 정보 셋팅.
		Color color=new Color(1,1,1);
		if (_d.ID==PlayerData.Init().GUID) {
			color=new Color(1.0f,0.98039216f,0.0f);
		}
		//
		UILabel _l;
		//
		_l=transform.FindChild("info_1").GetComponent<UILabel>();	_l.text=_d.Name;	_l.color=color;
		_l=transform.FindChild("info_2").GetComponent<UILabel>();	_l.text=_d.Lv.ToString();	_l.color=color;
		_l=transform.FindChild("info_3").GetComponent<UILabel>();	_l.text=_d.ID.ToString();	_l.color=color;
		_l=transform.FindChild("info_4").GetComponent<UILabel>();	_l.text=_d.MemberCount.ToString();	_l.color=color;
		_l=transform.FindChild("info_5").GetComponent<UILabel>();	_l.text=_d.LimitPower.ToString();	_l.color=color;
		//
		
	}
	
	void ButtonClick(GameObject button) {
		_parent.on_click(this);
	}
	
	public void set_select(bool b) {
		UISprite _spr=transform.FindChild("Base").GetComponent<UISprite>();
		Color _color=_spr.color;
		_color.a=b? 0.5f : 0.0f;
		_spr.color=_color;
	}
	public bool is_select() {
		UISprite _spr=transform.FindChild("Base").GetComponent<UISprite>();
		return (_spr.color.a!=0.0f);
	}
	
	void Update () {
		
	}
}
