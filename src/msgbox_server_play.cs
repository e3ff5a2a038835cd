/*
 * Drives a timed battle panel: a static schedule of thirteen rounds, each with a ready phase and a
 * fight phase, is checked against the server clock once a second to find the active round and show
 * a countdown to the end of its phase. Every sixty seconds while a round is active, and after
 * either map button's confirmation dialog is accepted, a status request is sent. Its reply
 * recolours the city, fills the three tank panels and the win counts, and shows the map buttons
 * only during a ready phase with EnterWar false. Button handlers check VIP level, power and cash
 * before anything is sent.
 */
using UnityEngine;
using System;

public class msgbox_server_play : msgbox_base
{
    /// <summary>
    /// Schedule shared by every instance of this panel; the first Start builds it and Update reads
    /// it each second.
    /// </summary>
    static RoundAll                 _fTable;

    /// <summary>
    /// Three tank panels, each tied to an occupation number from 1 to 3; they are filled from the
    /// status reply in array order.
    /// </summary>
    private BattleLocal[]           _loc;
    /// <summary>
    /// True while the chat box is visible, false while the detail box is; only switch_chat changes
    /// it.
    /// </summary>
    private bool                    _on_chat;

    /// <summary>
    /// Set by the map button handlers and read later by _add_continue, so the button pressed last
    /// before confirming decides the flag sent to the server.
    /// </summary>
    private bool                    _autoFight;

    /// <summary>
    /// Round found on the last one-second tick, or null between rounds; its curr field tells which
    /// phase is active.
    /// </summary>
    private Round                   _currRound;

    /// <summary>
    /// Time.time of the last processed tick, used to run Update's work at most once a second.
    /// </summary>
    private float                   _lastTick;
    /// <summary>
    /// Time.time of the last status request; Start sets it to -60 so the first tick that finds a
    /// round sends one at once.
    /// </summary>
    private float                   _lastDetail;

    //-------------------------------------------
    class ATime 
    {
        public int h;
        public int m;

        //---
        public int toInt()
        {
            // Minutes since midnight, e.g. 9:50 gives 590.
            return (h * 60) + m;
        }
    }

    //-------------------------------------------
    class Round
    {
        public ATimeRange ready;
        public ATimeRange fight;

        /// <summary>
        /// Each round keeps its index for GetString and gives its two phases the label prefixes
        /// that specString puts before the countdown.
        /// </summary>
        public Round(int n)
        {
            _index          = n;
            ready           = new ATimeRange();
            ready._str      = game_global._string.Flog("314");

            fight           = new ATimeRange();
            fight._str      = game_global._string.Flog("315");

        }

        //------
        private int     _index;

        /// <summary>
        /// Set by RoundAll.GetRound to either ready or fight by reference; callers compare it
        /// against those fields to learn the phase.
        /// </summary>
        public ATimeRange   curr;
        public string GetString()
        {
            // The label key is 301 plus the index, so round 3 reads key "304".
            return game_global._string.Flog((301 + _index).ToString());
        }
    }

    //-------------------------------------------
    class ATimeRange
    {
        public ATime start;
        public ATime end;

        //-------
        public string _str;

        /// <summary>
        /// A start hour greater than the end hour marks a window that crosses midnight, which
        /// is_range and specString both check.
        /// </summary>
        public void set(int start_h , int start_m , int end_h , int end_m)
        {
            start   = new ATime();
            start.h = start_h;
            start.m = start_m;

            end     = new ATime();
            end.h   = end_h;
            end.m   = end_m; 
        }

        //---
        public bool is_range(int h , int m , int sec)
        {
            // Half-open test in whole minutes: start included, end excluded, seconds not
            // considered. For a window that wraps midnight the end moves one day later, and a
            // current hour at or below the end hour counts as the next day. Example 22:50 to 9:50:
            // at 23:00 now is 1380, inside 1370..2030; at 05:00 now becomes 1740, inside; at 09:55
            // now becomes 2035, outside.
            int     start_base  = start.toInt();
            int     now         = (h * 60) + m;
            int     end_base    = end.toInt();

            //--- after 00:00
            if(start.h > end.h)
            {
                end_base += 24 * 60;

                if(end.h >= h)
                {
                    now  += 24 * 60;
                }
            }

            return (now >= start_base) && (now < end_base);
        }

