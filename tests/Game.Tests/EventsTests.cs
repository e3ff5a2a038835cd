using System;
using System.Reflection;
using System.Runtime.Loader;
using CGEngine.Memory;
using GameServer;
using Xunit;

// VIP, top-up, diamonds to gold, the 7-day event and the limited-time events, through the real boxes against the
// server stand-in (starting player: VIP 1, 500 diamonds, 5000 gold, Lv 1; the events of Handlers.Events.cs).
public class EventsTests
{
    // a player with a role, on the main page (the menu's home button); the carousel (aa View) then holds obj = 7 days, obj(Clone)[1] treasure
    // bowl, [3] limited packs, [6] VIP reward, [7] daily deals
    static GameClient MainScreen(byte vip = 1)
    {
        // The account is made and flagged as having a role before Start, so this client reaches
        // the main page without the role boxes that LogIn handles.
        GameClient game = new GameClient();
        Account a = game.Server.Players.Login("92g_guest");
        a.Player.Nick = "tester";
        a.Player.VIP = vip;
        PlayerStore.SetFlag(a.Player.Flag.FlagS_Infinity, PlayerStore.FLAG_ROLE_CREATED);
        game.Start();
        game.Click("UI_INFO_01_button");
        game.Click("UI_Menu(Clone)/menu_home");
        // The tests below open carousel entries up to obj(Clone)[7], so the screen is ready once
        // that entry is shown.
        game.WaitFor("obj(Clone)[7]");
        return game;
    }

    static Account Player(GameClient game)
    {
        return game.Server.Players.FindByName("92g_guest");
    }

    // the shown object of that name and what is shown under it
    static string Part(GameClient game, string name)
    {
        string shown = game.Show();
        string[] lines = shown.Split('\n');
        // This is an ordinal prefix match on the first such line, so "List_01" also matches
        // "List_01 (1)". A name that is not shown fails with the whole screen.
        int at = Array.FindIndex(lines, l => l.TrimStart().StartsWith(name, StringComparison.Ordinal));
        Assert.True(at >= 0, name + " not shown\n" + shown);
        // Depth is the count of leading whitespace. The part runs on over lines indented deeper
        // and stops at the first line at the same depth or less. For example, a name at depth 2
        // keeps its depth-4 children and ends at the next depth-2 sibling.
        int depth = lines[at].Length - lines[at].TrimStart().Length, end = at + 1;
        while (end < lines.Length && lines[end].Length - lines[end].TrimStart().Length > depth) end++;
        return string.Join("\n", lines, at, end - at);
    }

    [Fact]
    public void DiamondsBuyGoldAtTheBoxsPrice()
    {
        using GameClient game = MainScreen();
        game.Click("UI_Main(Clone)/top_base/Coin_bsae/UI_Add_Button");
        game.WaitFor("mb_0071(Clone)", "info_1 \"今日還可兌換 2 次\"");
        game.Click("mb_0071(Clone)/button_03");
        game.WaitFor("今日還可兌換 1 次", "獲得 2000 金幣");
        // 5000 + 2000 = 7000 gold, and 500 − 20 = 480 diamonds.
        Assert.Equal(7000, game.Get("PlayerData", "GameGold"));
        Assert.Equal(480, game.Get("PlayerData", "Cash"));
        Assert.Contains("獲得 2000 金幣", Part(game, "UI_Flog(Clone)"));
    }

    // VIP 1 exchanges twice a day: the third is refused by the box, nothing is sent
    [Fact]
    public void AnExchangeBeyondTodaysCountIsRefused()
    {
        using GameClient game = MainScreen();
        game.Click("UI_Main(Clone)/top_base/Coin_bsae/UI_Add_Button");
        // button_01 spends both of the day's exchanges at once: 5000 + 2 × 2000 = 9000 gold, and
        // the count goes from 2 to 0.
        game.Click("mb_0071(Clone)/button_01");
        game.WaitFor("今日還可兌換 0 次");
        Assert.Equal(9000, game.Get("PlayerData", "GameGold"));
        game.Click("mb_0071(Clone)/button_03");
        game.WaitFor("mb_message(Clone)", "今日兌換次數已用完");
        Assert.Equal(9000, game.Get("PlayerData", "GameGold"));
        // The server's day counter under this id still holds only the two exchanges done.
        Assert.Equal(2, Counter(Player(game), 30009));
    }

    static int Counter(Account a, ushort id)
    {
        // No entry for the id reads as 0.
        DataType.RFlagTmpType f = Array.Find(a.Player.Flag.DayFlagS_Temporary, x => x.EvntID == id);
        return f == null ? 0 : f.EvntStatus;
    }

