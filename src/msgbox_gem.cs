/*
 * Manages the four gem slots of a single piece of equipment. Attach must set the equipment before
 * Start, because Start uses it to fill the item grid, the name label and the equipment text. Start
 * lays out four slot widgets in a two-by-two grid, pairs each one with its name and attribute
 * labels through DrillOne, and sends clicks on any slot to drull_call. Depending on the slot's
 * state, a click shows a message, opens a gem picker that leads to request 020_015, or asks to
 * confirm unlocking a slot through request 020_014. The Save button sends request 020_016. Every
 * successful reply replaces _src and refreshes all the views.
 */
using UnityEngine;
using System.Collections.Generic;

public class msgbox_gem : msgbox_base
{
	private DataType.REquip _src;
	private DrillOne[] _drill;
	private itemGrid _grid;

	public override object GetSource()
	{
		return _src;
	}

	public void Attach(DataType.REquip src)
	{
		_src = src;
	}

	void Start()
	{
		UIButton but2 = transform.FindChild("X_BT").GetComponent<UIButton>();
		UIEventListener.Get(but2.gameObject).onClick = ButtonClose;
		but2 = transform.FindChild("Save_button").GetComponent<UIButton>();
		UIEventListener.Get(but2.gameObject).onClick = ButtonEnter;

		GameObject source = (GameObject)bundle_loader.LoadUI("obj_item");
		GameObject obj = (GameObject)GameObject.Instantiate(source);
		obj.transform.parent = transform;
		obj.transform.localPosition = new Vector3(-213.0f,123.0f,1.0f);
		obj.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
		_grid = obj.GetComponent<itemGrid>();
		_grid.initialize(_src);
		_grid.update_depth(3);
		UILabel label = transform.FindChild("INFO_01").FindChild("item_name").GetComponent<UILabel>();
		label.text = game_data.object_name(_src);
		label = transform.FindChild("INFO_01").FindChild("item_info_1").GetComponent<UILabel>();
		label.text = game_data.object_equip_only(_src);
		
		Vector2[] offset = new Vector2[4];
		offset[0] = new Vector2(-241.0f,-34.0f);
		offset[1] = new Vector2(47.0f,-34.0f);
		offset[2] = new Vector2(-241.0f,-122.0f);
		offset[3] = new Vector2(47.0f,-122.0f);
		source = (GameObject)bundle_loader.LoadUI("obj_drill");
		_drill = new DrillOne[4];
		int i;
		itemDrill it;
		for(i = 0;i < _drill.Length;i++)
		{
			obj = (GameObject)GameObject.Instantiate(source);
			obj.transform.parent = transform;
			obj.transform.localPosition = new Vector3(offset[i].x,offset[i].y,1.0f);
			obj.transform.localScale = new Vector3(1.0f,1.0f,1.0f);
			it = obj.GetComponent<itemDrill>();
			it.update_depth(3);
			it._call = drull_call;
			DrillOne temp = new DrillOne();
			temp._drill = it;
			_drill[i] = temp;
		}
		_drill[0].attach(transform.FindChild("INFO_02").FindChild("Resources_01"));
		_drill[1].attach(transform.FindChild("INFO_02").FindChild("Resources_01 (1)"));
		_drill[2].attach(transform.FindChild("INFO_02").FindChild("Resources_01 (2)"));
		_drill[3].attach(transform.FindChild("INFO_02").FindChild("Resources_01 (3)"));
		update_update();
		game_global._teach.Start(this.gameObject.name,this);
	}

	/// <summary>
	/// Passes the four slot widgets and the current equipment to game_data.object_gem, then copies
	/// each widget's Name and Attr into its labels; the labels are refreshed after that call.
	/// </summary>
	void update_update()
	{
		int i;
		itemDrill[] it = new itemDrill[4];
		for(i = 0;i < 4;i++)
		{
			it[i] = _drill[i]._drill;
		}
		game_data.object_gem(_src,it);
		for(i = 0;i < 4;i++)
		{
			_drill[i].update();
		}
	}

	// Update is called once per frame
	void Update()
	{}


	/// <summary>
	/// Unlike the handlers for 020_014 and 020_015, a failed save result returns without showing an
	/// error.
	/// </summary>
	void _on_020_016(int res,System.Object o)
	{
		if(res != 0)
		{
			return;
		}
		RNet_EquipInfo t = (RNet_EquipInfo)o;
		DataType.REquip data = t.EQ;
		_src = data;
		update_update();
		UpdateAll();
		_grid.initialize(_src);
	}
	
	public void ButtonEnter(GameObject button)
	{
		int place = game_data.object_place(_src);
		NetManage.Init().SendMsg_020_016(_on_020_016,(byte)place, _src.Ind);
	}
	
