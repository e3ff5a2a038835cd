using System;
using CGEngine.Memory;
using GameServer;
using Xunit;

// The battle page: fights the server stand-in computes with the game's GameBattle and the client replays through
// battle_ctrl, the client's own compute (001_025, battle_service), the map box, quick fight, options, statistics, chat.
public class BattleTests
{
    const string ACCOUNT = "92g_guest";   // the sign-in stand-in's account as the talderio SDK names it

    static Account AccountOf(GameClient game)
    {
        return game.Server.Players.FindByName(ACCOUNT);
    }

    // runs frames until the condition holds
    static void Until(GameClient game, Func<bool> done, float seconds = 20)
    {
        game.Until(_ => done(), "", seconds);
    }

    // the fight handler with a player who hits every shot for more than any mob's HP (one round, won); the kinds
    // and places of the fights asked for; the real handler back on Dispose
    sealed class QuickFights : IDisposable
    {
        /// <summary>
        /// Kept so Dispose can put it back. A second QuickFights made while this one is active
        /// would wrap this one, so dispose them in reverse order.
        /// </summary>
        readonly Handler _fight = Handlers.Table[(10, 20)];
        public readonly System.Collections.Generic.List<string> Asked = new System.Collections.Generic.List<string>();

        public QuickFights()
        {
            Handlers.Table[(10, 20)] = (s, req, reply) =>
            {
                // Set on every request, not once, so each fight asked for is computed with these
                // figures and ends in one round.
                s.Account.Player.Fight.Hitablity = 100;
                s.Account.Player.Fight.Max_DMG = s.Account.Player.Fight.Mini_DMG = 5000;
                byte[] b = req.CopyBuff();
                // The handler runs on the server's side while the test reads Asked. An entry is
                // the request's bytes joined by commas, e.g. "1" for the idle fight or "2,1,1" for
                // a boss.
                lock (Asked) Asked.Add(string.Join(",", b));
                _fight(s, req, reply);
            };
        }

        public int Count { get { lock (Asked) return Asked.Count; } }

        public void Dispose() { Handlers.Table[(10, 20)] = _fight; }
    }

    static GameClient FightingGame(out QuickFights fights, int exp = 0)
    {
        // Made before the client exists, so the very first fight after login already goes through
        // it.
        fights = new QuickFights();
        GameClient game = new GameClient();
        // Set on the server's account before login, so the client's first player data carries it.
        game.Server.Players.Login(ACCOUNT).Player.Exp = exp;
        game.LogIn("tester", 1);
        return game;
    }

    [Fact]
    public void AFightRecordIsReplayedRoundByRoundToItsResultAndTheNextFightStarts()
    {
        QuickFights fights;
        using (GameClient game = FightingGame(out fights, 70))
        using (fights)
        {
            string shown = game.WaitFor("戰鬥勝利", 30);
            Assert.Contains("Label \"LV1 Scout\"", shown);           // the enemies' HP bars
            Assert.Contains("擊中 Scout, 造成", shown);              // a line of the replayed rounds
            game.WaitFor("獲得經驗 40");                              // 010_021: two Scouts, 20 each (Mob_Main EXP)
            game.WaitFor("LV2 tester");                               // 70 + 40 past Lv 1's 100 (Char_Grow)
            Until(game, () => fights.Count >= 2);                     // the next fight is asked for
            game.WaitGone("hit(Clone)");                              // the hit effects end at their last frame
            Assert.Equal("1", fights.Asked[1]);                       // kind 1: the idle fight
            // The 70 + 40 = 110 passes Lv 1's 100, which should leave 10 once the level is
            // counted.
            Assert.True(AccountOf(game).Player.Exp >= 10);
        }
    }

    // 001_025 as the server sends it: compute the client's player against these mobs
    static byte[] ComputeRequest(params ushort[] mobs)
    {
        ByteArrayBuffer m = new ByteArrayBuffer();
        // The leading int and the kind byte come before the body. Kind 0 goes with RNet_FightNpc
        // here; kind 1 goes with RNet_FightPlayer in the player-against-player test.
        m.WriteInt(7);
        m.WriteByte(0);
        new RNet_FightNpc { Kind = 0, Enemy = mobs }.Serialize(m);
        return m.CopyBuff();
    }

    [Fact]
    public void TheClientComputesAFightWithItsLuaSkillsWhenTheServerAsks()
    {
        using var game = new GameClient();
        game.LogIn("tester", 1);
        Account a = AccountOf(game);
        FightRecord r = Handlers.RecordOf(a);
        // The login's own compute has to be in first, or its answer could be taken for the answer
        // to the pushed request below.
        Until(game, () => r.ComputedWin != null);                    // asked once with the first fight
        Assert.Contains("<clearing val=", r.ComputedRecord);

        // a Scout (100 HP, hits for 1 through the player's armour): the player wins
        r.ComputedWin = null;
        // True only while the account has a connected session. Main 1, sub 25 is 001_025.
        Assert.True(game.Server.Push(a.GUID, 1, 25, ComputeRequest(10001)));
        Until(game, () => r.ComputedWin != null);
        Assert.True(r.ComputedWin);
        Assert.Contains("<clearing val=\"0\"", r.ComputedRecord);
        Assert.Contains("skill=\"1000,1\"", r.ComputedRecord);     // s1000: the shot
        Assert.Contains("update=\"hp\"", r.ComputedRecord);

        // the Sand Boss (5400 HP, hits for hundreds): the player loses in the first round
        r.ComputedWin = null;
        Assert.True(game.Server.Push(a.GUID, 1, 25, ComputeRequest(10201)));
        Until(game, () => r.ComputedWin != null);
        Assert.False(r.ComputedWin);
        Assert.Equal(1, r.ComputedRound);
        Assert.Contains("<clearing val=\"1\"", r.ComputedRecord);
    }

