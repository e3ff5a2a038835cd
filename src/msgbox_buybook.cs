/*
 * Shows the skill icon and help text for one item id. Attach must set the id before Start runs,
 * since Start reads it once. Both buttons only close the box.
 */
using UnityEngine;

public class msgbox_buybook : msgbox_base {

    private int _itemID;

	public msgbox_buybook()
    {
    }

    public void Attach(int item_id)
    {
        _itemID     = item_id;
    }
	
	void Start () 
    {
        UIButton    b;
        UISprite    t;
        UILabel     l;

        b           = transform.FindChild("X_BT").GetComponent<UIButton>();
        UIEventListener.Get(b.gameObject).onClick = this.ButtonClose;
        b           = transform.FindChild("Base03").FindChild("INFO_button_Y").GetComponent<UIButton>();
        UIEventListener.Get(b.gameObject).onClick = this.ButtonClose;
        
        t               = transform.FindChild("icon_INFO 2").FindChild("Skill_icon_2").GetComponent<UISprite>();
        game_data.skill_icon_for_itemID(t, _itemID);
        l               = transform.FindChild("icon_INFO 2").FindChild("item_info_1").GetComponent<UILabel>();
        l.text          = game_data.skill_help_for_itemID(_itemID);
	}
	
	void Update () 
    {
	}
}
