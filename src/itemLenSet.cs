/*
 * One row of a member list owned by msgbox_league_member. It shows the fields of _d, tints the
 * local player's row yellow, and gives the time since logout in days, hours or minutes; clicks go
 * to the parent's _on_click, and a null _d hides the row.
 */
using UnityEngine;

public class itemLenSet : itemBase {
	public msgbox_league_member 		_parent;
	public RNet_BrigadeMember			_d;
	
		
	void Start() {
		UIEventListener.Get(gameObject).onClick=ButtonClick;
		update_update();
	}
	public void update_update() {
		// 정보 셋팅.
		if (_d==null) {
			gameObject.SetActive(false);
			return ;
		}
		gameObject.SetActive(true);
		//
		Color color=new Color(1,1,1);
		if (_d.ID==PlayerData.Init().GUID) {
			color=new Color(1.0f,0.98039216f,0.0f);
		}
		//
		UILabel _l;
		//
		_l=transform.FindChild("info_1").GetComponent<UILabel>();	_l.text=_d.Nick;	_l.color=color;
		_l=transform.FindChild("info_2").GetComponent<UILabel>();	_l.text=_d.Lv.ToString();	_l.color=color;
		// Rank selects a string by offset, for example Rank 2 gives "2577"; info_7 uses 2600 plus
		// Order the same way.
		_l=transform.FindChild("info_3").GetComponent<UILabel>();	_l.text=game_global._string.UiString((2575+_d.Rank).ToString());	_l.color=color;
		_l=transform.FindChild("info_4").GetComponent<UILabel>();	_l.text=_d.Power.ToString();	_l.color=color;
		//
		_l=transform.FindChild("info_6").GetComponent<UILabel>();
		{
			System.DateTime _nw=new System.DateTime(1899,12,30);
			// A LogoutTime equal to this fixed date takes string 2578 instead of an elapsed time.
			if (_d.LogoutTime==_nw) {
				_l.text=game_global._string.UiString("2578");
			} else {
				System.TimeSpan _pt=PlayerData.Init().ServerTime-_d.LogoutTime;
				// Shows the largest nonzero whole unit: 1 day 5 hours shows 1 with the day string,
				// 3 hours 20 minutes shows 3 hours, and 45 minutes shows 45 minutes.
				if ((int)_pt.TotalDays!=0) {
					_l.text=string.Format("[7f7f7f]{0}{1}[-]",(int)_pt.TotalDays, game_global._string.UiString("2584"));
				} else if ((int)_pt.TotalHours!=0) {
					_l.text=string.Format("[7f7f7f]{0}{1}[-]",(int)_pt.TotalHours, game_global._string.UiString("2583"));
				} else {
					_l.text=string.Format("[7f7f7f]{0}{1}[-]",(int)_pt.TotalMinutes, game_global._string.UiString("2582"));
				}
			}
		}
		//
		_l=transform.FindChild("info_7").GetComponent<UILabel>();	_l.text=game_global._string.UiString((2600+_d.Order).ToString());
		//
		
	}
	void Update () {
		
	}
	
	void ButtonClick(GameObject button) {
		_parent._on_click(this);
	}
		
	public void set_select(bool b) {
		transform.FindChild("Sprite").gameObject.SetActive(b);
	}
}
