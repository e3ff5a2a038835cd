/*
 * Drives an equipment-adjust dialog with two sections. The first sends a plain adjust request for
 * the item and shows the gold cost. The second has four rows, one per Sub_Para slot, wrapped by
 * AdjSuper. The player ticks one row and pays cash for a superior adjust. Both requests return the
 * updated equipment; _src is replaced with it and every label and row is refreshed. Attach must
 * supply the item before Start runs, because Start reads _src straight away.
 */
using UnityEngine;

public class msgbox_adj : msgbox_base
{
	private DataType.REquip _src;
	
	/// <summary>
	/// Binds one row of the second section to one Sub_Para slot (_mode). It shows the slot's text
	/// and value and keeps that row's checkbox.
	/// </summary>
	private class AdjSuper
	{
		public UILabel _label;
		public UIToggle _toggle;
		public UISprite _sprite;
		
		// param
		public DataType.REquip _src;
		public int _mode;
		
		public AdjSuper()
		{
		}
		
		// ASSERT: the src is new one.
		public void update(DataType.REquip src)
		{
			_src = src;
			
			update_sub_val();
		}
		
		public int value()
		{
			return _src.Sub_Para[_mode];
		}
		
		/// <summary>
		/// Redraws the row from Sub_Para[_mode]. The label text comes from string 2505 + slot, so
		/// slots 0 to 3 use strings 2505 to 2508.
		/// </summary>
		public void update_sub_val()
		{
			int v = _mode;
			int sp_v = ((DataType.REquip)_src).Sub_Para[v];
			
			// Label
			_label.text = game_global._string.UiString((2505 + v).ToString());
			
			// An empty slot (value 0) is greyed out and its checkbox hidden and cleared, so
			// getLockInd can never pick it. A filled slot shows "+ value" and gets a cleared,
			// usable checkbox. Every refresh therefore resets the player's choice.
			if (sp_v == 0)
			{
				// disable
				_sprite.spriteName = "info_base_01";
				_sprite.color = new Color(0.5f, 0.5f, 0.5f);
				_label.color = new Color(0.5f, 0.5f, 0.5f);
				
				_toggle.value = false;
				_toggle.Set(false);
				_toggle.enabled = false;
				_toggle.gameObject.SetActive(false);
			}
			else
			{
				// enable
				_label.text = ( _label.text + " + " + sp_v.ToString() );
				
				_sprite.spriteName = "info_base_03";
				_sprite.color = new Color(0.6f, 0.3f, 0.1f);
				
				_toggle.value = false;
				_toggle.enabled = true;
				_toggle.gameObject.SetActive(true);
			}
		}
		
		// ass: have member: _label, _toggle
		public void Attach(Transform transform, DataType.REquip src, int mode)
		{
			_src = src;
			_mode = mode;
			
			_sprite = transform.GetComponent<UISprite>();
			
			_label = transform.FindChild("info_1").GetComponent<UILabel>();
			_toggle = transform.FindChild("Control - Simple Checkbox").GetComponent<UIToggle>();
			// All four checkboxes share NGUI toggle group 1, so ticking one clears the others and
			// at most one slot is chosen.
			_toggle.group = 1;
			
			update_sub_val();
		}
	}
	
	/// <summary>
	/// Holds four rows, indexed the same as Sub_Para slots 0 to 3. It is built in Start, so
	/// getLockInd and ButtonAdjSuper must not run before Start.
	/// </summary>
	private AdjSuper[] _adjs;
	
	public msgbox_adj()
	{
	}
	
	public override object GetSource()
	{
		return _src;
	}
	
	/// <summary>
	/// Must be called before Start, which uses _src to build the icon, labels and rows.
	/// </summary>
	public void Attach(DataType.REquip src)
	{
		_src = src;
	}
	