    [Fact]
    public void TheMapBoxMovesThePlayerToAnotherMapPointWhereTheBossIsFought()
    {
        QuickFights fights;
        using (GameClient game = FightingGame(out fights))
        using (fights)
        {
            Handler change = Handlers.Table[(21, 5)];
            int changes = 0;
            // Handlers.Table is static and shared by every test, so the finally puts the real
            // handler back even when an assertion fails.
            Handlers.Table[(21, 5)] = (s, req, reply) => { changes++; change(s, req, reply); };
            try
            {
                game.Click("UI_Fight(Clone)/CHAT_BASE/map_button");
                game.WaitFor("misssion_001_002");                     // points 0..2 open (player.txt NextMission 2)
                game.Click("misssion_001_001");
                Until(game, () => AccountOf(game).Player.Mission == 1);
                game.WaitFor("Map_Label \"Old Bridge\"");
                game.Click("misssion_001_001");                       // where the player is: nothing is sent

                game.Click("mb_Map_Base(Clone)/Steel/UI_Boss_Button");
                Until(game, () => fights.Asked.Contains("2,1,1"), 30); // the boss of area 1, mission 1
                // Exactly one: the first point click moved the player, while the second click and
                // the boss button sent no 021_005.
                Assert.Equal(1, changes);                             // (a 021_005 of that click would come first)
                game.WaitFor("P_Label \"Old Bridge\"");
            }
            finally
            {
                Handlers.Table[(21, 5)] = change;
            }
        }
    }

    [Fact]
    public void QuickFightShowsTheEarningsOfTheHoursAtThePlayersStatistics()
    {
        QuickFights fights;
        using (GameClient game = FightingGame(out fights))
        using (fights)
        {
            game.WaitFor("獲得經驗 40", 30);
            // Get returns an object, so the cast unboxes and only works if the value is stored as
            // a byte.
            Until(game, () => (byte)game.Get("PlayerData", "VictoryRatio") == 100);   // 001_100 kind 4 after the result
            game.Click("UI_Fight(Clone)/CHAT_BASE/UI_count_button");
            game.WaitFor("info_3 \"勝率 100%\"");
            game.Run("click mb_count(Clone)/X_BT");

            game.Click("UI_Fight(Clone)/CHAT_BASE/map_fight");
            game.Click("mb_talk(Clone)/INFO_button_Y");
            string shown = game.WaitFor("mb_outline(Clone)", "戰鬥 2 小時 0 分鐘\\n地點 Green Field");   // Base_Main 301: 2 hours
            Assert.Matches("勝 [1-9][0-9]* 場, 敗 0 場", shown);
        }
    }

    // back more than Handlers.AWAY_MINUTES after its last fight (set back on the server's record), an account is shown
    // at login what it fought meanwhile, counted as the quick fight counts (001_105); back sooner, it is shown nothing
    [Fact]
    public void AnAccountBackAfterAWhileIsShownItsOfflineFightsOneBackSoonerIsNot()
    {
        QuickFights fights;
        using (GameClient game = FightingGame(out fights))
        using (fights)
        {
            game.WaitFor("獲得經驗 40", 30);
            // Thirty minutes ago must be past Handlers.AWAY_MINUTES for the summary below to
            // appear.
            Handlers.RecordOf(AccountOf(game)).Last = DateTime.Now.AddMinutes(-30);
            // A second client on the same server logs the same account in again, which is when the
            // summary is sent.
            using (GameClient away = new GameClient(server: game.Server))
            {
                away.LogIn();
                string shown = away.WaitFor("戰鬥 0 小時 30 分鐘\\n地點 Green Field");
                Assert.Matches("勝 [1-9][0-9]* 場, 敗 0 場", shown);
            }
            // One minute short of the limit: with AWAY_MINUTES of 10, Last would be 9 minutes ago.
            Handlers.RecordOf(AccountOf(game)).Last = DateTime.Now.AddMinutes(1 - Handlers.AWAY_MINUTES);
            using (GameClient back = new GameClient(server: game.Server))
            {
                back.LogIn();
                // Waiting for 002_001 first means a missing 001_105 is a real absence, not one
                // that has not arrived yet.
                Until(back, () => back.Log().Contains("ProtocolAnalyzer 2_1 "));    // 001_105 would come before it
                Assert.DoesNotContain("ProtocolAnalyzer 1_105 ", back.Log());
            }
        }
    }

