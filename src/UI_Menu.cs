/*
 * Drives a Unity menu bar: Start wires six home buttons to handlers and looks up the sibling page
 * objects, then each handler calls close_all to hide every page and turn off the battle controller
 * before showing one page, running its initialize_update and starting that page's tutorial step.
 * FixedUpdate ticks the global loop, runs a one-time first-run guide, shows any pending
 * offline-fight result, sweeps unused assets every 60 seconds and offers a quit prompt on Escape.
 * OnComa reacts to string commands, including scheduled badge checks that switch the "new" and
 * "full" icons held in IconUpdate.
 */
using UnityEngine;


public class UI_Menu : UIBase
{
	private static UI_Menu _instance;
	
	//page.
	private GameObject _page_battle;
	private GameObject _page_item;
	private GameObject _page_equip;
	private GameObject _page_skill;
	private GameObject _page_soldier;
	private GameObject _page_main;
	
	/// <summary>
	/// Holds the three badge objects found in Start; FixedUpdate calls its Loop on every tick.
	/// </summary>
	private IconUpdate _icon;
	
	private Transform _tf_main;
	private Transform _tf_fight;
	private Transform _tf_backpack;
	private Transform _tf_equip;
	private Transform _tf_skill;
	private Transform _tf_soldier;

	/// <summary>
	/// Stays false until the first tick with a nonzero level, so the first-run block below runs
	/// only once.
	/// </summary>
	private bool _test_first;
	
	/// <summary>
	/// Time.time at which the next periodic asset sweep may run; close_all also pushes it forward.
	/// </summary>
	private float _free_nt=60;
	/// <summary>
	/// Input.GetKey stays true while the key is held, so this 3-second cooldown keeps one press
	/// from stacking quit dialogs.
	/// </summary>
	private float _esc_nt=3;

	private void Start()
	{

		_tf_main = transform.FindChild ("menu_home");
		UIButton temp = _tf_main.GetComponent<UIButton> ();
		UIEventListener.Get (temp.gameObject).onClick = ButtonMain;
		
		_tf_fight = transform.FindChild ("fight_home");
		temp = _tf_fight.GetComponent<UIButton> ();
		UIEventListener.Get (temp.gameObject).onClick = ButtonFight;
		
		_tf_equip = transform.FindChild ("goods_home");
		temp = _tf_equip.GetComponent<UIButton> ();
		UIEventListener.Get (temp.gameObject).onClick = ButtonEquip;
		
		_tf_backpack = transform.FindChild ("backpack_home");
		temp = _tf_backpack.GetComponent<UIButton> ();
		UIEventListener.Get (temp.gameObject).onClick = ButtonItem;
		
		_tf_skill = transform.FindChild ("skill_home");
		temp = _tf_skill.GetComponent<UIButton> ();
		UIEventListener.Get (temp.gameObject).onClick = ButtonSkill;
		
		_tf_soldier = transform.FindChild ("soldier_home");
		temp = _tf_soldier.GetComponent<UIButton> ();
		UIEventListener.Get (temp.gameObject).onClick = ButtonSoldier;


        // The battle page has no fallback name, so a missing "UI_Fight(Clone)" makes this line
        // throw.
        _page_battle = transform.parent.FindChild("UI_Fight(Clone)").gameObject;
		Transform tf;
		// Each other page is looked up by its "(Clone)" name first and then by its plain name, so
		// either naming is accepted.
		tf = transform.parent.FindChild ("UI_Backpack(Clone)");
		
		if (tf == null)
			tf = transform.parent.FindChild ("UI_Backpack");
		
		_page_item = tf.gameObject;
		
		tf = transform.parent.FindChild ("UI_Equip(Clone)");
		
		if (tf == null)
			tf = transform.parent.FindChild ("UI_Equip");
		
		_page_equip = tf.gameObject;
		
		tf = transform.parent.FindChild ("UI_Skill(Clone)");
		
		if (tf == null)
			tf = transform.parent.FindChild ("UI_Skill");
		
		_page_skill = tf.gameObject;
		
		tf = transform.parent.FindChild ("UI_Mercenary(Clone)");
		
		if (tf == null)
			tf = transform.parent.FindChild ("UI_Mercenary");
		
		_page_soldier = tf.gameObject;

		tf = transform.parent.FindChild ("UI_Main(Clone)");
		
		if (tf == null)
			tf = transform.parent.FindChild ("UI_Main");
		
		_page_main = tf.gameObject;
		
		hUITextList text_list;
		
		GameObject go;
		
		// Finds the chat text box inside the battle page and hands it to battle_ctrl.
		go = Extension.FindChild(_page_battle.gameObject, "CHAT_BASE").gameObject;
		
		go = Extension.FindChild(go, "Text_Box").gameObject;
		
		text_list = go.GetComponent<hUITextList>();
		
		battle_ctrl.attach_textBox (text_list);
		
		
		//icon
		_icon = new IconUpdate ();
		// Badges are the "new" or "full" children of the home buttons.
		_icon._new_equip = transform.FindChild ("goods_home").FindChild("new").gameObject;
		_icon._full_backpack = transform.FindChild ("backpack_home").FindChild("full").gameObject;
		_icon._new_soldier = transform.FindChild ("soldier_home").FindChild("new").gameObject;
		
		_instance = this;
		
		_test_first = false;
	}
	
