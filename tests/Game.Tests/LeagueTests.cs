/*
 * Exercises the league boxes of a game client against an in-process GameServer: each test seeds
 * server-side accounts and leagues, logs a GameClient in, clicks UI paths, waits for shown text
 * and then asserts on the server's own records. Player seeds an account before any login, LogIn
 * pairs it with a fresh client, OpenLeague reaches the league button from the main page,
 * LeagueLoaded waits for the client's league data, and PushCash sets the client's diamonds through
 * a server push. A test that wraps an entry of the static Handlers.Table or sets the GAME_ACCOUNT
 * environment variable puts the old value back in a finally block, because both are process-wide.
 */
using System;
using System.Linq;
using CGEngine.Memory;
using GameServer;
using Xunit;

// The league (brigade): jobs 33-36 through the league boxes against the server stand-in's leagues (its own: Wolves, 1001).
public class LeagueTests
{
    // a player above level 12 with a role, gold for a donation and no fight due (the battle page stays idle)
    static Account Player(Server server, string name = "guest")
    {
        // The account returned is the server's own record, so the fields set below are what the
        // client receives when it logs in afterwards.
        Account a = server.Players.Login("92g_" + name);
        a.Player.Nick = name;
        // Sets the role-created bit in the permanent flag bytes before any login.
        PlayerStore.SetFlag(a.Player.Flag.FlagS_Infinity, PlayerStore.FLAG_ROLE_CREATED);
        // Level 20 clears the level-12 gate on the league button; the level-11 test shows the
        // client stopping below it.
        a.Player.Lv = 20;
        a.Player.GameGold = 50000;
        // A next fight an hour away keeps the battle page idle for the whole test; the boss test
        // sets it back to now so a fight is due.
        a.Player.NextFightTime = DateTime.Now.AddHours(1);
        return a;
    }

    /// <summary>
    /// Creates a client with its own server, seeds the default "guest" account on that server and
    /// only then logs in, handing the account out so the test can assert on its server-side fields.
    /// </summary>
    static GameClient LogIn(out Account a)
    {
        GameClient game = new GameClient();
        a = Player(game.Server);
        game.LogIn();
        return game;
    }

    // the main page's league button (the battle page is the first one shown)
    static void OpenLeague(GameClient game)
    {
        // Login shows the battle page first, so the main page has to be opened before its league
        // button can be clicked.
        game.Click("menu_home");
        game.Click("Job_menu_01");
    }

    // a player in a league: the client asks for it after the player record (065_060); the league button waits for it
    static void LeagueLoaded(GameClient game)
    {
        game.Until(_ => game.Get("PlayerData", "BrigadeInfo") != null, "the league (065_060)");
    }

    static League Wolves(Server server)
    {
        // Takes the first league in the server's list; the tests rely on it being Wolves, ID 1001,
        // the league they search for by that ID.
        return Handlers.Leagues(server).All[0];
    }

