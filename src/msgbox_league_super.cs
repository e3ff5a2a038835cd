/*
 * Shows the brigade league window. It picks the current stage of the league schedule from server
 * time, fills the title and info labels, and shows the join and report buttons that fit that
 * stage. Start sets the fixed texts once and then calls update_update. update_update runs again
 * whenever the 067_020 or 067_030 reply puts a new RNet_BrigadePVP into _src. The Isnpire flow
 * runs through ButtonIsnpire, the 067_040 reply, a confirm box, _isnpire_save and then the 067_030
 * reply. Round reports are fetched through 067_050 and open in a report box.
 */
using UnityEngine;

public class msgbox_league_super : msgbox_base {
	/// <summary>
	/// League state the window renders. It must be set before Start runs, and the 067_020 and
	/// 067_030 replies replace it.
	/// </summary>
	public RNet_BrigadePVP _src;
    /// <summary>
    /// Stage chosen by Schedule(), or null once no stage is running. It is compared by reference
    /// with the fields of _src.Schedule to choose texts and buttons.
    /// </summary>
    private DataType.RSchedule_Data _curSchedule;

    public msgbox_league_super()
    {
    }

    /// <summary>
    /// Returns false only during the 20:00–20:59 server hour from Tuesday to Saturday (DayOfWeek
    /// 2–6). Every other hour, and all of Sunday (0) and Monday (1), gives true. When false, Start
    /// appends text 2755 and update_update hides Join_button.
    /// </summary>
    private bool IsTimeIsnpire()
    {
        if (PlayerData.Init().ServerTime.Hour < 20)
            return true;
        if (PlayerData.Init().ServerTime.Hour >= 21)
            return true;
        if ((int)PlayerData.Init().ServerTime.DayOfWeek <= 1)
            return true;
        return false;
    }

    /// <summary>
    /// Builds a weekday-plus-time label. The UI string id is 2719 plus the DayOfWeek index, so
    /// Wednesday (3) at 9:05 gives the text of id 2722 followed by " 09:05", because D2 pads hours
    /// and minutes to two digits.
    /// </summary>
    private string TimeString(System.DateTime ts)
    {
        int id = 2719 + (int)ts.DayOfWeek;
        string str1 = game_global._string.UiString(id.ToString());
        string str2 = str1 + " " + ts.Hour.ToString("D2") + ":" + ts.Minute.ToString("D2");
        return str2;
    }

    /// <summary>
    /// A stage counts as current while server time is before its _End. Its start time is not
    /// checked, and a null stage never counts.
    /// </summary>
    private bool IsSchedule(DataType.RSchedule_Data rd)
    {
        if (rd == null)
            return false;
        if (PlayerData.Init().ServerTime < rd._End)
            return true;
        return false;
    }

    /// <summary>
    /// Checks the stages in fixed order and returns the first one that has not ended, so the
    /// earliest unfinished stage wins even if a later stage has not ended either. Returns null when
    /// every stage is null or past.
    /// </summary>
    private DataType.RSchedule_Data Schedule()
    {
        if (IsSchedule(_src.Schedule.SignUp))
            return _src.Schedule.SignUp;
        if (IsSchedule(_src.Schedule._Wait))
            return _src.Schedule._Wait;
        if (IsSchedule(_src.Schedule._16))
            return _src.Schedule._16;
        if (IsSchedule(_src.Schedule._8))
            return _src.Schedule._8;
        if (IsSchedule(_src.Schedule._4))
            return _src.Schedule._4;
        if (IsSchedule(_src.Schedule._2))
            return _src.Schedule._2;
        return null;
    }