    // the top-up box lists the products; the SDK stand-in answers the purchase cancelled: nothing is reported or credited
    [Fact]
    public void ATopUpIsNotPaidAndCreditsNothing()
    {
        using GameClient game = MainScreen();
        // Handlers.Table is shared by every test in the process. The handler swapped in here is
        // put back in finally, and tests run one at a time (see the assembly attribute), so no
        // other test meets it.
        Handler old = Handlers.Table[(1, 21)];
        int reports = 0;
        Handlers.Table[(1, 21)] = (s, req, reply) => reports++;
        try
        {
            game.Click("UI_Main(Clone)/top_base/Mark_bsae/UI_Add_Button");
            game.WaitFor("300 gems", "60 gems", "Month card");
            game.Click("mb_0077(Clone)/Scroll View/obj_storeValue/UI_INFO_01_button");
            game.Until(_ => game.Log().Contains("talderio:PurchaseCancelled"), "the purchase cancelled");
            Assert.Equal(0, reports);
            Assert.Equal(500, game.Get("PlayerData", "Cash"));
        }
        finally { Handlers.Table[(1, 21)] = old; }
    }

    // only this test's own call makes the SDK stand-in report a paid purchase: the client reports it (001_021) and,
    // when the server credits it (001_100 kind 5, 001_104 with the product id), shows the diamonds got
    [Fact]
    public void APaidPurchaseIsReportedAndTheServersCreditShown()
    {
        using GameClient game = MainScreen();
        Handler old = Handlers.Table[(1, 21)];
        RNet_taldeRioPurchase got = null;
        // This answers the report as a crediting server would: a 001_100 kind 5 with the new
        // diamonds, then a 001_104 naming the product.
        Handlers.Table[(1, 21)] = (s, req, reply) =>
        {
            got = new RNet_taldeRioPurchase();
            got.Deserialize(req);
            ByteArrayBuffer cash = new ByteArrayBuffer();
            // The layout is: kind byte, diamonds, a byte (PushCash puts the VIP level there; 1 is
            // the starting VIP), total real cash, then three times.
            cash.WriteByte(5);
            // The compound assignment both credits the account and writes the new total: 500 + 300
            // = 800, the Cash asserted below.
            cash.WriteInt(s.Account.Cash += 300);
            cash.WriteByte(1);
            cash.WriteInt(s.Account.Player.TRealCash += 300);
            for (int i = 0; i < 3; i++) cash.WriteDateTime(default(DateTime));
            s.Server.Push(s.Account.GUID, 1, 100, cash.ReadAllData());
            ByteArrayBuffer credit = new ByteArrayBuffer();
            credit.WriteByte(0);
            credit.WriteByte(0);
            credit.WriteStringByByte(got.scode);
            s.Server.Push(s.Account.GUID, 1, 104, credit.ReadAllData());
        };
        try
        {
            game.Click("UI_Main(Clone)/top_base/Mark_bsae/UI_Add_Button");
            game.WaitFor("300 gems");
            object sdk = game.Get("sdk_final", "_inst");
            // AndroidJavaObject is taken from the load context of the client's SDK object, so the
            // call reaches the statics that client uses.
            Type bridge = AssemblyLoadContext.GetLoadContext(sdk.GetType().Assembly)
                .LoadFromAssemblyName(new AssemblyName("UnityEngine")).GetType("UnityEngine.AndroidJavaObject");
            // This arms only the next purchase, with product code "cash_300", so it has to come
            // before the click.
            bridge.GetMethod("PayNextPurchaseForTest", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { "cash_300" });
            game.Click("mb_0077(Clone)/Scroll View/obj_storeValue(Clone)[1]/UI_INFO_01_button");
            game.WaitFor("獲得 300 鑽石");
            Assert.Equal("cash_300", got.scode);
            Assert.Equal("NT_001", got.Serverid);
            Assert.Equal(Player(game).GUID.ToString(), got.Roleid);
            Assert.Equal("", got.Checksum);
            Assert.StartsWith(Player(game).GUID + ">", got.mcode);
            Assert.Equal(800, game.Get("PlayerData", "Cash"));

            // the stand-in's own answer to a report credits nothing
            Handlers.Table[(1, 21)] = old;
            bridge.GetMethod("PayNextPurchaseForTest", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { "cash_60" });
            game.Click("mb_0077(Clone)/Scroll View/obj_storeValue/UI_INFO_01_button");
            // Splitting on "SendMessage 1_21 " gives 3 pieces once the log holds two reports, the
            // first purchase's and this one. The trailing space keeps ids such as 1_210 from
            // counting.
            game.Until(_ => game.Log().Split("SendMessage 1_21 ").Length == 3, "the second report");
            // Diamonds are still the 800 from the first purchase.
            Assert.Equal(800, game.Get("PlayerData", "Cash"));
        }
        finally { Handlers.Table[(1, 21)] = old; }
    }