        public string specString()
        {
            // Counts seconds from the server clock to the end of this phase; only the end time is
            // used.
            int             end_sec         = ((end.h * 60) + end.m) * 60;
            DateTime        now             = PlayerData.Init().ServerTime;
            int             now_base        = ((now.Hour * 60) + now.Minute) * 60 + now.Second;
            int             rest_time       = end_sec - now_base;

            // A wrapped window whose end lies past midnight gets one day added. Example end 9:50
            // at 23:00:00: 35400 - 82800 = -47400, plus 86400 gives 39000 seconds, shown as
            // 650:00.
            if(rest_time < 0 && start.h > end.h)
            {
                rest_time   += 24 * 60 * 60;
            }

            // Any other end already passed shows zero rather than a negative time.
            if(rest_time < 0)
            {
                rest_time   = 0;
            }

            // Minutes are not split into hours, so long waits show three-digit minutes; padding
            // only fills up to two digits.
            int     min     = rest_time /60;
            int     sec     = rest_time % 60;

            string  strMin = min.ToString().PadLeft(2, '0');
            string  strSec = sec.ToString().PadLeft(2, '0');

            return string.Format("{0} {1}:{2}",_str,strMin,strSec);
        }
    }

    //-------------------------------------------
    private class RoundAll
    {
        /// <summary>
        /// Thirteen rounds in schedule order; GetRound returns the first one with a matching phase.
        /// </summary>
        private Round[]         _round;

        //--- 
        public RoundAll()
        {
            // Round 0 is ready from 22:50 to 9:50 across midnight and fights 9:51 to 10:00; rounds
            // 1 to 12 each take one hour from 10:00 to 22:00, ready for the first fifty minutes
            // and fighting from minute 51 to the next hour. No window covers 22:00 to 22:49 or the
            // minute at :50 of each hour from 9:50 to 21:50, so GetRound returns null then.
            _round = new Round[13];
            int i = 0;
            _round[i]   = new Round(i);
            _round[i].ready.set(22, 50, 9, 50);
            _round[i].fight.set(9, 51, 10, 0);
            ++i;

            _round[i]   = new Round(i);
            _round[i].ready.set(10, 0, 10, 50);
            _round[i].fight.set(10, 51, 11, 0);
            ++i;

            _round[i]   = new Round(i);
            _round[i].ready.set(11, 0, 11, 50);
            _round[i].fight.set(11, 51, 12, 0);
            ++i;

            _round[i]   = new Round(i);
            _round[i].ready.set(12, 0, 12, 50);
            _round[i].fight.set(12, 51, 13, 0);
            ++i;

            _round[i]   = new Round(i);
            _round[i].ready.set(13, 0, 13, 50);
            _round[i].fight.set(13, 51, 14, 0);
            ++i;

            _round[i]   = new Round(i);
            _round[i].ready.set(14, 0, 14, 50);
            _round[i].fight.set(14, 51, 15, 0);
            ++i;

            _round[i]   = new Round(i);
            _round[i].ready.set(15, 0, 15, 50);
            _round[i].fight.set(15, 51, 16, 0);
            ++i;

            _round[i]   = new Round(i);
            _round[i].ready.set(16, 0, 16, 50);
            _round[i].fight.set(16, 51, 17, 0);
            ++i;

            _round[i]   = new Round(i);
            _round[i].ready.set(17, 0, 17, 50);
            _round[i].fight.set(17, 51, 18, 0);
            ++i;

            _round[i]   = new Round(i);
            _round[i].ready.set(18, 0, 18, 50);
            _round[i].fight.set(18, 51, 19, 0);
            ++i;

            _round[i]   = new Round(i);
            _round[i].ready.set(19, 0, 19, 50);
            _round[i].fight.set(19, 51, 20, 0);
            ++i;

            _round[i]   = new Round(i);
            _round[i].ready.set(20, 0, 20, 50);
            _round[i].fight.set(20, 51, 21, 0);
            ++i;

            _round[i]   = new Round(i);
            _round[i].ready.set(21, 0, 21, 50);
            _round[i].fight.set(21, 51, 22, 0);
            ++i;
        }

