/*
 * Drives the daily mission, PVP ladder, honor shop, team PVP, sky mission, special boss and
 * general store boxes of a GameClient against its in-process server. Player seeds the shared
 * account's record before login, Home logs in and opens the main page, and Diamonds pushes a cash
 * value and waits for the client to hold it. Count and LoginAt swap entries of the static
 * Handlers.Table and hand back a handler, which each test restores in a finally block. Lines and
 * Bit read the shown UI tree and the flag byte arrays for the asserts.
 */
using System;
using System.Net;
using System.Net.Sockets;
using CGEngine.Memory;
using GameServer;
using Xunit;

// Daily missions and achievements, the PVP ladder and honor shop, team PVP, sky missions, the special boss and the
// general store, through their boxes against the server stand-in.
public class MissionsTests
{
    const string Account = "92g_guest";   // the account the sign-in stand-in answers

    // the player before the client logs in (the account is made as the first login would make it, its role made)
    static RNet_PlayerBaseInfo Player(GameClient game, ushort lv = 1, int power = 100)
    {
        // The record is edited before the client logs in, so the level, power and flags set here
        // are what the login delivers.
        RNet_PlayerBaseInfo p = game.Server.Players.Login(Account).Player;
        p.Nick = "tester";
        p.Occupation = 1;
        PlayerStore.SetFlag(p.Flag.FlagS_Infinity, PlayerStore.FLAG_ROLE_CREATED);
        p.Lv = lv;
        p.Fight.Power = power;
        return p;
    }

    // logs in to the main page (the battle page is the first one shown)
    static void Home(GameClient game)
    {
        game.LogIn();
        game.Click("menu_home");
    }

    // hits every shot for more than any mob's HP: the fights of these boxes are won in one round
    static void Strong(RNet_PlayerBaseInfo p)
    {
        p.Fight.Hitablity = 100;
        p.Fight.Max_DMG = p.Fight.Mini_DMG = 20000;
    }

    // the battle page replays the fight with that enemy to its end (the idle fights' lines are around it)
    static void Fought(GameClient game, string enemy, string end = "戰鬥勝利")
    {
        // The pattern needs "遭遇 enemy (HP n)" followed by shown lines without a backslash or
        // quote, none of them starting with 戰鬥, and then end. The end must therefore be the first
        // such line after the encounter. The enemy is used as pattern text as it is.
        Until(game, () => System.Text.RegularExpressions.Regex.IsMatch(game.Show(), "遭遇 " + enemy + @" \(HP \d+\)(\\n(?!戰鬥)[^\\""]*)*\\n" + end), enemy + ": " + end);
        game.Click("menu_home");
    }

    // 001_100 kind 5: the diamonds the client checks before a paid request
    static void Diamonds(GameClient game, int cash)
    {
        ByteArrayBuffer b = new ByteArrayBuffer();
        b.WriteByte(5);
        b.WriteInt(cash);
        // VIP byte 1, a real-cash total of 100 and three minimum timestamps fill out the kind-5
        // payload after the cash.
        b.WriteByte(1);
        b.WriteInt(100);
        for (int i = 0; i < 3; i++) b.WriteDateTime(DateTime.MinValue);
        game.Server.Push(game.Server.Players.FindByName(Account).GUID, 1, 100, b.ReadAllData());
        game.Until(_ => cash.Equals(game.Get("PlayerData", "Cash")), "the client's diamonds " + cash);
    }

    static void Until(GameClient game, Func<bool> done, string what)
    {
        game.Until(_ => done(), what);
    }

    // counts the requests of a message the client sends (the real handler still answers)
    static int[] Count(byte main, byte sub)
    {
        // A one-element array lets the wrapper and the caller share the counter. The caller must
        // read the original handler before calling Count, since afterwards the table holds the
        // wrapper.
        int[] n = { 0 };
        Handler h = Handlers.Table[(main, sub)];
        Handlers.Table[(main, sub)] = (s, req, reply) => { n[0]++; h(s, req, reply); };
        return n;
    }

