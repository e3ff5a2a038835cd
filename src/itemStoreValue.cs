/*
 * Store row for one cash product described by _d: price, item icon, name and a buy button, plus a
 * discount banner shown only under a flag condition. Pressing buy passes the product id to the
 * purchase SDK.
 */
using UnityEngine;

public class itemStoreValue : itemBase
{
	public msgbox_storeValue _parent = null;
	/// <summary>
	/// Must be assigned before Start, which draws from it.
	/// </summary>
	public Cashflow_Main.RData _d;
	
	// Use this for initialization
	void Start () {
		update_update();
	}
	
	/// <summary>
	/// Public so the owner can redraw after changing _d; onClick is assigned with =, so a redraw
	/// replaces the handler instead of adding a second one.
	/// </summary>
	public void update_update() {
		UILabel lb = transform.FindChild("money_info_1").GetComponent<UILabel>();
		lb.text = string.Format("NT$ {0}", _d.Price );
		
		UISprite sp = transform.FindChild("obj_sale").FindChild("icon").GetComponent<UISprite>();
		game_data.object_item_icon( sp, _d.ICON );
		
		lb = transform.FindChild("obj_sale").FindChild("label").GetComponent<UILabel>();
		lb.text = _d.P_Name;

		UIButton bt = transform.FindChild("UI_INFO_01_button").GetComponent<UIButton>();
		UIEventListener.Get( bt.gameObject ).onClick = ButtonBuy;

		// The banner is hidden first and shown only when Flag_I is nonzero,
		// PlayerData.FlagS_Infinity is false for that flag, and Desc is not empty.
		transform.FindChild("discount_1").gameObject.SetActive(false);
		if(_d.Flag_I != 0 && !PlayerData.FlagS_Infinity((ushort)_d.Flag_I) && _d.Desc != string.Empty) {
			transform.FindChild("discount_1").gameObject.SetActive(true);
			lb = transform.FindChild("discount_1").FindChild("Label").GetComponent<UILabel>();
			lb.text = _d.Desc;
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void ButtonBuy(GameObject button)
	{
		sdk_final._inst.buy_cash(_d.ProductId);
	}
	
}
