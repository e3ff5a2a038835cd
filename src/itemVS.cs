/*
 * A list row that sums up one battle report: a mail battle report in _rps or a brigade PvP report
 * in _rp2. It shows both team names and win/lose markers for the left and right sides. Start wires
 * the info button and fills the row from whichever report is set. Clicking opens a report-list box
 * under _parent and gives it the same report object. Both fields must be assigned before Start,
 * since they are only read there and in the click handler.
 */
using UnityEngine;

public class itemVS : itemBase {
	public DataType.RMail_BattleReport _rps;
	public DataType.RBrigadePvpReport _rp2;
	public msgbox_report _parent;
	
	// Use this for initialization
	void Start () {
		UIButton tmpbt = transform.FindChild("UI_INFO_01_button").GetComponent<UIButton>();
		UIEventListener.Get(tmpbt.gameObject).onClick = ButtonView;
		// If both reports are set, both inits run and the _rp2 one writes the shared labels last.
		if (_rps!=null){
			_init_rps();
		}
		if (_rp2!=null){
			_init_rp2();	
		}
	}
	
	void _init_rp2(){
		// Format string taking the brigade name as {0} and the inspire time as {1}. It is used
		// only when the time is nonzero.
		string arg1 = game_global._string.UiString("2748");
		// 沒有隊長的隊伍, 鼓舞時間為0
		if (_rp2.ATeam.Leader==0){
			// This changes the report object itself, so the renamed team also shows in the list
			// box that ButtonView opens with the same object.
			_rp2.ATeam.BrigadeName = game_global._string.UiString("2749");
			_rp2.ATeam.InspireTime = 0;
		}
		if (_rp2.BTeam.Leader==0){
			_rp2.BTeam.BrigadeName = game_global._string.UiString("2749");
			_rp2.BTeam.InspireTime = 0;
		}
		
		UILabel tmpla = transform.FindChild("Team_Label_1").GetComponent<UILabel>();
		// For example, InspireTime 3 shows the formatted name-and-time text, while 0 shows the
		// bare brigade name.
		if (_rp2.ATeam.InspireTime!=0 ){
			tmpla.text = string.Format(arg1, _rp2.ATeam.BrigadeName, _rp2.ATeam.InspireTime);
		}else{
			tmpla.text = _rp2.ATeam.BrigadeName;
		}
		tmpla = transform.FindChild("Team_Label_2").GetComponent<UILabel>();
		if (_rp2.BTeam.InspireTime!=0){
			tmpla.text = string.Format(arg1, _rp2.BTeam.BrigadeName, _rp2.BTeam.InspireTime);
		}else{
			tmpla.text = _rp2.BTeam.BrigadeName;
		}
		// Any Winner value other than 0 or 2 toggles nothing, so the markers stay in their prefab
		// state.
		if (_rp2.Winner==0){ // 平手
			transform.FindChild("Win_lost").FindChild("Win").gameObject.SetActive(false);
			transform.FindChild("Win_lost").FindChild("win_Label").gameObject.SetActive(false);
			transform.FindChild("Win_lost").FindChild("lost").gameObject.SetActive(false);
			transform.FindChild("Win_lost").FindChild("lost_Label").gameObject.SetActive(false);
			transform.FindChild("Win_lost (1)").FindChild("Win").gameObject.SetActive(false);
			transform.FindChild("Win_lost (1)").FindChild("win_Label").gameObject.SetActive(false);
			transform.FindChild("Win_lost (1)").FindChild("lost").gameObject.SetActive(false);
			transform.FindChild("Win_lost (1)").FindChild("lost_Label").gameObject.SetActive(false);
		}
		if (_rp2.Winner==2){ // 右方勝利
			transform.FindChild("Win_lost").FindChild("Win").gameObject.SetActive(false);
			transform.FindChild("Win_lost").FindChild("win_Label").gameObject.SetActive(false);
			transform.FindChild("Win_lost").FindChild("lost").gameObject.SetActive(true);
			transform.FindChild("Win_lost").FindChild("lost_Label").gameObject.SetActive(true);
			transform.FindChild("Win_lost (1)").FindChild("Win").gameObject.SetActive(true);
			transform.FindChild("Win_lost (1)").FindChild("win_Label").gameObject.SetActive(true);
			transform.FindChild("Win_lost (1)").FindChild("lost").gameObject.SetActive(false);
			transform.FindChild("Win_lost (1)").FindChild("lost_Label").gameObject.SetActive(false);
		}
		
		
	}
	
	void _init_rps(){
		
		UILabel tmpla = transform.FindChild("Team_Label_1").GetComponent<UILabel>();
		tmpla.text = game_data.TeamName(_rps.ATeam);
		tmpla = transform.FindChild("Team_Label_2").GetComponent<UILabel>();
		tmpla.text = game_data.TeamName(_rps.BTeam);
		
		// When AWin is true nothing is toggled and the prefab's default markers show. Unlike
		// _init_rp2, there is no tie case here.
		if (!_rps.AWin){ // 右方勝利
			transform.FindChild("Win_lost").FindChild("Win").gameObject.SetActive(false);
			transform.FindChild("Win_lost").FindChild("win_Label").gameObject.SetActive(false);
			transform.FindChild("Win_lost").FindChild("lost").gameObject.SetActive(true);
			transform.FindChild("Win_lost").FindChild("lost_Label").gameObject.SetActive(true);
			transform.FindChild("Win_lost (1)").FindChild("Win").gameObject.SetActive(true);
			transform.FindChild("Win_lost (1)").FindChild("win_Label").gameObject.SetActive(true);
			transform.FindChild("Win_lost (1)").FindChild("lost").gameObject.SetActive(false);
			transform.FindChild("Win_lost (1)").FindChild("lost_Label").gameObject.SetActive(false);
		}
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	/// <summary>
	/// If both reports are set, two list boxes open, one for each report.
	/// </summary>
	void ButtonView(GameObject button){
		msgbox_base tmpmb;
		if (_rps!=null){
			tmpmb = UI_Msgbox.MsgBox_ReportList(_parent);
			tmpmb.GetComponent<msgbox_vs_list>()._rps = _rps;
		}
		if (_rp2!=null){
			tmpmb = UI_Msgbox.MsgBox_ReportList(_parent);
			tmpmb.GetComponent<msgbox_vs_list>()._rp2 = _rp2;
		}
		
	}
}