    private void Start()
    {
        // Start uses this value for the one-time texts. update_update recomputes it, because time
        // may have moved on by then.
        _curSchedule = Schedule();
        UIButton button = base.transform.FindChild("X_BT").GetComponent<UIButton>();
        UIEventListener.Get(button.gameObject).onClick = ButtonClose;

        UILabel label = base.transform.FindChild("Title_base 1").FindChild("title_Label").GetComponent<UILabel>();
        label.text = game_global._string.UiString("2711");

        // Template 2718 takes the stage name (strings 2712–2717) in its placeholder. If no stage
        // matches, the template is shown unformatted.
        string content = game_global._string.UiString("2718");
        if (_curSchedule == _src.Schedule.SignUp)
            content = string.Format(content, game_global._string.UiString("2712"));
        if (_curSchedule == _src.Schedule._Wait)
            content = string.Format(content, game_global._string.UiString("2713"));
        if (_curSchedule == _src.Schedule._16)
            content = string.Format(content, game_global._string.UiString("2714"));
        if (_curSchedule == _src.Schedule._8)
            content = string.Format(content, game_global._string.UiString("2715"));
        if (_curSchedule == _src.Schedule._4)
            content = string.Format(content, game_global._string.UiString("2716"));
        if (_curSchedule == _src.Schedule._2)
            content = string.Format(content, game_global._string.UiString("2717"));
        // This text is appended before the IsOpen check, so when the league is closed it is
        // replaced along with the stage name.
        if(IsTimeIsnpire() == false)
            content += game_global._string.UiString("2755");
        if (_src.IsOpen == false)
        {
            content = game_global._string.UiString("2746");
        }
        label = base.transform.FindChild("INFO_01").FindChild("Game_name").GetComponent<UILabel>();
        label.text = content;

        // The per-stage hints 2756–2761 replace the default 2726 only while the league is open. An
        // open league with no current stage keeps 2726, and a closed league shows an empty label.
        content = game_global._string.UiString("2726");
        if (_src.IsOpen == true)
        {
            if (_curSchedule == _src.Schedule.SignUp)
                content = game_global._string.UiString("2756");
            if (_curSchedule == _src.Schedule._Wait)
                content = game_global._string.UiString("2757");
            if (_curSchedule == _src.Schedule._16)
                content = game_global._string.UiString("2758");
            if (_curSchedule == _src.Schedule._8)
                content = game_global._string.UiString("2759");
            if (_curSchedule == _src.Schedule._4)
                content = game_global._string.UiString("2760");
            if (_curSchedule == _src.Schedule._2)
                content = game_global._string.UiString("2761");
        }
        else
            content = string.Empty;
        label = base.transform.FindChild("INFO_01").FindChild("item_info_1").GetComponent<UILabel>();
        label.text = content;

        content = game_global._string.UiString("2727");
        content = game_global.update_new_line(content);
        label = base.transform.FindChild("INFO_01").FindChild("game_01").FindChild("Sprite_1").FindChild("info_1").GetComponent<UILabel>();
        label.text = content;

        content = game_global._string.UiString("2728");
        content = game_global.update_new_line(content);
        label = base.transform.FindChild("INFO_01").FindChild("game_02").FindChild("Sprite_2").FindChild("info_2").GetComponent<UILabel>();
        label.text = content;
        // Button state and the INFO_02 text are set last, through the same routine that runs after
        // the server replies. The INFO_01 texts above are not refreshed there.
        update_update();
    }