    static void Restore(byte main, byte sub, Handler h)
    {
        Handlers.Table[(main, sub)] = h;
    }

    // the screen shows these lines one after the other (indents aside)
    static void Lines(string shown, params string[] lines)
    {
        // Trims every shown line and looks for the given lines at consecutive positions. For
        // ["a","b"] against x/a/b, the start at 1 matches a at 1 and b at 2. A line repeated in
        // lines is always checked at its first position.
        string[] all = Array.ConvertAll(shown.Split('\n'), x => x.Trim());
        for (int i = 0; i + lines.Length <= all.Length; i++)
            if (Array.TrueForAll(lines, l => all[i + Array.IndexOf(lines, l)] == l)) return;
        Assert.Fail("not shown in a row: " + string.Join(" / ", lines) + "\n" + shown);
    }

    static bool Bit(byte[] flags, int id)
    {
        // Bit id sits in byte id/8 at bit id%8, so 101 reads bit 5 of byte 12.
        return (flags[id / 8] & (1 << (id % 8))) != 0;
    }

    [Fact]
    public void SignInThenClaimADailyGiftAndAnAchievement()
    {
        using var game = new GameClient();
        RNet_PlayerBaseInfo p = Player(game);
        // The counter 30022 at 3 marks three special-boss fights done today; this test uses it for
        // the achievement list, and the buying test uses it to leave no attack.
        PlayerStore.SetCounter(p, 30022, 3);        // three special boss fights today, no gold bought
        Home(game);
        game.Click("Middle_BT02");
        Lines(game.WaitFor("Sign in", "Count_Label_2 \"60\"", "Exchange diamonds for gold once."),
              "item_info_3 \"Exchange diamonds for gold once.\"", "check_button_1", "check_Label \"前往\"");

        // Row 1's button completes that entry, which bumps counter 30040 to 1.
        game.Click("mb_109(Clone)/v1/View_1/Sprite01/obj_dayAchieve(Clone)[1]/check_button_1");
        game.WaitFor("check_Label \"已完成\"");
        Assert.Equal(1, PlayerStore.Counter(p, 30040));

        game.Click("Gift_01_button");
        // Gift 1 is recorded as bit 1 of the day flags.
        Until(game, () => Bit(p.Flag.DayFlagS_Infinity, 1), "gift 1 taken");
        Lines(game.WaitFor("ok_check"), "Gift_01_button", "Sprite", "ok_check");

        game.Click("ToggleBT_2");
        game.WaitFor("Rookie", "check_Label \"領取\"");
        game.Click("mb_109(Clone)/v2/Source_2/Sprite01/obj_career(Clone)[1]/check_button_1");
        // Claiming removes the achievement and sets permanent flag 101; at level 1 its next step
        // stays hidden.
        Until(game, () => !game.Show().Contains("Rookie"), "achievement 1 gone");
        Assert.True(Bit(p.Flag.FlagS_Infinity, 101));
        // its next step (Veteran) needs Lv 10
        Assert.DoesNotContain("Veteran", game.Show());
    }

    // 75 points for the second gift: the box explains and sends nothing
    [Fact]
    public void AGiftAboveTodaysPointsIsRefusedByTheBox()
    {
        Handler h = Handlers.Table[(5, 2)];
        // The original handler is saved first, because Count puts its wrapper in the table.
        int[] sent = Count(5, 2);
        try
        {
            using var game = new GameClient();
            Player(game);
            Home(game);
            game.Click("Middle_BT02");
            game.Click("Gift_01_button (1)");
            game.WaitFor("活躍度不足", "今日活躍度達到 75");
            Assert.Equal(0, sent[0]);
        }
        finally { Restore(5, 2, h); }
    }

