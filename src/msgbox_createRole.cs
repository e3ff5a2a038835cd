/*
 * Shows an introduction box before character creation. Both the X button and button_01 open the
 * role-selection box. When notified with "input ok", it closes and asks sdk_final to create the
 * character.
 */
using UnityEngine;
using DataType;

public class msgbox_createRole : msgbox_base
{
	public msgbox_createRole() {
		
	}
	
	private void Start ()
	{
		UIButton btn;
		btn = transform.FindChild ("X_BT").GetComponent <UIButton> ();
		// X_BT is bound to ButtonEnter, not ButtonClose, so it also opens role selection.
		UIEventListener.Get (btn.gameObject).onClick = ButtonEnter;
		
		btn = transform.FindChild ("button_01").GetComponent <UIButton> ();
		UIEventListener.Get (btn.gameObject).onClick = ButtonEnter;

		UILabel lb;
		lb = transform.FindChild ("Top_info").FindChild ("info_1").GetComponent <UILabel> ();
		lb.text = game_global._string.UiString ("2666");

		string ss = game_global._string.UiString ("2667");
		ss = game_global.update_new_line ( ss );
		lb = transform.FindChild ("INFO_01").FindChild ("Label").GetComponent <UILabel> ();
		lb.text = ss;
	}
		
	
	private void Update ()
	{
	}
	
	private void ButtonEnter ( GameObject button )
	{
		UI_Msgbox.MsgBox_SelectRole (this);
	}

	/// <summary>
	/// Only "input ok" is acted on: this box closes first, then character creation is requested.
	/// </summary>
	protected override void OnNotify(string msg, System.Object o)
	{
		if( msg == "input ok") {
			ButtonClose( null );
			
			sdk_final._inst.create_character();
		}
		
	}		
	
}