	private void update_outline_fight()
	{
		// While PlayerData.Lv is 0 nothing here runs, so the first-run block waits for a nonzero
		// level.
		if (PlayerData.Lv == 0)
			return;
		
		// First-run block: sets the tutorial flags, starts the guide, opens the fight page and, at
		// VictoryRatio 100, lights its "new" badge.
		if (!_test_first) {
			
			_test_first = true;
				
			{
				bundle_loader.ReadLocal ();
				game_global._teach.set ("s1");
				
				if (game_global._teach.count ("guide") == 0) {
					game_global._teach.set ("guide");
				}

				game_global._teach.StartGuide (transform);

				ButtonFight (null);
				
				if (PlayerData.VictoryRatio == 100)
					transform.FindChild ("fight_home").FindChild("new").gameObject.SetActive(true);
			}
			
		}
		
		// After the offline result is shown it is replaced by an object with Time 0, so the popup
		// appears only once per result.
		if (PlayerData.tmpOfflineFt != null && PlayerData.tmpOfflineFt.Time != 0) {
			UI_Msgbox.MsgBox_Outline(null, PlayerData.tmpOfflineFt);
			
			PlayerData.tmpOfflineFt = new RNet_OfflineFt ();
			PlayerData.tmpOfflineFt.Time = 0;
		}
	}
		

	
	private void FixedUpdate()
	{
		game_global.loop ();
		
		update_outline_fight ();
		
		_icon.Loop ();
		
		// Example: at Time.time 61 the sweep runs and the next one is due after 121.
		if (Time.time>_free_nt)
		{
			_free_nt=Time.time+60;
			
			Resources.UnloadUnusedAssets();
			
			System.GC.Collect();
		}

		// The quit prompt is checked only on Android or in the Windows editor.
		if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor)
		{
			if (Input.GetKey(KeyCode.Escape) && Time.time>_esc_nt)
			{
				_esc_nt=Time.time+3;
				
				string title=game_global._string.UiString("2661");
				
				// Confirming the dialog calls _logout_ok, which quits the application.
				UI_Msgbox.MsgBox_Talk(UI_Msgbox.LastMessageBox(),game_global._string.UiString("2661.1"),title,_logout_ok);
			}
		}
	}
	
	private void _logout_ok()
	{
		Application.Quit();
	}
    
	/// <summary>
	/// Handlers called from code pass a null button, which skips hiding the button's "tip" child.
	/// </summary>
	private void ButtonMain(GameObject button)
	{
		close_all ();
		
		_page_main.SetActive (true);

		_page_main.GetComponent<UI_Main>().initialize_update ();
		
		game_global._teach.set ("s12");
		game_global._teach.Start (_page_main.name, null);
			
		if (button != null) {
			GameObject go=Extension.FindChild(button, "tip").gameObject;
			go.SetActive(false);
		}
	}
	
	private void ButtonSoldier(GameObject button)
	{
		// Below level 15 an error is shown and the current page stays open, since close_all is not
		// reached.
		if (PlayerData.Lv<15)
		{
			game_global._string.NetError(null,"sys_err",11);
			return ;
		}
		
		close_all ();

		_page_soldier.SetActive (true);

		_page_soldier.GetComponent<UI_Mercenary> ().initialize_update ();

		_icon._new_soldier.gameObject.SetActive (false);
		
		game_global._teach.set ("s14");
		game_global._teach.Start (_page_soldier.name, null);
		
		if (button != null) {
			GameObject go=Extension.FindChild(button, "tip").gameObject;
			go.SetActive(false);
		}
	}
	
	private void ButtonItem(GameObject button)
	{
		close_all ();

		_page_item.SetActive (true);

		UI_Backpack.update ();

		_icon._full_backpack.gameObject.SetActive (false);

		game_global._teach.Start (_page_item.name, null);

    	if (button != null) {
    		GameObject go=Extension.FindChild(button, "tip").gameObject;
    		go.SetActive(false);
		}
	}
	
	private void ButtonFight(GameObject button)
	{
		close_all();
		
		// close_all turns the battle controller off, so it must be switched back on here.
		battle_ctrl._instance.SetActive (true);

		_page_battle.SetActive (true);
		
		_page_battle.GetComponent<UI_Fight>().initialize_update ();
		
		{
			game_global.SoundPlayMove ();
		}
		
		game_global._teach.Start (_page_battle.name, null);
			
		if (button != null) {
			GameObject go=Extension.FindChild(button, "tip").gameObject;
			go.SetActive(false);
		}
		
		// The fight badge is cleared on every visit, including the one made in the first-run
		// block.
		transform.FindChild ("fight_home").FindChild("new").gameObject.SetActive (false);
	}
	
	private void ButtonEquip(GameObject button)
	{
		close_all ();
	
		_page_equip.SetActive (true);

		_page_equip.GetComponent<UI_Equip> ().initialize_update ();

		_icon._new_equip.gameObject.SetActive (false);
		
		game_global._teach.Start (_page_equip.name, null);
			
		if (button != null) {
			GameObject go=Extension.FindChild(button, "tip").gameObject;
			go.SetActive(false);
		}
	}

	private void ButtonSkill(GameObject button)
	{
		// Below level 5 the skill page is refused with an error and nothing is closed.
		if (PlayerData.Lv<5)
		{
			game_global._string.NetError(null,"sys_err",9);

			return ;
		}
		
		close_all ();

		_page_skill.SetActive (true);

		_page_skill.GetComponent<UI_Skill>().initialize_update ();
		
		game_global._teach.set ("s13");
		game_global._teach.Start (_page_skill.name, null);

		if (button != null) {
			GameObject go=Extension.FindChild(button, "tip").gameObject;
			go.SetActive(false);
		}
	}
	
	/// <summary>
	/// Besides hiding all six pages, it unloads unused assets and runs a GC, then resets the
	/// 60-second timer so a periodic sweep does not follow at once.
	/// </summary>
	private void close_all()
	{
		Resources.UnloadUnusedAssets();
		System.GC.Collect();
		
		_free_nt=Time.time+60;
		
		battle_ctrl._instance.SetActive (false);

		{
			game_global.SoundStopMove ();
		}

		_page_battle.SetActive (false);
		_page_item.SetActive (false);
		_page_equip.SetActive (false);
		_page_skill.SetActive (false);
		_page_soldier.SetActive (false);
		_page_main.SetActive (false);
	}

	private void _notify_backpack()
	{
		// Example: with 50 items and MaxEquipBoxNum 50 the "full" badge shows; with 49 it is
		// hidden.
		_icon._full_backpack.gameObject.SetActive (game_data.GetEquipCpunt () >= PlayerData.MaxEquipBoxNum);
	}
	
	private void _notify_soldier()
	{
		// Checks each mercenary's equipment against the newly added items, stopping at the first
		// slot that MercenaryIsOpen rejects, so later slots are never checked.
		DataType.REquip[] _snd_add=PlayerData.Record_EquipBox.NewAddList.ToArray();
		
		if (_snd_add.Length == 0)
			return ;
		

		for (int i=0; i<PlayerData.MercenaryS.Mercenary.Length; i++){
			
			if (!PlayerData.MercenaryIsOpen((byte)i))
				break;
			
			DataType.RMercenary mer=PlayerData.MercenaryS.Mercenary[i];
			
			// Slots are numbered from 1 here, so index i is passed as i+1.
			Mercenary_Main.RData str=Mercenary_Main.Data(i+1);
			
			for (int k=0; k<mer.EquipS.EQ.Length; k++){
				
				DataType.REquip eq=mer.EquipS.EQ[k];
				
				// The first match lights the badge and logs one message, then returns so the log
				// is not repeated.
				if (game_data.is_new_icon(eq, i+1, (int)str.Occupation, _snd_add)){
					_icon._new_soldier.gameObject.SetActive(true);
					
					game_global.fast_log(game_global._string.UiString("2612"),1,0,1);
					
					return;
				}
			}
		}
		
	}
	
	private void _notify_equip()
	{
		DataType.REquip[] _snd_add=PlayerData.Record_EquipBox.NewAddList.ToArray();
		
		if (_snd_add.Length == 0)
			return ;

		// Same check for the player's own equipment, using slot k+1 and the player's occupation.
		for (int k=0; k<PlayerData.EquipS.EQ.Length; k++){
			
			DataType.REquip eq=PlayerData.EquipS.EQ[k];
			
			if (game_data.is_new_icon(eq, k+1, (int)PlayerData.Occupation, _snd_add)){
				_icon._new_equip.gameObject.SetActive(true);
				
				game_global.fast_log(game_global._string.UiString("2611"),1,0,1);
				
				return;
			}
		}
	}
	
	public override void OnComa(coma a)
	{
		if (a._com == "player start")
		{
			// Requests the "notify update 10" command through addComa, which runs the three badge
			// checks below.
			addComa("notify update 10", 0);
		}
		else if (a._com == "notify update 10"){
			_notify_equip();
			
			_notify_soldier();
			
			_notify_backpack();
		}
		else if (a._com == "change page battle")
		{
			ButtonFight(null);
		}
		else if (a._com == "mb_outline") {
			
			// The payload must be an RNet_OfflineFt; MsgBox_Outline is used when a message box is
			// already open, MsgBox_Outline_ otherwise.
			if ( UI_Msgbox.IsAnyMessage() )
				UI_Msgbox.MsgBox_Outline(null,(RNet_OfflineFt)a._d);
			else
				UI_Msgbox.MsgBox_Outline_(null,(RNet_OfflineFt)a._d);
		}
		else if (a._com == "achieve_goto"){
			
			// Maps a mission ID to a destination page. IDs 2 and 3 are separate if statements and
			// the else-if chain starts at 4; IDs not listed do nothing.
			DailyMission_Main.RData rData=(DailyMission_Main.RData)a._d;
			
			if (rData.ID == 2)
				_page_main.GetComponent<UI_Main>().ButtonGroup(null);
			if (rData.ID == 3)
				_page_main.GetComponent<UI_Main>().ButtonGroup(null);
			if (rData.ID == 4)
				ButtonFight(null);
			else if (rData.ID == 5)
				_page_main.GetComponent<UI_Main>().ButtonShop(null);
			else if (rData.ID == 6)
				_page_main.GetComponent<UI_Main>().ButtonShop(null);
			else if (rData.ID == 7)
				UI_Msgbox.MsgBox_Create(null);
			else if (rData.ID == 8)
				UI_Msgbox.MsgBox_Break(null);
			else if (rData.ID == 9)
				ButtonFight(null);
			else if (rData.ID == 10)
				ButtonFight(null);
			else if (rData.ID == 11)
				_page_main.GetComponent<UI_Main>().ButtonVS(null);
			else if (rData.ID == 12)
				_page_main.GetComponent<UI_Main>().ButtonVS(null);
			else if (rData.ID == 13)
				_page_main.GetComponent<UI_Main>().ButtonSky(null);
			else if (rData.ID == 14)
				ButtonSkill(null);
			else if (rData.ID == 15)
				ButtonEquip(null);
		}
	}
	
	/// <summary>
	/// A TimeCallBack whose overrides do nothing; here it carries the three badge references.
	/// </summary>
	private class IconUpdate: game_global.TimeCallBack
	{
		public GameObject _new_equip;
		public GameObject _new_soldier;
		public GameObject _full_backpack;
		
		protected override void OnStart ()
		{
			
		}
		
		protected override void OnRun ()
		{   
			
		}
	}
}