    [Fact]
    public void BrowseFindJoinLeaveMakeAndDisbandALeague()
    {
        using GameClient game = LogIn(out Account a);
        // Diamonds are pushed up front so that the league made later in this test passes the
        // client's diamond check.
        PushCash(game, a, 500);

        OpenLeague(game);
        game.WaitFor("info_1 \"Wolves\"");
        // Button (1) of the list box opens the search input; the typed 1001 must come back as
        // info_3 before joining.
        game.Click("mb_1051(Clone)/BT_S/button_01 (1)");
        game.Run("type mb_005(Clone)/Talk/Control - Simple Input Field 1001");
        game.Click("mb_005(Clone)/Check_button");
        game.WaitFor("info_3 \"1001\"");
        // Button (5) joins the league found, and the success text is awaited before the
        // server-side league ID is checked.
        game.Click("mb_1051(Clone)/BT_S/button_01 (5)");
        game.WaitFor("成功加入軍團");
        Assert.Equal(1001, a.Player.BrigadeID);

        OpenLeague(game);
        game.WaitFor("info_1 \"guest\"", "title_Label \"Wolves\"");
        // Leaving takes a confirmation click; the player's record falls back to league 0 and
        // Wolves no longer lists the account.
        game.Click("mb_1052(Clone)/button_02");
        game.Click("mb_talk(Clone)/INFO_button_Y");
        game.WaitGone("mb_1052");
        Assert.Equal(0, a.Player.BrigadeID);
        Assert.DoesNotContain(Wolves(game.Server).Members, m => m.Account == a);

        OpenLeague(game);
        // Button (4) makes a league. "Tigers" is six characters, exactly the name limit that the
        // making test enforces.
        game.Click("mb_1051(Clone)/BT_S/button_01 (4)");
        game.Run("type mb_005(Clone)/Talk/Control - Simple Input Field Tigers");
        game.Click("mb_005(Clone)/Check_button");
        game.WaitFor("軍團創立成功");
        // Single also proves that exactly one league carries the new name.
        League tigers = Handlers.Leagues(game.Server).All.Single(l => l.Info.Name == "Tigers");
        Assert.Equal(tigers.Info.ID, a.Player.BrigadeID);

        OpenLeague(game);
        game.WaitFor("title_Label \"Tigers\"");
        game.Click("mb_1052(Clone)/BT_S/button_01 (5)");
        game.Click("mb_10526(Clone)/button_02");
        // Disbanding only goes ahead once the required word is typed into the input box.
        game.Run("type mb_005(Clone)/Talk/Control - Simple Input Field 解散");
        game.Click("mb_005(Clone)/Check_button");
        game.WaitFor("軍團已解散");
        Assert.DoesNotContain(tigers, Handlers.Leagues(game.Server).All);
        Assert.Equal(0, a.Player.BrigadeID);
    }