	#region = 初始畫 =
	void Start ()
	{
		//back patch
		UIButton bt = this.transform.FindChild("X_BT").GetComponent<UIButton>();
		UIEventListener.Get(bt.gameObject).onClick = ButtonClose;
		
		// part one.
		bt = this.transform.FindChild("INFO_01").FindChild("INFO_button_R").GetComponent<UIButton>();
		UIEventListener.Get(bt.gameObject).onClick = ButtonAdj;
		
		// part two.
		bt = this.transform.FindChild("Save_button").GetComponent<UIButton>();
		UIEventListener.Get(bt.gameObject).onClick = ButtonAdjSuper;
		
		// copy item_info.
		{
			// first equip icon.
			Transform brother = base.transform.FindChild("INFO_01");

			GameObject game = bundle_loader.LoadUI("obj_item") as GameObject;
			GameObject con = (GameObject)GameObject.Instantiate(game);
			
			con.transform.parent = base.transform; //base on transform.
			con.transform.localPosition = new Vector3(92, -168, 1); // relative to parent. UISprite ----- 84, -122
			con.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
			
			// A copy of the obj_item prefab is placed under this dialog to show the item's icon.
			con.GetComponent<itemGrid>().initialize( _src );
		}//obj_item
		
		UILabel lb = this.transform.FindChild("INFO_01").FindChild("item_name").GetComponent<UILabel>();
		lb.text = game_data.object_name(_src);
		
		lb = this.transform.FindChild("INFO_01").FindChild("LV 4").GetComponent<UILabel>();
		lb.text = game_data.object_equip_only(_src);
		
		lb = this.transform.FindChild("INFO_01").FindChild("item_info_1").GetComponent<UILabel>();
		lb.text = game_data.object_sub_para(_src);
		
		lb = this.transform.FindChild("INFO_01").FindChild("Base01").FindChild("item_info_7").GetComponent<UILabel>();
		lb.text = string.Format( game_global._string.UiString("2503"), PlayerData.GameGold );		// 253 --- 目前擁有 {}金幣

		lb = this.transform.FindChild("INFO_01").FindChild("Base01").FindChild("item_info_6").GetComponent<UILabel>();
		lb.text = string.Format( game_global._string.UiString("2504"), PlayerData.EqAdjustNeedGameGold(_src) );		// 254 -- {}金幣 / 重裝
		
		
		// ADD_01: create part 2 adjs.
		_adjs = new AdjSuper[4];
		// Each row is bound to a panel child and to slot 0 to 3. The child names are not in slot
		// order, so slot 0 uses "BLACK_SALEBASE 4".
		_adjs[0] = new AdjSuper();
		_adjs[0].Attach(this.transform.FindChild("INFO_02").FindChild("BLACK_SALEBASE 4"), _src, 0);

		_adjs[1] = new AdjSuper();
		_adjs[1].Attach(this.transform.FindChild("INFO_02").FindChild("BLACK_SALEBASE 1"), _src, 1);

		_adjs[2] = new AdjSuper();
		_adjs[2].Attach(this.transform.FindChild("INFO_02").FindChild("BLACK_SALEBASE 2"), _src, 2);
		
		_adjs[3] = new AdjSuper();
		_adjs[3].Attach(this.transform.FindChild("INFO_02").FindChild("BLACK_SALEBASE 3"), _src, 3);
		
		// apply memory question.
		lb = this.transform.FindChild("INFO_02").FindChild("item_info_8").GetComponent<UILabel>();
		lb.text = string.Format( game_global._string.UiString("2510"), PlayerData.Cash );
		
		lb = this.transform.FindChild("INFO_02").FindChild("item_info_9").GetComponent<UILabel>();
		// The cash cost depends on which slot is ticked; getLockInd gives -1 when none is.
		lb.text = string.Format( game_global._string.UiString("2509"), PlayerData.SpecEqAdjustNeedCash(_src, getLockInd()) );
	}//initialize
	#endregion

