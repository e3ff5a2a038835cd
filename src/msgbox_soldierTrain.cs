/*
 * Trains a soldier's five added attributes (Str, Dex, Tac, Def, Max_SP) and shows each one as a
 * bar row. Attach must run before Start. The gold cost comes from player level, and the cash cost
 * comes from how many rows are checked. ButtonEnter sends the checked indices with
 * SendMsg_040_005. On success, Enter is swapped for Save and Cancel while TmpAttr.TmpAdd holds the
 * trial values. Save sends SendMsg_040_006, and Cancel only zeroes TmpAdd locally. Each path ends
 * in update_update, which redraws the labels and the rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class msgbox_soldierTrain : msgbox_base
{
    itemGirl _f;

	/// <summary>
	/// One attribute row holds a toggle, a value label, and three bar sprites whose x scale is the
	/// fill. A toggle change calls _update, which the owner sets.
	/// </summary>
	class check_a
	{
		public UIToggle _check;
		UILabel _name;
		public UILabel _num;

		UISprite _pic_green;
		UISprite _pic_blue;
		UISprite _pic_red;

		public delegate void on_update(check_a a);
		public on_update _update;

		public void Attach(Transform tf)
		{
			_check = tf.FindChild("Control - Simple Checkbox").GetComponent<UIToggle>();
			_check.startsActive = false;
			_check.value = false;
			_check.Set(false);
			EventDelegate.Add(_check.onChange, OnCheckChange);

			_name = tf.FindChild("info_1").GetComponent<UILabel>();
			_num = tf.FindChild("Number01").GetComponent<UILabel>();
			
			_pic_green = tf.FindChild("Nb_base").FindChild("Power (1)").GetComponent<UISprite>();
			_pic_blue = tf.FindChild("Nb_base").FindChild("Power").GetComponent<UISprite>();
			_pic_red = tf.FindChild("Nb_base").FindChild("Power (2)").GetComponent<UISprite>();
		}

		void OnCheckChange() { _update(this); }

		public void Set(int old, int upd, int flag)
		{
			// The cap in stored units is (Lv / 50 + 0.1) * 100. For example, Lv 20 gives a cap of
			// 50. Both ratios are clamped to 1.
			float mustNum = PlayerData.Lv / 50f + 0.1f;
			mustNum *= 100;
			float n2 = old / mustNum;
			float c2 = upd / mustNum;
			if (n2 > 1) n2 = 1;
			if (c2 > 1) c2 = 1;

			_pic_green.transform.localScale = new Vector3(0, 1, 1);
			_pic_blue.transform.localScale = new Vector3(0, 1, 1);
			_pic_red.transform.localScale = new Vector3(0, 1, 1);

			string fum = string.Empty;
			// A higher trial value draws green at the trial value over blue at the old one. With
			// cap 50, old 30 and trial 40 give green 0.8 and blue 0.6.
			if (c2 > n2)
			{
				fum = "{0} / [00FF00]{1}[-]";
				_pic_green.transform.localScale = new Vector3(c2, 1, 1);
				_pic_blue.transform.localScale = new Vector3(n2, 1, 1);
			}
			if (c2 < n2)
			{
				// A trial value of 0 means the row has no trial. The old bar is blue unless flag
				// shows a trial elsewhere, in which case it is red.
				if (c2 == 0)
				{
					fum = "{0} / {1}";
					if (flag == 0)
					{
						_pic_blue.transform.localScale = new Vector3(n2, 1, 1);
					}
					else
					{
						_pic_red.transform.localScale = new Vector3(n2, 1, 1);
						fum = "{0} / [FF0000]{1}[-]";
					}
				}
				else
				{
					fum = "{0} / [FF0000]{1}[-]";
					_pic_red.transform.localScale = new Vector3(n2, 1, 1);
					_pic_blue.transform.localScale = new Vector3(c2, 1, 1);
				}
			}
			if (c2 == n2)
			{
				fum = "{0} / {1}";
				_pic_blue.transform.localScale = new Vector3(c2, 1, 1);
			}

			// The labels show stored values divided by 100. For example, 30 shows as "0.30".
			n2 = old / 100f;
			c2 = upd / 100f;
			_num.text = string.Format(fum, n2.ToString("F2"), c2.ToString("F2"));
		}
	}
	check_a[] _box;

	int _mustCash;
	int _mustGold;
	UIButton _btnEnter;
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

        bt = transform.FindChild("UI_button_1").GetComponent<UIButton>();
        UIEventListener.Get(bt.gameObject).onClick = ButtonEnter;
		_btnEnter = bt;

		bt = transform.FindChild("UI_button_2").GetComponent<UIButton>();
		UIEventListener.Get(bt.gameObject).onClick = ButtonSave;
		bt.gameObject.SetActive(false);
		_btnSave = bt;

		bt = transform.FindChild("UI_button_3").GetComponent<UIButton>();
		UIEventListener.Get(bt.gameObject).onClick = ButtonCancel;
		bt.gameObject.SetActive(false);
		_btnCancel = bt;

		//image
		UISprite sprite = transform.FindChild("INFO_01").FindChild("Girls").FindChild("G01").GetComponent<UISprite>();
        game_data.soldier_icon(sprite, _f._user.Pic);
		//姓名和等級
        string tmp = game_global._string.UiString("115");
        tmp = game_global.update_new_line(tmp);
        UILabel label = transform.FindChild("INFO_01").FindChild("item_info_1").GetComponent<UILabel>();
        label.text = string.Format(tmp, _f._user.Name, PlayerData.Lv);
		//價錢
		label = transform.FindChild("INFO_02").FindChild("info_2").GetComponent<UILabel>();
        tmp = game_global._string.UiString("2504");
		// The gold cost is 10000 per full ten levels, plus 5000 when the ones digit is 3 or more.
		// Lv 23 gives 25000, and Lv 22 gives 20000.
		int qww = PlayerData.Lv / 10;
		int sdr = PlayerData.Lv - qww * 10;
		sdr = (sdr + 7) / 10;
		_mustGold = qww * 10000 + sdr * 5000;
        label.text = string.Format(tmp, _mustGold);
		//各項屬性
		_box = new check_a[5];
		_box[0] = new check_a();
		_box[0].Attach(transform.FindChild("INFO_01").FindChild("View01").FindChild("CheckList_01"));
		_box[0]._update = on_update_lock;

		_box[1] = new check_a();
		_box[1].Attach(transform.FindChild("INFO_01").FindChild("View01").FindChild("CheckList_01 (1)"));
		_box[1]._update = on_update_lock;

		_box[2] = new check_a();
		_box[2].Attach(transform.FindChild("INFO_01").FindChild("View01").FindChild("CheckList_01 (2)"));
		_box[2]._update = on_update_lock;

		_box[3] = new check_a();
		_box[3].Attach(transform.FindChild("INFO_01").FindChild("View01").FindChild("CheckList_01 (3)"));
		_box[3]._update = on_update_lock;

		_box[4] = new check_a();
		_box[4].Attach(transform.FindChild("INFO_01").FindChild("View01").FindChild("CheckList_01 (4)"));
		_box[4]._update = on_update_lock;

		update_update();

        game_global._teach.Start(gameObject.name, this);
    }

	void ButtonCancel(GameObject button)
	{
		_btnEnter.gameObject.SetActive(true);
		_btnSave.gameObject.SetActive(false);
		_btnCancel.gameObject.SetActive(false);
		// Cancel resets the trial values without any server call.
		for (int loop = 0; loop < _f._data.TmpAttr.TmpAdd.Length; ++loop)
		{
			_f._data.TmpAttr.TmpAdd[loop] = 0;
		}
		update_update();
	}

	void ButtonSave(GameObject button)
	{
		NetManage.Init().SendMsg_040_006(_on_040_006, _f._data.Ind);
	}

	void _on_040_006(int res, object o)
	{
		// On failure, the buttons and data stay as they were.
		if (res != 0) return;
		_btnEnter.gameObject.SetActive(true);
		_btnSave.gameObject.SetActive(false);
		_btnCancel.gameObject.SetActive(false);
		_f.AttachUpdate();
		update_update();
	}

	void _on_040_005(int res, object o)
	{
		if (res != 0) return;
		_btnEnter.gameObject.SetActive(false);
		_btnSave.gameObject.SetActive(true);
		_btnCancel.gameObject.SetActive(true);
		_f.AttachUpdate();
		update_update();
	}

	void ButtonEnter(GameObject button)
	{
		if (PlayerData.GameGold < _mustGold)
		{
			game_global._string.NetError(this, "sys_err", 23);
			return;
		}
		
		// _mustCash is the value from the last update_gem, which runs on every toggle change.
		if (PlayerData.Cash < _mustCash)
		{
			game_global._string.NetError(this, "sys_err", 4);
			return;
		}
		List<byte> pack = new List<byte>();
		for (int loop = 0; loop < _box.Length; ++loop)
			if (_box[loop]._check.value) pack.Add((byte)loop);
		// A request with all five rows locked is refused locally.
		if (pack.Count >= 5)
		{
			string log = game_global._string.Flog("076");
			game_global.fast_log(log, 1f, 0f, 0f);
			return;
		}
		NetManage.Init().SendMsg_040_005(_on_040_005, _f._data.Ind, pack.ToArray());
	}

	void on_update_lock(check_a a)
	{
		update_gem();
	}

	//FPS運作
	void Update()
	{
		
	}

	void update_update()
	{
		string tmp;
		UILabel label;
		//有多少token
		label = transform.FindChild("INFO_02").FindChild("info_1").GetComponent<UILabel>();
		tmp = game_global._string.UiString("2503");
		label.text = string.Format(tmp, PlayerData.GameGold);
		//有多少鑽石
		label = transform.FindChild("INFO_02").FindChild("info_3").GetComponent<UILabel>();
		tmp = game_global._string.UiString("2510");
		label.text = string.Format(tmp, PlayerData.Cash);
		//需鑽石數量
		update_gem();

		int loop;
		//是否caed過
		int flagCaed = 0;
		// flagCaed counts rows with a pending trial value, and any nonzero count switches Set into
		// trial colouring.
		for (loop = 0; loop < _box.Length; ++loop)
		{
			if (_f._data.TmpAttr.TmpAdd[loop] != 0) flagCaed++;
		}

		//套用各項屬性資料
		for (loop = 0; loop < _box.Length; ++loop)
		{
			if (loop == 0) _box[loop].Set(_f._data.AddStr, _f._data.TmpAttr.TmpAdd[loop], flagCaed);
			if (loop == 1) _box[loop].Set(_f._data.AddDex, _f._data.TmpAttr.TmpAdd[loop], flagCaed);
			if (loop == 2) _box[loop].Set(_f._data.AddTac, _f._data.TmpAttr.TmpAdd[loop], flagCaed);
			if (loop == 3) _box[loop].Set(_f._data.AddDef, _f._data.TmpAttr.TmpAdd[loop], flagCaed);
			if (loop == 4) _box[loop].Set(_f._data.AddMax_SP, _f._data.TmpAttr.TmpAdd[loop], flagCaed);
		}

		//沒caed過顯示
		if (flagCaed == 0)
		{
			float mustNum = PlayerData.Lv / 50f + 0.1f;
			float current;
			current = _f._data.AddStr / 100f;
			_box[0]._num.text = string.Format("{0}/{1}", current.ToString("F2"), mustNum.ToString("F2"));
			current = _f._data.AddDex / 100f;
			_box[1]._num.text = string.Format("{0}/{1}", current.ToString("F2"), mustNum.ToString("F2"));
			current = _f._data.AddTac / 100f;
			_box[2]._num.text = string.Format("{0}/{1}", current.ToString("F2"), mustNum.ToString("F2"));
			current = _f._data.AddDef / 100f;
			_box[3]._num.text = string.Format("{0}/{1}", current.ToString("F2"), mustNum.ToString("F2"));
			current = _f._data.AddMax_SP / 100f;
			_box[4]._num.text = string.Format("{0}/{1}", current.ToString("F2"), mustNum.ToString("F2"));
		}
	}

	void update_gem()
	{
		int loop;
		int num = 0;
		for (loop = 0; loop < _box.Length; ++loop)
		{
			if (_box[loop]._check.value) num++;
		}
		// The cash cost is the number of checked rows times Base_Main.Data(412).N2.
		_mustCash = num * Base_Main.Data(412).N2;
		UILabel label = transform.FindChild("INFO_02").FindChild("info_4").GetComponent<UILabel>();
		string tmp = game_global._string.UiString("2509");
		label.text = string.Format(tmp, _mustCash);
	}
}
