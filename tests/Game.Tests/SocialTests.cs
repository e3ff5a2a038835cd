/*
 * Drives the game client through its social screens by clicking named UI objects and waiting for
 * text in what it shows or logs, then checks the client's PlayerData and the server's accounts.
 * Each test starts from Enter, which logs a new client in and waits for its main page. Sent wraps
 * one entry of the static Handlers.Table to record the requests of one message kind, and some
 * tests replace a handler outright to force a server answer. Each replaced handler is put back in
 * a finally block, because the table is shared by every test and client in the process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using CGEngine.Memory;
using GameServer;
using Xunit;

// Mail, friends, own profile, CD key and rankings, through the main screen's buttons and the boxes they open,
// against the server stand-in's own players (Anna, Boris: friends; Clara: a friend request; Dmitri) and mails.
public class SocialTests
{
    // a new account (GAME_ACCOUNT: the sign-in stand-in's account) to its main page
    static GameClient Enter(string nick = "tester", GameServer.Server server = null, string account = null)
    {
        GameClient game = new GameClient(server: server);
        // The variable is read during LogIn and cleared in finally, so a later client in the same
        // process, such as the second player of TwoPlayersBecomeFriendsAndMailEachOther, never
        // inherits another test's account.
        Environment.SetEnvironmentVariable("GAME_ACCOUNT", account);
        try { game.LogIn(nick); }
        finally { Environment.SetEnvironmentVariable("GAME_ACCOUNT", null); }
        Stopwatch w = Stopwatch.StartNew();
        while ((string)game.Get("PlayerData", "Nick") != nick && w.Elapsed.TotalSeconds < 20) game.Wait(0.1f);
        game.Click("menu_home");
        game.WaitFor("Middle_BT05");
        return game;
    }

    // the requests of that message the client sent while the action ran
    static List<ByteArrayBuffer> Sent(byte main, byte sub, Action action)
    {
        List<ByteArrayBuffer> sent = new List<ByteArrayBuffer>();
        // The old handler is kept and called from the wrapper, so the server still answers and the
        // client flow goes on unchanged.
        Handler old = Handlers.Table[(main, sub)];
        Handlers.Table[(main, sub)] = (s, req, reply) =>
        {
            // Each request's bytes are copied into a new buffer before the real handler sees it,
            // so the test can read the fields from its own copy.
            ByteArrayBuffer copy = new ByteArrayBuffer();
            copy.Write(req.CopyBuff());
            sent.Add(copy);
            old(s, req, reply);
        };
        try { action(); }
        finally { Handlers.Table[(main, sub)] = old; }
        return sent;
    }

    static int Count(GameClient game, int itemId)
    {
        // Returns the Capacity of the first ItemBox entry with that id, or 0 when there is none,
        // so a missing item compares as a count of zero.
        foreach (dynamic it in ((dynamic)game.Get("PlayerData", "ItemData")).ItemBox)
            if (it.Item_ID == itemId) return it.Capacity;
        return 0;
    }

    [Fact]
    public void MailIsReadClaimedDeletedAnsweredAndItsReportOpened()
    {
        using GameClient game = Enter();
        game.Click("Middle_BT03");
        game.WaitFor("郵件 4 封", "Welcome to the front, commander.");

        // Stones and gold are taken before the claim, so the asserts below check the exact gain: 2
        // stones and 500 gold.
        int stones = Count(game, 2010001), gold = (int)game.Get("PlayerData", "GameGold");
        game.Click("obj_mail(Clone)[2]/check_button_3");
        game.WaitFor("郵件 3 封", "獲得 500 金幣", "Enchant Stone");
        Assert.Equal(stones + 2, Count(game, 2010001));
        Assert.Equal(gold + 500, game.Get("PlayerData", "GameGold"));

        game.Click("obj_mail(Clone)[1]/check_button_3");
        // Until with a predicate, because the deleted mail's text must be gone, not just the new
        // count shown.
        game.Until(s => s.Contains("郵件 2 封") && !s.Contains("Welcome to the front"), "the read mail deleted");

        game.Click("obj_mail(Clone)[2]/check_button_1");
        Assert.Contains("OpenURL http://127.0.0.1/news.html", game.Log());

        var sent = Sent(45, 2, () =>
        {
            game.Click("ToggleBT_2");
            game.WaitFor("Good luck out there!", "來自 Anna");
            game.Click("obj_mail(Clone)/check_button_1");
            game.Run("type mb_006(Clone)/Talk/Control - Simple Input Field Thanks!");
            game.Click("mb_006(Clone)/Check_button");
            game.WaitFor("郵件已送出");
        });
        // The reply request's fields are read in the order the client wrote them: the friend's
        // GUID, then the title, then the body.
        Assert.Equal(game.Server.Players.FindByName("server Anna").GUID, sent[0].ReadInt());
        Assert.Equal("tester 的回覆", sent[0].ReadStringByByte());
        Assert.Equal("Thanks!", sent[0].ReadStringByByte());

        game.Click("ToggleBT_1");
        game.Click("obj_mail(Clone)[1]/check_button_1");
        // The first mail of the first tab opens a report box with both team names.
        game.WaitFor("mb_010(Clone)", "Team_Label_1 \"tester\"", "Team_Label_2 \"Boris\"");
    }

    [Fact]
    public void AMailWithoutAFriendChosenIsNotSentAndAClaimTheServerRefusesKeepsTheMail()
    {
        using GameClient game = Enter();
        game.Click("Middle_BT03");
        game.WaitFor("郵件 4 封");
        var sent = Sent(45, 2, () =>
        {
            game.Click("letter_button");
            game.WaitFor("Boris");
            game.Click("mb_11232(Clone)/check_button_1");
            // Sending before a friend is ticked only shows a prompt, so Assert.Single below proves
            // this click sent no request.
            game.WaitFor("請選擇收件人");
            game.Click("obj_selectFriend(Clone)[2]/Checkbox");
            game.Click("mb_11232(Clone)/check_button_1");
            game.Run("type mb_006(Clone)/Talk/Control - Simple Input Field Hi");
            game.Click("mb_006(Clone)/Check_button");
            // No box confirms this send, so the test waits for the protocol line logged for the
            // 45_2 answer.
            game.Until(_ => game.Log().Contains("ProtocolAnalyzer 45_2 "), "the answer to the mail (045_002)");
        });
        Assert.Single(sent);
        Assert.Equal(game.Server.Players.FindByName("server Boris").GUID, sent[0].ReadInt());

        int stones = Count(game, 2010001);
        Handler claim = Handlers.Table[(45, 3)];
        // The claim handler is replaced by one that answers a single byte 1 and grants nothing, to
        // reach the client's failure path.
        Handlers.Table[(45, 3)] = (s, req, reply) => reply.WriteByte(1);
        try
        {
            game.Click("obj_mail(Clone)[2]/check_button_3");
            // The mail count is unchanged and the stone count below is unchanged, so a refused
            // claim neither deletes the mail nor adds items.
            game.WaitFor("領取失敗", "郵件 4 封");
            Assert.Equal(stones, Count(game, 2010001));
        }
        finally { Handlers.Table[(45, 3)] = claim; }
    }

    [Fact]
    public void FriendsAreFoundAddedAcceptedDeletedViewedAndFought()
    {
        using GameClient game = Enter();
        game.Click("Middle_BT05");
        game.WaitFor("好友 2/30");
        game.Click("ToggleBT_2");
        game.WaitFor("Lv20 Clara 想加你為好友");
        game.Run("type mb_1123(Clone)/View_2/Talk/Control - Simple Input Field Dmitri");
        game.Click("mb_1123(Clone)/View_2/Talk/UI_button_1");
        // The search opens Dmitri's profile box; its UI_check_button_2 sends the request.
        game.WaitFor("mb_009(Clone)", "LV 5");
        game.Click("mb_009(Clone)/UI_check_button_2");
        game.WaitFor("已送出好友申請");
        game.Click("mb_009(Clone)/X_BT");

        // Accepts Clara's pending request from the second tab.
        game.Click("obj_addFriend(Clone)/UI_button_1");
        game.Click("ToggleBT_1");
        // UI_button_3 on the second friend row removes that friend.
        game.Click("obj_myFriend(Clone)[2]/UI_button_3");
        game.WaitFor("好友 1/30", "Clara");
        game.Click("mb_1123(Clone)/X_BT");

        game.Click("Middle_BT05");
        // Reopening the box reloads the list: Anna and Clara are shown, Boris is gone, and no
        // request rows are left.
        string shown = game.WaitFor("好友 2/30", "Anna", "Clara");
        Assert.DoesNotContain("Boris", shown);
        Assert.DoesNotContain("obj_addFriend", shown);

        game.Click("obj_myFriend(Clone)[1]/frame01");
        shown = game.WaitFor("mb_009(Clone)", "LV 12");
        // A friend's profile has no request button.
        Assert.DoesNotContain("UI_check_button_2", shown);
        game.Click("mb_009(Clone)/X_BT");

        game.Click("obj_myFriend(Clone)[1]/UI_button_2");
        game.WaitFor("UI_Fight", "FLabel \"與 Anna 切磋\"");
        // The fight itself needs the longer 40 s wait.
        game.WaitFor("遭遇 Lv12 Anna", 40);
    }

    [Fact]
    public void AnUnknownNickAndASecondRequestAreRefused()
    {
        using GameClient game = Enter();
        game.Click("Middle_BT05");
        game.Click("ToggleBT_2");
        game.Run("type mb_1123(Clone)/View_2/Talk/Control - Simple Input Field Nobody");
        game.Click("mb_1123(Clone)/View_2/Talk/UI_button_1");
        game.WaitFor("查無此玩家");
        // The message box is dismissed before the next search.
        game.Click("mb_message(Clone)/INFO_button_Y");

        game.Run("type mb_1123(Clone)/View_2/Talk/Control - Simple Input Field Dmitri");
        game.Click("mb_1123(Clone)/View_2/Talk/UI_button_1");
        game.Click("mb_009(Clone)/UI_check_button_2");
        game.WaitFor("已送出好友申請");
        game.Click("mb_009(Clone)/UI_check_button_2");
        // The second request to the same player gets a refusal rather than a second confirmation.
        game.WaitFor("已是好友或已送出申請");
    }

    [Fact]
    public void SignatureTitleAndNickAreChanged()
    {
        using GameClient game = Enter();
        game.Click("UI_job_01");
        game.Click("mb_1121(Clone)/button_01");
        // BLACK_INFO_3, BLACK_INFO_2 and BLACK_INFO_1 open the signature, title and nick editors
        // of the profile box.
        game.Click("BLACK_INFO_3/button_01");
        game.Run("type mb_005(Clone)/Talk/Control - Simple Input Field Ready to roll");
        game.Click("mb_005(Clone)/Check_button");
        game.WaitFor("player_info_2 \"Ready to roll\"");

        game.Click("BLACK_INFO_2/button_01");
        game.WaitFor("Rookie", "已獲得稱號 1/3");
        game.Click("obj_title(Clone)[1]/Checkbox");
        game.Click("OK_button");
        game.WaitFor("Gold_name \"Rookie\"");

        game.Click("BLACK_INFO_1/button_01");
        game.Run("type mb_005(Clone)/Talk/Control - Simple Input Field Tank");
        game.Click("mb_005(Clone)/Check_button");
        game.WaitFor("player_Label \"Tank\"");
        game.Click("mb_11212(Clone)/X_BT");
        game.WaitFor("簽名:\\nReady to roll", "player_Label \"Tank\"", "Gold_name \"Rookie\"");
        Assert.Equal("Tank", game.Get("PlayerData", "Nick"));
        // The server account is looked up by its account name, which the nick change leaves as it
        // was.
        Account me = game.Server.Players.FindByName("92g_guest");
        // Choosing the first title row is stored on the server as TitleNo 1.
        Assert.Equal((byte)1, me.Player.TitleNo);
        Assert.Equal("Ready to roll", me.Player.Signature);
    }

    [Fact]
    public void ANickTooLongOrTakenIsRefused()
    {
        using GameClient game = Enter();
        game.Click("UI_job_01");
        game.Click("mb_1121(Clone)/button_01");
        var sent = Sent(60, 10, () =>
        {
            game.Click("BLACK_INFO_1/button_01");
            game.Run("type mb_005(Clone)/Talk/Control - Simple Input Field Commander");
            game.Click("mb_005(Clone)/Check_button");
            game.WaitFor("名字最長6個字");
            game.Click("mb_message(Clone)/INFO_button_Y");
            game.Run("type mb_005(Clone)/Talk/Control - Simple Input Field Anna");
            game.Click("mb_005(Clone)/Check_button");
            game.WaitFor("此名字已被使用");
        });
        // The six-character limit is checked by the client, so only the taken nick reaches the
        // 60_10 handler, and the server's refusal leaves the nick as it was.
        Assert.Single(sent);
        Assert.Equal("tester", game.Get("PlayerData", "Nick"));
    }

    [Fact]
    public void ACdKeyIsRedeemedOnceAndOthersAreRefused()
    {
        using GameClient game = Enter();
        game.Click("Middle_BT02");
        var sent = Sent(2, 15, () =>
        {
            int asked = 0;
            // The empty key is closed with X_BT without sending, so it does not raise asked; the
            // other three are each sent once.
            foreach (string key in new[] { "", "WELCOME", "WELCOME", "NOPE" })
            {
                game.Click("CDKey_button");
                game.Run("type mb_005(Clone)/Talk/Control - Simple Input Field " + key);
                game.Click("mb_005(Clone)/Check_button");
                if (key == "") game.Click("mb_005(Clone)/X_BT");
                else asked++;
                // Splitting the log on the 2_15 protocol line gives one piece more than the number
                // of answers, so this waits for every sent key's answer; for the empty key the
                // count is already met.
                game.Until(_ => game.Log().Split("ProtocolAnalyzer 2_15 ").Length > asked, "the answer to " + key);
            }
        });
        Assert.Equal(3, sent.Count);
        string log = game.Log();
        int ok = log.IndexOf("[fast_log] 兌換成功"), used = log.IndexOf("[fast_log] 此禮包已被兌換"), none = log.IndexOf("[fast_log] 此序號無對應禮包");
        // The three fast_log messages must each appear, in the order of the keys: WELCOME, WELCOME
        // again, NOPE.
        Assert.True(ok >= 0 && used > ok && none > used, log);
    }

    [Fact]
    public void RankingsShowTheLeaderOfEachMode()
    {
        using GameClient game = Enter();
        game.Click("Middle_BT04");
        game.WaitFor("等級第一 Clara", "item_info_1 \"戰力第一 Clara\"", "item_info_1 \"戰車第一 Anna\"",
            "item_info_1 \"驅逐戰車第一 Boris\"", "item_info_1 \"自走砲第一 Clara\"", "item_info_2 \"戰力 2600\"");
    }

    // the rankings box: LOOK on the power row lists its players, strongest first, in the custom ranking box; both
    // boxes close
    [Fact]
    public void ARankingsLookListsItsPlayersInOrderAndBothBoxesClose()
    {
        using GameClient game = Enter();
        game.Click("Middle_BT04");
        game.Click("sort_1/LOOK_button");
        // tester is the last row, so once it shows the whole list has been drawn.
        string shown = game.WaitFor("item_info_1 \"tester\"");
        int last = -1;
        foreach (string nick in new[] { "Clara", "Anna", "Boris", "Dmitri", "tester" })
        {
            int at = shown.IndexOf("item_info_1 \"" + nick + "\"");
            // Positions must rise strictly; a missing row gives -1, which fails because last
            // starts at -1.
            Assert.True(at > last, shown);
            last = at;
        }

        game.Click("mb_008(Clone)/X_BT");
        game.WaitGone("mb_008");
        // The inner box is closed first, then the rankings box under it.
        game.Click("mb_110(Clone)/X_BT");
        game.WaitGone("mb_110");
    }

    // the league ranking (the custom ranking box of 001_220 kind 7): a row's icon opens that player's profile (002_020)
    [Fact]
    public void ARankingRowOpensThatPlayersProfile()
    {
        using GameClient game = new GameClient();
        // The account the client will log into is prepared on the server before LogIn: nick,
        // level, a fight time an hour ahead and the role-created flag.
        Account a = game.Server.Players.Login("92g_guest");
        a.Player.Nick = "leader";
        a.Player.Lv = 20;
        a.Player.NextFightTime = DateTime.Now.AddHours(1);
        PlayerStore.SetFlag(a.Player.Flag.FlagS_Infinity, PlayerStore.FLAG_ROLE_CREATED);
        League w = Handlers.Leagues(game.Server).All[0];
        // The first league's first member gets Rank 0 before the new account is added with 2.
        w.Members[0].Info.Rank = 0;
        Handlers.AddMember(w, a, 2);
        game.LogIn();
        // The ranking box is only opened after the client holds its league info.
        game.Until(_ => game.Get("PlayerData", "BrigadeInfo") != null, "the league (065_060)");
        game.Click("menu_home");
        game.Click("Job_menu_01");
        game.Click("mb_1052(Clone)/button_01");
        game.WaitFor("item_info_1 \"Wolves\"");
        // the client asks for a profile at most once in 2 s of its clock (from its start)
        game.Until(_ => (float)game.Get("UnityEngine.Time", "time") > 2, "2 s of the client's clock");
        game.Click("obj_sortCustom(Clone)/CH");
        // The profile shows the nick and level set above, proving the row opened this account's
        // profile.
        game.WaitFor("mb_009(Clone)", "title_Label \"leader\"", "LV \"LV 20\"");
    }

    // two players: one finds the other by nick and asks, the other accepts, then mails it; each is told (its main
    // page's friend and mail buttons marked new)
    [Fact]
    public void TwoPlayersBecomeFriendsAndMailEachOther()
    {
        using GameClient me = Enter();
        using GameClient pal = Enter("pal", me.Server, "pal");
        pal.Click("Middle_BT05");
        pal.Click("ToggleBT_2");
        pal.Run("type mb_1123(Clone)/View_2/Talk/Control - Simple Input Field tester");
        pal.Click("mb_1123(Clone)/View_2/Talk/UI_button_1");
        pal.Click("mb_009(Clone)/UI_check_button_2");
        pal.WaitFor("已送出好友申請");
        pal.Click("mb_009(Clone)/X_BT");
        pal.Click("mb_1123(Clone)/X_BT");

        // The requested player's main page marks its friend button new without any click.
        me.WaitFor("Middle_BT05\n        new");
        me.Click("Middle_BT05");
        me.Click("ToggleBT_2");
        me.WaitFor("Lv1 pal 想加你為好友");
        // The second request row is pal's, the first being Clara's.
        me.Click("obj_addFriend(Clone)[2]/UI_button_1");
        me.Click("mb_1123(Clone)/X_BT");
        pal.WaitFor("Middle_BT05\n        new");

        me.Click("Middle_BT03");
        me.Click("letter_button");
        me.WaitFor("pal\\n");
        // pal is the third friend, after Anna and Boris.
        me.Click("obj_selectFriend(Clone)[3]/Checkbox");
        me.Click("mb_11232(Clone)/check_button_1");
        me.Run("type mb_006(Clone)/Talk/Control - Simple Input Field See you at the front");
        me.Click("mb_006(Clone)/Check_button");
        // The mail marks pal's mail button new, and the mail shows in pal's second tab.
        pal.WaitFor("Middle_BT03\n        new");
        pal.Click("Middle_BT03");
        pal.Click("ToggleBT_2");
        pal.WaitFor("See you at the front", "來自 tester");
    }
}
