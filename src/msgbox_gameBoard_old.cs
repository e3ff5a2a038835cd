/*
 * Builds a scrollable board of time-limited entries from an XML element and fills a second scroll
 * view's label with fixed text. Start connects both close buttons, lifts each scroll panel two
 * depth steps above Plane(), and then reads the children of the "doing" element. Children with a
 * layer of 0 to 2 whose start and end window contains the server time go into three per-layer
 * lists. Each list is sorted by start time, and one obj_doing row is created for each entry, layer
 * 0 first. The first scroll view is then reset so the new rows start at the top.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Security;

public class msgbox_gameBoard_old : msgbox_base
{
	private UIScrollView _uv1;
	private UIScrollView _uv2;

	void Start()
	{
		UIButton but2 = transform.FindChild("X_BT").GetComponent<UIButton>();
		UIEventListener.Get(but2.gameObject).onClick = ButtonClose;
		but2 = transform.FindChild("UI_button_2").GetComponent<UIButton>();
		UIEventListener.Get(but2.gameObject).onClick = ButtonClose;

		_uv1 = transform.FindChild("Scroll View01").GetComponent<UIScrollView>();
		_uv1.GetComponent<UIPanel>().depth = Plane() + 2;
		_uv2 = transform.FindChild("Scroll View02").GetComponent<UIScrollView>();
		_uv2.GetComponent<UIPanel>().depth = Plane() + 2;
		UILabel label2 = transform.FindChild("Scroll View02").FindChild("Label").GetComponent<UILabel>();
		label2.text = "404 FOUND";
		
		Debug.LogError ("msgbox_gameBoard_old already not use!");
		SecurityElement x = null;
		if(x != null) {
			SecurityElement temp = game_global.XmlGetChild(x, "GameAnnouncement");
			label2.text = temp.Text;
		}

		// Rows are stacked under this sprite, and each row sits 170 units below the one before it;
		// the row with line_index 2 is placed at y = -340.
		Transform parent = transform.FindChild("Scroll View01").FindChild("Sprite");
		Vector2 offset = new Vector2(0.0f,-170.0f);
		GameObject perfab = (GameObject)bundle_loader.LoadUI("obj_doing");
		GameObject obj;
		SecurityElement push_doing = game_global.XmlGetChild(x, "doing");
		if(push_doing == null)
		{
			return;
		}
		List<SecurityElement>[] lists = new List<SecurityElement>[3];
		lists[0] = new List<SecurityElement>();
		lists[1] = new List<SecurityElement>();
		lists[2] = new List<SecurityElement>();
		int layer;
		// The start and end attributes hold six comma-separated integers passed in order to the
		// DateTime constructor. An entry is kept only when its start time is at or before the
		// server time and its end time is at or after it.
		foreach(SecurityElement child in push_doing.Children)
		{
			layer = int.Parse(child.Attribute("layer"));
			// Layers of 3 or more have no list and are dropped silently.
			if(layer >= lists.Length)
			{
				continue;
			}
			string[] start = child.Attribute("start").Split(',');
			DateTime time = new DateTime(int.Parse(start[0]),int.Parse(start[1]),int.Parse(start[2]),int.Parse(start[3]),int.Parse(start[4]),int.Parse(start[5]));
			if(time > PlayerData.Init().ServerTime)
			{
				continue;
			}
			string[] end = child.Attribute("end").Split(',');
			time = new DateTime(int.Parse(end[0]),int.Parse(end[1]),int.Parse(end[2]),int.Parse(end[3]),int.Parse(end[4]),int.Parse(end[5]));
			if(time < PlayerData.Init().ServerTime)
			{
				continue;
			}
			lists[layer].Add(child);
		}

		lists[0].Sort(SortByLayer);
		lists[1].Sort(SortByLayer);
		lists[2].Sort(SortByLayer);
		int i,j;
// line_index keeps counting across all three layers, so the rows make one continuous column
// instead of restarting for each layer.
int line_index = 0;

		for(j = 0;j < lists.Length;j++)
		{
			for(i = 0;i < lists[j].Count;i++)
			{
				obj = (GameObject)GameObject.Instantiate(perfab);
				obj.transform.parent = parent;
				obj.transform.localPosition = new Vector3(0.0f,offset.y * line_index,0.0f);
				obj.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
				itemDoing it = obj.GetComponent<itemDoing>();
				it.Attach(lists[j][i]);
				line_index++;
			}
		}

		_uv1.ResetPosition();
	}

	/// <summary>
	/// Compares the start times of two entries and returns 1 when o2 starts later, which sorts
	/// later starts first (newest first). Entries with equal start times compare as 0.
	/// </summary>
	int SortByLayer(SecurityElement o1,SecurityElement o2)
	{
		string[] start = o1.Attribute("start").Split(',');
		System.DateTime t1 = new DateTime(int.Parse(start[0]),int.Parse(start[1]),int.Parse(start[2]),int.Parse(start[3]),int.Parse(start[4]),int.Parse(start[5]));
		start = o2.Attribute("start").Split(',');
		System.DateTime t2 = new DateTime(int.Parse(start[0]),int.Parse(start[1]),int.Parse(start[2]),int.Parse(start[3]),int.Parse(start[4]),int.Parse(start[5]));
		if(t2 > t1)
		{
			return 1;
		}
		if(t2 < t1)
		{
			return -1;
		}
		return 0;
	}

	// Update is called once per frame
	void Update()
	{}
}