    [Fact]
    public void TheLeaderChecksInDonatesLearnsPostsPromotesAndKicks()
    {
        using GameClient game = new GameClient();
        // The account is seeded but not logged in yet, so the ranks and members below are already
        // in place when the client first loads its league.
        Account a = Player(game.Server);
        League w = Wolves(game.Server);
        // With the first member dropped to rank 0, the player added at rank 2 is the one leader;
        // rank 1 is the deputy, as the promotion below shows.
        w.Members[0].Info.Rank = 0;             // Wolf hands the lead to the player
        Handlers.AddMember(w, a, 2);
        // a member donates gold: the contribution a deputy needs (league level × 30)
        LeagueMember donor = Handlers.AddMember(w, Player(game.Server, "friend"), 0);
        // A second client on the same server; leaving the using block disposes it before the
        // player's own client logs in.
        using (GameClient friend = new GameClient(server: game.Server))
        {
            // The variable is set only around this LogIn and cleared in finally, so it cannot
            // carry over to a later login.
            Environment.SetEnvironmentVariable("GAME_ACCOUNT", "friend");
            try { friend.LogIn(); }
            finally { Environment.SetEnvironmentVariable("GAME_ACCOUNT", null); }
            LeagueLoaded(friend);
            OpenLeague(friend);
            friend.Click("mb_1052(Clone)/BT_S/button_01 (1)");
            friend.Click("mb_10523(Clone)/Sprite/BLACK_INFO_1/button_02");
            friend.WaitFor("捐獻成功");
        }
        // The player's client logs in only after the donor's session is closed.
        game.LogIn();
        LeagueLoaded(game);

        OpenLeague(game);
        game.WaitFor("info_1 \"guest\"");
        // the league ranking (001_220 kind 7)
        game.Click("mb_1052(Clone)/button_01");
        // The ranking box lists Wolves with the player as its leader, which reflects the rank set
        // before login.
        game.WaitFor("item_info_1 \"Wolves\"", "item_info_2 \"團長 guest\"");
        game.Click("mb_008(Clone)/X_BT");

        // check in once a day
        game.Click("mb_1052(Clone)/BT_S/button_01");
        // Waits until the client's log shows the 65_50 answer, because the flag is set on the
        // server's side.
        game.Until(_ => game.Log().Contains("ProtocolAnalyzer 65_50"), "the check-in answered");
        // Only byte 0 of the day flags is read, so FLAG_DAY_CHECKIN has to be below 8. If it were
        // 3, the mask would be 8, and the byte ANDed with 8 must equal 8.
        Assert.Equal(1 << Handlers.FLAG_DAY_CHECKIN, a.Player.Flag.DayFlagS_Infinity[0] & (1 << Handlers.FLAG_DAY_CHECKIN));
        // A second check-in on the same day is refused by a message and not repeated.
        game.Click("mb_1052(Clone)/BT_S/button_01");
        game.WaitFor("今日已簽到");

        // donate gold once a day
        game.Click("mb_1052(Clone)/BT_S/button_01 (1)");
        game.Click("mb_10523(Clone)/Sprite/BLACK_INFO_1/button_02");
        game.WaitFor("捐獻成功");
        // A second donation the same day is refused just like the check-in.
        game.Click("mb_10523(Clone)/Sprite/BLACK_INFO_1/button_02");
        game.WaitFor("今日已經捐獻過了");
        game.Click("mb_10523(Clone)/X_BT");

        // learn a league skill
        game.Click("mb_1052(Clone)/BT_S/button_01 (3)");
        game.WaitFor("Firepower LV.0");
        // Learning needs a confirmation; the server record of skill ID 1 for this member then
        // reads level 1, matching the LV.1 shown.
        game.Click("mb_10524(Clone)/Scroll View/Sprite/BLACK_INFO_1/button_01");
        game.Click("mb_talk(Clone)/INFO_button_Y");
        game.WaitFor("Firepower LV.1");
        Assert.Equal(1, w.Members.Single(m => m.Account == a).Skills.Single(k => k.ID == 1).Lv);
        game.Click("mb_10524(Clone)/X_BT");

        // the league shop
        game.Click("mb_1052(Clone)/BT_S/button_01 (4)");
        // Summing Capacity over every stack of item 2010001 counts split stacks too; the buy must
        // add exactly 5 stones, while money_info_1 moves from 475 to 570.
        game.WaitFor("money_info_1 \"475\"");
        int stones = a.Player.ItemData.ItemBox.Where(x => x.Item_ID == 2010001).Sum(x => x.Capacity);
        game.Click("mb_007(Clone)/Scroll View/Sale_01/UI_INFO_01_button");
        game.WaitFor("money_info_1 \"570\"");
        Assert.Equal(stones + 5, a.Player.ItemData.ItemBox.Where(x => x.Item_ID == 2010001).Sum(x => x.Capacity));
        game.Click("mb_007(Clone)/X_BT");

        // post a bulletin
        game.Click("mb_1052(Clone)/BT_S/button_01 (5)");
        game.Click("mb_10526(Clone)/BLACK_INFO_2/button_01");
        // The typed text has spaces, and it must come back whole both on screen and in the
        // league's Bulletin field.
        game.Run("type mb_006(Clone)/Talk/Control - Simple Input Field Tanks roll out at eight");
        game.Click("mb_006(Clone)/Check_button");
        game.WaitFor("公告已更新", "Tanks roll out at eight");
        Assert.Equal("Tanks roll out at eight", w.Info.Bulletin);
        // the school a level up
        game.Click("mb_10526(Clone)/Down_info_1/button_03");
        game.WaitFor("升級成功", "info_1 \"LV2 學院\"");

        // members: promote the donor, kick Tail, the donor back to member, Wolf in the hegemony line-up
        game.Click("mb_10526(Clone)/button_01");
        // The members list is addressed by row index under this prefix, so the indices below
        // depend on the list's order.
        string list = "mb_10527(Clone)/INFO_01/Scroll View_1/Sprite/";
        // Row 6 is the donor: promoting it is awaited both on screen and as rank 1 in the server
        // record.
        game.Click(list + "obj_lengue_d(Clone)[6]");
        game.Click("mb_10527(Clone)/button_01");
        game.WaitFor("已升為副團長");
        game.Until(_ => donor.Info.Rank == 1, "the donor promoted");
        game.Click(list + "obj_lengue_d(Clone)[4]");
        game.Click("mb_10527(Clone)/button_02");
        // Kicking asks for confirmation with the kicked member's nick.
        game.WaitFor("mb_talk(Clone)", "確定將 Tail 踢出軍團?");
        game.Click("mb_talk(Clone)/INFO_button_Y");
        game.WaitGone("\"Tail\"");
        Assert.DoesNotContain(w.Members, m => m.Info.Nick == "Tail");
        // Row 5 is the donor again, now a deputy, so the same button asks to demote it to a member
        // instead of kicking it.
        game.Click(list + "obj_lengue_d(Clone)[5]");
        game.Click("mb_10527(Clone)/button_02");
        game.WaitFor("確定將 friend 降為成員?");
        game.Click("mb_talk(Clone)/INFO_button_Y");
        game.WaitFor("已降為成員");
        game.Until(_ => donor.Info.Rank == 0, "the donor back to member");
        // Row 1 is the first member, Wolf; button 3 puts it in the hegemony line-up, where Order
        // becomes 1.
        game.Click(list + "obj_lengue_d(Clone)[1]");
        game.Click("mb_10527(Clone)/button_03");
        game.WaitFor("info_7 \"出戰\"");
        Assert.Equal(1, w.Members[0].Info.Order);
    }

