/*
 * Fills the store dialog with one itemStoreValue row per product id from
 * Cashflow_Main.GoogleItemS. The scene's obj_storeValue serves as the first row and is cloned for
 * the others.
 */
using UnityEngine;

// 儲值 (mb_0077): Cashflow_Main 的每個商品一個 itemStoreValue
public class msgbox_storeValue : msgbox_base
{
	void Start()
	{
		UIButton bt = transform.FindChild("X_BT").GetComponent<UIButton>();
		UIEventListener.Get(bt.gameObject).onClick = ButtonClose;

		UILabel lb = transform.FindChild("Top_info").FindChild("info_1").GetComponent<UILabel>();
		lb.text = string.Format(game_global._string.UiString("2510"), PlayerData.Cash);

		UIScrollView view = transform.FindChild("Scroll View").GetComponent<UIScrollView>();
		view.GetComponent<UIPanel>().depth = Plane() + 1;

		string[] ids = Cashflow_Main.GoogleItemS();
		GameObject example = view.FindChild("obj_storeValue").gameObject;
		for (int i = 0; i < ids.Length; i++)
		{
			GameObject g = example;
			if (i > 0)
			{
				g = (GameObject)Instantiate(example);
				g.transform.parent = example.transform.parent;
				g.transform.localScale = example.transform.localScale;
			}
			// Rows sit 130 units apart going down; row 2, for example, is at y = -260.
			g.transform.localPosition = new Vector3(0, -130 * i, 0);
			itemStoreValue item = g.GetComponent<itemStoreValue>();
			item._parent = this;
			item._d = Cashflow_Main.Google(ids[i]);
		}
		// With no products the template row would stay visible with no product data, so it is
		// hidden.
		if (ids.Length == 0)
			example.SetActive(false);

		view.ResetPosition();
	}
}