        //---
        public Round GetRound()
        {
            // Checks ready before fight in each round and stores the matching phase in that
            // round's curr before returning it; the Round objects are shared, so curr keeps its
            // value between calls.
            Round           r;
            DateTime        now   = PlayerData.Init().ServerTime;
            int             h       = now.Hour;
            int             m       = now.Minute;
            int             s       = now.Second;

            int             i;
            for(i = 0 ; i < _round.Length ; ++i) 
            {
                r       = _round[i];

                if(r.ready.is_range(h,m,s))
                {
                    r.curr  = r.ready;
                    return r;
                }

                if(r.fight.is_range(h,m,s))
                {
                    r.curr  = r.fight;
                    return r;
                }
            } 
          
            // Null when the clock falls in a gap; callers must handle it.
            return null; 
        }
    }

    //-------------------------------------------
    // UI 
    //-------------------------------------------
    private void Start()
    {
        // The table is static, so only the first panel builds it and later panels reuse it.
        if(_fTable == null)
        {
            _fTable         = new RoundAll();
        }

        UIButton btn        = transform.FindChild("X_BT").GetComponent<UIButton>();
        UIEventListener.Get(btn.gameObject).onClick = (ButtonClose);


        //--- title
        UILabel lb          = transform.FindChild("Title_base 1").FindChild("title_Label").GetComponent<UILabel>();
        lb.text             = game_global._string.Flog("300");

        Transform bt;

        bt                  = transform.FindChild("CHAT_BASE").FindChild("UI_name_button");
        UIEventListener.Get(bt.gameObject).onClick = (ButtonCelebrity);

        bt                  = transform.FindChild("CHAT_BASE").FindChild("UI_over_button");
        UIEventListener.Get(bt.gameObject).onClick = (ButtonPower);

        bt                  = transform.FindChild("map_button");
        UIEventListener.Get(bt.gameObject).onClick = (ButtonAdd);

        bt                  = transform.FindChild("map_fight");
        UIEventListener.Get(bt.gameObject).onClick = (ButtonAuto);

        bt                  = transform.FindChild("map_fight set");
        UIEventListener.Get(bt.gameObject).onClick = (ButtonTeam);

        bt                  = transform.FindChild("UI_chat_button");
        UIEventListener.Get(bt.gameObject).onClick = (ButtonChat);

        //--- tank
        _loc                = new BattleLocal[3];

        // Array order must match the order of rnet.Occupation in the reply; the first slot uses
        // Tank02 and the second Tank01.
        _loc[0]             = new BattleLocal();
        _loc[0].transform   = transform.FindChild("Tank02");
        _loc[0]._occ        = 1;

        _loc[1]             = new BattleLocal();
        _loc[1].transform   = transform.FindChild("Tank01");
        _loc[1]._occ        = 2;

        _loc[2]             = new BattleLocal();
        _loc[2].transform   = transform.FindChild("Tank03");
        _loc[2]._occ        = 3;

        //--- chat
        _on_chat            = true;
        _lastDetail         = -60.0f;

        // _on_chat starts true, so this first toggle leaves the detail box showing and the chat
        // box hidden.
        switch_chat();
    }

    //--- UI Chat << --> detail 
    private void switch_chat()
    {
        // Flips the flag, then shows exactly one of the two boxes.
        _on_chat = !_on_chat;

        GameObject chat     = transform.FindChild("CHAT_BASE").FindChild("Text_Box_chat").gameObject;
        GameObject detail   = transform.FindChild("CHAT_BASE").FindChild("Text_Box_detail").gameObject;

        chat.SetActive(_on_chat);
        detail.SetActive(!_on_chat);
    }

    //--- 
    private void ButtonChat(GameObject button)
    {
        switch_chat();
    }

    //--- 
    private void ButtonTeam(GameObject button)
    {
        // Does nothing between rounds; during a fight phase it shows a message instead, so the
        // team panel opens only in a ready phase.
        if(_currRound == null)
        {
            return;
        }

        if(_currRound.curr == _currRound.fight)
        {
            string          strMsg  = game_global._string.Flog("326");
            game_global.fast_log(strMsg, 1.0f, 0f, 0f);
            return;
        }

        UI_Msgbox.MsgBox_ServerTeam(this);
    }

