/*
 * Shows a popup with another player's profile, built once in Start from _data and _pid, so both
 * must be set before Start runs. Start wires the buttons, creates ten equipment cells and fills
 * the labels, avatar image, element values, occupation icon and fashion stars. The add-friend
 * button is hidden when the nickname matches the local player or when _pid is already in the
 * friend list. Clicking a filled equipment cell opens a view-only item box, and clicking the
 * avatar opens fashion details when a fashion is worn. Add-friend sends a network request whose
 * reply is handled by _on_015_040.
 */
using UnityEngine;
using DataType;

public class msgbox_charInfo : msgbox_base
{
	/// <summary>
	/// The viewed player's data; Start, ButtonAvater and itemCall all read it, so it must be
	/// assigned before Start.
	/// </summary>
	[SerializeField]public RNet_PlayerBaseInfo _data;
	/// <summary>
	/// Player id compared against friend IDs in Start and sent with the friend request.
	/// </summary>
	[SerializeField]public int _pid;

	public msgbox_charInfo() {
		
	}
	
	/// <summary>
	/// Ten equipment cells created in Start, one per slot, placed by the position table there.
	/// </summary>
	private itemGrid[] _item;

	// Use this for initialization
	private void Start ()
	{
		UIButton btn;
		
		btn = transform.FindChild ("X_BT").GetComponent<UIButton> ();
		UIEventListener.Get (btn.gameObject).onClick = ButtonClose;
		
		// The invite button gets its handler and is then hidden at once, so ButtonInvite runs only
		// if something re-activates the button.
		btn = transform.FindChild ("UI_check_button_1").GetComponent<UIButton> ();
		UIEventListener.Get (btn.gameObject).onClick = ButtonInvite;
		btn.gameObject.SetActive (false);
		
		// From here btn holds the friend button, and the friend-list loop below hides this same
		// btn, so btn must not be reassigned before that loop.
		btn = transform.FindChild ("UI_check_button_2").GetComponent<UIButton> ();
		UIEventListener.Get (btn.gameObject).onClick = ButtonFriend;
		if (PlayerData.Nick == _data.Nick) {
			btn.gameObject.SetActive(false);
		}

		// load textures
		UITexture picx;
		picx = transform.FindChild ("scroll view_01").FindChild ("UI_Equip_1").FindChild ("UI_BG02").GetComponent<UITexture> ();
		picx.mainTexture = (Texture)bundle_loader.LoadMap_Texture ("FitOut_BG");

		// 已是好友則隱藏加好友按鈕
		if (PlayerData.FriendInfo != null && PlayerData.FriendInfo.DataS != null) {
			for (int i=0; i<PlayerData.FriendInfo.DataS.Length; i++) {
				RNet_Friend friend = PlayerData.FriendInfo.DataS [i];
				if (friend.ID == _pid) {
					btn.gameObject.SetActive (false);
					break;
				}
			}
		}
		
		UIScrollView sv;
		sv = transform.FindChild ("scroll view_01").GetComponent<UIScrollView> ();
		// Places the scroll panel one above the depth Plane() returns, so its contents draw over
		// the box's base panel.
		sv.GetComponent<UIPanel> ().depth = Plane () + 1;
		
		// Local positions for the ten cells in two columns at x 0 and 448; entry i places cell i,
		// so cells 4 and 5 sit on the top row (y 15) and cells 0 and 1 on the bottom row (y -525).
		Vector2[] list = {
			new Vector2 (0, -525),
			new Vector2 (448, -525),
			new Vector2 (0, -390),
			new Vector2 (448, -390),
			new Vector2 (0, 15),
			new Vector2 (448, 15),
			new Vector2 (0, -120),
			new Vector2 (448, -120),
			new Vector2 (0, -255),
			new Vector2 (448, -255)
		};
		
		GameObject prefab = bundle_loader.LoadUI ("obj_item") as GameObject;
		GameObject obj;
		Transform grid_all = sv.FindChild ("UI_ICON_ALL");
		_item = new itemGrid[10];
		for (int i=0; i<10; i++) {
			obj = Object.Instantiate (prefab) as GameObject;
			obj.transform.parent = grid_all;
			obj.transform.localPosition = list [i];
			obj.transform.localScale = new Vector3 (1.00f, 1.00f, 1f);
			_item [i] = obj.GetComponent<itemGrid> ();
			_item[i].update_depth(2);
			// Each cell reports clicks to itemCall.
			_item[i]._call = itemCall;
		}
		
		UILabel title;
		UILabel lb;
		
		title = transform.FindChild ("Title_base 1").FindChild ("title_Label").GetComponent<UILabel> ();
		title.text = _data.Nick;
		
		lb = transform.FindChild ("scroll view_01").FindChild ("UI_Equip_1").FindChild ("UI_Fitout_base").FindChild ("HP_SP").FindChild ("HP_GROUP").FindChild ("h_Label").GetComponent<UILabel> ();
		lb.text = _data.Fight.MAX_HP.ToString ();
		
		lb = transform.FindChild ("scroll view_01").FindChild ("UI_Equip_1").FindChild ("UI_Fitout_base").FindChild ("HP_SP").FindChild ("SP_GROUP").FindChild ("s_Label").GetComponent<UILabel> ();
		lb.text = _data.Fight.MAX_SP.ToString ();
		
		string ss;
		// The template's %1 to %4 are replaced in order; update_new_line runs before the
		// replacements.
		ss = game_global._string.UiString ("025");
		ss = game_global.update_new_line (ss);
		ss = ss.Replace ("%1", _data.Fight.Str.ToString ());
		ss = ss.Replace ("%2", _data.Fight.Dex.ToString ());
		ss = ss.Replace ("%3", _data.Fight.Tac.ToString ());
		ss = ss.Replace ("%4", _data.Fight.Def.ToString ());
		lb = transform.FindChild ("scroll view_01").FindChild ("UI_Equip_1").FindChild ("UI_Fitout_base").FindChild ("Label").GetComponent<UILabel> ();
		lb.text = ss;
		
		
		ss = game_global._string.UiString ("026");
		ss = game_global.update_new_line (ss);
		ss = ss.Replace ("%1", _data.Fight.Max_DMG.ToString ());
		ss = ss.Replace ("%2", _data.Fight.Mini_DMG.ToString ());
		ss = ss.Replace ("%3", _data.Fight.Armo.ToString ());
		ss = ss.Replace ("%4", _data.Fight.Dodg.ToString ());
		ss = ss.Replace ("%5", _data.Fight.Hitablity.ToString ());
		lb = transform.FindChild ("scroll view_01").FindChild ("UI_Equip_1").FindChild ("UI_Fitout_base").FindChild ("Label 1").GetComponent<UILabel> ();
		lb.text = ss;
		
		// The weapon found here is used only for the avatar image when no fashion is worn.
		REquip item_weapon = game_data.object_kind (_data.EquipS, 1);

		UITexture pic_fash = transform.FindChild ("scroll view_01").FindChild ("Tank").GetComponent<UITexture> ();
		lb = transform.FindChild ("scroll view_01").FindChild ("UI_Equip_1").FindChild ("UI_Fitout_base").FindChild ("S_Label").GetComponent<UILabel> ();		
		Avatar_Main.RFashionEQ fashion = null;

		// FashionEQ 0 means no fashion: the avatar is built from the weapon's item ID and the
		// label from Flog "233"; otherwise the fashion record supplies the image source and the
		// name.
		if (_data.FashionEQ == 0) {
			pic_fash.mainTexture = game_global.create_tank_for_image (item_weapon.Item_ID);
			lb.text = game_global._string.Flog ("233");
		} else {
			fashion = game_data.Fash_Ptr (_data.FashionEQ);
			pic_fash.mainTexture = game_global.create_tank_for_image2 (fashion.MOB);
			lb.text = fashion.Name;
		}
		
		// Centres the image on x -171; for example, a width of 200 gives px = -171 - 100 = -271,
		// and y stays fixed at 324.
		int px = -171 - pic_fash.mainTexture.width / 2;
		int py = 324;
	
		pic_fash.GetComponent<UIWidget>().SetRect (px, py, pic_fash.mainTexture.width, pic_fash.mainTexture.height);
		pic_fash.transform.localScale = new Vector3 (-1, 1, 1); //左右翻轉
		
		//pic 加上碰撞
		BoxCollider2D boxCollider = pic_fash.gameObject.AddComponent<BoxCollider2D>();
		// The offset raises the collider by half the texture height, and its size matches the
		// texture, so clicks on the image reach ButtonAvater.
		boxCollider.offset = new Vector2 (0.00f, pic_fash.mainTexture.height / 2);
		boxCollider.size = new Vector2 (pic_fash.mainTexture.width, pic_fash.mainTexture.height);
		
		UIEventListener.Get (boxCollider.gameObject).onClick = ButtonAvater;

		// 屬性
		lb = transform
			.FindChild ("scroll view_01")
			.FindChild ("UI_Equip_1")
			.FindChild ("UI_Fitout_base")
			.FindChild ("UI_Fitout_base_1")
			.FindChild ("W_BASE")
			.FindChild ("W_Label")
			.GetComponent<UILabel> ();
		// Each element label formats its own UI string: W uses "124", P "127", F "125" and R
		// "126".
		lb.text = string.Format(game_global._string.UiString("124"), _data.Fire_Spi);

		lb = transform
			.FindChild ("scroll view_01")
			.FindChild ("UI_Equip_1")
			.FindChild ("UI_Fitout_base")
			.FindChild ("UI_Fitout_base_1")
			.FindChild ("P_BASE")
			.FindChild ("P_Label")
			.GetComponent<UILabel> ();
		lb.text = string.Format(game_global._string.UiString("127"), _data.Earth_Spi);

		lb = transform
			.FindChild ("scroll view_01")
			.FindChild ("UI_Equip_1")
			.FindChild ("UI_Fitout_base")
			.FindChild ("UI_Fitout_base_1")
			.FindChild ("F_BASE")
			.FindChild ("F_Label")
			.GetComponent<UILabel> ();
		lb.text = string.Format (game_global._string.UiString("125"), _data.Wind_Spi);

		lb = transform
			.FindChild ("scroll view_01")
			.FindChild ("UI_Equip_1")
			.FindChild ("UI_Fitout_base")
			.FindChild ("UI_Fitout_base_1")
			.FindChild ("R_BASE")
			.FindChild ("R_Label")
			.GetComponent<UILabel> ();
		lb.text = string.Format (game_global._string.UiString("126"), _data.Water_Spi);
		

		// Slots beyond EQ.Length get an empty REquip, so all ten cells are initialized even when
		// fewer items are equipped.
		for (int i=0; i<10; i++) {
			REquip item;

			if( _data.EquipS.EQ.Length > i ) {
					item = _data.EquipS.EQ[i];
			}
			else {
				item = new REquip ();
			}
			
			_item [i].initialize (item);
		}
		
		//職業
		UISprite[] spr = new UISprite[3];
		spr[0] = transform.FindChild ("scroll view_01").FindChild ("UI_Equip_1").FindChild ("UI_BG02").FindChild ("Character").GetComponent<UISprite> ();
		// All three occupation sprites start hidden; Occupation 1, 2 or 3 shows the matching one,
		// and any other value leaves all hidden.
		spr[0].gameObject.SetActive (false);
		spr[1] = transform.FindChild ("scroll view_01").FindChild ("UI_Equip_1").FindChild ("UI_BG02").FindChild ("Character (1)").GetComponent<UISprite> ();
		spr[1].gameObject.SetActive (false);
		spr[2] = transform.FindChild ("scroll view_01").FindChild ("UI_Equip_1").FindChild ("UI_BG02").FindChild ("Character (2)").GetComponent<UISprite> ();
		spr[2].gameObject.SetActive (false);
		if (_data.Occupation == 1) {
			spr[0].gameObject.SetActive (true);
		}
		if (_data.Occupation == 2) {
			spr[1].gameObject.SetActive (true);
		}
		if (_data.Occupation == 3) {
			spr[2].gameObject.SetActive (true);
		}

		//LV 與等級、星系文字
		lb = transform.FindChild ("scroll view_01").FindChild ("UI_Equip_1").FindChild ("UI_Fitout_base").FindChild ("UI_POWER").FindChild ("LV").GetComponent<UILabel> ();
		lb.text = string.Format( "LV {0}" ,_data.Lv );
		
		//戰鬥力數值
		lb = transform.FindChild ("scroll view_01").FindChild ("UI_Equip_1").FindChild ("UI_Fitout_base").FindChild ("UI_POWER").FindChild ("POWER").GetComponent<UILabel> ();
		lb.text = string.Format( "{0}{1}" , game_global._string.UiString ("028") , _data.Fight.Power );
		
		//星星
		Transform[] star = new Transform[5];
		
		// The array runs in reverse, so star[0] is "Star (5)"; lighting the first n entries turns
		// on n stars from Star (5) downward, e.g. 2 lights Star (5) and Star (4).
		star [0] = transform.FindChild ("scroll view_01").FindChild ("UI_Equip_1").FindChild ("UI_Fitout_base").FindChild ("Star").FindChild ("Star (5)");
		star [1] = transform.FindChild ("scroll view_01").FindChild ("UI_Equip_1").FindChild ("UI_Fitout_base").FindChild ("Star").FindChild ("Star (4)");
		star [2] = transform.FindChild ("scroll view_01").FindChild ("UI_Equip_1").FindChild ("UI_Fitout_base").FindChild ("Star").FindChild ("Star (3)");
		star [3] = transform.FindChild ("scroll view_01").FindChild ("UI_Equip_1").FindChild ("UI_Fitout_base").FindChild ("Star").FindChild ("Star (2)");
		star [4] = transform.FindChild ("scroll view_01").FindChild ("UI_Equip_1").FindChild ("UI_Fitout_base").FindChild ("Star").FindChild ("Star (1)");
		
		for (int i=0; i<star.Length; i++) {
			star [i].gameObject.SetActive (false);
		}
		
		if (_data.FashionEQ != 0) {
			// FashionStar is indexed by FashionEQ - 1, and that count of stars is lit; with no
			// fashion every star stays hidden.
			int current = _data.FashionStar [_data.FashionEQ - 1];
			for (int i=0; i<current; i++) {
				star [i].gameObject.SetActive (true);
			}
		}



	}//Start
	
