/*
 * Shows the player's material and reputation and lists every black-market item twice, once in mode
 * 2 and once in mode 3, with each row built from the obj_market prefab. A row's update callback
 * closes this box and the box behind it, then fires this box's update hook.
 */
using UnityEngine;

public class msgbox_blackMarket : msgbox_base 
{
	public msgbox_blackMarket()
    {
    }
	
	void Start () 
    {
        UIButton b;
        UILabel t;
        UIScrollView s;

        // Both the X button and the back button close the box.
        b           = transform.FindChild("X_BT").GetComponent<UIButton>();
        UIEventListener.Get(b.gameObject).onClick = this.ButtonClose;
        b           = transform.FindChild("UI_BK_button 1").GetComponent<UIButton>();
        UIEventListener.Get(b.gameObject).onClick = this.ButtonClose;
        
        t           = transform.FindChild("Top_info").FindChild("info_1").GetComponent<UILabel>();
        t.text      = string.Format(game_global._string.UiString("2524"), PlayerData.Material);
        t           = transform.FindChild("Top_info").FindChild("info_2").GetComponent<UILabel>();
        t.text      = string.Format(game_global._string.UiString("2525"), PlayerData.Reputation);
        
        s           = transform.FindChild("Scroll View").GetComponent<UIScrollView>();
        s.GetComponent<UIPanel>().depth = this.Plane() + 1;
        
        Transform   src = s.FindChild("Sprite").transform;
        GameObject  o   = (GameObject)bundle_loader.LoadUI("obj_market");
        GameObject  g;
        Vector2     pad = new Vector2(0.0f, -250);
        itemMarket  item;

        int all         = PlayerData.BlackMarketItemS.Length;
        int mode;

        for (int i = 0; i < PlayerData.BlackMarketItemS.Length; i++)
        {
            g       = (GameObject)GameObject.Instantiate(o);
            g.transform.parent = src;
            g.transform.localPosition = new Vector3(0, pad.y * i , 0);
            g.transform.localScale = new Vector3(1, 1, 1);

            item    = g.GetComponent<itemMarket>();
            item._parent = this;
            mode = 2;
            item.Attach(i, PlayerData.BlackMarketItemS[i], mode);
            item._update = this.on_update_create;
        }
        for (int i = 0; i < PlayerData.BlackMarketItemS.Length; i++)
        {
            g       = (GameObject)GameObject.Instantiate(o);
            g.transform.parent = src;
            // Mode 3 rows continue below the mode 2 rows. With 3 items, mode 2 sits at y 0, -250
            // and -500, and mode 3 at -750, -1000 and -1250.
            g.transform.localPosition = new Vector3(0, pad.y * (i + all), 0);
            g.transform.localScale = new Vector3(1, 1, 1);

            item    = g.GetComponent<itemMarket>();
            item._parent = this;
            mode = 3;
            item.Attach(i, PlayerData.BlackMarketItemS[i], mode);
            item._update = this.on_update_create;
        }

        // The scroll view is reset to its start once all rows exist.
        s.ResetPosition();
	}

    private void on_update_create(itemMarket g)
    {
        // Closing _back also reactivates the box behind it. UpdateAll still runs afterwards with
        // this box's __update__ hook.
        this.ButtonClose(null);
        _back.ButtonClose(null);

        UpdateAll();
    }
	
	void Update () 
    {
	}
}
