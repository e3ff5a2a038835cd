/*
 * Shows one skill slot in a list: its index, the skill's text and icon, and an action button whose
 * sprite, label and visibility depend on the current Mode. Attach stores the slot's data, and
 * ResetUpdate redraws the widgets from it. ResetUpdate needs the child widgets that Start looks
 * up, so Attach redraws only once they exist; before that, Start draws the first time. A click on
 * the button passes this row to the _update callback, unless the mode is M_CLICK. ChangeMode flips
 * between the lock/unlock and enable/disable pairs and redraws.
 */
using UnityEngine;
using System;


public class itemSkillSet : itemBase
{
	public enum Mode {	M_FIRST		//技能裝備
		,	M_MOVE			//移動技能	
		,	M_ENABLE		//可選擇技能	
		,	M_DISABLE		//禁止選擇的技能
		,	M_LOCK			//可解除技能
		,	M_UNLOCK		//可加入技能
		,	M_CLICK			//可點擊
		,	M_LVNOT			//未開放(等級不足)
	};

	public delegate void on_update(itemSkillSet g);
	/// <summary>
	/// Set by the owner; a button click invokes it with this row so the owner can react to the
	/// slot.
	/// </summary>
	public on_update _update;
	public System.Object _data;
	
	UILabel _no;
	UILabel _name;
	UILabel _txtBtn;
	UISprite _picSkill;
	UIButton _picSet;

	int	_idx;
	/// <summary>
	/// Level passed to game_data.skill_help when the description text is built.
	/// </summary>
	int	_lv;
	public int _skill;
	public Mode _M;
	/// <summary>
	/// Level shown in the M_LVNOT message. In that mode it is overwritten from Skill_Main when
	/// _skill is nonzero, and set to 5 when _skill is 0 and no value was given.
	/// </summary>
	public int _lvlock;

	/// <summary>
	/// Modes outside the two pairs keep their value but are still redrawn. ResetUpdate dereferences
	/// the labels, so Start must already have run.
	/// </summary>
	public void ChangeMode()
	{
		switch(_M) {
		case Mode.M_UNLOCK		: _M = Mode.M_LOCK;		break;
		case Mode.M_LOCK		: _M = Mode.M_UNLOCK;	break;
		case Mode.M_ENABLE		: _M = Mode.M_DISABLE;	break;
		case Mode.M_DISABLE		: _M = Mode.M_ENABLE;	break;
		}
		
		ResetUpdate();
	}

	public void Attach( int no, int skill, int lv, Mode m)
	{
		_idx	= no;
		_skill	= skill;
		_M		= m;
		_lv		= lv;
		
		// _no is still null before Start runs, so only the fields are stored here; Start calls
		// ResetUpdate and draws them later.
		if( _no != null ) {
			ResetUpdate();
		}
	}
	// Use this for initialization
	void Start () {
		// Each child path must exist under this object, otherwise GetComponent is called on null
		// and Start throws.
		_no		= transform.FindChild("NO_01").FindChild("01_Label").GetComponent<UILabel>();
		_name	= transform.FindChild("item_info_1").GetComponent<UILabel>();
		
		_picSkill = transform.FindChild("Skill_icon_1").GetComponent<UISprite>();
		_picSet	= transform.FindChild("Button_01").GetComponent<UIButton>();
		_txtBtn	= transform.FindChild("Button_01").FindChild("01_Label").GetComponent<UILabel>();
		UIEventListener.Get( _picSet.gameObject ).onClick = ButtonEnter;
		ResetUpdate();
	}
	
	void ButtonEnter(GameObject button)
	{
		// Slots in M_CLICK ignore clicks; ResetUpdate also hides their button.
		if( _M == Mode.M_CLICK ) {
			return;
		}
		if( _update != null ) {
			_update(this);
		}
	}
	
	void ResetUpdate()
	{
		_no.text = _idx.ToString();
		_txtBtn.text = string.Empty;
		
		// If either lookup throws, a fallback text is used and the icon is cleared. Skill 1000
		// gets its own string, and every other id gets the generic one.
		try {
			_name.text = game_data.skill_help( _skill, _lv );
			game_data.skill_icon( _picSkill, _skill );
		} catch {
			if( _skill == 1000 ) {
				_name.text = game_global._string.Skill("E1");
			} else {
				_name.text = game_global._string.UiString("136");
			}
			_picSkill.spriteName = null;
		}
		string spriteName;
		// M_LVNOT and M_CLICK hide the button and return early, so they skip the sprite setup
		// below. M_DISABLE and M_UNLOCK fall to default and get a null sprite.
		switch(_M) {
		case Mode.M_LOCK	: spriteName = "lock_BT";	break;
		case Mode.M_FIRST	:
		case Mode.M_ENABLE	:
			{
				spriteName = "use01";
				_txtBtn.text = game_global._string.UiString("234");
				_txtBtn.color = new Color(0.9019608f, 0f, 0.07058824f);
			}
			break;
		case Mode.M_MOVE	: {
				spriteName = "move_up";
				_txtBtn.text = game_global._string.UiString("235");
				_txtBtn.color = new Color(0.70980394f, 0.83137256f, 0.3647059f);
			}
			break;
		case Mode.M_LVNOT : {
				// Example: _skill 0 with _lvlock 0 gives 5 in the message; a real skill uses the
				// Lv of its Skill_Main record.
				if( _skill == 0 ) {
					if( _lvlock == 0 ) {
						_lvlock = 5;
					}
				} else {
                    Skill_Main.RData d = Skill_Main.Data((ushort)_skill);
					_lvlock = d.Lv;
				}
				string txt = string.Format( game_global._string.UiString("137"), _lvlock );
				if(_skill != 0) {
					txt += "\n";
					txt += game_data.skill_help(_skill, _lv);
				}
				_name.text = txt;
				_picSet.gameObject.SetActive(false);
			}
			return;
		case Mode.M_CLICK : {
				_picSet.gameObject.SetActive(false);
			}
			return;
		default			: spriteName = null;		break;
		}
		// A redraw in an earlier mode may have hidden the button, so it is shown again here.
		_picSet.gameObject.SetActive(true);
		_picSet.GetComponent<UISprite>().spriteName = spriteName;
		_picSet.normalSprite = spriteName;
		
		// M_ENABLE got a label above, but it is cleared here, so among the modes that reach this
		// point only M_FIRST and M_MOVE keep button text.
		if( _M == Mode.M_ENABLE || _M == Mode.M_DISABLE ) {
			_txtBtn.text = string.Empty;
		}
		
		// The button is sized to the atlas sprite's own width and height; this is skipped for a
		// null sprite because there is nothing to measure.
		if(spriteName != null) {
			UIWidget w	 = _picSet.GetComponent<UIWidget>();
			UISpriteData s = _picSet.GetComponent<UISprite>().GetAtlasSprite();
			w.width = s.width;
			w.height = s.height;
		}
		return;
	}
	// Update is called once per frame
	void Update () {
	}
}
