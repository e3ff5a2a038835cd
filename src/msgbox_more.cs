/*
 * A "more" menu. It wires the close button and five buttons in the scroll grid. Two of them open
 * the same external page, one asks for confirmation and then quits the application, and two open
 * the options and character info dialogs through UI_Msgbox.
 */
using UnityEngine;
using DataType;

public class msgbox_more : msgbox_base
{
	void Start()
	{
		UIButton bt;

		bt = transform.FindChild("X_BT").GetComponent<UIButton>();
		
		UIEventListener.Get(bt.gameObject).onClick = ButtonClose;
		
		UIScrollView scrollView;
		
		scrollView = transform.FindChild("Scroll View").GetComponent<UIScrollView>();
		
		scrollView.GetComponent<UIPanel>().depth = Plane() + 3;
		
		Transform btt;
		
		btt = transform.FindChild("Scroll View").FindChild("Grid").FindChild("More_BT01");
		
		UIEventListener.Get(btt.gameObject).onClick = ButtonCharInfo;
		
		btt = transform.FindChild("Scroll View").FindChild("Grid").FindChild("More_BT02");

		UIEventListener.Get(btt.gameObject).onClick = ButtonOption;
		
		btt = transform.FindChild("Scroll View").FindChild("Grid").FindChild("More_BT03");

		UIEventListener.Get(btt.gameObject).onClick = ButtonLogout;
		
		btt = transform.FindChild("Scroll View").FindChild("Grid").FindChild("More_BT04");

		UIEventListener.Get(btt.gameObject).onClick = ButtonHelp;
		
		btt = transform.FindChild("Scroll View").FindChild("Grid").FindChild("More_BT05");

		UIEventListener.Get(btt.gameObject).onClick = ButtonService;
	}
	
	void ButtonService(GameObject button)
	{
		Application.OpenURL("https://community.example/?ref=hl");
	}
	
	void ButtonHelp(GameObject button)
	{
		Application.OpenURL("https://community.example/?ref=hl");
	}
	
	void _logout_ok()
	{
		Application.Quit();
	}
	
	void ButtonLogout(GameObject button)
	{
		string msg;
		
		msg = game_global._string.UiString("2661");
		
		// Application.Quit runs only through _logout_ok, the confirm callback of this talk box.
		UI_Msgbox.MsgBox_Talk(this, game_global._string.UiString("2661.1"), msg, _logout_ok);
	}
	
	void ButtonOption(GameObject button)
	{
		UI_Msgbox.MsgBox_Opt(this);
	}
	
	void ButtonCharInfo(GameObject button)
	{
		UI_Msgbox.MsgBox_myInfo(this);
	}
	
	void Update()
	{
	}
}