    // the attack is the battle page's next fight (010_020 kind 6): a player who hits for more than the boss has left
    // beats it in one round; the boss's next level comes up and the player tops the ranking
    [Fact]
    public void AMemberLooksAtTheFortressBossItsRankingAndBeatsIt()
    {
        using GameClient game = new GameClient();
        Account a = Player(game.Server);
        // Makes a fight due at once. With full hit chance and equal minimum and maximum damage,
        // every hit deals 5000.
        a.Player.NextFightTime = DateTime.Now;
        a.Player.Fight.Hitablity = 100;
        a.Player.Fight.Max_DMG = a.Player.Fight.Mini_DMG = 5000;
        League w = Wolves(game.Server);
        Handlers.AddMember(w, a, 0);
        // A concurrent queue, because the handler wrapper and the test's polling may run on
        // different threads.
        System.Collections.Concurrent.ConcurrentQueue<string> fights = new System.Collections.Concurrent.ConcurrentQueue<string>();
        // The real handler is kept so that the wrapper can call it and the finally block can
        // restore it.
        Handler battle = Handlers.Table[(10, 20)];
        Handlers.Table[(10, 20)] = (s, req, reply) =>
        {
            byte[] r = req.CopyBuff();
            // Records the kind byte of each fight request; for kind 6 it also records whether the
            // second byte is nonzero, as "6 True" or "6 False".
            fights.Enqueue(r[0] == 6 ? "6 " + (r[1] != 0) : r[0].ToString());
            battle(s, req, reply);
        };
        try
        {
            game.LogIn();
            LeagueLoaded(game);
            OpenLeague(game);
            game.Click("mb_1052(Clone)/Down_info_1/button_03");
            game.WaitFor("Label_02 \"Iron Boss\"", "Label_01 \"要塞 第 1 關\"", "info_2 \"Wolves\"", "今日剩餘攻擊次數: 3");

            game.Click("mb_10521(Clone)/UI_count_button 1");
            // The ranking must list Wolf before Fang and give the player place 5 before any damage
            // is done.
            string rank = game.WaitFor("item_info_1 \"Wolf\"", "item_info_1 \"Fang\"", "我的排名: 5");
            Assert.True(rank.IndexOf("\"Wolf\"") < rank.IndexOf("\"Fang\""));
            game.Click("mb_008(Clone)/X_BT");

            game.Click("mb_10521(Clone)/View01/UI_count_button 3");
            // Waits for a kind-6 fight with a zero second byte and the boss moving on to level 2.
            game.Until(_ => fights.Contains("6 False") && w.Boss.PveMap_Lv == 2, "the boss's level 1 beaten");
            // The fight replaces the league box with the battle page.
            Assert.DoesNotContain("mb_1052", game.Show());
            // The member's recorded damage is 2000, not the 5000 hit, so the assert expects what
            // the boss had left, not the blow.
            Assert.Equal(2000, w.Members.Single(m => m.Account == a).BossDamage);
            game.WaitFor("戰鬥勝利", 30);

            OpenLeague(game);
            game.Click("mb_1052(Clone)/Down_info_1/button_03");
            // The boss is now at level 2, and one of the three daily attacks is used up.
            game.WaitFor("要塞 第 2 關", "今日剩餘攻擊次數: 2");
            game.Click("mb_10521(Clone)/UI_count_button 1");
            // Reopening the ranking puts the player first, with the 2000 damage.
            game.WaitFor("傷害: 2000", "我的排名: 1");
        }
        finally { Handlers.Table[(10, 20)] = battle; }
    }

