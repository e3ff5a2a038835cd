/*
 * Row for one player title from _d, showing its explanation, its name and a checkbox. An unlocked
 * title gets the checkmark sprite, starts checked when it is the player's current title and joins
 * toggle group 1 with the other titles. A locked title gets the stop sprite and a disabled toggle.
 * _check exposes the toggle to the owner.
 */
using UnityEngine;

public class itemTitle : itemBase
{
	/// <summary>
	/// Must be assigned before Start, which reads it once to draw the row.
	/// </summary>
	public PlayersTitle_Main.RData _d;
	public UIToggle _check = null;

	// Use this for initialization
	void Start () {
		UILabel lb = transform.FindChild("info_1").GetComponent<UILabel>();
		string txt = string.Format( game_global._string.UiString("411"), _d.Explain );
		txt = game_global.update_new_line(txt);
		lb.text = txt;
		
		lb = transform.FindChild("Gold_name").GetComponent<UILabel>();
		lb.text = _d.Name;
		
		UIToggle    toggle = transform.FindChild("Checkbox").GetComponent<UIToggle>();
		
		UISprite sp = toggle.FindChild("Background").FindChild("Checkmark").GetComponent<UISprite>();
		sp.atlas = ((GameObject)bundle_loader.LoadAtlas("etc")).GetComponent<UIAtlas>();

		if( PlayerData.TitleIsUnLock( _d.ID ) ) {
			sp.spriteName = "006";
			toggle.value = ( _d.ID ==PlayerData.TitleNo );
			toggle.group = 1;
		} else {
			sp.spriteName = "stop";
			toggle.enabled = false;
		}
		// Set for locked titles as well, so the owner receives a disabled toggle for them.
		_check = toggle;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
}
