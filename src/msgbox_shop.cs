/*
 * Runs a shop box with three modes picked by _type. Start clones the Sale_01 cell once per item in
 * that shop. update_player_data then shows the matching currency and cash, and update_update fills
 * each cell. Clicking a cell calls buy, which checks the balance locally through pay and sends
 * that mode's request; on success the reply redraws both parts.
 */
using UnityEngine;

// 商店 (mb_007): _type 0 雜貨店 (025_002 購買, 025_001 刷新), 1 榮譽商店 (025_011 購買, 025_010 刷新), 2 公會商店 (065_120 購買)
public class msgbox_shop : msgbox_base
{
	public int _type;

	sale_a[] _sa;

	void Start()
	{
		UIButton bt = transform.FindChild("X_BT").GetComponent<UIButton>();
		UIEventListener.Get(bt.gameObject).onClick = ButtonClose;

		bt = transform.FindChild("UI_BK_button").GetComponent<UIButton>();
		UIEventListener.Get(bt.gameObject).onClick = ButtonRefresh;
		bt.gameObject.SetActive(_type != 2);

		int n;
		if (_type == 0)
			n = PlayerData.Shop_Store.ItemS.Length;
		else if (_type == 1)
			n = PlayerData.Shop_Honor.ItemIdS.Length;
		else
			n = PlayerData.BrigadeInfo.Shop.ItemS.Length;

		GameObject gobj = transform.FindChild("Scroll View").FindChild("Sale_01").gameObject;
		_sa = new sale_a[n];
		for (int i = 0; i < n; i++)
		{
			_sa[i] = new sale_a();
			_sa[i].transform = gobj.transform;
			if (i > 0)
			{
				_sa[i].transform = ((GameObject)GameObject.Instantiate(gobj)).transform;
				_sa[i].transform.parent = gobj.transform.parent;
				_sa[i].transform.localScale = gobj.transform.localScale;
			}
			// Cells sit three to a row, 195 apart, with rows 285 apart: i = 4 is column 1, row 1,
			// at (310, -359).
			_sa[i].transform.localPosition = new Vector3(115 + 195 * (i % 3), -74 + -285 * (i / 3), 0);
			_sa[i].parent = this;
			_sa[i]._index = i;
		}

		update_player_data();
		update_update();
	}

	// 擁有的貨幣
	public void update_player_data()
	{
		// The first figure is gold for the general store, honor for the honor shop and
		// contribution for the guild shop.
		int have = PlayerData.GameGold;
		if (_type == 1)
			have = PlayerData.Honor;
		else if (_type == 2)
			have = PlayerData.Contribution;

		UILabel label = transform.FindChild("Top_info").FindChild("info_1").GetComponent<UILabel>();
		label.text = have.ToString();
		label = transform.FindChild("Top_info").FindChild("info_2").GetComponent<UILabel>();
		label.text = PlayerData.Cash.ToString();
	}

	// 商品與刷新價錢
	public void update_update()
	{
		for (int i = 0; i < _sa.Length; i++)
			_sa[i].on_init();

		// The guild shop shows the store's refresh price here, but its refresh button is hidden.
		int cost = PlayerData.FlashShop_StoreNeedCash;
		if (_type == 1)
			cost = PlayerData.FlashShop_HonorNeedHonor;
		UILabel label = transform.FindChild("UI_BK_button").FindChild("Label").GetComponent<UILabel>();
		label.text = cost.ToString();
	}

	void _on_buy(int res, object o)
	{
		if (res != 0)
		{
			// The codes line up with _type 0, 1 and 2.
			string[] code = { "025_002", "025_011", "065_120" };
			game_global._string.NetError(this, code[_type], res);
			return;
		}
		update_player_data();
		update_update();
	}

	// 付得起才送: 金幣 sys_err 23, 鑽石 sys_err 4, 榮譽 (err 0) "需要榮譽 n"
	bool pay(int have, int price, int err)
	{
		// A balance equal to the price is enough. When it is short and err is 0, the box shows UI
		// string 228 followed by the price, and no request is sent.
		if (have >= price)
			return true;
		if (err == 0)
			UI_Msgbox.MsgBox_Text(this, null, string.Format("{0} {1}", game_global._string.UiString("228"), price));
		else
			game_global._string.NetError(this, "sys_err", err);
		return false;
	}