    // at Lv 10 the next step of a claimed achievement shows, not yet reached
    [Fact]
    public void AnAchievementsNextStepShowsFromItsLevel()
    {
        using var game = new GameClient();
        Player(game, lv: 10);
        Home(game);
        game.Click("Middle_BT02");
        game.Click("ToggleBT_2");
        game.WaitFor("Rookie");
        game.Click("mb_109(Clone)/v2/Source_2/Sprite01/obj_career(Clone)[1]/check_button_1");
        string shown = game.WaitFor("Veteran");
        Assert.DoesNotContain("Rookie", shown);
        // At level 10 the next step shows as not yet reached, with a red button.
        Lines(shown, "item_info_2 \"Win 100 battles.\"", "item_info_3 \"獎勵:\\n[b5d45d]金幣:1000,經驗:200[-]\"", "check_button_1 sprite=count_RED", "check_Label \"未完成\"");
    }

    [Fact]
    public void PvpLadderListsTheRivalsAboveAndAPointsRewardIsTaken()
    {
        using var game = new GameClient();
        RNet_PlayerBaseInfo p = Player(game, power: 2000);
        Home(game);
        game.Click("Job_menu_05");
        // Power 2000 clears the 1000 needed for the ladder; the player starts at place 6.
        game.WaitFor("Label_1 \"排名 6\"");
        game.Click("mb_101(Clone)/Sprite/INFO_1/UI_count_button");
        Lines(game.WaitFor("Rookie Max", "info_1 \"剩餘挑戰次數: 5\""), "item_info_1 \"Iron Duke\"", "item_info_2 \"排名 1\"");

        game.Click("UI_top_button_1");
        game.WaitFor("積分100: 可領取");
        game.Click("UI_button (1)");
        game.WaitFor("積分100: 已領取");
        // The 100-point reward sets day bit 21 and leaves bit 22 unset.
        Assert.True(Bit(p.Flag.DayFlagS_Infinity, 21));
        Assert.False(Bit(p.Flag.DayFlagS_Infinity, 22));

        // the ladder's ranking (001_220 kind 5)
        game.Click("mb_10111(Clone)/X_BT");
        // (the box asks at most every 5 s of the game's time)
        Until(game, () => game.Run("click UI_top_button_3") == "" && game.Show().Contains("mb_008"), "ranking");
        string ranking = game.WaitFor("NO. 6");
        Lines(ranking, "02 \"NO. 1\"", "LV \"LV 30\"", "item_info_1 \"Iron Duke\"");
        Lines(ranking, "02 \"NO. 6\"", "LV \"LV 1\"", "item_info_1 \"tester\"");
    }

    // the challenge is fought on the battle page (010_020 kind 5 with the rival's place); the win swaps the ranks
    [Fact]
    public void APvpChallengeIsFoughtAndItsWinSwapsTheRanks()
    {
        using var game = new GameClient();
        RNet_PlayerBaseInfo p = Player(game, power: 2000);
        Strong(p);
        Home(game);
        game.Click("Job_menu_05");
        game.WaitFor("排名 6");
        game.Click("mb_101(Clone)/Sprite/INFO_1/UI_count_button");
        game.WaitFor("Rookie Max");
        game.Click("mb_1011(Clone)/Sprite/obj_sortCustom_2 (4)/Knife");
        Fought(game, "Lv12 Sand Rat");
        // Counter 30013 counts the day's challenges; the win then moves the player from place 6 to
        // place 5.
        Assert.Equal(1, PlayerStore.Counter(p, 30013));
        game.Click("Job_menu_05");
        game.WaitFor("Label_1 \"排名 5\"");
        game.Click("mb_101(Clone)/Sprite/INFO_1/UI_count_button");
        Lines(game.WaitFor("Rookie Max"), "item_info_1 \"Rookie Max\"", "item_info_2 \"排名 6\"");
    }

    [Fact]
    public void PvpNeedsPower1000()
    {
        using var game = new GameClient();
        Player(game);
        Home(game);
        game.Click("Job_menu_05");
        game.WaitFor("排名 6");
        game.Click("mb_101(Clone)/Sprite/INFO_1/UI_count_button");
        Assert.DoesNotContain("mb_1011", game.WaitFor("需要戰力1000"));
    }

