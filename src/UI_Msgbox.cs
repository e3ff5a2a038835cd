/*
 * Opens, stacks and closes modal message boxes in an NGUI-based Unity UI. Each MsgBox_ helper
 * names a prefab, and MessageBox loads it and wraps it in a fresh "_messagebox" panel. That panel
 * is nested under the deepest existing one with a panel depth one higher, so newer boxes draw on
 * top. LastMessageBox walks the same chain to find the topmost box, and _Destroy removes a box's
 * wrapper and hides the shared root once the outermost wrapper goes. The MsgBox_Rsa handlers fill
 * an already created activity box from server event data. MsgBox_Text defers itself while its
 * parent already has a child box, and Update replays the stored request once that child is gone.
 */
using System;
using System.Security.Cryptography;
using UnityEngine;

//=======================================
// 유니티 인터페이스					

//=======================================
public class UI_Msgbox : UIBase
{
	/// <summary>
	/// Holds one deferred MsgBox_Text call; _o is laid out as [parent, title, label, callback], and
	/// Update unpacks it by those indexes with matching casts.
	/// </summary>
	private class waitMessage {
		public object [] _o;
	}
	/// <summary>
	/// Only one request can wait at a time: a second deferred MsgBox_Text before the first is
	/// replayed overwrites it. Null means nothing is pending.
	/// </summary>
	static private waitMessage _wait_for_text = null;
	
