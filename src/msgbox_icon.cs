/*
 * Shows one piece of equipment in a detail dialog and lets the player act on it. The caller passes
 * in an itemGrid, and optionally an itemGirl, through Attach before Start runs. Start copies that
 * item into its own grid, builds the labels and four drill slots, and wires the buttons;
 * update_update then fills every label that depends on the item. Action buttons either open a
 * sub-dialog, whose update or close callback refreshes this view, or send a network message whose
 * reply refreshes and closes it. Setting _only_view before Start hides the action buttons and
 * leaves the grid and drill click callbacks unset.
 */
using UnityEngine;
using System;

public class msgbox_icon : msgbox_base {
	//button
	private UIButton _close;
    private UIButton _attach;
    private UIButton _detach;
	//label
    private UILabel _name;
	private UILabel _info1;
	private UILabel _info2;
    private UILabel _info3;

    /// <summary>
    /// Grid handed in by Attach. Start reads its _src and _kind, so Attach must be called before
    /// Start.
    /// </summary>
    private itemGrid _tmp;
    private itemGrid _smod;
    /// <summary>
    /// When set, attach and detach use the character-specific messages (040_001, 040_008) and the
    /// super-level star attributes are skipped.
    /// </summary>
    private itemGirl _girl;
    private itemDrill[] _drill;

	private UISprite _lock;
    public bool _only_view = false;

    /// <summary>
    /// Equipment set used to compute the super level. If it is still null when update_update needs
    /// it, it falls back to PlayerData.EquipS.EQ and keeps that value.
    /// </summary>
    public DataType.REquip[] _super_d = null;

    public void Attach(itemGrid source,itemGirl g){
        Attach(source);
        _girl = g;
    }

    public void Attach(itemGrid source){
        _tmp = source;
    }