	/// <summary>
	/// Returns the index of the first slot that is not enabled, or 4 if every slot is enabled. For
	/// example, with slots 0 and 1 enabled and slot 2 disabled, it returns 2.
	/// </summary>
	int get_not_enable()
	{
		int i;
		for(i = 0;i < _drill.Length;i++)
		{
			if(_drill[i]._drill.isEnable() == false)
			{
				break;
			}
		}
		return i;
	}
	
	void drull_call(itemDrill g)
	{
		if(g.isEnable() == true)
		{
			if(g.IsGem())
			{
				string str = game_global._string.Flog("072");//this place already is gem
				game_global.fast_log(str,1.0f,0.0f,0.0f);
			}
			else
			{
				// The list keeps only category-11 items whose level is not 0. It is walked from
				// the end so that RemoveAt does not shift the elements that have not been checked
				// yet.
				List<DataType.RItem> items = game_data.object_item_get(11);
				for(int i = items.Count - 1;i >= 0;i--)
				{
					if(Eqslot_Main.IdToData(items[i].Item_ID).Data.LV == 0)
					{
						items.RemoveAt(i);
					}
				}
				if(items.Count != 0)
				{
					msgbox_base obj = UI_Msgbox.MsgBox_Select2(this);
					obj.GetComponent<msgbox_select2>().Attach(items);
					// The picker carries the clicked slot in _data, and drull_select reads it back
					// when a gem is chosen.
					obj.__update__ = drull_select;
					obj._data = g;
				}
				else
				{
					string title = game_global._string.UiString("325");
					string info = game_global._string.UiString("324");
					UI_Msgbox.MsgBox_Text(null,title,info,null);
				}
			}
		}
		else
		{
			if(PlayerData.Lv < 20)
			{
				game_global._string.NetError(this,"sys_err",13);
				return;
			}
			string info;
			// The clicked slot is disabled, so at least one slot is disabled and open is at most
			// 3; ids[open - 1] therefore stays in range. Opening slot 0 shows a gold cost, and
			// opening slot 2 names item 2010004.
			int open = get_not_enable();
			if(open == 0)
			{
				info = game_global._string.UiString("091");
				info = string.Format(info,PlayerData.Open1stSlotNeedGameGold(_src));
			}
			else
			{
				int[] ids = {2010003,2010004,2010005};
				info = game_global._string.UiString("092");
				info = string.Format(info,game_data.object_name(ids[open - 1]));
			}
			UI_Msgbox.MsgBox_Talk(this,game_global._string.UiString("093"),info,open_enter);
		}
	}
	
	void _on_020_014(int res,System.Object o)
	{
		if(res != 0)
		{
			game_global._string.NetError(this,"020_014",res);
			return;
		}
		RNet_EquipInfo t = (RNet_EquipInfo)o;
		DataType.REquip data = t.EQ;
		_src = data;
		update_update();
		UpdateAll();
		_grid.initialize(_src);
	}
	
	void _on_020_015(int res,System.Object o)
	{
		if(res != 0)
		{
			game_global._string.NetError(this,"020_015",res);
			return;
		}
		RNet_EquipInfo t = (RNet_EquipInfo)o;
		DataType.REquip data = t.EQ;
		_src = data;
		update_update();
		UpdateAll();
		_grid.initialize(_src);
	}

	void open_enter()
	{
		int need = get_not_enable();
		int place = game_data.object_place(_src);
		NetManage.Init().SendMsg_020_014(_on_020_014,(byte)place,_src.Ind,(byte)need);
	}
	
	/// <summary>
	/// Gets the chosen gem from the picker's source and the clicked slot from its _data. It finds
	/// that slot's index by reference and sends the index with the gem's item ID in request
	/// 020_015.
	/// </summary>
	void drull_select(msgbox_base g)
	{
		itemGrid i1 = (itemGrid)g.GetSource();
		itemDrill i2 = (itemDrill)g._data;
		int i;
		for(i = 0;i < _drill.Length;i++)
		{
			if(_drill[i]._drill == i2)
			{
				break;
			}
		}
		int place = game_data.object_place(_src);
		NetManage.Init().SendMsg_020_015(_on_020_015,(byte)place,_src.Ind,(byte)i,i1._src2.Item_ID);
	}
	
	/// <summary>
	/// Links one slot widget to the two labels that show its name and attribute text. attach must
	/// run before update.
	/// </summary>
	class DrillOne
	{
		public itemDrill _drill;
		public UILabel _name;
		public UILabel _attr;
		
		public void attach(Transform f)
		{
			_name = f.FindChild("item_info_1").GetComponent<UILabel>();
			_attr = f.FindChild("item_info_2").GetComponent<UILabel>();
		}
		
		public void update()
		{
			_name.text = _drill.Name();
			_attr.text = _drill.Attr();
		}
	}
}
