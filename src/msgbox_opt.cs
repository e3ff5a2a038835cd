/*
 * Edits two sound options as checkboxes, which Start sets from game_global's current flags. Save
 * writes both to the opt save element as 1 or 0, updates the flags, applies them and writes the
 * save. Cancel and the close button drop any changes, because nothing is written before Save.
 */
using System.Security;
using UnityEngine;

public class msgbox_opt : msgbox_base
{
	private void Start()
	{
		UIButton component = base.transform.FindChild("X_BT").GetComponent<UIButton>();
		UIEventListener.Get(((Component)component).gameObject).onClick = ButtonClose;
		component = base.transform.FindChild("Cancel_button").GetComponent<UIButton>();
		UIEventListener.Get(((Component)component).gameObject).onClick = ButtonCancel;
		component = base.transform.FindChild("Save_button").GetComponent<UIButton>();
		UIEventListener.Get(((Component)component).gameObject).onClick = ButtonSave;
		UIToggle component2 = base.transform.FindChild("BLACK_SALEBASE").FindChild("Control - Simple Checkbox").GetComponent<UIToggle>();
		component2.value = game_global._opt_sound_bgm;
		component2 = base.transform.FindChild("BLACK_SALEBASE 1").FindChild("Control - Simple Checkbox").GetComponent<UIToggle>();
		component2.value = game_global._opt_sound_effect;
	}

	private void ButtonCancel(GameObject button)
	{
		ButtonClose(null);
	}

	private void ButtonSave(GameObject button)
	{
		SecurityElement securityElement = bundle_loader.LoadSave("opt");
		UIToggle component = base.transform.FindChild("BLACK_SALEBASE").FindChild("Control - Simple Checkbox").GetComponent<UIToggle>();
		game_global.XmlSetAttr(securityElement, "sound_bgm", component.value ? "1" : "0");
		// The global flags are updated before apply_opt, so it applies the new values;
		// bundle_loader.Save then stores the attributes set above.
		game_global._opt_sound_bgm = component.value;
		component = base.transform.FindChild("BLACK_SALEBASE 1").FindChild("Control - Simple Checkbox").GetComponent<UIToggle>();
		game_global.XmlSetAttr(securityElement, "sound_effect", component.value ? "1" : "0");
		game_global._opt_sound_effect = component.value;
		game_global.apply_opt();
		bundle_loader.Save();
		ButtonClose(null);
	}

	private void Update()
	{
	}
}
