/*
 * Shows an upgrade dialog for a single gem item: its luck progress, the gold needed and the gem
 * material needed, each shown against what the player has. Attach stores the item taken from an
 * itemGrid. Start builds the item icon and calls update_update, which looks up the item again by
 * ID and recalculates the _isGold and _isObj flags. ButtonUp checks those flags before it sends
 * request 020_017. After a successful reply, the dialog either moves on to the next level's item
 * or refreshes in place.
 */
using UnityEngine;

public class msgbox_gemup : msgbox_base
{
	private DataType.RItem _pitem;
	private itemGrid _src;
	private bool _isGold;
	private bool _isObj;

	public void Attach(itemGrid source)
	{
		DataType.RItem pitem = source._src2;
		_pitem = pitem;
	}

	void Start()
	{
		UIButton but2 = transform.FindChild("X_BT").GetComponent<UIButton>();
		UIEventListener.Get(but2.gameObject).onClick = ButtonClose;
		but2 = transform.FindChild("Black_bg02").FindChild("INFO_button_Y").GetComponent<UIButton>();
		UIEventListener.Get(but2.gameObject).onClick = ButtonUp;
		GameObject source = (GameObject)bundle_loader.LoadUI("obj_item");
		GameObject obj = (GameObject)GameObject.Instantiate(source);
		obj.transform.parent = transform;
		obj.transform.localPosition = new Vector3(-218.0f,-144.0f,1.0f);
		obj.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		_src = obj.GetComponent<itemGrid>();
		_src.update_depth(2);
		update_update();
	}

	void _on_020_017(int res,System.Object o)
	{
		if(res != 0)
		{
			return;
		}
		// A luck value of 0 after a successful request is treated as a level-up. Any other value
		// means the upgrade did not level the gem, and the dialog only refreshes its progress.
		if(PlayerData.Lucky == 0)
		{

			string str = game_global._string.Flog("022");//lv up!
			game_global.fast_log(str,0.0f,1.0f,0.0f);
			Eqslot_Main.RIdToData id = Eqslot_Main.IdToData(_pitem.Item_ID);
			// The next level's table row gives the item ID for the same Kind. If that row has LV
			// 0, or the player does not own that item, the dialog closes.
			Eqslot_Main.RData num = Eqslot_Main.Data(id.Data.LV + 1);
			if(num.LV != 0)
			{
				int item_id = num.ItemIdS[(int)id.Kind];
				_pitem = game_data.GetItemPtr(item_id);
				if(_pitem != null)
				{
					update_update();
				}
				else
				{
					ButtonClose(null);
				}
			}
			else
			{
				ButtonClose(null);
			}
		}
		else
		{
			string str = game_global._string.Flog("023");//lucky over 
			game_global.fast_log(str,0.0f,1.0f,0.0f);
			update_update();
		}
	}

	/// <summary>
	/// The gold and material flags are set only by update_update, so they reflect the last refresh
	/// and not live values.
	/// </summary>
	public void ButtonUp(GameObject button)
	{
		if(_isGold == false)
		{
			string str = game_global._string.Flog("069");//gold not enough!
			game_global.fast_log(str,1.0f,0.0f,0.0f);
			return;
		}
		if(_isObj == false)
		{
			string str = game_global._string.Flog("070");//object not enough!
			game_global.fast_log(str,1.0f,0.0f,0.0f);
			return;
		}
		NetManage.Init().SendMsg_020_017(_on_020_017,_pitem.Ind);
	}
	
	// Update is called once per frame
	void Update()
	{}

	void update_update()
	{
		// The item is fetched again by ID on every refresh so that a consumed or changed stack is
		// noticed; if the item is gone, the dialog closes.
		_pitem = game_data.GetItemPtr(_pitem.Item_ID);
		if(_pitem == null)
		{
			ButtonClose(null);
			return;
		}
        Eqslot_Main.RIdToData data = Eqslot_Main.IdToData(_pitem.Item_ID);

        _src.initialize(_pitem);

		UILabel label = transform.FindChild("Black_bg02").FindChild("item_info_1").GetComponent<UILabel>();
		label.text = game_data.object_name(_pitem);
		label = transform.FindChild("Black_bg02").FindChild("item_label_1").GetComponent<UILabel>();
		label.text = game_data.object_discription(_pitem.Item_ID);
		label = transform.FindChild("Black_bg02").FindChild("item_label_3").GetComponent<UILabel>();
		label.text = string.Format("{0}/{1}",PlayerData.Lucky,data.Data.Luck_Exp);
		UISprite sprite = transform.FindChild("Black_bg02").FindChild("Sprite01").FindChild("Sprite").GetComponent<UISprite>();
		// The progress bar's x scale is luck divided by the required luck, capped at 1. For
		// example, 30 out of 120 gives 0.25, and 150 out of 120 gives 1.
		float f = (float)PlayerData.Lucky / (float)data.Data.Luck_Exp;
		if(f > 1.0f)
		{
			f = 1.0f;
		}
		sprite.transform.localScale = new Vector3(f,1.0f,1.0f);
		label = transform.FindChild("Black_bg01").FindChild("item_info_4").GetComponent<UILabel>();
		label.text = string.Format(game_global._string.UiString("2504"),data.Data.NeedGold);
		_isGold = PlayerData.GameGold >= data.Data.NeedGold;
		label.color = _isGold?Color.white:Color.red;
		label = transform.FindChild("Black_bg01").FindChild("item_info_5").GetComponent<UILabel>();
		label.text = string.Format(game_global._string.UiString("2503"),PlayerData.GameGold);
		label.color = _isGold?Color.white:Color.red;
		int gem_id = 0;
		// The material gem is the item of the same Kind taken from the NeedLv table row. gem_id
		// stays 0 when that row has LV 0.
		Eqslot_Main.RData num = Eqslot_Main.Data(data.Data.NeedLv);
		if(num.LV != 0)
		{
			gem_id = num.ItemIdS[(int)data.Kind];
		}
		_isObj = true;
		// When no material is needed, both material labels are cleared and _isObj stays true, so
		// only gold can block the upgrade.
		if(data.Data.NeedNum != 0)
		{
			int num_1 = game_data.GetItemCount(gem_id);
			label = transform.FindChild("Black_bg01").FindChild("item_info_4 (1)").GetComponent<UILabel>();
			label.text = string.Format(game_global._string.UiString("2535"),game_data.object_name(gem_id),data.Data.NeedNum);
			_isObj = num_1 >= data.Data.NeedNum;
			label.color = _isObj?Color.white:Color.red;
			label = transform.FindChild("Black_bg01").FindChild("item_info_5 (1)").GetComponent<UILabel>();
			label.text = string.Format(game_global._string.UiString("2536"),num_1);
			label.color = _isObj?Color.white:Color.red;
		}
		else
		{
			label = transform.FindChild("Black_bg01").FindChild("item_info_4 (1)").GetComponent<UILabel>();
			label.text = string.Empty;
			label = transform.FindChild("Black_bg01").FindChild("item_info_5 (1)").GetComponent<UILabel>();
			label.text = string.Empty;
		}
	}
}