    // no challenge left today: the box offers to buy one (100_001 kind 16)
    [Fact]
    public void AChallengeBoughtWhenNoneIsLeft()
    {
        using var game = new GameClient();
        RNet_PlayerBaseInfo p = Player(game, power: 2000);
        // Five challenges are shown at the start, so a counter of 5 leaves 5 − 5 = 0.
        PlayerStore.SetCounter(p, 30013, 5);
        Home(game);
        Diamonds(game, 100);
        game.Click("Job_menu_05");
        game.WaitFor("排名 6");
        game.Click("mb_101(Clone)/Sprite/INFO_1/UI_count_button");
        game.WaitFor("剩餘挑戰次數: 0");
        game.Click("mb_1011(Clone)/Sprite/obj_sortCustom_2 (4)/Knife");
        game.WaitFor("購買1次");
        game.Click("mb_talk(Clone)/INFO_button_Y");
        game.WaitFor("剩餘挑戰次數: 1");
        // One bought challenge is recorded in counter 10003 and shows as 1 left.
        Assert.Equal(1, PlayerStore.Counter(p, 10003));
    }

    // 10 honor pay for the 10-honor stone, not for the refresh (100 honor): that is not sent
    [Fact]
    public void HonorShopBuysIntoTheItemBox()
    {
        using var game = new GameClient();
        RNet_PlayerBaseInfo p = Player(game, power: 2000);
        p.Honor = 10;
        // The stones are counted before login, from the first stack of item 2010001 only.
        int stones = Array.Find(p.ItemData.ItemBox, x => x.Item_ID == 2010001).Capacity;
        Home(game);
        game.Click("Job_menu_05");
        game.WaitFor("排名 6");
        game.Click("mb_101(Clone)/Sprite/INFO_1/UI_count_button");
        game.Click("UI_top_button_2");
        game.WaitFor("Boss Ticket");
        game.Click("mb_007(Clone)/UI_BK_button");
        // 10 honor is short of the 100 a refresh costs, so the client refuses it without sending
        // 25_10.
        game.WaitFor("需要榮譽 100");
        Assert.DoesNotContain("SendMessage 25_10 ", game.Log());
        game.Click("mb_message(Clone)/INFO_button_Y");
        game.Click("mb_007(Clone)/Scroll View/Sale_01/UI_INFO_01_button");
        Until(game, () => !game.Show().Contains("Enchant Stone\""), "bought");
        Assert.Equal(stones + 1, Array.Find(p.ItemData.ItemBox, x => x.Item_ID == 2010001).Capacity);
        // The bought slot becomes 0 while the other slots keep their goods.
        Assert.Equal(new[] { 0, 2010002, 0, 0, 0, 0 }, p.Shop_Honor.ItemIdS);
    }

    // team PVP takes sign-ups 9:00-14:00 and 15:00-20:00 server time: the login says it is 10:00 (or 3:00)
    static Handler LoginAt(int hour)
    {
        Handler h = Handlers.Table[(1, 1)];
        // Reads the login request and then the file-check part, binds the account to the session
        // and answers success with a server time of today at the given hour. 10 falls in
        // 9:00-14:00, and 3 falls in neither window.
        Handlers.Table[(1, 1)] = (s, req, reply) =>
        {
            RNet_AccountLogin l = new RNet_AccountLogin();
            l.Deserialize(req);
            new RNet_CheckFileS().Deserialize(req);
            GameServer.Account a = s.Server.Players.Login(l.Account);
            s.Attach(a);
            reply.WriteByte(0);
            new RNet_AccountLoginResult { GUID = a.GUID, Token = a.Token, Protoserial = 1, GameServerTime = DateTime.Today.AddHours(hour) }.Serialize(reply);
        };
        // The original handler comes back to the caller, which must restore it once the test ends.
        return h;
    }

