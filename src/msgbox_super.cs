/*
 * Shows the enhancement dialog for the REquip given by Attach, which must be called before Start.
 * Start wires the close and confirm buttons, places an obj_item grid inside the dialog and calls
 * update_update. update_update shows the item's name, level and power and the material and gold
 * cost. Confirm checks the cost locally and sends 020_004. On success the equipment in the reply
 * replaces _src, the dialog redraws, and UpdateAll is called.
 */
using UnityEngine;

// 裝備強化 (mb_super): 消耗強化材料與金幣, 強化等級 +1
public class msgbox_super : msgbox_base
{
	private DataType.REquip _src;
	private itemGrid _grid;

	public override object GetSource()
	{
		return _src;
	}

	public void Attach(DataType.REquip src)
	{
		_src = src;
	}

	void Start()
	{
		UIButton bt = transform.FindChild("X_BT").GetComponent<UIButton>();
		UIEventListener.Get(bt.gameObject).onClick = ButtonClose;

		bt = transform.FindChild("UI_button_Y").GetComponent<UIButton>();
		UIEventListener.Get(bt.gameObject).onClick = ButtonEnter;

		GameObject src = bundle_loader.LoadUI("obj_item") as GameObject;
		GameObject go = GameObject.Instantiate(src);
		go.transform.parent = transform;
		go.transform.localPosition = new Vector3(-227f, -224.0f, 1.0f);
		go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
		_grid = go.GetComponent<itemGrid>();
		_grid.update_depth(3);

		update_update();
	}

	void update_update()
	{
		_grid.initialize(_src);

		UILabel ilabel;
		ilabel = transform.FindChild("INFO_01").FindChild("item_info_1").GetComponent<UILabel>();
		ilabel.text = game_data.object_name(_src);
		ilabel = transform.FindChild("INFO_01").FindChild("item_info_2").GetComponent<UILabel>();
		ilabel.text = string.Format("+{0}", _src.Enchent);
		ilabel = transform.FindChild("INFO_01").FindChild("item_info_3").GetComponent<UILabel>();
		ilabel.text = string.Format(game_global._string.UiString("2500"), _src.Power);
		ilabel = transform.FindChild("INFO_01").FindChild("item_info_4").GetComponent<UILabel>();
		ilabel.text = string.Format(game_global._string.UiString("2501"), _src.SuperPower());

		// 強化材料: 擁有 / 需要, 金幣 (-1 = 已是最高等級)
		int need = PlayerData.Enchent_NeedEnchent_M(_src);
		object m = "--", g = "--";
		if (need != -1)
		{
			m = need;
			g = PlayerData.Enchent_NeedGameGold(_src);
		}
		ilabel = transform.FindChild("INFO_02").FindChild("item_info_1").GetComponent<UILabel>();
		ilabel.text = string.Format("{0} / {1}", PlayerData.Enchent_M, m);
		ilabel = transform.FindChild("INFO_02").FindChild("item_info_2").GetComponent<UILabel>();
		ilabel.text = string.Format(game_global._string.UiString("2504"), g);
		ilabel = transform.FindChild("INFO_02").FindChild("item_info_3").GetComponent<UILabel>();
		ilabel.text = string.Format(game_global._string.UiString("2503"), PlayerData.GameGold);

		transform.FindChild("UI_button_Y").gameObject.SetActive(need != -1);
	}

	private void _on_020_004(int res, object o)
	{
		if (res != 0)
		{
			game_global._string.NetError(this, "020_004", res);
			return;
		}

		// Later cost checks then use the reply's equipment.
		_src = ((RNet_Enchent)o).EQ;
		update_update();
		UpdateAll();
	}

	private void ButtonEnter(GameObject button)
	{
		// 強化材料或金幣不足
		if (PlayerData.Enchent_M < PlayerData.Enchent_NeedEnchent_M(_src))
		{
			game_global.fast_log(game_global._string.Flog("070"), 1, 0, 0);
			return;
		}
		if (PlayerData.GameGold < PlayerData.Enchent_NeedGameGold(_src))
		{
			game_global.fast_log(game_global._string.Flog("069"), 1, 0, 0);
			return;
		}
		// The request carries the equipment's place as a byte along with its Ind.
		NetManage.Init().SendMsg_020_004(_on_020_004, (byte)game_data.object_place(_src), _src.Ind);
	}
}