    // the day's three attacks used: one more is bought (100_001 kind 28) with diamonds, none without
    [Fact]
    public void WithoutAttacksLeftOneIsBoughtWithDiamonds()
    {
        using GameClient game = new GameClient();
        Account a = Player(game.Server);
        // Sets the day's attack counter 30020 to 3, so all three daily attacks are used and 0
        // remain.
        a.Player.Flag.DayFlagS_Temporary = new[] { new DataType.RFlagTmpType { EvntID = 30020, EvntStatus = 3 } };
        Handlers.AddMember(Wolves(game.Server), a, 0);
        game.LogIn();
        // The push happens after login because it goes to the logged-in account's session.
        PushCash(game, a, 0);
        LeagueLoaded(game);
        OpenLeague(game);
        game.Click("mb_1052(Clone)/Down_info_1/button_03");
        game.WaitFor("今日剩餘攻擊次數: 0");
        game.Click("mb_10521(Clone)/View01/UI_count_button 3");
        // The box asks first and gives the price of the first purchase.
        game.WaitFor("mb_talk(Clone)", "第 1 次購買攻擊次數需 30 鑽石");
        game.Click("mb_talk(Clone)/INFO_button_Y");
        game.WaitFor("鑽石不足");
        // With 0 diamonds the client refuses locally, and the log shows no 100_1 request.
        Assert.DoesNotContain("SendMessage 100_1", game.Log());

        // With 100 diamonds the same two clicks buy one attack, and the bought counter reads 1.
        PushCash(game, a, 100);
        game.Click("mb_10521(Clone)/View01/UI_count_button 3");
        game.Click("mb_talk(Clone)/INFO_button_Y");
        game.WaitFor("今日剩餘攻擊次數: 1");
        Assert.Equal(1, a.Player.Flag.FlagS_Temporary.Single(f => f.EvntID == Handlers.FLAG_BOSS_BOUGHT).EvntStatus);
    }

    [Fact]
    public void TheLeaderSignsUpForHegemonyInspiresAndReadsTheReports()
    {
        using GameClient game = new GameClient();
        Account a = Player(game.Server);
        League w = Wolves(game.Server);
        // As in the leader test, the player becomes the only rank-2 member, and the season is
        // opened for sign-up before login.
        w.Members[0].Info.Rank = 0;
        Handlers.AddMember(w, a, 2);
        w.Hegemony.IsOpen = true;               // a new season: sign-up open
        game.LogIn();
        PushCash(game, a, 500);
        LeagueLoaded(game);

        OpenLeague(game);
        game.Click("mb_1052(Clone)/Down_info_2/button_03");
        game.WaitFor("軍團尚未報名", "目前階段: 報名中");
        // the hour of the rounds (20:00-21:00, Tuesday to Saturday): no sign-up or inspiration
        DateTime now = DateTime.Now;
        // DayOfWeek counts Sunday as 0, so values above 1 cover Tuesday to Saturday. At 20:15 on a
        // Wednesday (3) the test only checks that the join button is gone and then returns.
        if (now.Hour == 20 && (int)now.DayOfWeek > 1)
        {
            Assert.DoesNotContain("Join_button", game.Show());
            return;
        }
        // Signing up switches the same button to inspire; one inspiration adds 1 percent to life
        // and 0 to damage, and InspireMaxHP becomes 1.
        game.Click("mb_10522(Clone)/Join_button");
        game.WaitFor("報名成功");
        Assert.True(w.Hegemony.IsSignUp);
        game.WaitFor("Join_Label \"鼓舞\"");
        game.Click("mb_10522(Clone)/Join_button");
        game.WaitFor("mb_talk(Clone)", "鼓舞: 生命 +1%");
        game.Click("mb_talk(Clone)/INFO_button_Y");
        game.WaitFor("鼓舞: 生命 +1% 傷害 +0%");
        Assert.Equal(1, w.Hegemony.InspireMaxHP);
        game.Click("mb_10522(Clone)/X_BT");

        // the season over: the reports of its rounds
        w.Hegemony.IsOpen = false;
        game.Click("mb_1052(Clone)/Down_info_2/button_03");
        game.Click("mb_10522(Clone)/Save_button_1");
        game.WaitFor("Team_Label_2 \"Bears\"", "Team_Label_1 \"Wolves (鼓舞 2 次)\"", "Info_title \"軍團爭霸\"");
        // Opens the first round's detail; its fighters and kills come from the server's report
        // data.
        game.Click("mb_010(Clone)/Scroll_View/list/obj_vs(Clone)/UI_INFO_01_button");
        game.WaitFor("Name_Label \"Bears Chief\"", "Name_Label \"Wolf\"", "N_Label_1 \"擊殺 3\"");
    }

