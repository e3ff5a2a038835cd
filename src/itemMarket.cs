/*
 * Shows one offer in the black market list. Attach must run before Start, which builds an item
 * icon from the stored item id and star kind and fills the labels from it. ButtonEnter checks
 * material, reputation and equipment space, then asks for confirmation. Confirming sends the
 * purchase with the star level and index, and a success calls _update so the owner can refresh.
 */
using UnityEngine;

public class itemMarket:itemBase {
	public delegate void on_update(itemMarket g);
	public on_update	_update;
	public msgbox_base		_parent;
	private itemGrid 		_src;
	private int				_itemID;
	private int				_star_kind;
	private int				_index;
	
	/// <summary>
	/// index is the slot number sent with the purchase. star_kind is stored as given and reduced by
	/// 2 wherever a star level is needed.
	/// </summary>
	public void Attach(int index, int itemID,int star_kind) {
		_itemID		= itemID;
		_index		= index;
		_star_kind	= star_kind;
	}

	// Use this for initialization
	void Start () {
		GameObject inPrefab = (GameObject)bundle_loader.LoadUI("obj_item");
		GameObject outPrefab = (GameObject)Instantiate(inPrefab);
		outPrefab.transform.parent = transform;
		outPrefab.transform.localPosition = new Vector3(73.0f, -67.0f, 1.0f);
		outPrefab.transform.localScale = new Vector3(1,1,1);
		_src		= (itemGrid)outPrefab.GetComponent<itemGrid>();
		_src.update_depth(2);
		_src.initialize_blcakMarket(_itemID,_star_kind);
		UILabel label = (UILabel)transform.FindChild("item_name").GetComponent<UILabel>();
		label.text = game_data.object_name(_src._src);

		label = (UILabel)transform.FindChild("item_info_1").GetComponent<UILabel>();
		label.text = game_data.object_equip_only(_src._src);

		label = (UILabel)transform.FindChild("LV 4").GetComponent<UILabel>();
		label.text = game_data.GetEquipMainHelp(_src._src);

		label = (UILabel)transform.FindChild("item_info_2").GetComponent<UILabel>();
		label.text = game_data.object_starAttr(_src._src);

		label = (UILabel)transform.FindChild("item_info_3").GetComponent<UILabel>();
		// The cost lookups take star_kind minus 2, so a star_kind of 3 asks for level 1 costs.
		label.text = string.Format(	 game_global._string.UiString("2526"),PlayerData.BlackMarketNeedReputation((byte)(_star_kind-2)));

		label = (UILabel)transform.FindChild("item_info_4").GetComponent<UILabel>();
		label.text = string.Format(	 game_global._string.UiString("2527"),PlayerData.BlackMarketNeedMaterial((byte)(_star_kind-2)));

		UIButton btn = transform.FindChild("INFO_button_R").GetComponent<UIButton>();
		UIEventListener.Get(btn.gameObject).onClick = ButtonEnter;
	
	}

	void _on_020_010 (int res, object o) {

		if(res != 0) {
			return;
		}
		// On success the result is an object array whose second element is the new equipment,
		// which is passed to UIBase.addComa with the "open equip" command.
		object[] ao = (object[])o;
		RNet_DropItem d1			= (RNet_DropItem)ao[0];
		DataType.REquip eqData		= (DataType.REquip)ao[1];

		UIBase.addComa("open equip",eqData,0.5f);

		if(_update != null)_update(this);
	}

	void _check_ok() {
		NetManage.Init().SendMsg_020_010(new NetManage.on_message(_on_020_010),
		                                    (byte)(_star_kind-2),(byte) _index);
	}

	public void ButtonEnter(GameObject button) {
		// The checks run in order: material, then reputation, then bag space. The first one that
		// fails shows its message and stops, so only one problem is reported at a time.
		byte star = (byte)(_star_kind-2);
		int material	= PlayerData.BlackMarketNeedMaterial(star);
		if(PlayerData.Material < material) {
			UI_Msgbox.MsgBox_Text(_parent,game_global._string.UiString("319"),game_global._string.UiString("320"));
			return;
		}

		int rr			= PlayerData.BlackMarketNeedReputation(star);

		if(PlayerData.Reputation < rr) {
			UI_Msgbox.MsgBox_Text(_parent,game_global._string.UiString("319"),game_global._string.UiString("320.1"));
			return;
		}


		if(game_data.GetEquipCpunt() >= PlayerData.MaxEquipBoxNum) {
			string s = game_global._string.UiString("336");
			game_global.fast_log(s,1.0f);
			return;
		}


		string desc = string.Empty;
		
		// Star level 0 uses one description string and higher levels use another. Both are
		// formatted with the item kind name, the reputation cost and the material cost.
		if(star == 0) {
			desc = game_global._string.UiString("365");
		}else {
			desc = game_global._string.UiString("366");
		}
		desc = game_global.update_new_line(desc);
		desc = string.Format(desc, game_data.object_Kind_name_item(_itemID),rr,material);
		UI_Msgbox.MsgBox_Talk(_parent,game_global._string.UiString("367"),desc,_check_ok);
	}

	// Update is called once per frame
	void Update () {
	
	}
}
