/*
 * Equipment selection popup whose contents depend on a Mode. Start shows _src at the top, gathers
 * and filters candidate equipment for the mode, and builds one itemInfo row per candidate into
 * _infos. Picking a row stores it in _select. Depending on the mode, the box then either closes at
 * once through ButtonAuto or sends a server request whose reply replaces _src before closing.
 * Callers read the result through GetSource once the update hook fires.
 */
using UnityEngine;
using DataType;

public class msgbox_change : msgbox_base 
{
    public enum Mode
    {
        M_DEFAULT,
        M_DEFAULT2,
        M_DEFAULT3,
        M_ELIT_MERGR,
    }
	private UIButton 	_close;
	private UIButton	_btnEat;
	private UIButton	_btnAuto;
	int					_kind;
	itemInfo			_mainInfo;

    Mode                _M;

	itemInfo[]			_infos;
	itemInfo			_select;
	
	public REquip		_src;
    public int          _occ_check = -1;

	public msgbox_change()
    {
    }

    /// <summary>
    /// Modes 2 and 3 return the single picked row. The other modes return the whole row array,
    /// whose unused tail is null.
    /// </summary>
    public override object GetSource()
    {
        switch (_M)
        {
        case Mode.M_DEFAULT2:
        case Mode.M_DEFAULT3:
            return _select;
        }
        return _infos;
    }

    public void SetMode(Mode m)
    {
        _M          = m;
    }

    /// <summary>
    /// Attach resets the mode to M_DEFAULT, so SetMode has to come after Attach and before Start.
    /// </summary>
    public void Attach(int kind, REquip src)
    {
        _kind       = kind;
        _src        = src;
        SetMode(Mode.M_DEFAULT);
    }
	
