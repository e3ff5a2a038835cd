/*
 * Runs the guild donation dialog with three fixed tiers, each an Alms_a bound to one panel. Start
 * builds the tiers, points them at their panels and calls apply, which sets the cost, shows the
 * text and shows either a donate button or an info button based on VIP level. Donating checks
 * gold, cash and the hourly flag on the client, then sends the tier index to the server.
 */
using UnityEngine;

public class msgbox_alms : msgbox_base
{
	private class Alms_a
	{
		public Transform _tf;
		public int _idx;
		public msgbox_alms _parent;
		
		public int _mustGold;
		public int _mustMark;
		
		public Alms_a()
		{
		}
		
		/// <summary>
		/// Costs by tier: 0 needs 20000 gold, 1 needs 40 cash, 2 needs 200 cash. Any other index
		/// costs nothing.
		/// </summary>
		public void apply()
		{
			_mustGold = 0;
			_mustMark = 0;
			
			if (_idx == 0)
				_mustGold = 20000;
			else if (_idx == 1)
				_mustMark = 40;
			else if (_idx == 2)
				_mustMark = 200;
			
			string s = game_global._string.UiString((2637 + _idx).ToString());
			s = game_global.update_new_line(s);
			
			UILabel lb = _tf.FindChild("player_Label").GetComponent<UILabel>();
			lb.text = s;
			
			// Minimum VIP per tier: 0, 2 and 5. Example: a VIP 3 player gets the donate button for
			// tiers 0 and 1 and the info button for tier 2.
			int about_vip = 0;
			if (_idx == 1)
				about_vip = 2;
			if (_idx == 2)
				about_vip = 5;
			
			lb = _tf.FindChild("Label").GetComponent<UILabel>();
			lb.gameObject.SetActive(PlayerData.VIP < about_vip);
			
			UIButton cmdinfo = _tf.FindChild("button_01").GetComponent<UIButton>();
			cmdinfo.gameObject.SetActive(false);
			// Both handlers are wired, but only one button is made visible below.
			UIEventListener.Get(cmdinfo.gameObject).onClick = ButtonInfo;
			
			UIButton cmd = _tf.FindChild("button_02").GetComponent<UIButton>();
			cmd.gameObject.SetActive(false);
			UIEventListener.Get(cmd.gameObject).onClick = ButtonAlms;
			
			if (PlayerData.VIP >= about_vip)
				cmd.gameObject.SetActive(true);
			else
				cmdinfo.gameObject.SetActive(true);
		}
		
		private void ButtonInfo(GameObject button)
		{
			string str = string.Empty;
			
			if (_idx == 1)
				str = game_global._string.UiString("2640"); // 截至目前\nVIP1遊戲幣慷慨為每日100萬\nVIP2以上無限制。
			else if (_idx == 2)
				str = game_global._string.UiString("2641"); // 截至目前\nVIP5以上無限制。
			
			// The text box is opened over the store dialog, not over this one.
			msgbox_base Dlg = UI_Msgbox.MsgBox_StoreValue(_parent);
			msgbox_base ign = UI_Msgbox.MsgBox_Text(Dlg, null, str, null); // 確定。
		}
		
		/// <summary>
		/// Checks run in order: gold, then cash, then the donation flag. Only the first failure is
		/// reported.
		/// </summary>
		private void ButtonAlms(GameObject button)
		{
			string saystr;
			
			if (_mustGold > PlayerData.GameGold)
			{
				saystr = game_global._string.Flog("077"); //金幣不足!
				game_global.fast_log(saystr, 1f, 0f, 0f);
				return;
			}
			
			if (_mustMark > PlayerData.Cash)
			{
				saystr = game_global._string.Flog("078"); //戰功不足!
				game_global.fast_log(saystr, 1f, 0f, 0f);
				return;
			}
			
			if (PlayerData.IsBrigadeDonate)
			{
				saystr = game_global._string.Flog("063"); //這個小時已經捐獻過了!
				game_global.fast_log(saystr, 0f, 1f, 0f);
				return;
			}
			
			NetManage.Init().SendMsg_065_140(_on_065_140, (byte)_idx);
		}
		
		private void _on_065_140(int res, object o)
		{
			string saystr;
			
			if (res != 0)
			{
				// Error 53 gets its own message; any other code is shown with the raw code added.
				if (res == 53)
				{
					saystr = game_global._string.Flog("066"); //這個小時已經捐獻過了! (Sv)
				}
				else
				{
					saystr = game_global._string.Flog("064"); //捐獻失敗! (未知錯誤!)
					saystr = string.Format("{0}, errCode={1}", saystr, res);
				}
				
				game_global.fast_log(saystr, 1f, 0f, 0f);
				return;
			}
			
			saystr = game_global._string.Flog("065"); // 捐獻成功!
			game_global.fast_log(saystr, 0f, 1f, 0f);
		}
	}
	
	Alms_a[] _ap;
	
	public msgbox_alms()
	{
	}
	
	void Start ()
	{
		//back patch
		UIButton bt = this.transform.FindChild("X_BT").GetComponent<UIButton>();
		UIEventListener.Get(bt.gameObject).onClick = ButtonClose;
		
		// gold alms
		_ap = new Alms_a[3];
		for (int n = 0; n < _ap.Length; ++n)
		{
			_ap[n] = new Alms_a();
			_ap[n]._idx = n;
			_ap[n]._parent = this;
		}
		
		_ap[0]._tf = this.transform.FindChild("Sprite").FindChild("BLACK_INFO_1");
		_ap[1]._tf = this.transform.FindChild("Sprite").FindChild("BLACK_INFO_1 (1)");
		_ap[2]._tf = this.transform.FindChild("Sprite").FindChild("BLACK_INFO_1 (2)");
		
		for (int n = 0; n < _ap.Length; ++n)
			_ap[n].apply();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
