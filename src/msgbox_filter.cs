/*
 * Builds an equipment filter dialog for the backpack. Start sorts every valid item in the player's
 * equipment box into six color buckets and ten kind buckets, writes each bucket's size into its
 * button label, and wires the buttons. Clicking a button passes that bucket, or game_data's full
 * list for the all button, to UI_Backpack.update_filter and then closes the dialog. Only Start
 * fills the buckets, so they reflect the box as it was when the dialog opened.
 */
using UnityEngine;
using System.Collections.Generic;
using DataType;

public class msgbox_filter : msgbox_base {
	/// <summary>
	/// Indexed by REquip.Color, so colors must lie in the range 0 to 5.
	/// </summary>
	private List<REquip>[] _lcolor;
	/// <summary>
	/// Kind k is stored at index k - 1. Kinds above 10 are counted but not placed in any bucket.
	/// </summary>
	private List<REquip>[] _leq;

	void Start () {
		_lcolor = new List<REquip>[6];
		for (int i = 0; i < _lcolor.Length; i ++)
			_lcolor [i] = new List<REquip> ();
		_leq = new List<REquip>[10];
		for (int i = 0; i < _leq.Length; i ++)
			_leq [i] = new List<REquip> ();

		int counter = 0;
		{
			GameObject gobj;
			string str;
			REquip[] rttt = PlayerData.ItemData.EquipBox;
			counter = 0;
			if (rttt != null) {
				for(int i = 0; i < rttt.Length; i ++) {
					REquip rltmp = rttt [i];
					// Empty slots marked ITEM_INVALID are skipped, so they count toward no bucket
					// and not toward the total.
					if(rltmp.Item_ID == game_data.ITEM_INVALID)
						continue;
					_lcolor[rltmp.Color].Add(rltmp);
					Equip_Main.RData rtmp = Equip_Main.Data (rltmp.Item_ID);
					// The kind comes from Equip_Main rather than from the REquip record. An item
					// of kind 3 lands in _leq[2].
					if(rtmp.Kind <= 10)
						_leq[rtmp.Kind - 1].Add(rltmp);
					// counter counts every valid item, including any with a kind above 10, and its
					// value goes into the all button's label.
					counter ++ ;
				}
			}

			str = game_global._string.UiString("012");
			gobj = transform.FindChild ("INFO_01").FindChild ("UI_01_button1").gameObject;
			// Each label template has its %d replaced by the bucket's count. Buttons 1 to 5 show
			// the even indices 0, 2, 4, 6 and 8 (kinds 1, 3, 5, 7 and 9), and buttons 6 to 10 show
			// the odd indices, so the button order differs from kind order.
			gobj.FindChild ("info_01_Label").GetComponent<UILabel> ().text = str.Replace("%d", _leq[0].Count.ToString());
			UIEventListener.Get (gobj).onClick = Button_E01;
			str = game_global._string.UiString("013");
			gobj = transform.FindChild ("INFO_01").FindChild ("UI_01_button2").gameObject;
			gobj.FindChild ("info_01_Label").GetComponent<UILabel> ().text = str.Replace("%d", _leq[2].Count.ToString());
			UIEventListener.Get (gobj).onClick = Button_E02;
			str = game_global._string.UiString("014");
			gobj = transform.FindChild ("INFO_01").FindChild ("UI_01_button3").gameObject;
			gobj.FindChild ("info_01_Label").GetComponent<UILabel> ().text = str.Replace("%d", _leq[4].Count.ToString());
			UIEventListener.Get (gobj).onClick = Button_E03;
			str = game_global._string.UiString("015");
			gobj = transform.FindChild ("INFO_01").FindChild ("UI_01_button4").gameObject;
			gobj.FindChild ("info_01_Label").GetComponent<UILabel> ().text = str.Replace("%d", _leq[6].Count.ToString());
			UIEventListener.Get (gobj).onClick = Button_E04;
			str = game_global._string.UiString("016");
			gobj = transform.FindChild ("INFO_01").FindChild ("UI_01_button5").gameObject;
			gobj.FindChild ("info_01_Label").GetComponent<UILabel> ().text = str.Replace("%d", _leq[8].Count.ToString());
			UIEventListener.Get (gobj).onClick = Button_E05;
			str = game_global._string.UiString("017");
			gobj = transform.FindChild ("INFO_01").FindChild ("UI_01_button6").gameObject;
			gobj.FindChild ("info_01_Label").GetComponent<UILabel> ().text = str.Replace("%d", _leq[1].Count.ToString());
			UIEventListener.Get (gobj).onClick = Button_E06;
			str = game_global._string.UiString("018");
			gobj = transform.FindChild ("INFO_01").FindChild ("UI_01_button7").gameObject;
			gobj.FindChild ("info_01_Label").GetComponent<UILabel> ().text = str.Replace("%d", _leq[3].Count.ToString());
			UIEventListener.Get (gobj).onClick = Button_E07;
			str = game_global._string.UiString("019");
			gobj = transform.FindChild ("INFO_01").FindChild ("UI_01_button8").gameObject;
			gobj.FindChild ("info_01_Label").GetComponent<UILabel> ().text = str.Replace("%d", _leq[5].Count.ToString());
			UIEventListener.Get (gobj).onClick = Button_E08;
			str = game_global._string.UiString("020");
			gobj = transform.FindChild ("INFO_01").FindChild ("UI_01_button9").gameObject;
			gobj.FindChild ("info_01_Label").GetComponent<UILabel> ().text = str.Replace("%d", _leq[7].Count.ToString());
			UIEventListener.Get (gobj).onClick = Button_E09;
			str = game_global._string.UiString("021");
			gobj = transform.FindChild ("INFO_01").FindChild ("UI_01_button10").gameObject;
			gobj.FindChild ("info_01_Label").GetComponent<UILabel> ().text = str.Replace("%d", _leq[9].Count.ToString());
			UIEventListener.Get (gobj).onClick = Button_E10;

			str = game_global._string.UiString("008");
			gobj = transform.FindChild ("INFO_02").FindChild ("UI_01_button11").gameObject;
			// The color buttons are not numbered in color order: buttons 11, 14, 12, 15, 13 and 16
			// show colors 0 to 5.
			gobj.FindChild ("info_01_Label").GetComponent<UILabel> ().text = str.Replace("%d", _lcolor[0].Count.ToString());
			UIEventListener.Get (gobj).onClick = Button_C1;
			str = game_global._string.UiString("009");
			gobj = transform.FindChild ("INFO_02").FindChild ("UI_01_button14").gameObject;
			gobj.FindChild ("info_01_Label").GetComponent<UILabel> ().text = str.Replace("%d", _lcolor[1].Count.ToString());
			UIEventListener.Get (gobj).onClick = Button_C2;
			str = game_global._string.UiString("010");
			gobj = transform.FindChild ("INFO_02").FindChild ("UI_01_button12").gameObject;
			gobj.FindChild ("info_01_Label").GetComponent<UILabel> ().text = str.Replace("%d", _lcolor[2].Count.ToString());
			UIEventListener.Get (gobj).onClick = Button_C3;
			str = game_global._string.UiString("011");
			gobj = transform.FindChild ("INFO_02").FindChild ("UI_01_button15").gameObject;
			gobj.FindChild ("info_01_Label").GetComponent<UILabel> ().text = str.Replace("%d", _lcolor[3].Count.ToString());
			UIEventListener.Get (gobj).onClick = Button_C4;
			str = game_global._string.UiString("022");
			gobj = transform.FindChild ("INFO_02").FindChild ("UI_01_button13").gameObject;
			gobj.FindChild ("info_01_Label").GetComponent<UILabel> ().text = str.Replace("%d", _lcolor[4].Count.ToString());
			UIEventListener.Get (gobj).onClick = Button_C5;
			str = game_global._string.UiString("023");
			gobj = transform.FindChild ("INFO_02").FindChild ("UI_01_button16").gameObject;
			gobj.FindChild ("info_01_Label").GetComponent<UILabel> ().text = str.Replace("%d", _lcolor[5].Count.ToString());
			UIEventListener.Get (gobj).onClick = Button_C6;

			str = game_global._string.UiString("024");
			gobj = transform.FindChild ("Sale_button").gameObject;
			gobj.FindChild ("Sale_Label").GetComponent<UILabel> ().text = str.Replace("%d", counter.ToString());
			UIEventListener.Get (gobj).onClick = ButtonAll;
		} 

		{
			GameObject button = transform.FindChild ("X_BT").gameObject;
			UIEventListener.Get (button).onClick = ButtonClose;
		}
	}