    //---
    private void ButtonAuto(GameObject button)
    {
        // Checks run in order, VIP level and then power of at least 10000; the first failure shows
        // its message and stops.
        if(PlayerData.VIP == 0)
        {
            string          strMsg = game_global._string.Flog("325");
            game_global.fast_log(strMsg, 1.0f, 0f, 0f);
            return;
        }
 
        if(PlayerData.Power < 10000)
        {
            string          strMsg = game_global._string.Flog("322");
            game_global.fast_log(strMsg, 1.0f, 0f, 0f); 
            return;
        }

        // The flag is read when the dialog is confirmed, not now.
        _autoFight          = true;

        string              strConfig;
        strConfig           = game_global._string.Flog("323.1");
        // The dialog text shows the cost from must_gold; _add_continue reads it again on confirm.
        strConfig           = string.Format(strConfig,must_gold());

        UI_Msgbox.MsgBox_Talk((msgbox_base)this,null,strConfig,_add_continue);
    }

    //---
    private void ButtonAdd(GameObject button)
    {
        // Same power floor as ButtonAuto but with no VIP check, and it clears the auto flag.
        if(PlayerData.Power < 10000)
        {
            string          strMsg = game_global._string.Flog("322");
            game_global.fast_log(strMsg, 1.0f, 0f, 0f); 
            return;
        }

        _autoFight          = false;

        string              strConfig;
        strConfig           = game_global._string.Flog("323");
        strConfig           = string.Format(strConfig,must_gold());

        UI_Msgbox.MsgBox_Talk((msgbox_base)this,null,strConfig,_add_continue);
    }

    int must_gold()
    {
        // Read from Base_Main on each call, so the dialog and the confirm check each see the table
        // value at their own time.
        return  Base_Main.Data(242).N2;
    }

    private void _add_continue()
    {
        string          strMsg;

        int gold        = must_gold();
        // Cash is checked only on confirm; if it is too low a message is shown and nothing is
        // sent.
        if(gold > PlayerData.Cash)
        {
            strMsg      = game_global._string.UiString("321");
            game_global.fast_log(strMsg, 1.0f, 0f, 0f);
            return;
        }

        strMsg          = game_global._string.Flog("324");
        game_global.fast_log(strMsg, 0f , 1.0f , 0f);

        // The reply goes to _on_080_050, the same handler as the periodic status request, so the
        // whole panel redraws from it.
        NetManage.Init().SendMsg_080_040(_on_080_050,_autoFight);
    }

    //---
    private void ButtonPower(GameObject button)
    {
 
    }

    //---
    private void ButtonCelebrity(GameObject button)
    {

    }