    [Fact]
    public void TheVipPackIsBought()
    {
        using GameClient game = MainScreen();
        game.Click("UI_Main(Clone)/top_base/UI_Vip_button");
        game.WaitFor("VIP 1禮包", "價格: 50 鑽石");
        game.Click("mb_012(Clone)/List_01/Button_01");
        game.WaitFor("禮包已放入背包");
        // The bought pack's row is gone from the box.
        Assert.DoesNotContain("List_01", Part(game, "mb_012(Clone)"));
        // 500 − 50 = 450.
        Assert.Equal(450, game.Get("PlayerData", "Cash"));
    }

    // today's VIP reward is claimed; a second claim the same day is refused by the box: nothing is sent; the box's
    // other button opens the top-up box
    [Fact]
    public void TodaysVipRewardIsClaimedOnce()
    {
        using GameClient game = MainScreen();
        int claims = 0;
        Handler old = Handlers.Table[(25, 30)];
        Handlers.Table[(25, 30)] = (s, req, reply) => { claims++; old(s, req, reply); };
        try
        {
            game.Click("UI_Main(Clone)/aa View/obj(Clone)[6]");
            game.WaitFor("mb_118(Clone)", "Label \"可領取\"");
            game.Click("mb_118(Clone)/Button_02");
            game.WaitFor("獲得 1000 金幣", "Label \"今日已領取\"");
            Assert.Contains("Label \"今日已領取\"", Part(game, "sortCustom_1"));
            game.Click("mb_118(Clone)/Button_02");
            // The log is read right after the click with no wait, because the refusal is written
            // while the click runs.
            Assert.Contains("[fast_log] 今日已領取", game.Log());   // refused in the click
            Assert.Equal(1, claims);
            // 5000 + 1000 = 6000, credited once.
            Assert.Equal(6000, game.Get("PlayerData", "GameGold"));
            // its other button goes to the top-up box
            game.Click("mb_118(Clone)/Button_01");
            // WaitFor returns the screen from the moment mb_0077 appears; mb_118 being absent from
            // it means the VIP box has closed.
            Assert.DoesNotContain("mb_118", game.WaitFor("mb_0077(Clone)"));
        }
        finally { Handlers.Table[(25, 30)] = old; }
    }

    // at the top VIP level (Vip_Main.MaxLv) the reward box has no next level to show
    [Fact]
    public void TheVipRewardBoxOpensAtTheTopLevel()
    {
        using GameClient game = MainScreen(5);
        game.Click("UI_Main(Clone)/aa View/obj(Clone)[6]");
        game.WaitFor("mb_118(Clone)", "info_1 \"已是最高VIP等級\"", "VIP_1 \"VIP5\"");
    }

    [Fact]
    public void TheSevenDayEventGivesTodaysRewardAndSellsTodaysPack()
    {
        using GameClient game = MainScreen();
        game.Click("UI_Main(Clone)/aa View/obj");
        game.WaitFor("mb_10721(Clone)", "Day_Label \"第 1 天\"");
        game.Click("mb_10721(Clone)/ToggleBT_1");
        game.Click("mb_10721(Clone)/View_1/check_button_3");
        game.WaitFor("已領取");
        // only day 1 has come: the server refuses the others the box asks for
        byte[] flags = Player(game).Player.Flag.FlagS_Infinity;
        // Event flags are bits of FlagS_Infinity: bit f sits in byte f / 8, counted from the low
        // bit. For example, 501 is byte 62, bit 5. 1 << f % 8 parses as 1 << (f % 8).
        Assert.Equal(new[] { true, false, false, false }, Array.ConvertAll(new[] { 501, 502, 503, 504 }, f => (flags[f / 8] & 1 << f % 8) != 0));

        game.Click("mb_10721(Clone)/ToggleBT_3");
        game.Click("mb_10721(Clone)/View_3/Source_1/Sprite01/list_INFO_1/check_button_1");
        // 500 − 10 = 490 for today's pack. The next day's row reads as not yet open.
        game.WaitFor("已購買", "擁有鑽石: 490");
        Assert.Contains("擁有鑽石: 490", Part(game, "View_3"));
        Assert.Contains("尚未開放", Part(game, "list_INFO_1(Clone)[1]"));
    }

