/*
 * Shows one skill recipe entry. Attach hides the entry when the item is 0; otherwise it looks up
 * the item's equipment data and fills the skill icon, help text and required count. Start wires
 * the create button. Pressing it checks SkillSheel against that count and only then calls _update,
 * which leaves the actual merge to the owner.
 */
using UnityEngine;

public class itemSkillMerge : itemBase {
	public delegate void on_update(itemSkillMerge g);
	public on_update 			_update;

	private UISprite			_picSkill;
	private int					_num;
	private int					_lv;
	private Equip_Main.RData	_rd;
	public	int					_item;

	public void Attach(int item,int lv,int num) {
		if(item == 0) {
			gameObject.SetActive(false);
			return;
		}
		gameObject.SetActive(true);
		_item		= item;
		_rd			= Equip_Main.Data(_item);
		_num		= num;
		// The child labels and icon are looked up on each refresh, so this works even before Start
		// has run.
		update_udpate();
	}

	void Start () {
		UIButton btn = transform.FindChild("Action_button").GetComponent<UIButton>();
		UIEventListener.Get(btn.gameObject).onClick = ButtonCreate;
	}
	
	void update_udpate() {
		_picSkill	= transform.FindChild("Skill_icon_3").GetComponent<UISprite>();
		game_data.skill_icon(_picSkill,_rd.SkillID);
		UILabel label = transform.FindChild("item_info_1").GetComponent<UILabel>();
		label.text = game_data.skill_help_for_itemID(_item);

		string d = game_global._string.UiString("107");
		d = game_global.update_new_line(d);
		d = string.Format(d,_num);

		label = transform.FindChild("item_info_2").GetComponent<UILabel>();
		label.text = d;
	}
	void ButtonCreate(GameObject button) {
		// With _num 3 and SkillSheel 2, a failure message is logged and _update is not called.
		if(PlayerData.SkillSheel < _num) {
			string s = game_global._string.Flog("083");
			game_global.fast_log(s,1.0f);
			return;
		}

		if(_update != null)_update(this);
	}

	void Update () {
	
	}
}