    [Fact]
    public void BelowLevelTwelveTheLeagueButtonAsksNothing()
    {
        using GameClient game = new GameClient();
        // Level 11 is one below the gate; the client refuses with a message and never sends 65_60.
        Player(game.Server).Player.Lv = 11;
        game.LogIn();
        OpenLeague(game);
        game.WaitFor("等級 12 以上才能加入軍團");
        Assert.DoesNotContain("SendMessage 65_60", game.Log());
    }

    [Fact]
    public void MakingALeagueNeedsDiamondsAShortNameAndAFreeOne()
    {
        using GameClient game = LogIn(out Account a);
        // Zero diamonds make the client refuse the name before sending anything.
        PushCash(game, a, 0);
        OpenLeague(game);
        game.Click("mb_1051(Clone)/BT_S/button_01 (4)");
        game.Run("type mb_005(Clone)/Talk/Control - Simple Input Field Tigers");
        game.Click("mb_005(Clone)/Check_button");
        game.WaitFor("鑽石不足");
        game.Click("mb_message(Clone)/INFO_button_Y");
        PushCash(game, a, 500);
        // "Tigers Two" is ten characters, over the six allowed, so it is refused with no 65_10 in
        // the log.
        game.Run("type mb_005(Clone)/Talk/Control - Simple Input Field Tigers Two");
        game.Click("mb_005(Clone)/Check_button");
        game.WaitFor("名稱最多 6 個字");
        Assert.DoesNotContain("SendMessage 65_10", game.Log());
        // A name already taken is refused by the server, which still holds only Wolves while the
        // player stays at league 0.
        game.Run("type mb_005(Clone)/Talk/Control - Simple Input Field Wolves");
        game.Click("mb_005(Clone)/Check_button");
        game.WaitFor("軍團名稱已被使用");
        Assert.Single(Handlers.Leagues(game.Server).All);
        Assert.Equal(0, a.Player.BrigadeID);
    }

    [Fact]
    public void ALeagueAskingMorePowerIsNotJoinedAndAnUnknownIdIsNotFound()
    {
        using GameClient game = LogIn(out Account a);
        // The player's power is below the 500 set here, so the join is refused locally and no
        // 65_20 is sent.
        Wolves(game.Server).Info.LimitPower = 500;
        OpenLeague(game);
        game.Click("mb_1051(Clone)/BT_S/button_01 (5)");
        game.WaitFor("戰力不足, 無法加入此軍團");
        game.Click("mb_message(Clone)/INFO_button_Y");
        Assert.DoesNotContain("SendMessage 65_20", game.Log());
        game.Click("mb_1051(Clone)/BT_S/button_01 (1)");
        // ID 999 matches no league, so the search reports it as not found.
        game.Run("type mb_005(Clone)/Talk/Control - Simple Input Field 999");
        game.Click("mb_005(Clone)/Check_button");
        game.WaitFor("查無此軍團");
        Assert.Equal(0, a.Player.BrigadeID);
    }