    /// <summary>
    /// Hides all five buttons first so that each stage handler only turns on the ones it needs. It
    /// then dispatches on the open flag and the current stage. Later-round handlers chain down to
    /// earlier ones, so during the 4 stage the report buttons for rounds 4, 8 and 16 are shown and
    /// the wait logic runs last.
    /// </summary>
    private void update_update()
    {
        base.transform.FindChild("Join_button").gameObject.SetActive(false);
        base.transform.FindChild("Save_button_1").gameObject.SetActive(false);
        base.transform.FindChild("Save_button_2").gameObject.SetActive(false);
        base.transform.FindChild("Save_button_3").gameObject.SetActive(false);
        base.transform.FindChild("Save_button_4").gameObject.SetActive(false);
        _curSchedule = Schedule();

        if(_src.IsOpen == false)
        {
            _update_schedule_notOpen();
        }
        else
        {
            if (_curSchedule == _src.Schedule.SignUp)
                _update_schedule_signup();
            else if (_curSchedule == _src.Schedule._Wait)
                _update_schedule_wait();
            else if (_curSchedule == _src.Schedule._16)
                _update_schedule_16();
            else if (_curSchedule == _src.Schedule._8)
                _update_schedule_8();
            else if (_curSchedule == _src.Schedule._4)
                _update_schedule_4();
            else if (_curSchedule == _src.Schedule._2)
                _update_schedule_2();
        }
        // Runs after the stage handler so that it overrides any Join_button the handler showed.
        if(IsTimeIsnpire() == false)
        {
            base.transform.FindChild("Join_button").gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Closed league: shows text 2734 and all four report buttons, so the report of every round
    /// stays reachable.
    /// </summary>
    private void _update_schedule_notOpen()
    {
        string content = game_global._string.UiString("2734");
        content = game_global.update_new_line(content);
        UILabel label = base.transform.FindChild("INFO_02").FindChild("item_info_1").GetComponent<UILabel>();
        label.text = content;

        GameObject button = base.transform.FindChild("Save_button_1").gameObject;
        button.SetActive(true);
        UIEventListener.Get(button).onClick = this.ButtonReport16;

        button = base.transform.FindChild("Save_button_2").gameObject;
        button.SetActive(true);
        UIEventListener.Get(button).onClick = this.ButtonReport8;

        button = base.transform.FindChild("Save_button_3").gameObject;
        button.SetActive(true);
        UIEventListener.Get(button).onClick = this.ButtonReport4;

        button = base.transform.FindChild("Save_button_4").gameObject;
        button.SetActive(true);
        UIEventListener.Get(button).onClick = this.ButtonReport2;
    }

    /// <summary>
    /// Handles three cases. A player already signed up sees text 2729 filled with InspireMaxHP and
    /// InspireMaxDMG, and the button becomes the Isnpire action. A player not signed up whose
    /// brigade level is 2 or higher sees 2732 and a sign-up button. Everyone else sees 2730, with
    /// the button hidden.
    /// </summary>
    private void _update_schedule_signup()
    {
        UIButton button = base.transform.FindChild("Join_button").GetComponent<UIButton>();
        button.gameObject.SetActive(true);
        UILabel label = base.transform.FindChild("INFO_02").FindChild("item_info_1").GetComponent<UILabel>();
        string content;

        if (_src.IsSignUp == true)
        {
            content = game_global._string.UiString("2729");
            content = string.Format(content, _src.InspireMaxHP, _src.InspireMaxDMG);
            content = game_global.update_new_line(content);
            label.text = content;

            label = button.FindChild("Join_Label").GetComponent<UILabel>();
            label.text = game_global._string.UiString("2735");
            UIEventListener.Get(button.gameObject).onClick = this.ButtonIsnpire;
        }
        else if (PlayerData.BrigadeInfo.Lv >= 2)
        {
            content = game_global._string.UiString("2732");
            label.text = content;
            label = button.FindChild("Join_Label").GetComponent<UILabel>();
            label.text = game_global._string.UiString("2733");
            UIEventListener.Get(button.gameObject).onClick = this.ButtonSign;
        }
        else
        {
            content = game_global._string.UiString("2730");
            label.text = content;
            button.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Sets Join_button to the Isnpire action first. It hides the button again unless the player is
    /// both signed up and IsRunGame is set. In that case text 2729 with the two maxima is shown;
    /// otherwise text 2734 is shown.
    /// </summary>
    private void _update_schedule_wait()
    {
        UIButton button = base.transform.FindChild("Join_button").GetComponent<UIButton>();
        button.gameObject.SetActive(true);
        UILabel label = button.FindChild("Join_Label").GetComponent<UILabel>();
        label.text = game_global._string.UiString("2735");
        UIEventListener.Get(button.gameObject).onClick = this.ButtonIsnpire;

        label = base.transform.FindChild("INFO_02").FindChild("item_info_1").GetComponent<UILabel>();
        string content;
        if (_src.IsSignUp == true && _src.IsRunGame == true)
        {
            content = game_global._string.UiString("2729");
            content = string.Format(content, _src.InspireMaxHP, _src.InspireMaxDMG);
            content = game_global.update_new_line(content);
            label.text = content;
        }
        else
        {
            content = game_global._string.UiString("2734");
            content = game_global.update_new_line(content);
            label.text = content;
            button.gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// Each round handler shows its own report button and then calls the handler of the previous
    /// round, ending in _update_schedule_wait. For example, _update_schedule_2 ends up showing
    /// Save_button_4, 3, 2 and 1.
    /// </summary>
    private void _update_schedule_16()
    {
        UIButton button = base.transform.FindChild("Save_button_1").GetComponent<UIButton>();
        button.gameObject.SetActive(true);
        UIEventListener.Get(button.gameObject).onClick = this.ButtonReport16;
        _update_schedule_wait();
    }
    private void _update_schedule_8()
    {
        UIButton button = base.transform.FindChild("Save_button_2").GetComponent<UIButton>();
        button.gameObject.SetActive(true);
        UIEventListener.Get(button.gameObject).onClick = this.ButtonReport8;
        _update_schedule_16();
    }
    private void _update_schedule_4()
    {
        UIButton button = base.transform.FindChild("Save_button_3").GetComponent<UIButton>();
        button.gameObject.SetActive(true);
        UIEventListener.Get(button.gameObject).onClick = this.ButtonReport4;
        _update_schedule_8();
    }
    private void _update_schedule_2()
    {
        UIButton button = base.transform.FindChild("Save_button_4").GetComponent<UIButton>();
        button.gameObject.SetActive(true);
        UIEventListener.Get(button.gameObject).onClick = this.ButtonReport2;
        _update_schedule_4();
    }

    /// <summary>
    /// Report requests pass a round index: 1 for round 16, 2 for 8, 3 for 4 and 4 for 2. All of
    /// them are answered by _on_067_050.
    /// </summary>
    private void ButtonReport2(GameObject button)
    {
        NetManage.Init().SendMsg_067_050(this._on_067_050, 4);
    }
    private void ButtonReport4(GameObject button)
    {
        NetManage.Init().SendMsg_067_050(this._on_067_050, 3);
    }
    private void ButtonReport8(GameObject button)
    {
        NetManage.Init().SendMsg_067_050(this._on_067_050, 2);
    }
    private void ButtonReport16(GameObject button)
    {
        NetManage.Init().SendMsg_067_050(this._on_067_050, 1);
    }

    /// <summary>
    /// A nonzero result is ignored. On success the reply is cast to the report data and handed to a
    /// new report box opened over this one.
    /// </summary>
    private void _on_067_050(int res, object o)
    {
        if (res != 0)
            return;
        DataType.RBrigadePvpReportS rd = (DataType.RBrigadePvpReportS)o;
        msgbox_base msg = UI_Msgbox.MsgBox_Report(this);
        msg.GetComponent<msgbox_report>()._rp2 = rd;
    }

    /// <summary>
    /// Sign-up reply: shows log 102, takes the returned league state and reruns update_update so
    /// the buttons match the new state.
    /// </summary>
    private void _on_067_020(int res, object o)
    {
        if (res != 0)
            return;
        string text = game_global._string.Flog("102");
        game_global.fast_log(text, 0f, 1f, 0f);
        _src = (RNet_BrigadePVP)o;
        update_update();
    }
    /// <summary>
    /// Reply to the Isnpire query. If data[0] is nonzero, text 2736.1 is filled with data[0];
    /// otherwise 2736.2 is filled with data[1], which must then exist. The talk box's confirm
    /// callback, _isnpire_save, sends the 067_030 request.
    /// </summary>
    private void _on_067_040(int res, object o)
    {
        if (res != 0)
            return;
        int[] data = (int[])o;
        string content;
        if (data[0] != 0)
        {
            content = game_global._string.UiString("2736.1");
            content = game_global.update_new_line(content);
            content = string.Format(content, data[0]);
        }
        else
        {
            content = game_global._string.UiString("2736.2");
            content = game_global.update_new_line(content);
            content = string.Format(content, data[1]);
        }
        UI_Msgbox.MsgBox_Talk(this, null, content, this._isnpire_save);
    }
    /// <summary>
    /// Replaces _src with the state returned after the 067_030 request and refreshes the buttons.
    /// </summary>
    private void _on_067_030(int res, object o)
    {
        if (res != 0)
            return;

        _src = (RNet_BrigadePVP)o;
        update_update();
    }

    private void _isnpire_save()
    {
        NetManage.Init().SendMsg_067_030(this._on_067_030);
    }

    /// <summary>
    /// Needs at least 100 Cash. Below that it shows log 078 and sends nothing. The 067_030 request
    /// goes out only after the player confirms the box opened by the 067_040 reply.
    /// </summary>
    private void ButtonIsnpire(GameObject button)
    {
        if (PlayerData.Cash < 100)
        {
            string text = game_global._string.Flog("078");
            game_global.fast_log(text, 1f, 0f, 0f);
            return;
        }
        NetManage.Init().SendMsg_067_040(this._on_067_040);
        
    }

    /// <summary>
    /// Sign-up is allowed only when LengueLeader or LengueSub is true. The non-short-circuit |
    /// calls both checks. Any other player gets log 101.
    /// </summary>
    private void ButtonSign(GameObject button)
    {
        bool isSub = game_data.LengueLeader() | game_data.LengueSub();
        if (!isSub)
        {
            string text = game_global._string.Flog("101");
            game_global.fast_log(text, 1f, 0f, 0f);
            return;
        }
        NetManage.Init().SendMsg_067_020(this._on_067_020);
        
    }

	private void Update () {

	}
}
