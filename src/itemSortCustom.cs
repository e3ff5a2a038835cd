/*
 * One player row in a custom ranking list. _Initialize binds the icon, the level and rank labels,
 * two pairs of buttons and four info labels, and clears the info labels. Clicking the character
 * icon requests that player's base info by _pid and opens a character-info box under _parent with
 * the reply. The disable methods hide button pairs, and they rely on _Initialize having run.
 */
using UnityEngine;

public class itemSortCustom : itemBase
{
	public UISprite _iconImg = null;
	public UILabel _iconRank = null;
	public UILabel _iconLV = null;
	
	public UIButton			_btnFront = null;
	public UIButton			_btnBack = null;
	
	public UIButton			_btnAdd = null;
	public UIButton			_btnRem = null;
	
	public UILabel[] 			_info = null;
	
	/// <summary>
	/// Player id used for the info request and handed to the opened info box.
	/// </summary>
	public int _pid		= 0;
	public msgbox_base _parent = null;
	/// <summary>
	/// Must be called by the owner before any other member; Start does no setup.
	/// </summary>
	public void _Initialize()
	{
		_iconImg  = transform.FindChild("CH").GetComponent<UISprite>();
		_iconRank = transform.FindChild("02").GetComponent<UILabel>();
		_iconLV   = transform.FindChild("LV").GetComponent<UILabel>();
		
		_btnFront = transform.FindChild("Front_button").GetComponent<UIButton>();
		_btnBack  = transform.FindChild("Back_button").GetComponent<UIButton>();
		
		// The child names must match exactly, including the space and parentheses.
		_btnAdd   = transform.FindChild("UI_count_button (3)").GetComponent<UIButton>();
		_btnRem   = transform.FindChild("UI_count_button (4)").GetComponent<UIButton>();

		_info		= new UILabel[4];
		_info[0]  = transform.FindChild("item_info_1").GetComponent<UILabel>();
		_info[1]  = transform.FindChild("item_info_2").GetComponent<UILabel>();
		_info[2]  = transform.FindChild("item_info_3").GetComponent<UILabel>();
		_info[3]  = transform.FindChild("item_info_4").GetComponent<UILabel>();
		
		for(int i=0; i<_info.Length; ++i) {
			_info[i].text = string.Empty;
		}
		
		Transform t = transform.FindChild("CH");
		UIEventListener.Get( t.gameObject ).onClick = ButtonIcon;
	}
	
	
	/// <summary>
	/// Only a zero result opens the box; any other result does nothing.
	/// </summary>
	void _on_002_020( int res, object o ) {
		if( res != 0 ) {
			return;
		}
		msgbox_base m = UI_Msgbox.MsgBox_CharInfo(_parent);
		msgbox_charInfo c = m.GetComponent<msgbox_charInfo>();
		// The payload is cast directly, so a success reply must carry an RNet_PlayerBaseInfo.
		c._data = (RNet_PlayerBaseInfo)o;
		c._pid = _pid;
	}
	
	void ButtonIcon(GameObject button)
	{
		NetManage.Init().SendMsg_002_020( _on_002_020, _pid );
	}
    /// <summary>
    /// Hides both button pairs; the buttons are null until _Initialize has run.
    /// </summary>
    public void disableAllButton()
    {
        disableBattleButton();
        disableClassButton();
    }
    
    public void disableBattleButton()
    {
        _btnFront.gameObject.SetActive(false);
        _btnBack.gameObject.SetActive(false);
    }
    
    public void disableClassButton()
    {
        _btnAdd.gameObject.SetActive(false);
        _btnRem.gameObject.SetActive(false);
    }
	// Use this for initialization
	void Start () {
	}
	// Update is called once per frame
	void Update () {
	}
}