    [Fact]
    public void TheEventBoardListsTheServersEventsAndSellsTheLevelUpFund()
    {
        using GameClient game = MainScreen();
        game.Click("UI_Main(Clone)/Middle_menu/Middle_BT01");
        // All nine titles must be shown at once, each quoted as a label's text.
        game.WaitFor("Welcome, commanders!", Array.ConvertAll(new[] { "First top-up", "VIP packs", "Month card", "Level-up gifts",
            "Top-up total", "Daily top-up", "Level-up fund", "Limited packs", "First purchase" }, title => "\"" + title + "\""));
        game.Click("mb_1071_1(Clone)/Scroll View_title/UI_ToggleBT_1(Clone)[7]");
        game.Click("mb_1071_1(Clone)/act_10/info_2 (1)/button_01");
        game.WaitFor("mb_talk(Clone)", "購買成長基金需 100 鑽石");
        game.Click("mb_talk(Clone)/INFO_button_Y");
        game.WaitFor("購買成功");
        // Buying closes the board.
        game.WaitGone("mb_1071_1");
        // 500 − 100 = 400.
        Assert.Equal(400, game.Get("PlayerData", "Cash"));
    }

    // the box sends the 10-diamond deal with 5 diamonds: the stand-in refuses it and takes nothing
    [Fact]
    public void ADailyDealTheDiamondsCannotPayIsRefused()
    {
        using GameClient game = MainScreen();
        // Only the server's account is lowered and no 001_100 is pushed, so the client still
        // counts 500 diamonds and sends the request for the server to refuse.
        Player(game).Cash = 5;
        game.Click("UI_Main(Clone)/aa View/obj(Clone)[7]");
        game.Click("mb_1171(Clone)/UI_1171_view01/Scroll View01/Sale_01(Clone)[1]/UI_INFO_01_button");
        game.Until(_ => game.Log().Contains("RcvMsg_025_060 fail"), "the deal refused");
        Assert.Equal(5, Player(game).Cash);
    }

    // the main screen's events: a limited pack (bought up to its count), the treasure bowl, a daily deal, and the
    // good activity that today's exchange completed
    [Fact]
    public void TheLimitedTimeEventsSellAndGive()
    {
        using GameClient game = MainScreen();
        game.Click("UI_Main(Clone)/aa View/obj(Clone)[3]");
        game.WaitFor("Stone pack\\n剩餘可購買 1 次");
        game.Click("mb_10717(Clone)/Info_List_10717/Info_List/Grid/List_01 (1)");
        game.Click("mb_10717(Clone)/Info_List_10717/List_right_3-5/Button_01");
        game.WaitFor("Stone pack\\n剩餘可購買 0 次");
        game.Click("mb_10717(Clone)/Info_List_10717/List_right_3-5/Button_01");
        game.WaitFor("此商品已售完");
        // 500 − 50 = 450 for the single pack; the second buy is stopped at a count of 0 and costs
        // nothing.
        Assert.Equal(450, game.Get("PlayerData", "Cash"));
        game.Click("mb_10717(Clone)/X_BT");

        game.Click("UI_Main(Clone)/aa View/obj(Clone)[1]");
        game.Click("mb_10713(Clone)/Top_info/info_2/button_01");
        game.WaitFor("投入 100 鑽石, 獲得 110 鑽石");
        // 450 − 100 + 110 = 460.
        Assert.Equal(460, game.Get("PlayerData", "Cash"));
        game.Click("mb_10713(Clone)/X_BT");

        // This exchange (460 − 20 = 440) completes the 1/1 progress that the good activity reads
        // below.
        game.Click("UI_Main(Clone)/top_base/Coin_bsae/UI_Add_Button");
        game.Click("mb_0071(Clone)/button_03");
        game.WaitFor("今日還可兌換 1 次");
        game.Click("mb_0071(Clone)/X_BT");
        game.Click("UI_Main(Clone)/aa View/obj(Clone)[7]");
        game.Click("mb_1171(Clone)/UI_1171_view01/Scroll View01/Sale_01/UI_INFO_01_button");
        game.WaitFor("info_01_Label \"已購買\"");
        // 440 − 5 = 435 for the deal.
        Assert.Equal(435, game.Get("PlayerData", "Cash"));
        game.Click("mb_1171(Clone)/UI_1171_topbutton/UI_ToggleBT_2");
        game.WaitFor("check_Label \"領取\"", "進度 1/1");
        game.Click("mb_1171(Clone)/UI_1171_view02/view02/obj_career_1/check_button_1");
        game.WaitFor("獲得 10 鑽石");
        // 435 + 10 = 445.
        Assert.Equal(445, game.Get("PlayerData", "Cash"));
    }
}
