/*
 * Shows the four auto-sell equipment settings and sends edited values to the server. Start finds
 * the child widgets by name under rows "BLACK_SALEBASE", "BLACK_SALEBASE 1", "BLACK_SALEBASE 2"
 * and "BLACK_SALEBASE 3". Row i shows UI string 056 to 059 as its label,
 * PlayerData.AutoSellEQ[i].LimitLv in its input and .Switch in its checkbox. ButtonSave reads the
 * same widgets back into a new RNet_FightOption, passes it to SendMsg_010_010 and then calls
 * ButtonClose.
 */
using Debug = UnityEngine.Debug;

using UnityEngine;

public class msgbox_automatic : msgbox_base
{
	private UIButton _close;
	private UIButton _save;
	private UILabel _info1;
	private UILabel _info2;
	private UILabel _info3; 	 
	private UILabel _info4;
	/// <summary>
	/// Inputs hold LimitLv as text, so ButtonSave has to parse them back into numbers.
	/// </summary>
	private UIInput _in1;
	private UIInput _in2;
	private UIInput _in3;
	private UIInput _in4;
	private UIToggle _chbox1;
	private UIToggle _chbox2;
	private UIToggle _chbox3;
	private UIToggle _chbox4;
	// Use this for initialization
	void Start ()
	{
		_close = this.transform.FindChild("X_BT").GetComponent<UIButton>();		
		// Assigning onClick replaces any handler already on this listener rather than adding one.
		UIEventListener.Get(_close.gameObject).onClick = ButtonClose;
		
		_save = this.transform.FindChild("Save_button").GetComponent<UIButton>();		
		UIEventListener.Get(_save.gameObject).onClick = ButtonSave;
		
		_info1 = this.transform.FindChild("BLACK_SALEBASE").FindChild("info_1").GetComponent<UILabel>();
		_info1.text = game_global._string.UiString("056");
		_info2 = this.transform.FindChild("BLACK_SALEBASE 1").FindChild("info_1").GetComponent<UILabel>();
		_info2.text = game_global._string.UiString("057");
		_info3 = this.transform.FindChild("BLACK_SALEBASE 2").FindChild("info_1").GetComponent<UILabel>();
		_info3.text = game_global._string.UiString("058");
		_info4 = this.transform.FindChild("BLACK_SALEBASE 3").FindChild("info_1").GetComponent<UILabel>();
		_info4.text = game_global._string.UiString("059");
		
		_in1 = this.transform.FindChild("BLACK_SALEBASE").FindChild("Control - Simple Input Field").GetComponent<UIInput>();
		// Indexes 0 to 3 are read directly, so PlayerData.AutoSellEQ must already hold at least
		// four entries when Start runs.
		_in1.value = PlayerData.AutoSellEQ[0].LimitLv.ToString();
		_in2 = this.transform.FindChild("BLACK_SALEBASE 1").FindChild("Control - Simple Input Field").GetComponent<UIInput>();
		_in2.value = PlayerData.AutoSellEQ[1].LimitLv.ToString();
		_in3 = this.transform.FindChild("BLACK_SALEBASE 2").FindChild("Control - Simple Input Field").GetComponent<UIInput>();
		_in3.value = PlayerData.AutoSellEQ[2].LimitLv.ToString();
		_in4 = this.transform.FindChild("BLACK_SALEBASE 3").FindChild("Control - Simple Input Field").GetComponent<UIInput>();
		_in4.value = PlayerData.AutoSellEQ[3].LimitLv.ToString();
		
		_chbox1 = this.transform.FindChild("BLACK_SALEBASE").FindChild("Control - Simple Checkbox").GetComponent<UIToggle>();
		_chbox1.value = PlayerData.AutoSellEQ[0].Switch;
		_chbox2 = this.transform.FindChild("BLACK_SALEBASE 1").FindChild("Control - Simple Checkbox").GetComponent<UIToggle>();
		_chbox2.value = PlayerData.AutoSellEQ[1].Switch;
		_chbox3 = this.transform.FindChild("BLACK_SALEBASE 2").FindChild("Control - Simple Checkbox").GetComponent<UIToggle>();
		_chbox3.value = PlayerData.AutoSellEQ[2].Switch;
		_chbox4 = this.transform.FindChild("BLACK_SALEBASE 3").FindChild("Control - Simple Checkbox").GetComponent<UIToggle>();
		_chbox4.value = PlayerData.AutoSellEQ[3].Switch;
	}
	
	// Update is called once per frame
	void Update ()
	{
	}
	
	private void ButtonSave(GameObject button)
	{
		RNet_FightOption _fightop = new RNet_FightOption ();
     	// The outgoing array always has exactly four slots. The loop creates an object in each
     	// slot before the lines below set its fields.
     	_fightop.AutoSellEQ=new DataType.RAutoSellEQ[4];
		for(int i=0;i<_fightop.AutoSellEQ.Length;i++)
		{
     	   _fightop.AutoSellEQ[i]=new DataType.RAutoSellEQ();
		}
		// The parsed int is cast to ushort. In the default unchecked context, an input of 70000
		// becomes 4464 and -1 becomes 65535.
		_fightop.AutoSellEQ[0].LimitLv=(ushort)_in1.value.ToInt();
		_fightop.AutoSellEQ[0].Switch=_chbox1.value;
		_fightop.AutoSellEQ[1].LimitLv=(ushort)_in2.value.ToInt();
		_fightop.AutoSellEQ[1].Switch=_chbox2.value;
		_fightop.AutoSellEQ[2].LimitLv=(ushort)_in3.value.ToInt();
		_fightop.AutoSellEQ[2].Switch=_chbox3.value;
		_fightop.AutoSellEQ[3].LimitLv=(ushort)_in4.value.ToInt();
		_fightop.AutoSellEQ[3].Switch=_chbox4.value;
		// Only the message is sent here. PlayerData.AutoSellEQ is not changed by this method, and
		// ButtonClose runs right after the send call.
		NetManage.Init().SendMsg_010_010 (_fightop);		
		ButtonClose(button);
	}
}