    // another player asks the server (its own connection, not a client)
    static void AsOtherPlayer(GameServer.Server server, string nick, byte main, byte sub)
    {
        // Port 0 gives a free loopback port; the accepted socket backs a server-side session and
        // the listener is stopped once it is accepted.
        TcpListener l = new TcpListener(IPAddress.Loopback, 0);
        l.Start();
        TcpClient c = new TcpClient();
        c.Connect((IPEndPoint)l.LocalEndpoint);
        Session s = new Session(server, l.AcceptTcpClient());
        l.Stop();
        GameServer.Account a = server.Players.Login(nick);
        a.Player.Nick = nick;
        a.Player.Lv = 30;
        s.Attach(a);
        // Calls the handler directly with empty request and reply buffers while holding a lock on
        // server.Players.
        lock (server.Players) Handlers.Table[(main, sub)](s, new ByteArrayBuffer(), new ByteArrayBuffer());
    }

    [Fact]
    public void TeamPvpMakeATeamSeeTheMembersKickOne()
    {
        Handler login = LoginAt(10);
        try
        {
            using var game = new GameClient();
            Player(game, power: 2000);
            Home(game);
            Diamonds(game, 1000);
            game.Click("Job_menu_05");
            game.Click("mb_101(Clone)/Sprite/INFO_2/UI_count_button");
            game.WaitFor("Save_Label \"建立隊伍\"");
            game.Click("mb_1013(Clone)/button_02");
            game.Click("mb_talk(Clone)/INFO_button_Y");
            game.WaitFor("Save_Label \"隊伍成員\"");
            game.Click("mb_1013(Clone)/button_01");
            game.WaitFor("人數 1/10", "tester[fff100](隊長)[-]\\n戰力 2000");

            // The second account's 055/020 request puts it on the team, as the refreshed list's
            // 2/10 shows.
            AsOtherPlayer(game.Server, "Rival", 55, 20);
            game.Click("mb_10131(Clone)/UI_count_button");
            game.WaitFor("人數 2/10", "Rival\\n戰力 100");

            // Kicking row 2 costs 20 diamonds, which is why 1000 are pushed.
            game.Click("mb_10131(Clone)/scroll_view/obj_mumber(Clone)[2]/UI_count_button (4)");
            game.WaitFor("踢出成員需花費20鑽石");
            game.Click("mb_talk(Clone)/INFO_button_Y");
            game.Until(s => s.Contains("人數 1/10") && !s.Contains("Rival"), "Rival kicked");
        }
        finally { Restore(1, 1, login); }
    }

    [Fact]
    public void TeamPvpSignUpIsClosedOutOfHours()
    {
        Handler login = LoginAt(3);
        try
        {
            using var game = new GameClient();
            Player(game, power: 2000);
            Home(game);
            game.Click("Job_menu_05");
            game.Click("mb_101(Clone)/Sprite/INFO_2/UI_count_button");
            Assert.DoesNotContain("Save_Label", game.WaitFor("info_3 \"非報名時間\"", "info_2 \"報名已截止\""));
        }
        finally { Restore(1, 1, login); }
    }

    [Fact]
    public void SkyMissionsNeedLevel40()
    {
        using var game = new GameClient();
        Player(game, lv: 39);
        Home(game);
        game.Click("Job_menu_06");
        Assert.DoesNotContain("mb_102", game.WaitFor("角色等級 40 開放"));
    }

    // two stages cleared before: "clear all" clears both once more (010_006)
    [Fact]
    public void SkyMissionsClearAllTheStagesCleared()
    {
        using var game = new GameClient();
        RNet_PlayerBaseInfo p = Player(game, lv: 40);
        // Two stages are cleared, so the box offers stage 1-3 next, and clearing all of them bumps
        // counters 30100 and 30101 but not 30102.
        p.Confidential_LastStage = 2;
        Home(game);
        game.Click("Job_menu_06");
        game.WaitFor("mb_102", "Label_01 \"關卡: 1-3\"");
        game.Click("mb_102(Clone)/INFO_list_02/UI_count_button 2");
        game.WaitFor("VIP免費掃蕩");
        game.Click("mb_talk(Clone)/INFO_button_Y");
        game.WaitFor("掃蕩結果", "[普通] Scout\\n勝利", "[普通] Raider\\n勝利");
        Assert.Equal(1, PlayerStore.Counter(p, 30100));
        Assert.Equal(1, PlayerStore.Counter(p, 30101));
        Assert.Equal(0, PlayerStore.Counter(p, 30102));
    }

