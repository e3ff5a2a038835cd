/*
 * Shows the ranking menu. Start wires the close button and gives each sort_N child's itemSort the
 * ButtonLook handler. ButtonLook opens the custom-sort box, hides its three buttons and fills it
 * with rows built from the cached rank list of the chosen mode.
 */
using UnityEngine;

public class msgbox_sort : msgbox_base
{
	void Start()
	{
		UIButton btn = transform.FindChild("X_BT").GetComponent<UIButton>();
		UIEventListener.Get(btn.gameObject).onClick = ButtonClose;

		// Runs from 1 through M_MAX inclusive, so the children must be named sort_1 up to
		// sort_M_MAX.
		for( int i = 1; i <= (int)itemSort.Mode.M_MAX; i++ ) {
			itemSort s = transform.FindChild("sort_" + i).GetComponent<itemSort>();
			s._event = ButtonLook;
		}
	}

	//-- LOOK: the ranking's own rows in the custom ranking box
	void ButtonLook(itemSort p)
	{
		msgbox_base g = UI_Msgbox.MsgBox_SortCustom(this);
		msgbox_customSort sort = g.GetComponent<msgbox_customSort>();
		sort.Detail();

		sort._btn[0].gameObject.SetActive(false);
		sort._btn[1].gameObject.SetActive(false);
		sort._btn[2].gameObject.SetActive(false);

		// The title string id is 2538 plus the mode's enum value; for example, a mode of value 2
		// reads string "2540".
		int id = 2538 + (int)p._M;
		sort._title.text = game_global._string.UiString(id.ToString());
		sort._info[0].text = game_global._string.UiString("171");
		sort._info[1].text = string.Empty;

		itemSortCustom[] isc = null;
		// The level ranking reads the experience list, passes 0 as power and writes total
		// experience into each row's second line. Every other mode reads the power list at the
		// same index.
		if( p._M == itemSort.Mode.M_LV ) {
			RNet_ExpRankS er = itemSort._exp_r[(int)p._M];
			isc = new itemSortCustom[er.Data.Length];
			for( int i = 0; i < er.Data.Length; i++ ) {
				RNet_ExpRank r = er.Data[i];
				isc[i] = game_data.new_rank_user(r.Nick, r.Lv, r.Rank, 0, r.Occupation, r.PID);
				isc[i]._info[1].text = string.Format("{0}.{1}", game_global._string.UiString("170"), game_data.total_exp(r.Lv, r.Exp));
			}
		} else {
			RNet_PowerRankS pr = itemSort._power_r[(int)p._M];
			isc = new itemSortCustom[pr.Data.Length];
			for( int i = 0; i < pr.Data.Length; i++ ) {
				RNet_PowerRank r = pr.Data[i];
				isc[i] = game_data.new_rank_user(r.Nick, r.Lv, r.Rank, r.Power, r.Occupation, r.PID);
			}
		}
		// Each row gets the box as its parent before the array is handed over.
		for( int i = 0; i < isc.Length; i++ ) {
			isc[i]._parent = sort;
		}
		sort._item = isc;
	}
}