	private void Start () {
        _close = transform.FindChild("X_BT").GetComponent<UIButton>();
        UIEventListener.Get(_close.gameObject).onClick = ButtonClose;
        
        _attach = transform.FindChild("INFO_button_Y").GetComponent<UIButton>();
        UIEventListener.Get(_attach.gameObject).onClick = ButtonAttach;
        // These visibility settings are provisional; the kind check further down sets attach and
        // detach again.
        _attach.gameObject.SetActive(!_only_view);

        _detach = transform.FindChild("INFO_button_R").GetComponent<UIButton>();
        _detach.FindChild("R_Label").GetComponent<UILabel>().text = game_global._string.Flog("079");
        UIEventListener.Get(_detach.gameObject).onClick = ButtonDetach;
        _detach.gameObject.SetActive(!_only_view);
        //lock
		_lock = transform.FindChild("icon_INFO 1").FindChild("LOCK").GetComponent<UISprite>();
		UIEventListener.Get(_lock.gameObject).onClick = ButtonLock;
        _lock.gameObject.SetActive(!_only_view);


		//1-1
        Transform tmp = transform.FindChild("icon_INFO 1");
        //prefab
        GameObject result = (GameObject)bundle_loader.LoadUI("obj_item");
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(result);
        go.transform.parent = tmp;
        go.transform.localPosition = new Vector3(74, -115, 1);
        go.transform.localScale = new Vector3(1, 1, 1);
        _smod = go.GetComponent<itemGrid>();
        // The dialog works on this copy from here on. Later edits replace _smod._src, and _tmp is
        // not read again.
        _smod.initialize(_tmp._src);
        _smod._kind = _tmp._kind;
        _smod.update_depth(3);
        if(!_only_view){
            _smod._call = itemCall;
        }

        UILabel t = transform.FindChild("Weapon").FindChild("Weapon_Label").GetComponent<UILabel>();
        t.text = game_data.object_Kind_name_item(_smod._src.Item_ID);

        // Kind 0 centres the attach button at x = 0, relabels it and hides detach. ButtonAttach
        // then sends 020_001 instead of opening the change dialog.
        if(_smod._kind == 0){
            _attach.transform.localPosition = new Vector3(0,_attach.transform.localPosition.y,0);
            t = _attach.FindChild("Y_Label").GetComponent<UILabel>();
            t.text = game_global._string.UiString("007");
            _detach.gameObject.SetActive(false);
        }else{
            _attach.gameObject.SetActive(!_only_view);
            _detach.gameObject.SetActive(!_only_view);
        }

		_name = transform.FindChild("icon_INFO 1").FindChild("item_name").GetComponent<UILabel>();
		_name.text = game_data.object_name(_smod._src);

        _info1 = transform.FindChild("icon_INFO 1").FindChild("item_info_1").GetComponent<UILabel>();
        _info1.text = game_data.object_equip_only(_smod._src);

        t = transform.FindChild("icon_INFO 1").FindChild("item_info_1 (1)").GetComponent<UILabel>();
        t.text = string.Format(game_global._string.UiString("2500"),_smod._src.Power);

		_info2 = transform.FindChild("icon_INFO 2").FindChild("item_info_1").GetComponent<UILabel>();
        _info3 = transform.FindChild("icon_INFO 3").FindChild("item_info_1").GetComponent<UILabel>();

        //5
        t = transform.FindChild("icon_INFO 5").FindChild("item_info_1").GetComponent<UILabel>();
        t.text = game_data.object_Reform(_smod._src);
        
        // Drill i sits at x = -241 + 69 * i and y = -414, so the four slots land at x = -241,
        // -172, -103 and -34.
        Vector2 rel = new Vector2(-241,-414);
        Vector2 offset = new Vector2(69,0);
        
        _drill = new itemDrill[4];
        result = (GameObject)bundle_loader.LoadUI("obj_drill");
        for(int i=0;i<_drill.Length;i++){
            go = (GameObject)UnityEngine.Object.Instantiate(result);
            go.transform.parent = transform;
            go.transform.localPosition = new Vector3(rel.x + offset.x * i , rel.y , 1);
            go.transform.localScale = new Vector3(1, 1, 1);
            itemDrill drill = go.GetComponent<itemDrill>();   
            drill.update_depth(2);
            if(!_only_view){
                // Clicking any drill slot opens the gem dialog, through drull_call.
                drill._call = drull_call;
            }
            _drill[i] = drill;
        }
           


        //  super
        UIButton ss = transform.FindChild("icon_INFO 1").FindChild("INFO_01_button").GetComponent<UIButton>();
        UIEventListener.Get(ss.gameObject).onClick = ButtonSuper;
        ss.gameObject.SetActive(!_only_view);
        //  adj
        ss = transform.FindChild("icon_INFO 2").FindChild("INFO_02_button").GetComponent<UIButton>();
        // The adjustment button shows only when Color is at least 2, the dialog is not view-only,
        // and Equip_para reports an LV above 10. The later SetActive(false) overrides the earlier
        // one.
        if(_smod._src.Color < 2){
            ss.gameObject.SetActive(false);
        }else{
            UIEventListener.Get(ss.gameObject).onClick = ButtonAdj;
            ss.gameObject.SetActive(!_only_view);
            if(Equip_para.Data(_smod._src.Item_ID).LV <= 10){
                ss.gameObject.SetActive(false);
            }
        }
        //  star
        ss = transform.FindChild("icon_INFO 3").FindChild("INFO_03_button 2").GetComponent<UIButton>();
        UIEventListener.Get(ss.gameObject).onClick = ButtonMove;
        ss.gameObject.SetActive(!_only_view);
        // Star moving and merging, below, are both hidden for items whose Elit_Kind is 0.
        if(_smod._src.Elit_Kind == 0){
            ss.gameObject.SetActive(false);
        }
        //  merge
        ss = transform.FindChild("icon_INFO 3").FindChild("INFO_03_button 1").GetComponent<UIButton>();
        UIEventListener.Get(ss.gameObject).onClick = ButtonMerge;
        ss.gameObject.SetActive(!_only_view);
        if(_smod._src.Elit_Kind == 0){
            ss.gameObject.SetActive(false);
        }
        //  gem
        ss = transform.FindChild("icon_INFO 4").FindChild("INFO_04_button 1").GetComponent<UIButton>();
        UIEventListener.Get(ss.gameObject).onClick = ButtonGem;
        ss.gameObject.SetActive(!_only_view);
        //  mod
        ss = transform.FindChild("icon_INFO 5").FindChild("INFO_05_button").GetComponent<UIButton>();
        UIEventListener.Get(ss.gameObject).onClick = ButtonReform;
        ss.gameObject.SetActive(!_only_view);

        // This must run after _info2, _info3, _lock and _drill are assigned, because update_update
        // writes to all of them.
        update_update();
        game_global._teach.Start(gameObject.name,this);
	}