	void ButtonAll(GameObject button) {
		// The all button takes game_data.object_equip_all() rather than any of the collected
		// buckets.
		UI_Backpack.update_filter (game_data.object_equip_all ());
		ButtonClose (null);
	}

	void Button_E01(GameObject button) {
		// Each handler mirrors the label wiring in Start. Changing which bucket a button shows
		// means changing both places, or the label count and the filtered list will disagree.
		UI_Backpack.update_filter (_leq[0]);
		ButtonClose (null);
	}

	void Button_E02(GameObject button) {
		UI_Backpack.update_filter (_leq[2]);
		ButtonClose (null);
	}

	void Button_E03(GameObject button) {
		UI_Backpack.update_filter (_leq[4]);
		ButtonClose (null);
	}

	void Button_E04(GameObject button) {
		UI_Backpack.update_filter (_leq[6]);
		ButtonClose (null);
	}

	void Button_E05(GameObject button) {
		UI_Backpack.update_filter (_leq[8]);
		ButtonClose (null);
	}

	void Button_E06(GameObject button) {
		UI_Backpack.update_filter (_leq[1]);
		ButtonClose (null);
	}

	void Button_E07(GameObject button) {
		UI_Backpack.update_filter (_leq[3]);
		ButtonClose (null);
	}

	void Button_E08(GameObject button) {
		UI_Backpack.update_filter (_leq[5]);
		ButtonClose (null);
	}

	void Button_E09(GameObject button) {
		UI_Backpack.update_filter (_leq[7]);
		ButtonClose (null);
	}

	void Button_E10(GameObject button) {
		UI_Backpack.update_filter (_leq[9]);
		ButtonClose (null);
	}

	void Button_C1(GameObject button) {
		// Color handlers pass the same color bucket whose count was written on that button's
		// label.
		UI_Backpack.update_filter (_lcolor[0]);
		ButtonClose (null);
	}

	void Button_C2(GameObject button) {
		UI_Backpack.update_filter (_lcolor[1]);
		ButtonClose (null);
	}

	void Button_C3(GameObject button) {
		UI_Backpack.update_filter (_lcolor[2]);
		ButtonClose (null);
	}

	void Button_C4(GameObject button) {
		UI_Backpack.update_filter (_lcolor[3]);
		ButtonClose (null);
	}

	void Button_C5(GameObject button) {
		UI_Backpack.update_filter (_lcolor[4]);
		ButtonClose (null);
	}

	void Button_C6(GameObject button) {
		UI_Backpack.update_filter (_lcolor[5]);
		ButtonClose (null);
	}

	void Update () {
	
	}
}