	/// <summary>
	/// Redraws every value that can change after an adjust: sub-para text, gold, cash, both costs
	/// and the four rows. It is called from both server callbacks once _src has been replaced.
	/// </summary>
	void update_adj()
	{
		UILabel lb;
	
		lb = this.transform.FindChild("INFO_01").FindChild("item_info_1").GetComponent<UILabel>();
		lb.text = game_data.object_sub_para(_src);
		
		lb = this.transform.FindChild("INFO_01").FindChild("Base01").FindChild("item_info_7").GetComponent<UILabel>();
		lb.text = string.Format( game_global._string.UiString("2503"), PlayerData.GameGold );		// 253 --- 目前擁有 {}金幣

		lb = this.transform.FindChild("INFO_01").FindChild("Base01").FindChild("item_info_6").GetComponent<UILabel>();
		lb.text = string.Format( game_global._string.UiString("2504"), PlayerData.EqAdjustNeedGameGold(_src) );		// 254 -- {}金幣 / 重裝
		
		lb = this.transform.FindChild("INFO_02").FindChild("item_info_8").GetComponent<UILabel>();
		lb.text = string.Format( game_global._string.UiString("2510"), PlayerData.Cash );
		
		lb = this.transform.FindChild("INFO_02").FindChild("item_info_9").GetComponent<UILabel>();
		lb.text = string.Format( game_global._string.UiString("2509"), PlayerData.SpecEqAdjustNeedCash(_src, getLockInd()) );
		
		for (int i = 0; i < _adjs.Length; ++i)
			_adjs[i].update(_src);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
	
	#region adj
	/// <summary>
	/// Callback for the plain adjust. A nonzero res reports the error and leaves _src unchanged;
	/// zero replaces _src with the returned equipment and refreshes this dialog, then calls
	/// UpdateAll.
	/// </summary>
	void _on_020_005(int res, object o)
	{
		if (res != 0)
		{
			game_global._string.NetError(this, "020_005", res); // equip adjust. -- error fun. 
			return;
		}
		
		_src = ((RNet_EquipInfo)o).EQ;
		
		update_adj();
		UpdateAll();
	}

	// adj button click
	public void ButtonAdj(GameObject button)
	{
		// 020. 5.   Ex: send adjust equip -- 只有外裝備可以重裝
		NetManage.Init().SendMsg_020_005(_on_020_005, 
			(byte)game_data.object_place(_src), 
			_src.Ind 
			);
	}
	
	void _on_020_006(int res, object o)
	{
		if (res != 0)
		{
			game_global._string.NetError(this, "020_006", res); // equip superior adjust. -- error fun. 
			return;
		}
		
		_src = ((RNet_EquipInfo)o).EQ;
		
		update_adj();
		UpdateAll();
	}
	
	/// <summary>
	/// Slot index chosen in ButtonAdjSuper. It is read later by _adj_super_ok, which may run after
	/// a confirmation dialog closes.
	/// </summary>
	private int __adj_i;
	
	// ass: already transform adj_i.
	private void _adj_super_ok()
	{
		// The flag is cleared before sending, so later superior adjusts skip the confirmation
		// prompt while it stays false.
		PlayerData.SpecEqAdjustNeedAsk = false;
		
		NetManage.Init().SendMsg_020_006(_on_020_006,
			(byte)game_data.object_place(_src),
			_src.Ind,  // int Index of Equip list
			(byte)__adj_i // byte 要選擇替換的命中率位置 0~3
			);
	}
	
	/// <summary>
	/// Returns the index of the first ticked row, or -1 if no row is ticked.
	/// </summary>
	private int getLockInd()
	{
		for (int v = 0; v < _adjs.Length; ++v)
		{
			if ( _adjs[v]._toggle.value == true )
				return v;
		}

		return -1;
	}
	
	// part 2 adj button click
	public void ButtonAdjSuper(GameObject button)
	{
		// compute consume.
		int total = 0;
		int r; 
		// total adds up all four slot values and is used in the fullness check below.
		for (r = 0; r < _adjs.Length; ++r)
			total += _adjs[r].value();
		
		// found lock one.
		for (r = 0; r < _adjs.Length; ++r)
			if (_adjs[r]._toggle.value == true)
				break;
		
		// The loop leaving r equal to the row count means no slot is ticked, so the player is
		// asked to pick one.
		if (r == _adjs.Length)
		{
			UI_Msgbox.MsgBox_Text(this, game_global._string.UiString("142"),
					game_global._string.UiString("143"), // 請選擇一個改造位置
					null
				);
			return;
		}
		
		// The three slots that are not ticked must add up to at least 10. Example: values 3, 4, 2,
		// 5 with slot 3 ticked give 14 - 5 = 9, so a message is shown and nothing is sent.
		if (total - _adjs[r].value() < 10)
		{
			UI_Msgbox.MsgBox_Text(this, game_global._string.UiString("142"),
					game_global._string.UiString("151"), // 改造位置未滿。
					null
				);
			return;
		}

		
		// r is then reused for the cash cost, so the chosen slot is saved first.
		__adj_i = r;
		
		// 詢問其金額並提示ask. 
		r = PlayerData.SpecEqAdjustNeedCash(_src, getLockInd());
		
		string saystr = game_global._string.UiString("141");
		saystr = string.Format(saystr, r);

		// The prompt's confirm button leads to the same _adj_super_ok path that runs directly when
		// no prompt is needed.
		if (PlayerData.SpecEqAdjustNeedAsk == true)
			UI_Msgbox.MsgBox_Talk(this, game_global._string.UiString("142"),
					saystr, _adj_super_ok
				);
		else
			_adj_super_ok();
	}
	#endregion
}