    private void _on_080_050(int res , object o)
    {
        // Treats the reply object as RNet_CrossServerBattle and rebuilds the status view from it.
        RNet_CrossServerBattle rnet         = (RNet_CrossServerBattle)o;

        UILabel         ctl_info;

        ctl_info            = transform.FindChild("CHAT_BASE").FindChild("UI_Place").FindChild("P_Label").GetComponent<UILabel>();
        // Uses the round from the last Update tick; if there is none, the place label keeps its
        // old text.
        if(_currRound != null)
        {
            ctl_info.text   = _currRound.GetString();
        }

        UISprite sp_city    = transform.FindChild("City").GetComponent<UISprite>();

        // WinOccupation values 0 to 3 each pick a city tint; any other value leaves the previous
        // colour.
        if(rnet.WinOccupation == 0)
        {
            sp_city.color = new Color(149.0f / 255.0f , 157.0f / 255.0f , 186.0f / 255.0f);
        }

        if(rnet.WinOccupation == 1)
        {
            sp_city.color = new Color(255.0f / 255.0f , 140.0f / 255.0f , 66.0f / 255.0f);
        }

        if(rnet.WinOccupation == 2)
        {
            sp_city.color = new Color(32.0f / 255.0f , 255.0f / 255.0f , 14.0f / 255.0f);
        }

        if(rnet.WinOccupation == 3)
        {
            sp_city.color = new Color(51.0f / 255.0f , 211.0f / 255.0f , 255.0f / 255.0f);
        }

        ctl_info            = transform.FindChild("City").FindChild("Label_2").GetComponent<UILabel>();

        if(rnet.EnterWar)
        {
            ctl_info.text   = string.Empty;
        }
        else
        {
            ctl_info.text   = game_global._string.Flog("316");
        }

        // Reply occupations 0, 1 and 2 go to the panels whose _occ is 1, 2 and 3.
        _loc[0].set(rnet.Occupation[0]);
        _loc[1].set(rnet.Occupation[1]);
        _loc[2].set(rnet.Occupation[2]);

        string          last    = game_global._string.Flog("321");
        // Win counts are formatted in the same order 0, 1, 2.
        last    = string.Format(last,rnet.Occupation[0].WinCount,
                                     rnet.Occupation[1].WinCount,
                                     rnet.Occupation[2].WinCount);

        ctl_info            = transform.FindChild("winner_info").FindChild("info_1").GetComponent<UILabel>();
        ctl_info.text       = last;

        Transform       bt;

        // Both map buttons are hidden first and shown again only when the current phase is ready
        // and EnterWar is false.
        bt                  = transform.FindChild("map_button");
        bt.gameObject.SetActive(false);
        bt                  = transform.FindChild("map_fight");
        bt.gameObject.SetActive(false);

        if(_currRound != null && _currRound.curr == _currRound.ready && !rnet.EnterWar)
        {
            bt                  = transform.FindChild("map_button");
            bt.gameObject.SetActive(true);
            bt                  = transform.FindChild("map_fight");
            bt.gameObject.SetActive(true);
        }
    }
    //-------------------------------------------
    class BattleLocal 
    {
        public Transform            transform;
        /// <summary>
        /// Occupation number compared with PlayerData.Occupation to highlight the player's own
        /// side.
        /// </summary>
        public int                  _occ;

        //---
        public void set(RNet_CrossServerBattle_Occupation lp)
        {
            // update_new_line is applied to the template before TolPower and TrumpText are
            // formatted in.
            string          info    = game_global._string.Flog("317");
            info            = game_global.update_new_line(info);
            info            = string.Format(info,
                                             lp.TolPower,
                                             lp.TrumpText);

            UILabel         ctl     = transform.FindChild("Tank_info_1").GetComponent<UILabel>();
            ctl.text                = info;

            // The player's own occupation gets an orange-yellow label and the others white; the
            // colour is set on each call, so a panel does not keep an old colour.
            if(_occ == PlayerData.Occupation)
            {
                ctl.color   = new Color(1.0f , 198.0f / 255.0f , 0f);
            }
            else
            {
                ctl.color           = new Color(1.0f , 1.0f , 1.0f);
            }

            ctl                     = transform.FindChild("win_lose").FindChild("Label").GetComponent<UILabel>();
            ctl.color               = new Color(1.0f , 1.0f , 1.0f);
            // WinKind 0, 1 and 2 each select a text; any other value keeps the previous text while
            // the colour is still reset to white.
            if(lp.WinKind == 0)
            {
                ctl.text            = game_global._string.Flog("320");
            }

            if(lp.WinKind == 1)
            {
                ctl.text            = game_global._string.Flog("318");
            }

            if(lp.WinKind == 2)
            {
                ctl.text            = game_global._string.Flog("319");
            }

        }

 
    }

    private void Update()
    {
        // Throttle: the rest of Update runs at most once per second of game time.
        if(Time.time - _lastTick < 1.0f)
        {
            return;
        }

        _lastTick   = Time.time;

        UILabel                 ctl;

        //--- current
        _currRound                  = _fTable.GetRound();
        // The round is recomputed every tick, so phase changes appear within a second; in a gap
        // the countdown label is left as it is and no request is sent.
        if(_currRound == null)
        {
            return;
        }

        ctl                         = transform.FindChild("City").FindChild("Label_1").GetComponent<UILabel>();
        ctl.text                    = _currRound.curr.specString();

        // Status is refreshed every 60 seconds, but only while a round is active because of the
        // early return above.
        if(Time.time - _lastDetail >= 60.0f)
        {
            update_detail();
        }
    }

    private void update_detail()
    {
        // The timestamp is set before sending, so ticks while the reply is pending do not send
        // again.
        _lastDetail = Time.time;
        NetManage.Init().SendMsg_080_050(_on_080_050);
    }


}