    private void update_update(){
        UILabel t = transform.FindChild("icon_INFO 1").FindChild("LV 4").GetComponent<UILabel>();
        t.text = game_data.GetEquipMainHelp(_smod._src);
        int tmp=0;
        // Afterwards tmp is the index of the first non-zero slot. It equals Slot.Length only when
        // every slot is zero, or when the array is empty.
        for(tmp=0;tmp<_smod._src.Slot.Length;tmp++){
            if(_smod._src.Slot[tmp]!=0){
                break;
            }
        }
        t = transform.FindChild("icon_INFO 1").FindChild("item_info_2").GetComponent<UILabel>();
        // The super-power line appears when the item is enchanted or has at least one filled slot;
        // otherwise the label is cleared.
        if(_smod._src.Enchent != 0 || tmp != _smod._src.Slot.Length){
            t.text = string.Format(game_global._string.UiString("2501"),_smod._src.SuperPower());
        }else{
            t.text = string.Empty;
        }

        string info = game_data.object_sub_para(_smod._src);
        string[] info_tmp = info.Split('\n');
        string info_1 = string.Empty;
        string info_2 = string.Empty;
        if(info_tmp.Length >= 1){
            info_1 = info_tmp[0];
        }
        if(info_tmp.Length >= 2){
            info_2 = info_tmp[1];
        }
        if(info_tmp.Length >= 3){
            info_1 += string.Format("  {0}",info_tmp[2]);
        }
        if(info_tmp.Length >= 4){
            info_2 += string.Format("  {0}",info_tmp[3]);
        }
        info = info_1;
        info += "\n";
        info += info_2;
        _info2.text = info;
        _info3.text = string.Empty;
        info = string.Empty;
        info_1 = string.Empty;
        info_2 = string.Empty;
        // The star block appears only for a non-zero Elit_Star. Active text is wrapped in NGUI
        // colour tags [e60012], and disabled super attributes follow in grey [7f7f7f].
        if(_smod._src.Elit_Star != 0){
            info = string.Format(game_global._string.UiString("2607"),_smod._src.Elit_Star);
            info += "\n";
            info += game_data.object_starAttr(_smod._src);
            info_2 = string.Empty;
            // Super-level attributes are computed only when no character is attached.
            if(_girl == null){
                if(_super_d == null){
                    _super_d = PlayerData.EquipS.EQ;
                }
                int sup_level = game_data.SuperLevel(_super_d);
                info_1 = game_data.object_starAttrSuper(sup_level,_smod._src);
                if(info_1 != string.Empty){
                    info += "\n";
                    info += info_1 ;
                }
                info_2 = game_data.object_starAttrSuper_disable(sup_level,_smod._src);
            }
            info = string.Format("[e60012]{0}[-]",info);
            if(info_2 != string.Empty){
                info_2 = string.Format("[7f7f7f]{0}[-]",info_2);
                info += "\n";
                info += info_2;
            }
            _info3.text = info;
        }

        _name = transform.FindChild("icon_INFO 1").FindChild("item_name").GetComponent<UILabel>();
        _name.text = game_data.object_name(_smod._src);

        t = transform.FindChild("icon_INFO 4").FindChild("item_info_1").GetComponent<UILabel>();
        t.text = game_data.object_gem(_smod._src);

        //5
        t = transform.FindChild("icon_INFO 5").FindChild("item_info_1").GetComponent<UILabel>();
        t.text = game_data.object_Reform(_smod._src);
        
        // This overload of object_gem fills the four drill widgets rather than returning text.
        game_data.object_gem(_smod._src,_drill);

		// A Lock of 0 shows sprite "lock_2"; any other value shows "lock_1".
		if (_smod._src.Lock == 0){
			_lock.spriteName = "lock_2";
		}else{
			_lock.spriteName = "lock_1";
		}
    }

    /// <summary>
    /// Used as the close or update callback of sub-dialogs. It reloads _smod from the dialog's
    /// source (cast to REquip), redraws, then calls the base UpdateAll.
    /// </summary>
    private void dlg_update(msgbox_base g){
        _smod.initialize((DataType.REquip)g.GetSource());
        update_update();
        UpdateAll();
    }


    /// <summary>
    /// The reply object is taken as the updated item, and the view is redrawn without closing.
    /// </summary>
    private void _on_020_011(int res,object o){
        _smod._src = (DataType.REquip)o;
        update_update();  
    }

