/*
 * A title picker. Start creates one obj_title row for every entry in PlayersTitle_Main._Datas and
 * counts how many are unlocked. It packs only the unlocked rows into _box from index 0, leaving
 * the trailing slots null. ButtonEnter sends the ID of the first checked unlocked row, or simply
 * closes if none is checked.
 */
using UnityEngine;
using DataType;
using System.Collections.Generic;

public class msgbox_modifyTitle : msgbox_base
{
	itemTitle[] _box;
	
	void Start()
	{
		UIButton bt;
		
		bt = transform.FindChild("X_BT").GetComponent<UIButton>();
		UIEventListener.Get(bt.gameObject).onClick = ButtonClose;
		
		bt = transform.FindChild("OK_button").GetComponent<UIButton>();
		UIEventListener.Get(bt.gameObject).onClick = ButtonEnter;
		
		UIScrollView scrollView;
		
		scrollView = transform.FindChild("Scroll View").GetComponent<UIScrollView>();
		
		scrollView.GetComponent<UIPanel>().depth = Plane() + 3;
		
		Transform grid = Extension.FindChild(scrollView, "Sprite");
		
		Vector2 box = new Vector2(0, -130);
		
		GameObject src = (GameObject)bundle_loader.LoadUI("obj_title");
		
		GameObject g;
		
		int n = 0;
		
		int s = 0; //有解鎖的稱謂
		
		_box = new itemTitle[PlayersTitle_Main._Datas.Count];
		
		foreach (KeyValuePair<byte, PlayersTitle_Main.RData> k in PlayersTitle_Main._Datas)
		{
			g = Object.Instantiate(src) as GameObject;
			
			g.transform.parent = grid;
			
			// Rows stack downward 130 units apart: row 0 at y 0, row 2 at y -260. Locked rows are
			// shown too.
			g.transform.localPosition = new Vector3(0, box.y * n, 1);
			
			g.transform.localScale = new Vector3(1, 1, 1);
			
			itemTitle itg = g.GetComponent<itemTitle>();
			
			itg._d = k.Value;
			
			n++;
			
			if (PlayerData.TitleIsUnLock(k.Value.ID))
			{
				_box[s] = itg;
				
				s++;
			}
		}
		
		scrollView.ResetPosition();
		
		string str;
		
		// Shows the unlocked count s out of the total n.
		str = string.Format(game_global._string.UiString("294"), s, n);
		
		UILabel label = transform.FindChild("TOP_INFO").FindChild("info_1").GetComponent<UILabel>();
		
		label.text = str;
	}
	
	void Update()
	{
	}
	
	void _on_060_020(int res, object o)
	{
		if (res != 0)
			return;
		
		ButtonClose(null);
	}
	
	void ButtonEnter(GameObject button)
	{
		for (int n = 0; n < _box.Length; n++)
		{
			// The first null ends the packed list of unlocked rows.
			if (_box[n] == null)
				break;
			
			if (!_box[n]._check.value)
				continue;
				
			NetManage.Init().SendMsg_060_020(_on_060_020, _box[n]._d.ID);
			
			return;
		}
		
		ButtonClose(null);
	}
}