    // the first stage's boss is fought on the battle page (010_020 kind 3); the win clears the stage
    [Fact]
    public void ASkyMissionIsFoughtAndItsWinClearsTheStage()
    {
        using var game = new GameClient();
        RNet_PlayerBaseInfo p = Player(game, lv: 40);
        Strong(p);
        Home(game);
        game.Click("Job_menu_06");
        game.WaitFor("首領: Scout");
        game.Click("mb_102(Clone)/View01/UI_count_button 1");
        Fought(game, "Lv1 Scout");
        // The client's stage counter is a ushort, so it is cast before comparing.
        Until(game, () => (ushort)game.Get("PlayerData", "Confidential_LastStage") == 1, "stage 1 cleared");
        Assert.Equal(1, p.Confidential_LastStage);
        Assert.Equal(1, PlayerStore.Counter(p, 30100));
        game.Click("Job_menu_06");
        game.WaitFor("關卡: 1-2");
    }

    [Fact]
    public void SkyMissionsClearAllNeedsAStageCleared()
    {
        Handler h = Handlers.Table[(10, 6)];
        // With no stage cleared, the client refuses clear-all locally and the 10/6 count stays 0.
        int[] sent = Count(10, 6);
        try
        {
            using var game = new GameClient();
            Player(game, lv: 40);
            Home(game);
            game.Click("Job_menu_06");
            game.Click("mb_102(Clone)/INFO_list_02/UI_count_button 2");
            game.WaitFor("尚未通關任何關卡");
            Assert.Equal(0, sent[0]);
        }
        finally { Restore(10, 6, h); }
    }

    [Fact]
    public void SpecialBossResetItsSkillsThenNothingLeftToReset()
    {
        using var game = new GameClient();
        Player(game, lv: 50);
        Home(game);
        Diamonds(game, 500);
        game.Click("Job_menu_04");
        game.WaitFor("首領: Sand Boss", "Label_01 \"第1關\"", "剩餘挑戰次數: 3", "pic_0 sprite=1001");
        game.Click("mb_106(Clone)/View01/UI_count_button 3");
        game.WaitFor("花費200鑽石重置首領技能");
        game.Click("mb_talk(Clone)/INFO_button_Y");
        // The reset removes the boss's skill picture; a second reset finds nothing and shows a
        // message instead of the confirmation.
        Until(game, () => !game.Show().Contains("pic_0 sprite=1001"), "skills gone");
        game.Click("mb_106(Clone)/View01/UI_count_button 3");
        game.WaitFor("首領沒有技能可重置");
        Assert.DoesNotContain("mb_talk", game.Show());

        // the special bosses' ranking (001_220 kind 6)
        game.Click("mb_106(Clone)/View01/UI_count_button 1");
        Lines(game.WaitFor("mb_008", "item_info_2 \"關卡.1\""), "02 \"NO. 1\"", "LV \"LV 50\"", "item_info_1 \"tester\"", "item_info_2 \"關卡.1\"");
    }

    // no attack left today: one is bought (100_001 kind 32)
    [Fact]
    public void SpecialBossAttackBought()
    {
        using var game = new GameClient();
        RNet_PlayerBaseInfo p = Player(game, lv: 50);
        PlayerStore.SetCounter(p, 30022, 3);
        Home(game);
        Diamonds(game, 500);
        game.Click("Job_menu_04");
        game.WaitFor("剩餘挑戰次數: 0");
        game.Click("mb_106(Clone)/View01/UI_count_button 2");
        game.WaitFor("花費30鑽石購買1次");
        game.Click("mb_talk(Clone)/INFO_button_Y");
        // The bought attack sets counter 10012 to 1; counter 30023 also reads 1.
        Until(game, () => PlayerStore.Counter(p, 10012) == 1, "attack bought");
        Assert.Equal(1, PlayerStore.Counter(p, 30023));
    }

