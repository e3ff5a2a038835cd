/*
 * Runs a dialog that shows the attached mercenary's four attributes and lets the player roll new
 * values, then keep or drop them. Attach must give the itemGirl before Start runs, because Start
 * reads its picture, name and data. The gold and cash buttons send 040_003 with 0 or 1, and the
 * save button sends 040_004. On a zero result each handler calls update_update, which reads the
 * pending values from the data's TmpAttr. Cancel clears those values locally and sends nothing.
 */
using UnityEngine;

// 傭兵洗點 (mb_603): 用金幣或鑽石重骰力量/敏捷/命中/防禦, 保留或取消
public class msgbox_soldierWork : msgbox_base
{
	itemGirl _f;
	UILabel[] _num;
	UIButton _btnGold;
	UIButton _btnCash;
	UIButton _btnSave;
	UIButton _btnCancel;

	public void Attach(itemGirl f)
	{
		_f = f;
	}

	void Start()
	{
		UIButton bt;
		bt = transform.FindChild("X_BT").GetComponent<UIButton>();
		UIEventListener.Get(bt.gameObject).onClick = ButtonClose;

		_btnGold = transform.FindChild("UI_button_1").GetComponent<UIButton>();
		UIEventListener.Get(_btnGold.gameObject).onClick = ButtonGold;
		_btnCash = transform.FindChild("UI_button_2").GetComponent<UIButton>();
		UIEventListener.Get(_btnCash.gameObject).onClick = ButtonCash;
		_btnSave = transform.FindChild("UI_button_3").GetComponent<UIButton>();
		UIEventListener.Get(_btnSave.gameObject).onClick = ButtonSave;
		_btnCancel = transform.FindChild("UI_button_4").GetComponent<UIButton>();
		UIEventListener.Get(_btnCancel.gameObject).onClick = ButtonCancel;

		//image
		UISprite sprite = transform.FindChild("INFO_01").FindChild("Girls").FindChild("G01").GetComponent<UISprite>();
		game_data.soldier_icon(sprite, _f._user.Pic);
		//姓名和等級
		string tmp = game_global._string.UiString("115");
		tmp = game_global.update_new_line(tmp);
		UILabel label = transform.FindChild("INFO_01").FindChild("item_info_1").GetComponent<UILabel>();
		label.text = string.Format(tmp, _f._user.Name, PlayerData.Lv);
		//力量 敏捷 命中 防禦
		string[] rows = { "CheckList_01", "CheckList_01 (1)", "CheckList_01 (2)", "CheckList_01 (3)" };
		_num = new UILabel[rows.Length];
		for (int i = 0; i < rows.Length; i++)
		{
			Transform tf = transform.FindChild("INFO_01").FindChild("View01").FindChild(rows[i]);
			// Rows are labelled in the same order as the old and upd arrays in update_update
			// (strength, dexterity, hit, defence), so i = 0 to 3 gives UI strings 2505 to 2508.
			tf.FindChild("info_1").GetComponent<UILabel>().text = game_global._string.UiString((2505 + i).ToString());
			_num[i] = tf.FindChild("Number01").GetComponent<UILabel>();
		}

		update_update();

		game_global._teach.Start(gameObject.name, this);
	}

	void update_update()
	{
		UILabel label = transform.FindChild("INFO_02").FindChild("info_1").GetComponent<UILabel>();
		label.text = string.Format(game_global._string.UiString("2503"), PlayerData.GameGold);
		label = transform.FindChild("INFO_02").FindChild("info_3").GetComponent<UILabel>();
		label.text = string.Format(game_global._string.UiString("2510"), PlayerData.Cash);

		DataType.RMercenary d = _f._data;
		int[] old = { d._Str, d._Dex, d._Tac, d._Def };
		int[] upd = { d.TmpAttr.TmpStr, d.TmpAttr.TmpDex, d.TmpAttr.TmpTac, d.TmpAttr.TmpDef };
		// A pending result is recognised only by a nonzero value. clear_tmp writes zeros, so four
		// zeros means there is nothing to keep or cancel.
		bool has = false;
		for (int i = 0; i < upd.Length; i++)
			if (upd[i] != 0) has = true;

		//有新值: 舊值 / 新值 (綠=增加 紅=減少)
		for (int i = 0; i < _num.Length; i++)
		{
			// Example: old 10 and new 12 gives "10 / [00FF00]12[-]", which is NGUI colour markup.
			// An unchanged stat shows both numbers uncoloured, as long as any other stat changed.
			if (!has)
				_num[i].text = old[i].ToString();
			else if (upd[i] > old[i])
				_num[i].text = string.Format("{0} / [00FF00]{1}[-]", old[i], upd[i]);
			else if (upd[i] < old[i])
				_num[i].text = string.Format("{0} / [FF0000]{1}[-]", old[i], upd[i]);
			else
				_num[i].text = string.Format("{0} / {1}", old[i], upd[i]);
		}

		// The roll buttons show only when nothing is pending, and save/cancel only while something
		// is. A new roll therefore cannot be sent until the last one is kept or dropped.
		_btnGold.gameObject.SetActive(!has);
		_btnCash.gameObject.SetActive(!has);
		_btnSave.gameObject.SetActive(has);
		_btnCancel.gameObject.SetActive(has);
	}

	void clear_tmp()
	{
		_f._data.TmpAttr.TmpStr = 0;
		_f._data.TmpAttr.TmpDex = 0;
		_f._data.TmpAttr.TmpTac = 0;
		_f._data.TmpAttr.TmpDef = 0;
	}

	void _on_040_003(int res, object o)
	{
		// On failure the error is reported and the display is left as it was.
		if (res != 0)
		{
			game_global._string.NetError(this, "040_003", res);
			return;
		}
		update_update();
	}

	void ButtonGold(GameObject button)
	{
		NetManage.Init().SendMsg_040_003(_on_040_003, _f._data.Ind, 0);
	}

	void ButtonCash(GameObject button)
	{
		NetManage.Init().SendMsg_040_003(_on_040_003, _f._data.Ind, 1);
	}

	void _on_040_004(int res, object o)
	{
		if (res != 0)
		{
			game_global._string.NetError(this, "040_004", res);
			return;
		}
		// clear_tmp has to run before update_update. Otherwise the redraw would still show the
		// old/new pairs and the save/cancel buttons.
		_f.AttachUpdateAndShow();
		clear_tmp();
		update_update();
	}

	void ButtonSave(GameObject button)
	{
		NetManage.Init().SendMsg_040_004(_on_040_004, _f._data.Ind);
	}

	void ButtonCancel(GameObject button)
	{
		// Cancelling is purely local: the pending values are zeroed and no message goes to the
		// server.
		clear_tmp();
		update_update();
	}
}