	void buy(int index)
	{
		if (_type == 0)
		{
			DataType.RStoreItem it = PlayerData.Shop_Store.ItemS[index];
			// The balance checked depends on the item's PriceKind: gold for 0, cash otherwise. The
			// cell index is sent as a one-byte array.
			if (pay(it.PriceKind == 0 ? PlayerData.GameGold : PlayerData.Cash, it.Price, it.PriceKind == 0 ? 23 : 4))
				NetManage.Init().SendMsg_025_002(_on_buy, new byte[] { (byte)index });
		}
		else if (_type == 1)
		{
			// Honor prices come from the Shop_Honor table entry for the cell's item id, read from
			// Price_Diamond.
			if (pay(PlayerData.Honor, Shop_Honor.Data(PlayerData.Shop_Honor.ItemIdS[index]).Price_Diamond, 0))
				NetManage.Init().SendMsg_025_011(_on_buy, new byte[] { (byte)index });
		}
		else
			NetManage.Init().SendMsg_065_120(_on_buy, (byte)index);
	}

	void _on_refresh(int res, object o)
	{
		if (res != 0)
		{
			game_global._string.NetError(this, _type == 0 ? "025_001" : "025_010", res);
			return;
		}
		update_player_data();
		update_update();
	}

	void ButtonRefresh(GameObject button)
	{
		// Each branch sends only when its own balance check passes; for _type 2 neither branch
		// matches, so nothing happens.
		if (_type == 0 && pay(PlayerData.Cash, PlayerData.FlashShop_StoreNeedCash, 4))
			NetManage.Init().SendMsg_025_001(_on_refresh);
		else if (_type == 1 && pay(PlayerData.Honor, PlayerData.FlashShop_HonorNeedHonor, 0))
			NetManage.Init().SendMsg_025_010(_on_refresh);
	}

	class sale_a
	{
		public Transform transform;
		public msgbox_shop parent;
		public int _index;

		public void on_init()
		{
			itemGrid grid = transform.FindChild("obj_item").GetComponent<itemGrid>();
			UILabel price = transform.FindChild("money_info_1").GetComponent<UILabel>();

			// 賣完的格子不顯示 (雜貨店買過的格子是 null 或物品 0, 榮譽商店是 0)
			bool sold = false;
			if (parent._type == 0)
			{
				DataType.RStoreItem it = PlayerData.Shop_Store.ItemS[_index];
				sold = it == null || it.ItemID == 0;
				if (!sold)
				{
					grid.initialize(it);
					price.text = it.Price.ToString();
					// PriceKind 0 金幣, 其他 鑽石
					transform.FindChild("money_info_1").FindChild("GOLD").gameObject.SetActive(it.PriceKind == 0);
					transform.FindChild("money_info_1").FindChild("mark").gameObject.SetActive(it.PriceKind != 0);
				}
			}
			else if (parent._type == 1)
			{
				int id = PlayerData.Shop_Honor.ItemIdS[_index];
				sold = id == 0;
				if (!sold)
				{
					Shop_Honor.RData r = Shop_Honor.Data(id);
					grid.initialize_custom(r.Item_ID.ToString(), r.Present);
					price.text = r.Price_Diamond.ToString();
				}
			}
			else
			{
				RNetBrigadeShopItem it = PlayerData.BrigadeInfo.Shop.ItemS[_index];
				grid.initialize_custom(it.ItemID.ToString(), it.Capacity);
				// Guild items are never treated as sold, and the price comes from PlayerData for
				// that index.
				price.text = PlayerData.BuyBrigadeShopItemNeed((byte)_index).ToString();
			}
			// Cells are reactivated here, so a cell hidden earlier shows again once its entry is
			// filled.
			transform.gameObject.SetActive(!sold);

			GameObject gobj = transform.FindChild("UI_INFO_01_button").gameObject;
			// Assigning onClick replaces any earlier handler, so running on_init on every redraw
			// does not stack clicks.
			UIEventListener.Get(gobj).onClick = ButtonBuy;
		}

		void ButtonBuy(GameObject button)
		{
			parent.buy(_index);
		}
	}
}
