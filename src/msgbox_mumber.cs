/*
 * Lists the members of the player's team in ten pooled rows and lets the leader refresh the list
 * and remove members. Start creates the rows once and fills them. update_update refills them from
 * PlayerData.MultiPvpInfo.MemberS after each successful refresh or removal. OnFree receives a row
 * and keeps it in OnFree_a; after a confirmation, _kickmember sends that row's member index to the
 * server.
 */
using UnityEngine;

public class msgbox_mumber : msgbox_base
{
	private itemMumber[] _us;

	public msgbox_multi_vs _parent;

	public bool _isLeader;

	/// <summary>
	/// The row chosen in OnFree; _kickmember reads its user only after the player confirms.
	/// </summary>
	private itemMumber OnFree_a;

	private void Start()
	{
		UIButton component = base.transform.FindChild("X_BT").GetComponent<UIButton>();
		UIEventListener.Get(((Component)component).gameObject).onClick = ButtonClose;
		UILabel component2 = base.transform.FindChild("Title_base 1").FindChild("title_Label").GetComponent<UILabel>();
		component2.text = game_global._string.UiString("268");
		UIScrollView component3 = base.transform.FindChild("scroll_view").GetComponent<UIScrollView>();
		((Component)component3).GetComponent<UIPanel>().depth = Plane() + 3;
		component = base.transform.FindChild("UI_count_button").GetComponent<UIButton>();
		UIEventListener.Get(((Component)component).gameObject).onClick = ButtonRefresh;
		Transform transform = base.transform.FindChild("scroll_view");
		Vector2 vector = new Vector2(0f, -180f);
		GameObject original = (GameObject)bundle_loader.LoadUI("obj_mumber");
		_us = new itemMumber[10];
		for (int i = 0; i < 10; i++)
		{
			GameObject gameObject = Object.Instantiate(original);
			gameObject.transform.parent = transform;
			// Rows stack downward 180 units apart, so row 3 sits at y = -540.
			gameObject.transform.localPosition = new Vector3(0f, vector.y * (float)i, 1f);
			gameObject.transform.localScale = new Vector3(1f, 1f, 1f);
			_us[i] = gameObject.GetComponent<itemMumber>();
			_us[i]._parent = this;
		}
		update_update();
	}

	private void update_update()
	{
		for (int i = 0; i < _us.Length; i++)
		{
			((Component)_us[i]).gameObject.SetActive(false);
		}
		int num = 0;
		ulong num2 = 0uL;
		// Members with ID 0 are skipped and the rest are packed into rows from the top. IDs 5, 0,
		// 7 fill rows 0 and 1, giving a count of 2 out of 10. Power is summed as ulong.
		for (int j = 0; j < PlayerData.MultiPvpInfo.MemberS.Length; j++)
		{
			if (PlayerData.MultiPvpInfo.MemberS[j].ID != 0)
			{
				num2 += (ulong)PlayerData.MultiPvpInfo.MemberS[j].Power;
				_us[num]._user = PlayerData.MultiPvpInfo.MemberS[j];
				_us[num].update_update();
				((Component)_us[num]).gameObject.SetActive(true);
				num++;
			}
		}
		string text = string.Format(game_global._string.UiString("270"), num2);
		UILabel component = base.transform.FindChild("Top_info").FindChild("info_1").GetComponent<UILabel>();
		component.text = text;
		text = string.Format(game_global._string.UiString("271"), num, 10);
		component = base.transform.FindChild("Top_info").FindChild("info_2").GetComponent<UILabel>();
		component.text = text;
		UIButton component2 = base.transform.FindChild("UI_count_button").GetComponent<UIButton>();
		bool active = false;
		// The refresh button shows only when the leader flag from the parent dialog is set and the
		// first filled row holds the player's own GUID.
		if (_isLeader)
		{
			if (_us[0]._user.ID == PlayerData.Init().GUID)
			{
				active = true;
			}
			else
			{
				active = false;
			}
		}
		((Component)component2).gameObject.SetActive(active);
	}

	private void _on_055_040(int res, object o)
	{
		if (res != 0)
		{
			return;
		}
		update_update();
	}

	private void ButtonRefresh(GameObject button)
	{
		NetManage.Init().SendMsg_055_040(_on_055_040);
	}

	private void _on_055_030(int res, object o)
	{
		if (res != 0)
		{
			return;
		}
		update_update();
	}

	private void _kickmember()
	{
		NetManage.Init().SendMsg_055_030(_on_055_030, OnFree_a._user.Ind);
	}

	public void OnFree(itemMumber a)
	{
		OnFree_a = a;
		int kickMultiPvpmemberNeedCash = PlayerData.KickMultiPvpmemberNeedCash;
		// A cost equal to the cash passes to the confirmation; a higher cost shows a plain message
		// and sends nothing.
		if (kickMultiPvpmemberNeedCash > PlayerData.Cash)
		{
			UI_Msgbox.MsgBox_Text(this, game_global._string.UiString("370"), game_global._string.UiString("368"), null);
		}
		else
		{
			string t = string.Format(game_global._string.UiString("369"), kickMultiPvpmemberNeedCash);
			UI_Msgbox.MsgBox_Talk(this, game_global._string.UiString("370"), t, _kickmember);
		}
	}

	private void Update()
	{
	}
}
