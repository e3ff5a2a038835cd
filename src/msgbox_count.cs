/*
 * Shows the local player's hourly statistics and level-up projections, read from PlayerData, in
 * nine labels. Start caches each label and fills it from a UI string template. FixedUpdate then
 * repeats the same formatting on every physics step for eight of them, so the values stay current
 * while the box is open. info_1 under INFO_01 is set only once, in Start.
 */
using UnityEngine;

public class msgbox_count : msgbox_base {
	private UIButton	_close;

	/// <summary>
	/// Labels info_1 to info_6 under INFO_01; all except _info1 are refreshed in FixedUpdate.
	/// </summary>
	private UILabel		_info1;
	private UILabel		_info2;
	private UILabel		_info3;
	private UILabel		_info4;
	private UILabel		_info5;
	private UILabel		_info6;

	/// <summary>
	/// Labels info_1 to info_3 under INFO_02, for the next level, the experience needed and the
	/// time needed.
	/// </summary>
	private UILabel		_info2_1;
	private UILabel		_info2_2;
	private UILabel		_info2_3;

	// Use this for initialization
	void Start ()
	{
		_close = transform.FindChild ( "X_BT" ).GetComponent <UIButton> ();
		UIEventListener.Get ( _close.gameObject ).onClick = ButtonClose;

		string ss;
		ss = game_global._string.UiString ( "035" );
		// Templates with one value use a literal "%d" marker replaced by the value's text, not
		// string.Format.
		ss = ss.Replace ("%d" , PlayerData.FtTimePerHour.ToString() );

		_info1 = transform.FindChild ( "INFO_01" ).FindChild ( "info_1" ).GetComponent <UILabel> ();
		_info1.text = ss;

		ss = game_global._string.UiString ( "036" );
		// AvgFtTime is split by 60 into a quotient and a remainder; for example, 135 becomes 2 and
		// 15.
		ss = ss.Replace ("%1" , ( PlayerData.AvgFtTime / 60 ).ToString() );
		ss = ss.Replace ("%2" , ( PlayerData.AvgFtTime % 60 ).ToString() );
		
		_info2 = transform.FindChild ( "INFO_01" ).FindChild ( "info_2" ).GetComponent <UILabel> ();
		_info2.text = ss;

		ss = game_global._string.UiString ( "037" );
		ss = ss.Replace ("%d" , PlayerData.VictoryRatio.ToString() );
		
		_info3 = transform.FindChild ( "INFO_01" ).FindChild ( "info_3" ).GetComponent <UILabel> ();
		_info3.text = ss;

		ss = game_global._string.UiString ( "038" );
		ss = ss.Replace ("%d" , PlayerData.RewardRatio.ToString() );
		
		_info4 = transform.FindChild ( "INFO_01" ).FindChild ( "info_4" ).GetComponent <UILabel> ();
		_info4.text = ss;

		ss = game_global._string.UiString ( "039" );
		ss = ss.Replace ("%d" , PlayerData.ExpPerHour.ToString() );
		
		_info5 = transform.FindChild ( "INFO_01" ).FindChild ( "info_5" ).GetComponent <UILabel> ();
		_info5.text = ss;

		ss = game_global._string.UiString ( "040" );
		ss = ss.Replace ("%d" , PlayerData.GameGoldPerHour.ToString() );
		
		_info6 = transform.FindChild ( "INFO_01" ).FindChild ( "info_6" ).GetComponent <UILabel> ();
		_info6.text = ss;

		ss = game_global._string.UiString ( "041" );
		// Shows the next level, one above the current one.
		ss = ss.Replace ("%d" , ( PlayerData.Lv + 1).ToString() );
		
		_info2_1 = transform.FindChild ( "INFO_02" ).FindChild ( "info_1" ).GetComponent <UILabel> ();
		_info2_1.text = ss;		

		ss = game_global._string.UiString ( "042" );
		ss = ss.Replace ("%d" , PlayerData.LvUpNeedExp.ToString() );
		
		_info2_2 = transform.FindChild ( "INFO_02" ).FindChild ( "info_2" ).GetComponent <UILabel> ();
		_info2_2.text = ss;

		ss = game_global._string.UiString ( "043" );
		// The whole hours become hh, and the fraction times 100, then times 60/100, becomes whole
		// minutes; for example, 2.5 gives treal 50, hh 2 and mm 30.
		float att = PlayerData.LvUpNeedHour;
		float treal = ( att - (int)att ) * 100f;
		int hh = (int)att;
		int mm = (int)( treal * 60f / 100f);
		// When both parts are zero, mm is forced to 1, so the label never reads zero time.
		if( hh == 0 && mm == 0 )
			mm = 1;
		// This template is used with string.Format ({0} hours, {1} minutes), unlike the "%d" ones.
		ss = string.Format ( ss , hh , mm);
		
		_info2_3 = transform.FindChild ( "INFO_02" ).FindChild ( "info_3" ).GetComponent <UILabel> ();
		_info2_3.text = ss;
	}

	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Re-renders the cached labels on each fixed step, using the same formulas as Start; it relies
	/// on Start having resolved them.
	/// </summary>
	void FixedUpdate (){
		string ss;
		ss = game_global._string.UiString ( "036" );
		ss = ss.Replace ("%1" , ( PlayerData.AvgFtTime / 60 ).ToString() );
		ss = ss.Replace ("%2" , ( PlayerData.AvgFtTime % 60 ).ToString() );
		
		_info2.text = ss;
		
		ss = game_global._string.UiString ( "037" );
		ss = ss.Replace ("%d" , PlayerData.VictoryRatio.ToString() );
		
		_info3.text = ss;
		
		ss = game_global._string.UiString ( "038" );
		ss = ss.Replace ("%d" , PlayerData.RewardRatio.ToString() );
		
		_info4.text = ss;
		
		ss = game_global._string.UiString ( "039" );
		ss = ss.Replace ("%d" , PlayerData.ExpPerHour.ToString() );
		
		_info5.text = ss;
		
		ss = game_global._string.UiString ( "040" );
		ss = ss.Replace ("%d" , PlayerData.GameGoldPerHour.ToString() );
		
		_info6.text = ss;
		
		ss = game_global._string.UiString ( "041" );
		ss = ss.Replace ("%d" , ( PlayerData.Lv + 1).ToString() );
		
		_info2_1.text = ss;		
		
		ss = game_global._string.UiString ( "042" );
		ss = ss.Replace ("%d" , PlayerData.LvUpNeedExp.ToString() );
		
		_info2_2.text = ss;
		
		ss = game_global._string.UiString ( "043" );
		float att = PlayerData.LvUpNeedHour;
		float treal = ( att - (int)att ) * 100f;
		int hh = (int)att;
		int mm = (int)( treal * 60f / 100f);
		if( hh == 0 && mm == 0 )
			mm = 1;
		ss = string.Format ( ss , hh , mm);
		_info2_3.text = ss;
	}
}