    //lock
    private void ButtonLock(GameObject button){
    	int place = game_data.object_place(_smod._src);
        NetManage.Init().SendMsg_020_011(_on_020_011,(byte)place,_smod._src.Ind,_smod._src.Lock == 0 ? (byte)1 : (byte)0);
    }
	
    /// <summary>
    /// Locked items are refused with a short toast. This check is repeated for move, adjustment,
    /// super, reform and gem.
    /// </summary>
    private void ButtonMerge(GameObject button){
        if(_smod._src.Lock != 0){
            string ss = game_global._string.Flog("082");
            game_global.fast_log(ss,1f);
            return;
        }
        msgbox_base mb = UI_Msgbox.MsgBox_Merge(this);
        mb.GetComponent<msgbox_merge>().Attach(_smod._src);
        // Merge refreshes when its dialog closes, whereas adjustment and super refresh on
        // __update__.
        mb.__close__ = dlg_update;
    }

    /// <summary>
    /// The move dialog's update callback refreshes and then closes this dialog as well.
    /// </summary>
    private void dlg_update3(msgbox_base g){
        UpdateAll();
        ButtonClose(null);
    }

    private void ButtonMove(GameObject button){
        if(_smod._src.Lock != 0){
            string ss = game_global._string.Flog("082");
            game_global.fast_log(ss,1f);
            return;
        }
        msgbox_base mb = UI_Msgbox.MsgBox_Move(this);
        mb.GetComponent<msgbox_move>().Attach(_smod._src);
        mb.__update__ = dlg_update3;
    }

    private void ButtonAdj(GameObject button){
        if(_smod._src.Lock != 0){
            string ss = game_global._string.Flog("082");
            game_global.fast_log(ss,1f);
            return;
        }
        msgbox_base mb = UI_Msgbox.MsgBox_Adjustment(this);
        mb.__update__ = dlg_update;
        mb.GetComponent<msgbox_adj>().Attach(_smod._src);
    }

    private void ButtonSuper(GameObject button){
        if(_smod._src.Lock != 0){
            string ss = game_global._string.Flog("082");
            game_global.fast_log(ss,1f);
            return;
        }
        msgbox_base mb = UI_Msgbox.MsgBox_Super(this);
        mb.__update__ = dlg_update;
        mb.GetComponent<msgbox_super>().Attach(_smod._src);
    }

    /// <summary>
    /// On an error the net error is shown and this dialog stays open; on success it refreshes and
    /// closes.
    /// </summary>
    private void _on_040_001(int res,object o){
        if(res != 0){
            game_global._string.NetError(null,"040_001",res);
            return;
        }
        UpdateAll();
        ButtonClose(null);
    }

    /// <summary>
    /// Callback from the change-equip dialog. A msgbox_change supplies the new item. With a
    /// character attached, items more than 10 levels above the player are refused (item level 41
    /// with player level 30 gives 11, which is blocked). Otherwise the source is re-read as
    /// itemInfo and 040_001 is sent, and closing waits for _on_040_001. Without a character it
    /// refreshes and closes at once.
    /// </summary>
    private void dlg_update2(msgbox_base g){

        if(g is msgbox_change){
            _smod._src = ((msgbox_change)g)._src;
        }

        if(_girl != null){
            if(game_data.object_Lv(_smod._src.Item_ID) - PlayerData.Lv > 10 ){
                string ss = game_global._string.Flog("086");
                game_global.fast_log(ss,1f);
                return;
            }

            _smod._src = ((itemInfo)g.GetSource())._src;
            NetManage.Init().SendMsg_040_001(_on_040_001,(_girl._data.Ind),_smod._src.Ind); 
            return;
        }
        UpdateAll();
        ButtonClose(null);

    }

    /// <summary>
    /// A failed reply shows a text box and keeps the dialog open.
    /// </summary>
    private void _on_020_001(int res,object o){
        if(res!=0){
            UI_Msgbox.MsgBox_Text(this,game_global._string.UiString("148"),game_global._string.UiString("147"),null);
            return;
        }
        UpdateAll();
        ButtonClose(null);
    }

