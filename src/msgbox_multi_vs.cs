/*
 * Shows a sign-up dialog for the mode stored in PlayerData.MultiPvpInfo, which has two fixed daily
 * sign-up windows, and sets its buttons from the player's sign-up and team state. Start builds
 * both windows, keeps the one the server time is inside as _tc, wires the labels and sends a first
 * request. Each button sends a request or opens a dialog, and each success callback calls
 * update_update to rebuild the buttons. Update counts down to the end of _tc and, at zero, clears
 * it and rebuilds the buttons.
 */
using System;
using UnityEngine;

public class msgbox_multi_vs : msgbox_base
{
	public class PlayTime
	{
		public DateTime _start;

		public DateTime _end;

		public PlayTime()
		{
		}

		/// <summary>
		/// Index 0 sets 9:00 to 14:00 and index 1 sets 15:00 to 20:00, both on today's date from
		/// DateTime.Now; any other index leaves the default DateTime values.
		/// </summary>
		public void set(int i)
		{
			if (i == 0)
			{
				_start = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 9, 0, 0);
				_end = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 14, 0, 0);
			}
			else if (i == 1)
			{
				_start = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 15, 0, 0);
				_end = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, 20, 0, 0);
			}
		}
	}

	private UILabel _labTime;

	private UILabel _labG;

	private UIButton _btn1;

	private UIButton _btn2;

	private PlayTime _t1;

	private PlayTime _t2;

	/// <summary>
	/// The window the server time is inside, or null; IsSignUpTime and Update read it.
	/// </summary>
	private PlayTime _tc;

	private bool _isLeader;

	private void Start()
	{
		_t1 = new PlayTime();
		_t1.set(0);
		_t2 = new PlayTime();
		_t2.set(1);
		_tc = null;
		// The later window overrides the earlier one, and then the end check can clear it. At
		// 16:30 both starts have passed, so _tc is _t2 and stays set. At 14:30 _tc becomes _t1 and
		// is then cleared, because 14:00 is past. Before 9:00 it stays null.
		if (PlayerData.Init().ServerTime > _t1._start)
		{
			_tc = _t1;
		}
		if (PlayerData.Init().ServerTime > _t2._start)
		{
			_tc = _t2;
		}
		if (_tc != null && PlayerData.Init().ServerTime > _tc._end)
		{
			_tc = null;
		}
		UIButton component = base.transform.FindChild("X_BT").GetComponent<UIButton>();
		UIEventListener.Get(((Component)component).gameObject).onClick = ButtonClose;
		string text = game_global._string.UiString("260");
		// Hours are unpadded and minutes have two digits, so the first window fills the first four
		// arguments as 9, 00, 14, 00.
		text = string.Format(text, _t1._start.Hour, _t1._start.Minute.ToString("D2"), _t1._end.Hour, _t1._end.Minute.ToString("D2"), _t2._start.Hour, _t2._start.Minute.ToString("D2"), _t2._end.Hour, _t2._end.Minute.ToString("D2"));
		UILabel component2 = base.transform.FindChild("TOP_INFOBASE").FindChild("info_1").GetComponent<UILabel>();
		component2.text = text;
		text = game_global._string.UiString("360");
		component2 = base.transform.FindChild("TOP_INFOBASE").FindChild("info_2").GetComponent<UILabel>();
		component2.text = text;
		_labTime = base.transform.FindChild("Sprite").FindChild("info_3").GetComponent<UILabel>();
		_labG = base.transform.FindChild("BLACK_base").FindChild("info_5").GetComponent<UILabel>();
		_labG.text = string.Empty;
		_btn1 = base.transform.FindChild("button_01").GetComponent<UIButton>();
		((Component)_btn1).gameObject.SetActive(false);
		_btn2 = base.transform.FindChild("button_02").GetComponent<UIButton>();
		((Component)_btn2).gameObject.SetActive(false);
		UIScrollView component3 = base.transform.FindChild("Sprite").GetComponent<UIScrollView>();
		((Component)component3).GetComponent<UIPanel>().depth = Plane() + 3;
		NetManage.Init().SendMsg_055_010(_on_055_010);
	}

	/// <summary>
	/// A nonzero result returns without a refresh, as in every callback here.
	/// </summary>
	private void _on_055_010(int res, object o)
	{
		if (res != 0)
		{
			return;
		}
		update_update();
	}

	private void _on_055_020(int res, object o)
	{
		if (res != 0)
		{
			return;
		}
		string text = game_global._string.UiString("265");
		game_global.fast_log(text, 0f, 1f, 0f);
		update_update();
	}

	private void ButtonAdd(GameObject button)
	{
		NetManage.Init().SendMsg_055_020(_on_055_020);
	}

	private void _on_050_070(int res, object o)
	{
		if (res != 0)
		{
			return;
		}
		update_update();
	}

	/// <summary>
	/// Runs after the player confirms ButtonCreate's talk box. Cash equal to the cost is enough; a
	/// shortfall shows a message and sends nothing.
	/// </summary>
	private void _on_create()
	{
		if (PlayerData.Cash < PlayerData.SignUpMultiPvpNeedCash)
		{
			string text = game_global._string.UiString("321");
			game_global.fast_log(text, 1f, 0f, 0f);
			return;
		}
		string text2 = game_global._string.UiString("269");
		game_global.fast_log(text2, 0f, 1f, 0f);
		NetManage.Init().SendMsg_055_070(_on_050_070);
	}

	private void ButtonCreate(GameObject button)
	{
		string t = string.Format(game_global._string.UiString("267"), PlayerData.SignUpMultiPvpNeedCash);
		UI_Msgbox.MsgBox_Talk(this, game_global._string.Flog("040"), t, _on_create);
	}

	private void _on_055_050(int res, object o)
	{
		if (res != 0)
		{
			return;
		}
		update_update();
	}

	private void ButtonFree(GameObject button)
	{
		NetManage.Init().SendMsg_055_050(_on_055_050);
	}

	private void ButtonView(GameObject button)
	{
		// Both fields are set right after the member dialog is created. Unity calls its Start
		// later, before its first Update, so that dialog sees _isLeader when it builds its rows.
		msgbox_mumber component = UI_Msgbox.MsgBox_Mumber(this).GetComponent<msgbox_mumber>();
		component._isLeader = _isLeader;
		component._parent = this;
	}

	private void test()
	{
		PlayerData.MultiPvpInfo.SerialNo = 1;
		PlayerData.MultiPvpInfo.TeamInd = 1;
		update_update();
	}

	public bool IsSignUpTime()
	{
		return _tc != null;
	}

	/// <summary>
	/// Rebuilds from scratch: both buttons are hidden, the note is cleared and _isLeader is reset
	/// first. With a team, the player can view members. Signed up without a team inside a window,
	/// the player gets ButtonFree. Not signed up inside a window, the player can join or create.
	/// Not signed up outside any window shows no buttons.
	/// </summary>
	private void update_update()
	{
		((Component)_btn1).gameObject.SetActive(false);
		((Component)_btn2).gameObject.SetActive(false);
		_labG.text = string.Empty;
		_isLeader = false;
		if (PlayerData.MultiPvpInfo.IsSignUp)
		{
			if (PlayerData.MultiPvpInfo.HaveTeam)
			{
				bool isLeader = false;
				// If no member matches the leader ID, the player counts as not leader.
				for (int i = 0; i < PlayerData.MultiPvpInfo.MemberS.Length; i++)
				{
					if (PlayerData.MultiPvpInfo.MemberS[i].ID == PlayerData.MultiPvpInfo.Leader)
					{
						isLeader = (PlayerData.MultiPvpInfo.MemberS[i].ID == PlayerData.Init().GUID);
						break;
					}
				}
				_isLeader = isLeader;
				UILabel component = ((Component)_btn1).FindChild("Save_Label").GetComponent<UILabel>();
				component.text = game_global._string.UiString("268");
				UIEventListener.Get(((Component)_btn1).gameObject).onClick = ButtonView;
				((Component)_btn1).gameObject.SetActive(true);
				game_data.setButton_warning(_btn1);
			}
			else if (IsSignUpTime())
			{
				UILabel component2 = ((Component)_btn2).FindChild("Save_Label").GetComponent<UILabel>();
				component2.text = game_global._string.UiString("263");
				UIEventListener.Get(((Component)_btn2).gameObject).onClick = ButtonFree;
				((Component)_btn2).gameObject.SetActive(true);
				game_data.setButton_error(_btn2);
				_labG.text = game_global._string.UiString("266");
			}
		}
		else if (IsSignUpTime())
		{
			UILabel component3 = ((Component)_btn1).FindChild("Save_Label").GetComponent<UILabel>();
			component3.text = game_global._string.UiString("261");
			UIEventListener.Get(((Component)_btn1).gameObject).onClick = ButtonAdd;
			((Component)_btn1).gameObject.SetActive(true);
			game_data.setButton_warning(_btn1);
			component3 = ((Component)_btn2).FindChild("Save_Label").GetComponent<UILabel>();
			component3.text = game_global._string.UiString("262");
			UIEventListener.Get(((Component)_btn2).gameObject).onClick = ButtonCreate;
			((Component)_btn2).gameObject.SetActive(true);
			game_data.setButton_warning(_btn2);
		}
		// This text depends on the window first and on the sign-up state second, separately from
		// the buttons above.
		if (IsSignUpTime())
		{
			string text = game_global._string.UiString("360");
			UILabel component4 = base.transform.FindChild("TOP_INFOBASE").FindChild("info_2").GetComponent<UILabel>();
			component4.text = text;
		}
		else if (PlayerData.MultiPvpInfo.IsSignUp)
		{
			string text2 = game_global._string.UiString("361");
			UILabel component5 = base.transform.FindChild("TOP_INFOBASE").FindChild("info_2").GetComponent<UILabel>();
			component5.text = text2;
		}
		else
		{
			string text3 = game_global._string.UiString("362");
			UILabel component6 = base.transform.FindChild("TOP_INFOBASE").FindChild("info_2").GetComponent<UILabel>();
			component6.text = text3;
		}
	}

	private void Update()
	{
		string text;
		if (_tc == null)
		{
			if (PlayerData.MultiPvpInfo.IsSignUp)
			{
				text = game_global._string.UiString("359");
			}
			else
			{
				text = game_global._string.UiString("264");
			}
		}
		else
		{
			TimeSpan timeSpan = _tc._end - PlayerData.Init().ServerTime;
			// The parts are unpadded, so 1 h 5 min 3 s shows as 1:5:3; Hours leaves out whole
			// days.
			text = $"{timeSpan.Hours}:{timeSpan.Minutes}:{timeSpan.Seconds}";
			// When the window ends, _tc is cleared, so update_update sees IsSignUpTime as false
			// and hides the sign-up buttons. From the next frame the null branch runs, so this
			// refresh happens once.
			if (timeSpan.TotalSeconds <= 0.0)
			{
				_tc = null;
				update_update();
			}
		}
		_labTime.text = text;
	}
}