	//=======================================
	// 기본
	static private GameObject 	_root;
	/// <summary>
	/// _root is the scene container for all boxes and _sample is the wrapper prefab cloned once per
	/// box; both are filled lazily on the first MessageBox call and then kept for the rest of the
	/// run.
	/// </summary>
	static private UnityEngine.Object	_sample;
	//--------------------------------------------------------------
	private UISprite _sprite;
	//--------------------------------------------------------------
	void Start()
	{
		// If the instance has no "background" child, Start returns early and _sprite stays null.
		Transform tr = transform.FindChild ("background");
		if (tr == null) {
			return;
		}
		_sprite = (UISprite)tr.GetComponent<UISprite>();
		// Dims the background to one eighth opacity.
		_sprite.alpha = 0.125f;
	}
	void Update()
	{
		if (_wait_for_text != null) {
			msgbox_base parent = (msgbox_base)_wait_for_text._o[0];
			// Replays only once the parent's _next is null, the same test MsgBox_Text uses to
			// defer, so the replayed call opens its box instead of storing itself again.
			if (parent._next != null) {
				return;
			}
			MsgBox_Text (
				parent,
				(string)_wait_for_text._o[1],
				(string)_wait_for_text._o[2],
				(msgbox_message.callback_enter)_wait_for_text._o[3]
			);
			_wait_for_text = null;
		}
	}
	//=======================================
	// 메시지 박스
	static public msgbox_base MsgBox_DayHalf(msgbox_base parent)			{ return MessageBox(parent, "mb_1171"); }
	static public msgbox_base MsgBox_VipReward(msgbox_base parent)			{ return MessageBox(parent, "mb_118"); }
	static public msgbox_base MsgBox_PvpReward(msgbox_base parent)			{ return MessageBox(parent, "mb_10111"); }
	static public msgbox_base MsgBox_ServerTeam(msgbox_base parent)			{ return MessageBox(parent, "mb_10122"); }
	static public msgbox_base MsgBox_AllServerPlay(msgbox_base parent)		{ return MessageBox(parent, "mb_10121"); }
	static public msgbox_base MsgBox_AvaterInfo(msgbox_base parent)			{ return MessageBox(parent, "mb_11611"); }
	static public msgbox_base MsgBox_AvaterTarget(msgbox_base parent)		{ return MessageBox(parent, "mb_11612"); }
	static public msgbox_base MsgBox_Avater(msgbox_base parent)				{ return MessageBox(parent, "mb_1161"); }
	static public msgbox_base MsgBox_ActExt(msgbox_base parent)				{ return MessageBox(parent, "mb_106"); }
	static public msgbox_base MsgBox_LeagueSuper(msgbox_base parent)		{ return MessageBox(parent, "mb_10522"); }
	static public msgbox_base MsgBox_collect(msgbox_base parent)		 	{ return MessageBox(parent, "mb_10713"); }
	static public msgbox_base MsgBox_7day(msgbox_base parent)				{ return MessageBox(parent, "mb_10721"); }
	static public msgbox_base MsgBox_pve(msgbox_base parent)				{ return MessageBox(parent, "mb_10521"); }
	static public msgbox_base MsgBox_Board(msgbox_base parent, int id)
	{
		// Ids 4 to 12 map to board prefabs, several sharing one; 5 goes through MsgBox_vip. Any
		// other id returns null without loading anything or playing the open sound.
		switch (id) {
		case 4:		return MessageBox(parent, "mb_10711");
		case 5:		return MsgBox_vip(parent);
		case 6:		return MessageBox(parent, "mb_10711");
		case 7:		return MessageBox(parent, "mb_10713");
		case 8:		return MessageBox(parent, "mb_10713");
		case 9:		return MessageBox(parent, "mb_10713");
		case 10:	return MessageBox(parent, "mb_10719");
		case 11:	return MessageBox(parent, "mb_10717");
		case 12:	return MessageBox(parent, "mb_10713");
		}
		return null;
	}
	/// <summary>
	/// The store-value box is parented to whatever box is topmost when the button is clicked.
	/// </summary>
	static private void	_open_storeValue(GameObject button) { MsgBox_StoreValue(LastMessageBox()); }
	public static void	MsgBox_Rsa8(msgbox_base b, RNet_ServerActive _rsa)
	{
		// For any other activity ID the handler returns without touching the box.
		if (_rsa.ID != 8) {
			return;
		}
		// Remaining time until the activity ends; for example, 1 day 3 hours 20 minutes left
		// passes 1, 3 and 20 into the "189" format string.
		TimeSpan _limit = (_rsa.EndDate - PlayerData.Init().ServerTime);
		string s = string.Format(game_global._string.UiString("189"), _limit.Days, _limit.Hours, _limit.Minutes);
		string timeString = s;
		s = string.Format ("board_{0}_01", _rsa.ID);
		// b must really be a msgbox_actlvup, or the cast throws InvalidCastException; likewise
		// Event.Item must be a TAE_FullCash for this ID.
		msgbox_actlvup dlg = (msgbox_actlvup)b;
		dlg.Initialize();
		dlg._pic1.mainTexture = (Texture)bundle_loader.LoadEtc (s);
		dlg._btn1.gameObject.SetActive(true);
		UIEventListener.Get(dlg._btn1.gameObject).onClick = _open_storeValue;
		TAE_FullCash tae = (TAE_FullCash)_rsa.Event.Item;
		s = game_global._string.UiString ("2671");
		s = string.Format(s, PlayerData.FlagS_Temporary(tae.Flag_T_Cash));
		// NGUI color tags: the countdown renders red and [-] restores the previous color for the
		// following line.
		string ss = string.Format ("[FF0000]{0}[-]", timeString);
		dlg._txt1.text = ss + "\n" + s;
		s = string.Format ("board_{0}_02", _rsa.ID);
		dlg.AttachPic (s);
		// p is the first overlay's position and size.y the vertical step, so entry i lands at y =
		// 97 + 154*i, e.g. i = 2 at 405. Because the step uses the index, entries whose flag fails
		// leave an empty slot.
		Vector2 p = new Vector2(80, 97);
		Vector2 size = new Vector2(0, 154);
		if (tae.Info != null) {
			for (int i=0; i<tae.Info.Length; ++i) {
				if (PlayerData.FlagS_Infinity(tae.Info[i].Flag_I)) {
					dlg.AddPic (p.x, p.y + size.y * i);
				}
			}
		}
	}
	public static void	MsgBox_Rsa11(msgbox_base b, RNet_ServerActive _rsa)
	{
		if (_rsa.ID != 11) {
			return;
		}
		string s;
		TimeSpan _limit = (_rsa.EndDate - PlayerData.Init().ServerTime);
		s = string.Format(game_global._string.UiString("189"), _limit.Days, _limit.Hours, _limit.Minutes);
		string timeString = s;
		msgbox_actbuygod dlg = (msgbox_actbuygod)b;
		// The countdown is handed over as a ready-made string, and Attach receives the whole
		// activity record. The dialog's button is then wired to the same store-value opener as the
		// other handlers.
		dlg._timeString = timeString;
		dlg.Attach (_rsa);
		UIEventListener.Get(dlg._btn.gameObject).onClick = _open_storeValue;
	}
	public static void	MsgBox_Rsa12(msgbox_base b, RNet_ServerActive _rsa)
	{
		if (_rsa.ID != 12) {
			return;
		}
		string s;
		TimeSpan _limit = (_rsa.EndDate - PlayerData.Init().ServerTime);
		s = string.Format(game_global._string.UiString("189"), _limit.Days, _limit.Hours, _limit.Minutes);
		string timeString = s;
		s = string.Format ("board_{0}_01", _rsa.ID);
		msgbox_actlvup dlg = (msgbox_actlvup)b;
		dlg.Initialize();
		dlg._pic1.mainTexture = (Texture)bundle_loader.LoadEtc (s);
		dlg._btn1.gameObject.SetActive(true);
		UIEventListener.Get(dlg._btn1.gameObject).onClick = _open_storeValue;
		TAE_FristBuyCash tae = (TAE_FristBuyCash)_rsa.Event.Item;
		s = game_global._string.UiString ("2705");
		int buyCash = PlayerData.FlagS_Temporary(tae.Flag_T_BuyCash);
		// Negative flag values are clamped to 0 before display.
		if (buyCash < 0) {
			buyCash = 0;
		}
		int buyTime = PlayerData.FlagS_Temporary(tae.Flag_T_BuyTime);
		if (buyTime < 0) {
			buyTime = 0;
		}
		// Shows purchases left out of 2: 0 used gives 2, 1 gives 1, and 3 or more gives -1, which
		// is clamped to 0.
		buyTime = 2 - buyTime;
		if (buyTime < 0) {
			buyTime = 0;
		}
		s = string.Format(s, buyCash, buyTime);
		string ss = string.Format ("[FF0000]{0}[-]", timeString);
		dlg._txt1.text = ss + "\n" + s;
		s = string.Format ("board_{0}_02", _rsa.ID);
		dlg.AttachPic (s);
		// Same overlay layout as MsgBox_Rsa8 with origin (72, 78) and a 156 step, so i = 1 lands
		// at y = 234.
		Vector2 p = new Vector2(72, 78);
		Vector2 size = new Vector2(0, 156);
		if (tae.Info != null) {
			for (int i=0; i<tae.Info.Length; ++i) {
				if (PlayerData.FlagS_Infinity(tae.Info[i].Flag_I)) {
					dlg.AddPic (p.x, p.y + size.y * i);
				}
			}
		}
	}
	static public msgbox_base MsgBox_Opt(msgbox_base parent)				{ return MessageBox(parent, "mb_1143"); }
	static public msgbox_base MsgBox_More(msgbox_base parent)				{ return MessageBox(parent, "mb_114"); }
	static public msgbox_base MsgBox_Alms(msgbox_base parent)				{ return MessageBox(parent, "mb_10523"); }
	static public msgbox_base MsgBox_StoreValue(msgbox_base parent)			{ return MessageBox(parent, "mb_0077"); }
	static public msgbox_base MsgBox_LeagueSkill(msgbox_base parent)		{ return MessageBox(parent, "mb_10524"); }
	static public msgbox_base MsgBox_LeagueMember(msgbox_base parent)		{ return MessageBox(parent, "mb_10527"); }
	static public msgbox_base MsgBox_LeagueAdmin(msgbox_base parent)		{ return MessageBox(parent, "mb_10526"); }
	static public msgbox_base MsgBox_LeagueInfo(msgbox_base parent)			{ return MessageBox(parent, "mb_1052"); }
	static public msgbox_base MsgBox_League(msgbox_base parent)				{ return MessageBox(parent, "mb_1051"); }
	static public msgbox_base MsgBox_ModifyTitle(msgbox_base parent)		{ return MessageBox(parent, "mb_11211"); }
	static public msgbox_base MsgBox_ModifyNick(msgbox_base parent)			{ return MessageBox(parent, "mb_005"); }
	static public msgbox_base MsgBox_vip(msgbox_base parent)				{ return MessageBox(parent, "mb_012"); }
	static public msgbox_base MsgBox_myModify(msgbox_base parent)			{ return MessageBox(parent, "mb_11212"); }
	static public msgbox_base MsgBox_myInfo(msgbox_base parent)				{ return MessageBox(parent, "mb_1121"); }
	static public msgbox_base MsgBox_ReportList(msgbox_base parent)			{ return MessageBox(parent, "mb_0101"); }
	static public msgbox_base MsgBox_Report(msgbox_base parent)				{ return MessageBox(parent, "mb_010"); }
	static public msgbox_base MsgBox_Mumber(msgbox_base parent)				{ return MessageBox(parent, "mb_10131"); }
	static public msgbox_base MsgBox_MultiVS(msgbox_base parent)			{ return MessageBox(parent, "mb_1013"); }
	static public msgbox_base MsgBox_Achieve(msgbox_base parent)			{ return MessageBox(parent, "mb_109"); }
	static public msgbox_base MsgBox_VS(msgbox_base parent)					{ return MessageBox(parent, "mb_101"); }
	static public msgbox_base MsgBox_PVP(msgbox_base parent)				{ return MessageBox(parent, "mb_1011"); }
	static public msgbox_base MsgBox_FriendList(msgbox_base parent)			{ return MessageBox(parent, "mb_11232"); }
	static public msgbox_base MsgBox_Friend(msgbox_base parent)				{ return MessageBox(parent, "mb_1123"); }
	static public msgbox_base MsgBox_Buff(msgbox_base parent)				{ return MessageBox(parent, "mb_113"); }
	static public msgbox_base MsgBox_CharInfo(msgbox_base parent)			{ return MessageBox(parent, "mb_009"); }
	