    /// <summary>
    /// Items with ITEM_INVALID are ignored. Kind 0 refuses slotted or elite items, then sends a
    /// one-element index array to 020_001. Other kinds open the change dialog. For a character, the
    /// change dialog has no parent, uses mode M_DEFAULT3 and is limited to the character's
    /// occupation.
    /// </summary>
    private void ButtonAttach(GameObject button){
        if(_smod._src.Item_ID == game_data.ITEM_INVALID){
            return;
        }

        if(_smod._kind == 0){
            if(_smod._src.IsSlot){
                game_global.fast_log(game_global._string.Flog("068"),1f);
                return;
            }
            
            if(_smod._src.Elit_Kind != 0){
                game_global.fast_log(game_global._string.Flog("088"),1f);
                return;
            }

            UInt16[] in1 = new UInt16[1];
            in1[0] = _smod._src.Ind;
            NetManage.Init().SendMsg_020_001(_on_020_001,in1,true);
        }else{
            msgbox_base mb;
            if(_girl != null){
                mb = UI_Msgbox.MsgBox_ChangeEquip(null);
                mb.__update__ = dlg_update2;
                msgbox_change ch = mb.GetComponent<msgbox_change>();   
                ch.Attach(_smod._kind,_smod._src);
                ch.SetMode(msgbox_change.Mode.M_DEFAULT3);
                ch._occ_check = _girl._user.Occupation;
            }else{
                int kind = game_data.object_Kind(_smod._src);
                mb = UI_Msgbox.MsgBox_ChangeEquip(this);
                mb.GetComponent<msgbox_change>().Attach(kind,_smod._src);
                mb.__update__ = dlg_update2; 
            }
        }
    }

    /// <summary>
    /// Needs a non-zero EmtyEqBox result, otherwise it shows sys_err 24. Ind is narrowed to a byte
    /// for both messages.
    /// </summary>
    private void ButtonDetach(GameObject button){
        if(_smod._src.Item_ID == game_data.ITEM_INVALID){
            return;
        }
        if(PlayerData.EmtyEqBox() == 0) {
            game_global._string.NetError(this, "sys_err", 24);
            return;
        }

        if(_girl != null){
            NetManage.Init().SendMsg_040_008(_on_040_008,_girl._data.Ind,(byte)_smod._src.Ind);
        	return;
        }

        NetManage.Init().SendMsg_020_003(_on_020_003,(byte)_smod._src.Ind);
    }

    //! re-form
    private void ButtonReform(GameObject button){
        if(_smod._src.Item_ID == game_data.ITEM_INVALID){
            return;
        }

        if(PlayerData.Lv < 30){
            game_global._string.NetError(this, "sys_err", 16);
            return;
        }

        if(_smod._src.Lock != 0){
            string ss = game_global._string.Flog("082");
            game_global.fast_log(ss,1f);
            return;
        }
        msgbox_base mb = UI_Msgbox.MsgBox_Reform(this);
        mb.__update__ = dlg_update;
        mb.GetComponent<msgbox_reform>().Attach(_smod._src);
    }

    /// <summary>
    /// Requires an item level of at least 10 (otherwise sys_err 22) and an unlocked item. The gem
    /// dialog refreshes this view when it closes.
    /// </summary>
    private void ButtonGem(GameObject button){
        if(_smod._src.Item_ID == game_data.ITEM_INVALID){
            return;
        }
        if(game_data.object_Lv(_smod._src.Item_ID) < 10 ){
        	game_global._string.NetError(this, "sys_err", 22);
            return;
        }
        if(_smod._src.Lock != 0){
            string ss = game_global._string.Flog("082");
            game_global.fast_log(ss,1f);
            return;
        }
        msgbox_base mb = UI_Msgbox.MsgBox_Gem(this);
        mb.GetComponent<msgbox_gem>().Attach(_smod._src);
        mb.__close__ = dlg_update;
    }

    private void drull_call(itemDrill g){
        ButtonGem(null);
    }

    private void Update () {
		
	}

    private void _on_040_008(int res,object o)
    {
        if (res != 0)
        {
            game_global._string.NetError(this, "040_008", res);
            return;
        }
        UpdateAll();
        ButtonClose(null);
    }

    /// <summary>
    /// Set as the grid's click callback when the dialog is not view-only. It has no body, so clicks
    /// do nothing.
    /// </summary>
    public void itemCall(itemGrid g){
    }

    /// <summary>
    /// Refreshes and closes whatever res is returned.
    /// </summary>
    private void _on_020_003(int res,object o)
    {
        UpdateAll();
        ButtonClose(null);
    }
}