	private void Update ()
	{
	}
	
	/// <summary>
	/// Reply to the friend request: a nonzero res goes to NetError with the message code, and zero
	/// logs Flog "039".
	/// </summary>
	private void _on_015_040 (int res, object o)
	{
		if (res != 0) {
			game_global._string.NetError (this, "015_040", res); 
		} else {
			game_global.fast_log (game_global._string.Flog ("039"));
		}
	}
	

	/// <summary>
	/// Does nothing without a fashion; otherwise it hands the new box the same fashion record that
	/// supplied the avatar.
	/// </summary>
	private void ButtonAvater (GameObject button)
	{
		if (_data.FashionEQ == 0) {
			return;
		}
		msgbox_base box = UI_Msgbox.MsgBox_AvaterInfo (this);
		(box as msgbox_avater_info)._ref = game_data.Fash_Ptr (_data.FashionEQ);
	}
	
	private void ButtonFriend (GameObject button)
	{
		// The result arrives in _on_015_040.
		NetManage.Init ().SendMsg_015_040 (_on_015_040, _pid);
	}
	
	private void ButtonInvite (GameObject button)
	{
		// Invite sends nothing; it always reports "sys_err" with code 3.
		game_global._string.NetError (this, "sys_err", 3); 
	}
	
	private void itemCall (itemGrid g)
	{
		//需注意，道具要由parent取得, 不能使用_src，因為多欄有分前後
		if (g._src.Item_ID == game_data.ITEM_INVALID) {
			return;
		} else {
			msgbox_base box = UI_Msgbox.MsgBox_Icon (this);
			msgbox_icon item = box.GetComponent<msgbox_icon> ();
			item.Attach (g);
			item._only_view = true;
			item._super_d = _data.EquipS.EQ; //由於可能會有兩套裝備，故包含裝備需透過介接傳遞
		}
	}	
}
