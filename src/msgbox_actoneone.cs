/*
 * Fills in the VIP progress panel when it starts: a text line giving the points needed for the
 * next VIP level, a progress bar, and the labels for the current and next level. At the top level
 * (VIP + 1 not below Vip_Main.MaxLv) it shows a fixed message instead, leaves the bar at its
 * designed width and blanks the next-level label.
 */
using UnityEngine;

public class msgbox_actoneone : msgbox_base
{
	void Start ()
	{
		//back patch
		UIButton bt = this.transform.FindChild("X_BT").GetComponent<UIButton>();
		UIEventListener.Get(bt.gameObject).onClick = ButtonClose;
		
		// now, 2011/12/23 custom for VIP
		UILabel lb = this.transform.FindChild("Top_info").FindChild("info_1").GetComponent<UILabel>();
		
		string str;
		int need = 0;
		// The same test appears three times; only when it holds is there a next level whose table
		// data can be read.
		if (PlayerData.VIP + 1 < Vip_Main.MaxLv)
		{
			// need is the gap between the next level's Exp and the current level's Exp in the VIP
			// table.
			need = Vip_Main.Data( (byte)(PlayerData.VIP + 1) ).Exp
				- Vip_Main.Data(PlayerData.VIP).Exp;
			
			str = string.Format(game_global._string.UiString("382"), need, (PlayerData.VIP + 1)); 
		}
		else
		{
			str = game_global._string.UiString("2623"); // 已是最高VIP等級
		}
		
		lb.text = str;
		
		UISprite sp = this.transform.FindChild("Top_info").FindChild("VIP_BarBase").FindChild("VIP_Bar").GetComponent<UISprite>();
		int pixel = sp.width - 10;
		if (PlayerData.VIP + 1 < Vip_Main.MaxLv)
		{
			// The bar keeps a 10-pixel minimum and fills the rest in proportion to progress inside
			// the level. The arithmetic is integer. Example: width 210 gives pixel 200; with level
			// Exp 100, need 200 and TRealCash 200, the fill is 200*100/200 = 100, so the width
			// becomes 110.
			sp.width = 10 + Mathf.FloorToInt( pixel * Mathf.Max(PlayerData.TRealCash - Vip_Main.Data(PlayerData.VIP).Exp, 0) / need );
		}
		
		lb = this.transform.FindChild("Top_info").FindChild("VIP_BarBase").FindChild("VIP_1").GetComponent<UILabel>();
		lb.text = string.Format("VIP{0}", PlayerData.VIP);
		
		lb = this.transform.FindChild("Top_info").FindChild("VIP_BarBase").FindChild("VIP_2").GetComponent<UILabel>();
		if (PlayerData.VIP + 1 < Vip_Main.MaxLv)
			lb.text = string.Format("VIP{0}", (PlayerData.VIP + 1));
		else
			lb.text = string.Empty;
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