    // the boss is fought on the battle page (010_020 kind 7); the win takes it to level 2
    [Fact]
    public void TheSpecialBossIsFoughtAndItsWinTakesItALevelUp()
    {
        using var game = new GameClient();
        RNet_PlayerBaseInfo p = Player(game, lv: 50);
        Strong(p);
        Home(game);
        game.Click("Job_menu_04");
        game.WaitFor("第1關");
        game.Click("mb_106(Clone)/View01/UI_count_button 2");
        Fought(game, "Lv18 Sand Boss");
        // The win counts one fight in 30022, so the boss moves on to level 2 with 2 of 3 attacks
        // left.
        Assert.Equal(1, PlayerStore.Counter(p, 30022));
        game.Click("Job_menu_04");
        game.WaitFor("第2關", "剩餘挑戰次數: 2");
    }

    [Fact]
    public void SpecialBossNeedsLevel50()
    {
        using var game = new GameClient();
        Player(game, lv: 49);
        Home(game);
        game.Click("Job_menu_04");
        Assert.DoesNotContain("mb_106", game.WaitFor("角色等級 50 開放"));
    }

    // 19 diamonds and 499 gold pay neither the 20-diamond box nor the 500-gold stones: no buy is sent
    [Fact]
    public void GeneralStoreSendsNoBuyThePlayerCannotPay()
    {
        using var game = new GameClient();
        // 499 gold and 19 diamonds are each one short of the 500 and 20 prices, so both buys are
        // refused with no 25_2 sent.
        Player(game).GameGold = 499;
        game.Server.Players.FindByName(Account).Cash = 19;
        Home(game);
        game.Click("Job_menu_02");
        game.WaitFor("Supply Box");
        game.Click("mb_007(Clone)/Scroll View/Sale_01(Clone)[1]/UI_INFO_01_button");
        game.WaitFor("鑽石不足");
        game.Click("mb_message(Clone)/INFO_button_Y");
        game.Click("mb_007(Clone)/Scroll View/Sale_01/UI_INFO_01_button");
        game.WaitFor("金幣不足");
        Assert.DoesNotContain("SendMessage 25_2 ", game.Log());
    }

    [Fact]
    public void GeneralStoreBuysThenRefreshes()
    {
        using var game = new GameClient();
        RNet_PlayerBaseInfo p = Player(game);
        int boxes = Array.Find(p.ItemData.ItemBox, x => x.Item_ID == 2020001).Capacity;
        Home(game);
        game.Click("Job_menu_02");
        string store = game.WaitFor("Supply Box", "money_info_1 \"500\"", "money_info_1 \"20\"");
        Lines(store, "money_info_1 \"500\"", "GOLD");
        Lines(store, "money_info_1 \"20\"", "mark");
        game.Click("mb_007(Clone)/Scroll View/Sale_01(Clone)[1]/UI_INFO_01_button");
        Until(game, () => !game.Show().Contains("Supply Box"), "bought");
        Assert.Equal(boxes + 1, Array.Find(p.ItemData.ItemBox, x => x.Item_ID == 2020001).Capacity);
        // The bought slot is emptied to item 0 in the store record.
        Assert.Equal(0, p.Shop_Store.ItemS[1].ItemID);

        Handler h = Handlers.Table[(25, 1)];
        // The refresh button must send exactly one 25/1 request, after which new goods replace the
        // bought box.
        int[] refreshed = Count(25, 1);
        try
        {
            game.Click("mb_007(Clone)/UI_BK_button");
            Until(game, () => refreshed[0] == 1, "refreshed");
            game.Until(s => s.Contains("Enchant Stone") && s.Contains("Boss Ticket") && !s.Contains("Supply Box"), "the new goods");
        }
        finally { Restore(25, 1, h); }
    }
}