	static public msgbox_base MsgBox_MarkToGold(msgbox_base parent)			{ return MessageBox(parent, "mb_0071"); }
	static public msgbox_base MsgBox_Shop(msgbox_base parent)				{ return MessageBox(parent, "mb_007"); }
	static public msgbox_base MsgBox_InputName(msgbox_base parent)			{ return MessageBox(parent, "mb_0133"); }
	static public msgbox_base MsgBox_SelectRole(msgbox_base parent)			{ return MessageBox(parent, "mb_0132"); }
	static public msgbox_base MsgBox_CreateRole(msgbox_base parent)			{ return MessageBox(parent, "mb_0131"); }
	static public msgbox_base MsgBox_InputText(msgbox_base parent)			{ return MessageBox(parent, "mb_006"); }
	static public msgbox_base MsgBox_Mail(msgbox_base parent)				{ return MessageBox(parent, "mb_1081"); }
	static public msgbox_base MsgBox_Doing(msgbox_base parent)				{ return MessageBox(parent, "mb_doings"); }
	static public msgbox_base MsgBox_GameBoard(msgbox_base parent)			{ return MessageBox(parent, "mb_1071_1"); }
	static public msgbox_base MsgBox_ItemInfo(msgbox_base parent)			{ return MessageBox(parent, "mb_004"); }
	static public msgbox_base MsgBox_SkyMission(msgbox_base parent)			{ return MessageBox(parent, "mb_102"); }
	static public msgbox_base MsgBox_SortCustom(msgbox_base parent)			{ return MessageBox(parent, "mb_008"); }
	static public msgbox_base MsgBox_Sort(msgbox_base parent)				{ return MessageBox(parent, "mb_110"); }
	static public msgbox_base MsgBox_Mind(msgbox_base parent)				{ return MessageBox(parent, "mb_303"); }
	static public msgbox_base MsgBox_GemUp(msgbox_base parent)				{ return MessageBox(parent, "mb_30141"); }
	static public msgbox_base MsgBox_SoldierTrain(msgbox_base parent)		{ return MessageBox(parent, "mb_604"); }
	static public msgbox_base MsgBox_SoldierWork(msgbox_base parent)		{ return MessageBox(parent, "mb_603"); }
	static public msgbox_base MsgBox_SoldierSkill(msgbox_base parent)		{ return MessageBox(parent, "mb_602"); }
	static public msgbox_base MsgBox_BuyBook(msgbox_base parent)			{ return MessageBox(parent, "mb_5011"); }
	static public msgbox_base MsgBox_SkillSelect(msgbox_base parent)		{ return MessageBox(parent, "mb_502"); }
	static public msgbox_base MsgBox_BlackMarket(msgbox_base parent)		{ return MessageBox(parent, "mb_4042"); }
	static public msgbox_base MsgBox_Reform(msgbox_base parent)				{ return MessageBox(parent, "mb_3015"); }
	static public msgbox_base MsgBox_Gem(msgbox_base parent)				{ return MessageBox(parent, "mb_3014"); }
	static public msgbox_base MsgBox_Create(msgbox_base parent)				{ return MessageBox(parent, "mb_4041"); }
	static public msgbox_base MsgBox_Select2(msgbox_base parent)			{ return MessageBox(parent, "mb_002"); }
	static public msgbox_base MsgBox_Select(msgbox_base parent)				{ return MessageBox(parent, "mb_003a"); }
	static public msgbox_base MsgBox_Break(msgbox_base parent)				{ return MessageBox(parent, "mb_403"); }
	static public msgbox_base MsgBox_Move(msgbox_base parent)				{ return MessageBox(parent, "mb_30132"); }
	static public msgbox_base MsgBox_Merge(msgbox_base parent)				{ return MessageBox(parent, "mb_30131"); }
	static public msgbox_base MsgBox_Adjustment(msgbox_base parent)			{ return MessageBox(parent, "mb_3012"); }
	static public msgbox_base MsgBox_Super(msgbox_base parent)				{ return MessageBox(parent, "mb_super"); }
	/// <summary>
	/// Reflash runs immediately after creation, before the box is returned to the caller.
	/// </summary>
	static public msgbox_base MsgBox_Map(msgbox_base parent)				{ msgbox_Map_Base mb = MessageBox(parent, "mb_Map_Base").GetComponent<msgbox_Map_Base>(); mb.Reflash(); return mb; }
	static public msgbox_base MsgBox_Info(msgbox_base parent)				{ return MessageBox(parent, "mb_info"); }
	static public msgbox_base MsgBox_Qset(msgbox_base parent)				{ return MessageBox(parent, "mb_automatic"); }
	/// <summary>
	/// Builds the outline box right away and hands it the offline record.
	/// </summary>
	static public msgbox_base MsgBox_Outline_(msgbox_base parent, RNet_OfflineFt ft) {
		msgbox_outline outline = MessageBox(parent, "mb_outline").GetComponent<msgbox_outline>();
		outline._ft = ft;
		return outline;
	}
	/// <summary>
	/// Unlike MsgBox_Outline_, this does not create the box here; it passes the prefab name, the
	/// record and 1f to addComa.
	/// </summary>
	static public void MsgBox_Outline(msgbox_base parent, RNet_OfflineFt ft)		{ UI_Msgbox.addComa("mb_outline", ft, 1f); }
	static public msgbox_base MsgBox_Count(msgbox_base parent)				{ return MessageBox(parent, "mb_count"); }
	static public msgbox_base MsgBox_ChangeEquip(msgbox_base parent)
	{
		msgbox_change m_change = MessageBox(parent, "mb_003").GetComponent<msgbox_change>();
		return m_change;
	}
	static public msgbox_base MsgBox_Icon(msgbox_base parent)
	{
		msgbox_icon m_icon = MessageBox(parent, "mb_icon").GetComponent<msgbox_icon>();
		return m_icon;
	}
	static public msgbox_base MsgBox_Filter(msgbox_base parent)				{ return MessageBox(parent, "mb_402_FitOut_Filter"); }
	static public msgbox_base MsgBox_Sell(msgbox_base parent)				{ return MessageBox(parent, "mb_401_Sale");	}
	static public msgbox_base MsgBox_Talk(msgbox_base parent, string title, string label, msgbox_talk.callback_enter cbEnter = null)
	{
	    // A null or empty title falls back to the "040" string. The label goes through
	    // update_new_line before it is stored on the box.
	    if (title == null || title == string.Empty) {
	        title = game_global._string.Flog("040");
	    }
		msgbox_talk mbox = MessageBox(parent, "mb_talk").GetComponent<msgbox_talk>();
		mbox._label = game_global.update_new_line(label);
		mbox._title = title;
		mbox._cb_enter = cbEnter;
		return mbox;
	}
	/// <summary>
	/// Full overload: besides the shared setup, it stores enter and cancel captions and the cancel
	/// callback, with null captions and callbacks left to msgbox_talk.
	/// </summary>
	static public msgbox_base MsgBox_Talk(
		msgbox_base parent, string title, string label,
		string ttEnter, msgbox_talk.callback_enter cbEnter,
		string ttCancel = null, msgbox_talk.callback_button cbCancel = null)
	{
	    if (title == null || title == string.Empty) {
	        title = game_global._string.Flog("040");
	    }
		msgbox_talk mbox = MessageBox(parent, "mb_talk").GetComponent<msgbox_talk>();
		mbox._label = game_global.update_new_line(label);
		mbox._title = title;
		mbox._cb_enter = cbEnter;
		mbox._enter_text = ttEnter;
		mbox._cb_cancel = cbCancel;
		mbox._cancel_text = ttCancel;
		return mbox;
	}
	static public msgbox_base MsgBox_TextEx(msgbox_base parent, string title, string label, msgbox_textex.callback_enter cbEnter = null)
	{
	    if (title == null || title == string.Empty) {
	        title = game_global._string.Flog("040");
	    }
		msgbox_textex mbox = MessageBox(parent, "mb_1021").GetComponent<msgbox_textex>();
		mbox._label = game_global.update_new_line(label);
		mbox._title = title;
		mbox._enter = cbEnter;
		return mbox;
	}
	static public msgbox_base MsgBox_Text(msgbox_base parent, string title, string label, msgbox_message.callback_enter cbEnter = null) {
		// While the parent already has a child box, the request is stored for Update and null is
		// returned, so callers may get null even on success. A null parent never defers.
		if (parent != null && parent._next != null) {
			_wait_for_text = new waitMessage();
			_wait_for_text._o = new object[4];
			_wait_for_text._o[0] = parent;
			_wait_for_text._o[1] = title;
			_wait_for_text._o[2] = label;
			_wait_for_text._o[3] = cbEnter;
			return null;
		}
		if (title == null || title == string.Empty) {
			title = game_global._string.Flog("040");
		}
		msgbox_message mbox = MessageBox(parent, "mb_message").GetComponent<msgbox_message>();
		mbox._label = game_global.update_new_line(label);
		mbox._title = title;
		mbox._cb_enter = cbEnter;
		return mbox;
	}
	//--------------------------------------------------------------
	static private msgbox_base MessageBox(msgbox_base parent, string path)
	{
		// The open sound plays before the load, so a missing prefab still plays it.
		game_global.SoundPlayOneXml("open_close");
		UnityEngine.Object o = bundle_loader.LoadUI(path);
		// A prefab that fails to load yields null and nothing is instantiated.
		if (o == null) {
			return null;
		}
		msgbox_base msgbox = MessageBox(o).GetComponent<msgbox_base>();
		// Links the new box to its parent after it is placed in the wrapper chain.
		msgbox.AttachParent (parent);
		return msgbox;
	}
	static private GameObject MessageBox(UnityEngine.Object o)
	{
		if (_root == null) {
			// The container is found by exact object names, so both "UI Root(2dUI)" and its
			// "UI_Msgbox(Clone)" child must exist on the first call.
			_root = GameObject.Find("UI Root(2dUI)").FindChild("UI_Msgbox(Clone)").gameObject;
			_sample = bundle_loader.LoadUI("UI_Msgbox");
		}
		_root.SetActive(true);
		// Descends through nested "_messagebox" children to the deepest one; with none, the new
		// wrapper goes directly under the root.
		Transform p = _root.transform.FindChild("_messagebox");
		if (p == null) {
			p = _root.transform;
		} else {
			Transform t = p;
			do {
				p = t;
				t = p.FindChild("_messagebox");
			} while (t != null);
		}
		GameObject o1 = _sample as GameObject;
		o1 = GameObject.Instantiate(o1) as GameObject;
		// Assigning transform.parent keeps world position, so the scale is reset to 1 to match the
		// parent's space.
		o1.transform.parent = p;
		o1.name = "_messagebox";
		// The wrapper's panel depth is set one above its container's UIPanel, so with root depth d
		// the first box gets d+1 and one opened over it d+2.
		o1.transform.localScale = new Vector3 (1, 1, 1);
		// depth 갱신
		o1.GetComponent<UIPanel>().depth = p.GetComponent<UIPanel>().depth + 1;
		GameObject o2 = o as GameObject;
		o2 = GameObject.Instantiate(o2) as GameObject;
		// The prefab's local offset is saved before reparenting and restored after, since
		// assigning a parent would otherwise keep the world position and shift it.
		Vector3 tmpVec = o2.transform.localPosition;
		o2.transform.parent = o1.transform;
		o2.transform.localScale = new Vector3 (1, 1, 1);
		o2.transform.localPosition = tmpVec;
		return o2;
	}
	static public void _Destroy(GameObject o)
	{
		game_global.SoundPlayOneXml("open_close");
		// The search starts at o's parent and climbs until a wrapper named "_messagebox", so o
		// must sit inside one.
		GameObject o2 = o;
		do {
			o2 = o2.transform.parent.gameObject;
		} while (o2.name != "_messagebox");
		// Unity defers destruction to the end of the frame, so the FindChild below can still match
		// the wrapper just destroyed.
		GameObject.DestroyObject(o2);
		GameObject o3 = _root.transform.FindChild("_messagebox").gameObject;
		// The root is hidden only when the outermost wrapper is closed; the nested wrappers are
		// its children and go with it.
		if (o3 == o2) {
			_root.SetActive(false);
		}
	}
	/// <summary>
	/// True from the first box until the outermost wrapper is closed; false before any box has ever
	/// opened.
	/// </summary>
	static public bool IsAnyMessage()
	{
		if (_root == null) {
			return false;
		}
		return _root.activeSelf;
	}
	//--------------------------------------------------------------
	static public msgbox_base LastMessageBox() {
		if (_root == null) {
			return null;
		}
		Transform t1 = _root.transform;
		msgbox_base m1 = null;
		while (true) {
			Transform t2 = t1.FindChild ("_messagebox");
			if (t2 == null) {
				return m1;
			}
			// GetComponentInChildren searches each wrapper's whole subtree, but m1 is overwritten
			// at every level, so the deepest level's result is what gets returned.
			m1 = t2.GetComponentInChildren<msgbox_base>();
			t1 = t2;
		}
	}
}
