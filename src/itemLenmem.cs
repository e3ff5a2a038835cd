/*
 * Fills one row of a brigade member list from the RNet_BrigadeMember in _d, which must be set
 * before Start runs, and passes clicks on the row to the owning msgbox_league_info through
 * on_click. The row's selection highlight is its child "Sprite": set_select shows or hides it and
 * is_select reads it back, so the parent decides which row is selected.
 */
using UnityEngine;
using System;

public class itemLenmem : itemBase {
	public msgbox_league_info	_parent;
	public RNet_BrigadeMember	_d;

	private void Start() {

		Color color = new Color(1.0f,1.0f,1.0f);
		// The current player's own row, matched by GUID, gets a different tint, and every label
		// below uses that tint.
		if(_d.ID == PlayerData.Init().GUID) color = new Color(1.0f, 0.98039216f, 0.0f);

		UILabel	label = null;

		label = transform.FindChild("info_1").GetComponent<UILabel>();
		label.text = _d.Nick;
		label.color = color;

		label = transform.FindChild("info_2").GetComponent<UILabel>();
		label.text = _d.Lv.ToString();
		label.color = color;

		label = transform.FindChild("info_3").GetComponent<UILabel>();
		// Rank is added to a fixed string key base, so Rank 1 looks up key "2576".
		label.text = game_global._string.UiString((2575+_d.Rank).ToString());
		label.color = color;

		label = transform.FindChild("info_4").GetComponent<UILabel>();
		label.text = _d.Power.ToString();
		label.color = color;

		label = transform.FindChild("info_5").GetComponent<UILabel>();
		label.text = _d.T_Contribution.ToString();
		label.color = color;

		label = transform.FindChild("info_6").GetComponent<UILabel>();
		DateTime Base = new DateTime(1899,12,30);
		// A logout time equal to this fixed base date shows a fixed string instead of an elapsed
		// time.
		if(_d.LogoutTime == Base) {
			label.text = game_global._string.UiString("2578");
		} else {
			TimeSpan ts = PlayerData.Init().ServerTime - _d.LogoutTime;
			// Shows only the largest nonzero whole unit. At 30 hours TotalDays is 1.25, which
			// truncates to 1 day. At 90 minutes it shows 1 hour. Anything under an hour shows
			// minutes, which can be 0.
			if((int)ts.TotalDays != 0) {

				label.text = string.Format("[7f7f7f]{0}{1}[-]",(int)ts.TotalDays,game_global._string.UiString("2584"));
			}else if((int)ts.TotalHours != 0) {
				label.text = string.Format("[7f7f7f]{0}{1}[-]",(int)ts.TotalHours,game_global._string.UiString("2583"));
			}else {
				label.text = string.Format("[7f7f7f]{0}{1}[-]",(int)ts.TotalMinutes,game_global._string.UiString("2582"));
			}
		}


		UIEventListener.Get(gameObject).onClick = ButtonClick;
	}

	void ButtonClick(GameObject button) {
		_parent.on_click(this);
			
	}
	public void set_select(bool b) {
		transform.FindChild("Sprite").gameObject.SetActive(b);
	}
	public bool is_select(bool b) {
		return transform.FindChild("Sprite").gameObject.activeSelf;
	}
	
	private void Update() {
	
	}
}