    [Fact]
    public void AutoSellOptionsAreSentAndKept()
    {
        using var game = new GameClient();
        game.LogIn("tester", 1);
        game.Click("UI_Fight(Clone)/CHAT_BASE/map_fight set");
        game.Run("type mb_automatic(Clone)/BLACK_SALEBASE/Control - Simple Input Field 12");
        game.Click("mb_automatic(Clone)/Save_button");
        Until(game, () => AccountOf(game).Player.AutoSellEQ[0].LimitLv == 12);
        game.Click("UI_Fight(Clone)/CHAT_BASE/map_fight set");
        game.WaitFor("input=\"12\"");                                // the client keeps the server's answer
    }

    [Fact]
    public void AChatLineIsSentAndShownAndAnEmptyOneIsNot()
    {
        using var game = new GameClient();
        game.LogIn("tester", 1);
        Handler say = Handlers.Table[(1, 201)];
        int said = 0;
        Handlers.Table[(1, 201)] = (s, req, reply) => { said++; say(s, req, reply); };
        try
        {
            game.Click("UI_Fight(Clone)/CHAT_BASE/UI_chat_button");
            game.WaitFor("Ch_Label \"世界\"");
            game.Click("UI_Fight(Clone)/Talk/UI_INFO_01_button");   // empty: not sent
            game.Run("type UI_Fight(Clone)/Talk/Control - Simple Input Field hello tanks");
            game.Click("UI_Fight(Clone)/Talk/UI_INFO_01_button");
            string shown = game.WaitFor("tester: hello tanks");
            // Searched from "Talk" on, so an empty input field shown earlier on the page cannot
            // satisfy it.
            Assert.Contains("input=\"\"", shown.Substring(shown.IndexOf("Talk")));
            Assert.Equal(1, said);
        }
        finally
        {
            Handlers.Table[(1, 201)] = say;
        }
    }

    [Fact]
    public void ARefusedFightIsAskedForAgainAndARefusedResultLeavesNoEarnings()
    {
        using QuickFights fights = new QuickFights();
        Handler fight = Handlers.Table[(10, 20)], result = Handlers.Table[(10, 21)];
        int refusedFights = 0, refusedResults = 0;
        Handlers.Table[(10, 20)] = (s, req, reply) =>
        {
            // The post-increment counts every request, not only refused ones. Only the first is
            // refused, with the single byte 1 as its reply.
            if (refusedFights++ == 0) reply.WriteByte(1);            // the first fight asked for is refused
            else fight(s, req, reply);
        };
        Handlers.Table[(10, 21)] = (s, req, reply) =>
        {
            refusedResults++;
            reply.WriteByte(1);                                      // no result
        };
        try
        {
            using var game = new GameClient();
            game.LogIn("tester", 1);
            Until(game, () => refusedResults >= 1, 30);              // asked again, replayed, result refused
            Assert.True(refusedFights >= 2);
            Until(game, () => refusedFights >= 3, 30);               // and the next fight still comes
            Assert.DoesNotContain("獲得經驗", game.Show());
            // The fresh account starts at 0, so any result that was let through would show here.
            Assert.Equal(0, AccountOf(game).Player.Exp);
        }
        finally
        {
            Handlers.Table[(10, 20)] = fight;
            Handlers.Table[(10, 21)] = result;
        }
    }

    [Fact]
    public void TheClientComputesAFightAgainstAnotherPlayer()
    {
        using var game = new GameClient();
        game.LogIn("tester", 1);
        Account a = AccountOf(game);
        FightRecord r = Handlers.RecordOf(a);
        Until(game, () => r.ComputedWin != null);
        r.ComputedWin = null;

        // 001_025 kind 1: RNet_FightPlayer, the enemy a copy of this player with the Sand Boss's punch
        RNet_PlayerBaseInfo enemy = a.Player;
        // Serializing a.Player and reading it back gives a separate object. Without the copy, the
        // changes below would alter the player itself.
        ByteArrayBuffer copy = new ByteArrayBuffer();
        enemy.Serialize(copy);
        enemy = new RNet_PlayerBaseInfo();
        enemy.Deserialize(copy);
        enemy.Nick = "rival";
        enemy.Fight.Hitablity = 100;
        enemy.Fight.Max_DMG = enemy.Fight.Mini_DMG = 5000;
        ByteArrayBuffer m = new ByteArrayBuffer();
        m.WriteInt(8);
        m.WriteByte(1);
        new RNet_FightPlayer { Kind = 4, Enemy = enemy }.Serialize(m);
        Assert.True(game.Server.Push(a.GUID, 1, 25, m.CopyBuff()));
        Until(game, () => r.ComputedWin != null);
        Assert.False(r.ComputedWin);
        // Line endings are dropped so the match does not depend on \r\n versus \n.
        Assert.Contains("<map id=\"101\"\nkind=\"4\"", r.ComputedRecord.Replace("\r", ""));
        Assert.Contains("cml2YWw=", r.ComputedRecord);              // "rival", base64 in the right side's record
    }
}
