/*
 * Wires its close button to ButtonClose, logs an error through Debug.LogError, and returns while
 * its XML element is null.
 */
using UnityEngine;
using System.Security;

public class msgbox_doings : msgbox_base {

	void Start () {
		UIButton button;
		button = transform.FindChild ("Control - Simple Button").GetComponent<UIButton> ();
		// The close handler is attached before the early return, so the dialog can still be
		// dismissed.
		UIEventListener.Get (button.gameObject).onClick = ButtonClose;

		Debug.LogError ("msgbox_doings already not use!");

		SecurityElement xml = null;
		if (xml == null)
			return ;

		UIScrollView sv = transform.FindChild ("Scroll View").GetComponent<UIScrollView> ();
		sv.GetComponent<UIPanel> ().depth = Plane() + 1;

		//載入prefab
		GameObject obj = (GameObject)bundle_loader.LoadUI ("obj_doing");
		//instantiate
		GameObject gobj;
		Vector2 offset = new Vector2 (0, -184);
		SecurityElement sainfo = game_global.XmlGetChild (xml, "doing");
		int index = 0;
		foreach (SecurityElement stmp in sainfo.Children) {
			gobj = (GameObject)GameObject.Instantiate (obj);
			gobj.transform.parent = sv.transform;
			gobj.transform.localPosition = new Vector3 (0, offset.y * index, 0);
			gobj.transform.localScale = new Vector3 (1, 1, 1);
			gobj.GetComponent<itemDoing> ().Attach (stmp);
			index ++;
		}
		sv.ResetPosition ();
	} 

	void Update () {
	
	}
}