	void Start () 
    {
		_close					= transform.FindChild("X_BT").GetComponent<UIButton>();
		UIEventListener.Get(_close.gameObject).onClick = this.ButtonClose;
		_btnEat					= transform.FindChild("INFO_button_Y").GetComponent<UIButton>();
        // Both action buttons start hidden, and only M_ELIT_MERGR shows the left one again.
        _btnEat.gameObject.SetActive(false);
        _btnAuto				= transform.FindChild("INFO_button_R").GetComponent<UIButton>();
        _btnAuto.gameObject.SetActive(false);
		
		Object ii				= bundle_loader.LoadUI("obj_info");
		GameObject g			= (GameObject)Object.Instantiate(ii);
		g.transform.parent		= transform;
		g.transform.localPosition = new Vector3(-295, 405, 0);
		g.transform.localScale	= new Vector3(1, 1, 1);
		_mainInfo				= g.GetComponent<itemInfo>();	
		_mainInfo.Attach(itemInfo.Mode.M_USE_ING, _src);
		
		UIPanel sview			= transform.FindChild("Scroll View").GetComponent<UIPanel>();
		sview.depth				= Plane() + 1;
		Transform src			= sview.FindChild("Sprite").transform;
		
		Vector2 sss				= new Vector2(-138, 91);
		Vector2 pad 			= new Vector2(0, -405);
		
        int ind;
		
        System.Collections.Generic.List<DataType.REquip> ee = null;
        System.Collections.Generic.List<DataType.REquip> eep = null;
        System.Collections.Generic.List<DataType.REquip> ees = null;
        System.Collections.Generic.List<DataType.REquip> ees1 = null;
        itemInfo.Mode mode_a = itemInfo.Mode.M_USE_ING;

        switch (_M)
        {
        case Mode.M_DEFAULT2:
            // M_DEFAULT2 joins three sources in order: items of this kind, then player-equipped
            // ones, then soldier-equipped ones.
            ees1            = game_data.object_equip_get(_kind, 0);
            eep             = game_data.object_equip_get_player(_kind);
            ees             = game_data.object_equip_get_soldier(_kind);
            ee              = new System.Collections.Generic.List<DataType.REquip>();
            for (int i = 0; i < ees1.Count; i++)
            {
                ee.Add(ees1[i]);
            }
            for(int i = 0;i < eep.Count;i ++)
            {
                ee.Add(eep[i]);
            }
            for (int i = 0; i < ees.Count; i++)
            {
                ee.Add(ees[i]);
            }
            mode_a      = itemInfo.Mode.M_SELECT;
            break;

        case Mode.M_DEFAULT:
        case Mode.M_DEFAULT3:
            // An _occ_check of -1 means no occupation filter, so the one-argument lookup is used.
            if (_occ_check != -1)
            {
                ee = game_data.object_equip_get(_kind, _occ_check);
            }
            else
            {
                ee = game_data.object_equip_get(_kind);
            }
            mode_a = itemInfo.Mode.M_SELECT;
            break;

        case Mode.M_ELIT_MERGR:
            ee = game_data.object_equip_star();
            mode_a = itemInfo.Mode.M_ELIT;
            break;
        }

        DataType.REquip ref_equip;
        DataType.REquip[] sp = new DataType.REquip[30];
        ind             = 0;
        // In M_DEFAULT2, items equipped by the player or a soldier move into sp and their places
        // become null. In other modes sp stays empty and the loop below adds nothing.
        if (_M == Mode.M_DEFAULT2)
        {
            for (int i = 0; i < ee.Count; i++)
            {
                ref_equip   = ee[i];
                if (game_data.object_equip_is_player(ref_equip))
                {
                    sp[ind] = ref_equip;
                    ind++;
                    ee[i] = null;
                }
                else if (game_data.object_equip_is_soldier(ref_equip))
                {
                    sp[ind] = ref_equip;
                    ind++;
                    ee[i] = null;
                }
            }
        }
        // Reinserting sp back to front keeps the original order at the head of the list. For
        // example, [A, P1, B, S1] becomes [P1, S1, A, null, B, null], and the nulls are skipped
        // below.
        for (int i = sp.Length - 1; i >= 0; i--)
        {
            if (sp[i] == null)
                continue;

            ee.Insert(0, sp[i]);
        }

        _infos                  = new itemInfo[100];
        ind             = 0;
        itemInfo    ii3;
        for (int i = 0; i < ee.Count; i++)
        {
            ref_equip   = ee[i];
            if (ref_equip == null)
                continue;

            switch (_M)
            {
            // M_DEFAULT2 hides elite items, the item being changed and locked items. M_ELIT_MERGR
            // hides the item itself, slotted items and locked items. The other modes show
            // everything.
            case Mode.M_DEFAULT2:
                if (ref_equip.Elit_Kind != 0)
                    continue;
                if (ref_equip.SearialNum == _src.SearialNum)
                    continue;
                if (ref_equip.Lock != 0)
                    continue;
                break;

            case Mode.M_ELIT_MERGR:
                if (ref_equip.SearialNum == _src.SearialNum)
                    continue;
                if (ref_equip.IsSlot)
                    continue;
                if (ref_equip.Lock != 0)
                    continue;
                break;
            }

            g                   = (GameObject)Object.Instantiate(ii);
            ii3                 = g.GetComponent<itemInfo>();
            ii3.Attach(mode_a, ref_equip);
            ii3._event          = this.OnSelectMessage;

            g.transform.parent  = src;
            // ind counts only the rows actually shown, so rows pack without gaps at x -138, y 91 -
            // 405 * ind.
            g.transform.localPosition = new Vector3(sss.x + pad.x * ind, sss.y + pad.y * ind, 0);
            g.transform.localScale = new Vector3(1, 1, 1);

            switch (_M)
            {
            case Mode.M_DEFAULT2:
                ii3.SetText(game_global._string.UiString("2513"));
                // Rows equipped by the player or by a soldier get a tag. If both apply, the
                // soldier tag is set last and wins.
                if (game_data.object_equip_is_player(ref_equip))
                {
                    ii3._txtEq              = game_global._string.UiString("215");
                }
                if (game_data.object_equip_is_soldier(ref_equip))
                {
                    ii3._txtEq              = game_global._string.UiString("216");
                }
                break;
            }
            _infos[ind]         = ii3;

            ind++;
        }

        #region << 标题 >>
        UILabel tt;
        tt          = transform.FindChild("Title_base 1").FindChild("title_Label").GetComponent<UILabel>();
        switch (_M)
        {
        case Mode.M_DEFAULT2:
            tt.text     = game_global._string.UiString("2516");
            break;

        case Mode.M_DEFAULT:
        case Mode.M_DEFAULT3:
            tt.text = game_global._string.UiString("2514");
            break;

        case Mode.M_ELIT_MERGR:
            tt.text = game_global._string.UiString("2515");
            // The action button is centred horizontally, relabelled, and confirms through
            // ButtonAuto.
            _btnEat.transform.localPosition = new Vector3(0, _btnEat.transform.localPosition.y, 1);
            _btnEat.gameObject.SetActive(true);
            Extension.FindChild(_btnEat, 
                "Y_Label").GetComponent<UILabel>().text = game_global._string.UiString("2513");
            UIEventListener.Get(_btnEat.gameObject).onClick = this.ButtonAuto;
            break;
        }
        #endregion

        #region << 新手教学 >>
        game_global._teach.Start(this.gameObject.name, this);
        #endregion
	}
	
	void Update () 
    {
	}

    private void _on_020_002(int res, object o)
    {
        if (res != 0)
        {
            // A failed reply leaves the box open and unchanged.
            return;
        }

        REquip r            = (REquip)o;
        // The returned equipment replaces _src before the update hook fires.
        _src                = r;

        UpdateAll();
        this.ButtonClose(null);
    }

	public void ButtonAuto(GameObject button)
    {
        // The update hook runs first, so the caller can read GetSource before the box is
        // destroyed.
        UpdateAll();
        this.ButtonClose(null);
	}
	
	private void OnSelectMessage(itemInfo p)
	{
        _select             = p;
        // M_ELIT_MERGR only records the pick, and the action button confirms it.
        switch (_M)
        {
        case Mode.M_DEFAULT2:
        case Mode.M_DEFAULT3:
            ButtonAuto(null);
            break;

        case Mode.M_DEFAULT:
            // Items more than 10 levels above the player are refused: an item of level 31 with a
            // player of level 20 is blocked, while level 30 is allowed.
            if (game_data.object_Lv(p._src.Item_ID) - PlayerData.Lv > 10)
            {
                string msg      = game_global._string.Flog("086");
                game_global.fast_log(msg, 1, 0, 0);
                return;
            }

            NetManage.Init().SendMsg_020_002(this._on_020_002, p._src.Ind);		
            break;
        }

	}
}
