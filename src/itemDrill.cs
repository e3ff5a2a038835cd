/*
 * Shows one clickable widget whose sprite follows a Mode: not enabled, enabled, or one of four
 * attribute kinds. SetItem maps an item ID through Eqslot_Main and Equip_Main to a name, an
 * attribute text and a mode, and any exception during lookup falls back to NotEnable. SetMode
 * binds the sprite and button on first use, so it works before Start, and Start applies NotEnable
 * only if no mode was ever set. Clicks are forwarded to _call with this instance.
 */
using UnityEngine;
using System.Security;

public class itemDrill : itemBase
{
    /// <summary>
    /// The comment beside each value names the sprite that SetMode assigns for it.
    /// </summary>
    public enum Mode
    {
        NotEnable,//resources_Drill
        Enable,//Parts_base
        Enable_DEF,//Parts_1-1
        Enable_TAC,//Parts_2-1
        Enable_STR,//Parts_3-1
        Enable_DEX,//Parts_4-1
    }
    
    UISprite _base;
    UIButton _btn;
    /// <summary>
    /// Holds the current mode. Before any SetMode call it is NotEnable, the enum's first member.
    /// </summary>
    Mode _M;
    public delegate void click_call(itemDrill g);
    public click_call _call;
    public object _data;

    string _name;
    string _attr;
    void Start()
    {
        if(null == _base)
        {
            SetMode(Mode.NotEnable);
        }
        // The click is bound on this GameObject itself, not on a child.
        UIEventListener.Get(gameObject).onClick = new UIEventListener.VoidDelegate(ButtonClick); 
    }
    public bool isEnable()
    {
        return !(_M == Mode.NotEnable);
    }
    public string Attr()
    {
        return _attr;
    }
    /// <summary>
    /// True only for the four Enable_ kinds that carry an attribute.
    /// </summary>
    public bool IsGem()
    {
        if (Mode.NotEnable == _M) return false;
        if (Mode.Enable == _M) return false;
        return true;
    }
    /// <summary>
    /// The two non-attribute modes return fixed strings; the other modes return _name from the last
    /// SetItem.
    /// </summary>
    public string Name()
    {
        if (Mode.NotEnable == _M) return game_global._string.UiString("090");
        if (Mode.Enable == _M) return game_global._string.UiString("323");
        return _name;
    }

    /// <summary>
    /// For game_data.ITEM_INVALID, _attr is cleared while _name and the mode stay as they were,
    /// unless IdToData throws.
    /// </summary>
    public void SetItem(int itemID)
    {
        try {
            Eqslot_Main.RIdToData q = Eqslot_Main.IdToData(itemID);
            if(itemID != game_data.ITEM_INVALID)
            {
                Equip_Main.RData re = Equip_Main.Data(itemID);
                _name = re.Name;
            }
            _attr = string.Empty;
            if(itemID != game_data.ITEM_INVALID)
            {
                // The label key is 2505 plus Kind, so Kind 2 reads key "2507", followed by "+" and
                // the attribute value.
                _attr = game_global._string.UiString((2505 + q.Kind).ToString()) + 
                        "+" + q.Data.Attr;
                // Kind 0 to 3 maps to STR, DEX, TAC and DEF, which is not the enum's order, so
                // each case is spelled out. Any other Kind gives NotEnable.
                switch(q.Kind)
                {
                    case 0://STR
                        SetMode(Mode.Enable_STR);
                        break;
                    case 1://DEX
                        SetMode(Mode.Enable_DEX);
                        break;
                    case 2://TAC
                        SetMode(Mode.Enable_TAC);
                        break;
                    case 3://DEF
                        SetMode(Mode.Enable_DEF);
                        break;
                    default:
                        SetMode(Mode.NotEnable);
                        break;
                }
            }
        }
        catch(System.Exception)
        {
            SetMode(Mode.NotEnable);
        }
    }
    public void SetMode(Mode m)
    {
        // Binding here, not in Start, lets SetItem or SetMode run right after instantiation.
        if(null == _base)
        {
            _base = transform.GetComponent<UISprite>()as UISprite;
            _btn = transform.GetComponent<UIButton>()as UIButton;
        }
        _M = m;
        switch(_M)
        {
            case Mode.NotEnable:
                _base.spriteName = "resources_Drill";
                break;
            case Mode.Enable:
                _base.spriteName = "Parts_base";
                break;
            case Mode.Enable_DEF:
                _base.spriteName = "Parts_1-1";
                break;
            case Mode.Enable_TAC:
                _base.spriteName = "Parts_2-1";
                break;
            case Mode.Enable_STR:
                _base.spriteName = "Parts_3-1";
                break;
            case Mode.Enable_DEX:
                _base.spriteName = "Parts_4-1";
                break;
        }
        // Keeps the button's normal-state sprite equal to the base sprite, so the button shows the
        // same image when it returns to its normal state.
        _btn.normalSprite = _base.spriteName;
    }

    void Update()
    {
    }
    /// <summary>
    /// Adds to the current depth instead of setting it, so repeated calls accumulate.
    /// </summary>
    public void update_depth(int depth)
    {
        UIWidget u = GetComponent<UIWidget>() as UIWidget;
        u.depth += depth;
    }
    void ButtonClick(GameObject button)
    {
        if (null != _call) _call(this);
    }
}