    // a member has no admin button and may not sign up; the leader may not leave nor make a deputy of a member who
    // gave too little
    [Fact]
    public void MembersDoNotManageAndTheLeaderKeepsItsRules()
    {
        using GameClient game = new GameClient();
        Account a = Player(game.Server);
        League w = Wolves(game.Server);
        // Rank 0 makes the player a plain member of Wolves.
        Handlers.AddMember(w, a, 0);
        w.Hegemony.IsOpen = true;
        game.LogIn();
        LeagueLoaded(game);
        OpenLeague(game);
        game.WaitFor("info_1 \"guest\"");
        // No button (5), the management button, appears in the shown tree for a member.
        Assert.DoesNotContain("button_01 (5)", game.Show());
        game.Click("mb_1052(Clone)/Down_info_2/button_03");
        game.WaitFor("軍團尚未報名");
        DateTime now = DateTime.Now;
        // Sign-up is only tried outside the round hour, the same window test as in the hegemony
        // test.
        if (!(now.Hour == 20 && (int)now.DayOfWeek > 1))
        {
            game.Click("mb_10522(Clone)/Join_button");
            game.WaitFor("只有團長或副團長可以報名");
            Assert.False(w.Hegemony.IsSignUp);
        }
        game.Click("mb_10522(Clone)/X_BT");
        game.Click("mb_1052(Clone)/X_BT");

        // made leader (Wolf stepped down)
        w.Members[0].Info.Rank = 0;
        w.Members.Single(m => m.Account == a).Info.Rank = 2;
        OpenLeague(game);
        // The leader's leave is refused with a message, which has to be dismissed before the next
        // click.
        game.Click("mb_1052(Clone)/button_02");
        game.WaitFor("團長不能退出軍團");
        game.Click("mb_message(Clone)/INFO_button_Y");
        game.Click("mb_1052(Clone)/BT_S/button_01 (5)");
        game.Click("mb_10526(Clone)/button_01");
        // Row 4 is Tail, whose contribution of 10 is below what a deputy needs, so no 65_90 is
        // sent and the player stays in league 1001.
        game.Click("mb_10527(Clone)/INFO_01/Scroll View_1/Sprite/obj_lengue_d(Clone)[4]");
        game.Click("mb_10527(Clone)/button_01");
        game.WaitFor("Tail 的貢獻 10 不足, 無法升為副團長");
        Assert.DoesNotContain("SendMessage 65_90", game.Log());
        Assert.Equal(1001, a.Player.BrigadeID);
    }

    // a kicked player is told at once (001_205): its league button shows the list again
    [Fact]
    public void AKickedPlayerIsToldAtOnce()
    {
        using GameClient leader = new GameClient();
        Account a = Player(leader.Server);
        Account b = Player(leader.Server, "friend");
        // The player makes Tigers and leads it, and the second account joins it as a member.
        League tigers = Handlers.MakeLeague(leader.Server, "Tigers", a);
        Handlers.AddMember(tigers, b, 0);
        leader.LogIn();
        using GameClient kicked = new GameClient(server: leader.Server);
        Environment.SetEnvironmentVariable("GAME_ACCOUNT", "friend");
        try { kicked.LogIn(); }
        finally { Environment.SetEnvironmentVariable("GAME_ACCOUNT", null); }
        LeagueLoaded(kicked);
        // The kicked client starts out holding the Tigers ID.
        Assert.Equal(tigers.Info.ID, kicked.Get("PlayerData", "BrigadeID"));

        OpenLeague(leader);
        leader.Click("mb_1052(Clone)/BT_S/button_01 (5)");
        leader.Click("mb_10526(Clone)/button_01");
        // Row 2 is the second account, and kicking it asks for confirmation with its nick.
        leader.Click("mb_10527(Clone)/INFO_01/Scroll View_1/Sprite/obj_lengue_d(Clone)[2]");
        leader.Click("mb_10527(Clone)/button_02");
        leader.WaitFor("mb_talk(Clone)", "確定將 friend 踢出軍團?");
        leader.Click("mb_talk(Clone)/INFO_button_Y");
        leader.Until(_ => b.Player.BrigadeID == 0, "friend kicked");

        // 0.Equals compares the boxed value and gives false while it is null or another type, so
        // polling goes on instead of throwing.
        kicked.Until(_ => 0.Equals(kicked.Get("PlayerData", "BrigadeID")), "told of the kick");
        OpenLeague(kicked);
        // With its league ID back to 0, the client's league button shows the full list again,
        // Wolves and Tigers both.
        kicked.WaitFor("info_1 \"Wolves\"", "info_1 \"Tigers\"");
    }

    // diamonds (001_100 kind 5)
    static void PushCash(GameClient game, Account a, int cash)
    {
        // The payload is kind 5, the diamond count, the VIP byte, the real-cash total and three
        // timestamps, all pushed as message 1/100.
        ByteArrayBuffer b = new ByteArrayBuffer();
        b.WriteByte(5); b.WriteInt(cash); b.WriteByte(a.Player.VIP); b.WriteInt(a.Player.TRealCash);
        for (int i = 0; i < 3; i++) b.WriteDateTime(DateTime.Now);
        game.Server.Push(a.GUID, 1, 100, b.ReadAllData());
        // Blocks until the client holds exactly this count; a boxed value of another numeric type
        // would never equal an int here.
        game.Until(_ => cash.Equals(game.Get("PlayerData", "Cash")), "the client's diamonds " + cash);
    }
}
