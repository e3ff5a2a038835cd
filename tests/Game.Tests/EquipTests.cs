/*
 * Drives the client by clicks through the equipment page and the backpack against the in-process
 * server, and checks both what the client shows and the server's Account record. Each test builds
 * its player with LogIn, which edits the server's record before the client signs in, so the
 * client's first data already carries those values. Sent wraps a handler in the shared
 * Handlers.Table for the length of an action. This lets the refusal tests prove that the client
 * turned an action down without sending anything. Box and Items read the server's record directly,
 * so they see a change only after the server has handled the request.
 */
using System;
using CGEngine.Memory;
using DataType;
using GameServer;
using Xunit;

// Equipment and backpack: jobs 10-16 through the equipment page, the backpack and their boxes against the server
// stand-in (player.txt: Shield and Tracks worn; bodies, guns, two blue parts, the elite Lv-12 Heavy Smoke and Banner,
// a Smoke in the box; 30 enchant stones, 3 supply boxes, a skill book, 2 Ruby I, 10 shards, 2 boss tickets).
public class EquipTests
{
    // a player with a role, no fight due (the battle page stays idle), at this level
    static GameClient LogIn(out Account a, ushort lv = 1, Action<RNet_PlayerBaseInfo> with = null, int? diamonds = null)
    {
        // Every edit happens before game.LogIn, so the client receives the edited record rather
        // than picking up later changes.
        GameClient game = new GameClient();
        a = game.Server.Players.Login("92g_guest");
        a.Player.Nick = "tester";
        a.Player.Lv = lv;
        // The fight time is set an hour ahead, so no fight request interleaves with the item
        // requests these tests count.
        a.Player.NextFightTime = DateTime.Now.AddHours(1);
        PlayerStore.SetFlag(a.Player.Flag.FlagS_Infinity, PlayerStore.FLAG_ROLE_CREATED);
        // with runs after the defaults, so it can override the level, nick or flag as well as
        // change items.
        if (with != null) with(a.Player);
        if (diamonds != null) a.Cash = diamonds.Value;
        game.LogIn();
        return game;
    }

    static REquip Box(RNet_PlayerBaseInfo p, int itemId)
    {
        // Returns null when no box entry has that item id, which the tests use to check that an
        // item was worn, sold or consumed.
        return Array.Find(p.ItemData.EquipBox, e => e.Item_ID == itemId);
    }

    static REquip Box(Account a, int itemId)
    {
        return Box(a.Player, itemId);
    }

    static int Items(Account a, int itemId)
    {
        RItem i = Array.Find(a.Player.ItemData.ItemBox, x => x.Item_ID == itemId);
        // A missing stack counts as 0, so a stack used up entirely reads the same as one never
        // held.
        return i == null ? 0 : i.Capacity;
    }

    static void Until(GameClient game, Func<bool> done)
    {
        game.Until(_ => done());
    }

    // counts the requests of a message while the action runs (the server still answers them)
    static int Sent(byte main, byte sub, Action action)
    {
        // Handlers.Table is shared by every test, so the original handler is kept and put back in
        // finally, even if the action throws or times out.
        Handler h = Handlers.Table[(main, sub)];
        int n = 0;
        // The wrapper still calls the real handler, so the client gets its normal answer and the
        // action's WaitFor can complete.
        Handlers.Table[(main, sub)] = (s, req, reply) => { n++; h(s, req, reply); };
        try { action(); }
        finally { Handlers.Table[(main, sub)] = h; }
        return n;
    }

    static void Push(GameClient game, Account a, params object[] payload)
    {
        // Each payload value is written by its runtime type. Untyped number literals are int and
        // go out as WriteInt, so single bytes must be cast to byte. Any other type is cast to
        // DateTime and throws if it is not one.
        ByteArrayBuffer b = new ByteArrayBuffer();
        foreach (object o in payload)
        {
            if (o is byte x) b.WriteByte(x);
            else if (o is ushort u) b.WriteUShort(u);
            else if (o is int i) b.WriteInt(i);
            else b.WriteDateTime((DateTime)o);
        }
        // Sends message 1_100 from the server to this account. The bool that Push returns is not
        // checked here.
        game.Server.Push(a.GUID, 1, 100, b.CopyBuff());
    }

    [Fact]
    public void EquipLockAndTakeOffABodyOnTheEquipmentPage()
    {
        using GameClient game = LogIn(out Account a);
        game.Click("goods_home");
        game.WaitFor("label \"[fff100]護盾[-] LV1\"", "POWER \"戰力 100\"");          // the worn Shield

        // The power is raised on the server before the body is worn, so a shown 150 can only come
        // from the server's reply, not from the client's own sum.
        a.Player.Fight.Power = 150;                                                     // the server's figures now
        game.Click("UI_ICON_ALL/obj_item(Clone)[1]/button");                           // no body: the bodies to wear
        game.Click("mb_003(Clone)/Scroll View/Sprite/obj_info(Clone)/INFO_button_G");  // the Light Tank (occupation 1)
        game.WaitFor("label \"[fff100]車體[-] LV1\"", "POWER \"戰力 150\"");          // as 020_002's figures say
        // EQ[0] is the body slot. Wearing the body moves it out of the box, so Box finds nothing.
        Assert.Equal(1010001, a.Player.EquipS.EQ[0].Item_ID);
        Assert.Null(Box(a, 1010001));

        game.Click("UI_ICON_ALL/obj_item(Clone)[1]/button");
        game.Click("mb_icon(Clone)/icon_INFO 1/LOCK");
        game.WaitFor("LOCK sprite=lock_1");
        Assert.Equal(1, a.Player.EquipS.EQ[0].Lock);

        game.Click("mb_icon(Clone)/INFO_button_R");                                    // take it off
        game.WaitFor("label \"車體\"");
        Assert.Equal(0, a.Player.EquipS.EQ[0].Item_ID);
        // The lock set while worn stays on the item after it goes back to the box.
        Assert.Equal(1, Box(a, 1010001).Lock);
    }

    [Fact]
    public void EnchantReformAndAdjust()
    {
        using GameClient game = LogIn(out Account a, 30);
        game.Click("goods_home");
        game.Click("UI_ICON_ALL/obj_item(Clone)[3]/button");                           // the worn Shield
        game.Click("mb_icon(Clone)/icon_INFO 1/INFO_01_button");
        // enchant level 1 of a green item: 10 (Enchent_Grow) x 12 (Enchent_Cost) / 10 stones, 100 gold a stone
        game.WaitFor("item_info_1 \"30 / 12\"", "item_info_2 \"需要金幣 1200\"");
        game.Click("mb_super(Clone)/UI_button_Y");
        game.WaitFor("item_info_2 \"+1\"", "item_info_1 \"30 / 24\"");               // the next level's
        Assert.Equal(1, a.Player.EquipS.EQ[2].Enchent);
        game.Click("mb_super(Clone)/X_BT");
        game.WaitFor("item_name \"Shield +1\"");

        game.Click("mb_icon(Clone)/icon_INFO 5/INFO_05_button");
        game.Click("mb_3015(Clone)/INFO_02/UI_ToggleBT_2");                             // the second effect, level 1
        game.Click("mb_3015(Clone)/UI_button_Y");
        game.WaitFor("改造完成");
        Assert.Equal(2, a.Player.EquipS.EQ[2].Modify_type);
        Assert.Equal(1, a.Player.EquipS.EQ[2].Modyfi_LV);
        game.Click("mb_3015(Clone)/X_BT");
        game.WaitFor("item_info_1 \"改造 1級: 命中+5\"");                               // Modify_Main: kind 3's effect 5

        game.Click("mb_icon(Clone)/X_BT");
        game.Click("backpack_home");
        game.Click("Scroll View1/obj_item(Clone)[2]/button");                           // the blue Lv-12 Heavy Smoke
        game.Click("mb_icon(Clone)/icon_INFO 2/INFO_02_button");
        // Lv 12 / 5 is integer division and gives 2, so (1 + 2) x 2500 = 7500.
        game.WaitFor("mb_3012(Clone)", "item_info_6 \"需要金幣 7500\"");                // (1 + Lv 12 / 5) x 2500
        // Exactly one 20_5 request for one click. Until waits for the client's log line naming
        // 20_5, so the count is read only after the exchange has finished.
        Assert.Equal(1, Sent(20, 5, () =>
        {
            game.Click("mb_3012(Clone)/INFO_01/INFO_button_R");
            Until(game, () => game.Log().Contains("ProtocolAnalyzer 20_5"));
        }));
    }

    [Fact]
    public void ALockedItemIsNeitherEnchantedNorMerged()
    {
        using GameClient game = LogIn(out Account a, with: p => Box(p, 1070001).Lock = 1);
        game.Click("backpack_home");
        game.Click("Scroll View1/obj_item(Clone)[1]/button");                           // the locked elite Banner
        game.Click("mb_icon(Clone)/icon_INFO 1/INFO_01_button");
        game.WaitFor("裝備已鎖定");
        game.Click("mb_icon(Clone)/icon_INFO 3/INFO_03_button 1");
        // Neither the enchant box nor the merge box opens for a locked item.
        Assert.DoesNotContain("mb_super", game.Show());
        Assert.DoesNotContain("mb_30131", game.Show());
    }

    [Fact]
    public void AnEnchantWithoutTheStonesItNeedsIsNotSent()
    {
        using GameClient game = LogIn(out Account a, with: p => Array.Find(p.ItemData.ItemBox, i => i.Item_ID == 2010001).Capacity = 11);
        game.Click("goods_home");
        game.Click("UI_ICON_ALL/obj_item(Clone)[3]/button");
        game.Click("mb_icon(Clone)/icon_INFO 1/INFO_01_button");
        game.WaitFor("item_info_1 \"11 / 12\"");
        // The client refuses on its own with 材料不足, so no 20_4 reaches the server and the enchant
        // level stays 0.
        Assert.Equal(0, Sent(20, 4, () =>
        {
            game.Click("mb_super(Clone)/UI_button_Y");
            game.WaitFor("材料不足");
        }));
        Assert.Equal(0, a.Player.EquipS.EQ[2].Enchent);
    }

    [Fact]
    public void ReformWaitsForLevel30()
    {
        using GameClient game = LogIn(out Account a, 29);
        game.Click("goods_home");
        game.Click("UI_ICON_ALL/obj_item(Clone)[3]/button");
        game.Click("mb_icon(Clone)/icon_INFO 5/INFO_05_button");
        game.WaitFor("角色等級 30 才能改造");
        Assert.DoesNotContain("mb_3015", game.Show());
    }

    [Fact]
    public void MoveAnEliteStarAndMergeElites()
    {
        using GameClient game = LogIn(out Account a, with: p => p.GameGold = 30000);
        game.Click("backpack_home");
        game.Click("Scroll View1/obj_item(Clone)[2]/button");                           // the elite Heavy Smoke
        game.Click("mb_icon(Clone)/icon_INFO 3/INFO_03_button 2");                      // move its star
        game.Click("mb_30132(Clone)/obj_item(Clone)[2]/button");                         // to: the kind-6 items
        game.Click("mb_003(Clone)/Scroll View/Sprite/obj_info(Clone)/INFO_button_G");   // the Smoke
        // Lv 12 to Lv 1: 10000 gold (PlayerData.ElitChangeNeedGameGold)
        game.WaitFor("item_info_5 \"需要金幣 10000\"");
        game.Click("mb_30132(Clone)/UI_button_Y");
        game.WaitFor("精煉轉移成功");
        // The star leaves the Heavy Smoke entirely, so its elite kind drops to 0 and the plain
        // Smoke becomes a one-star elite.
        Assert.Equal(0, Box(a, 1060011).Elit_Kind);
        Assert.Equal(1, Box(a, 1060001).Elit_Kind);
        Assert.Equal(1, Box(a, 1060001).Elit_Star);

        game.Click("Scroll View1/obj_item(Clone)[1]/button");                           // the elite Banner
        game.Click("mb_icon(Clone)/icon_INFO 3/INFO_03_button 1");
        game.Click("mb_30131(Clone)/UI_button_R");                                       // the other elites: the Smoke
        // the gold: (Lv 1 x 10)^2 for a one-star item
        game.WaitFor("icon sprite=1060001", "item_info_5 \"需要金幣 100\"");
        game.Click("mb_30131(Clone)/UI_button_Y");
        game.WaitFor("item_info_1 \"精煉 2 星\"");
        // Merging the one-star Smoke raises the Banner from 1 to 2 stars and consumes the Smoke.
        Assert.Equal(2, Box(a, 1070001).Elit_Star);
        Assert.Null(Box(a, 1060001));
    }

    [Fact]
    public void AMergeWithoutAnythingToMergeIsNotSent()
    {
        using GameClient game = LogIn(out Account a);
        game.Click("backpack_home");
        game.Click("Scroll View1/obj_item(Clone)[1]/button");
        game.Click("mb_icon(Clone)/icon_INFO 3/INFO_03_button 1");
        game.WaitFor("mb_30131(Clone)");
        // With nothing chosen to merge, no 20_13 is sent and only the prompt is shown.
        Assert.Equal(0, Sent(20, 13, () =>
        {
            game.Click("mb_30131(Clone)/UI_button_Y");
            game.WaitFor("請選擇要吞噬的精煉裝備");
        }));
    }

    [Fact]
    public void DrillInlayAndTakeOutAGemThenUpgradeOne()
    {
        using GameClient game = LogIn(out Account a, 20);
        game.Click("backpack_home");
        game.Click("Scroll View1/obj_item(Clone)[2]/button");                           // the Lv-12 Heavy Smoke
        game.Click("mb_icon(Clone)/icon_INFO 4/INFO_04_button 1");
        game.Click("mb_3014(Clone)/obj_drill(Clone)[1]");
        game.WaitFor("開第一個孔需要 120 金幣, 確定?");                                  // Lv 12 x 100 / 100 x 10 (Base_Main 218, 217)
        game.Click("mb_talk(Clone)/INFO_button_Y");
        game.WaitFor("item_info_1 \"空孔\"");
        Assert.Equal(1, Box(a, 1060011).Slot_open);

        game.Click("mb_3014(Clone)/obj_drill(Clone)[1]");                                // the open socket: the gems
        game.Click("mb_002(Clone)/Scroll View/obj_item(Clone)/button");                  // Ruby I
        game.WaitFor("item_info_1 \"Ruby I\"");
        Assert.Equal(2050101, Box(a, 1060011).Slot[0]);
        Assert.Equal(1, Items(a, 2050101));

        game.Click("mb_3014(Clone)/Save_button");                                        // take the gems out
        game.WaitFor("item_info_1 \"空孔\"");
        Assert.Equal(0, Box(a, 1060011).Slot[0]);
        Assert.Equal(2, Items(a, 2050101));

        game.Click("mb_3014(Clone)/X_BT");
        game.Click("mb_icon(Clone)/X_BT");
        game.Click("UI_ToggleBT_2");
        game.Click("Scroll View1/obj_item(Clone)[3]/button");                           // Ruby I
        game.Click("mb_004(Clone)/INFO_button_1");                                       // upgrade
        game.WaitFor("item_info_4 \"需要金幣 1000\"", "item_info_4 (1) \"需要 Ruby I x1\"");   // Eqslot_Main level 1
        game.Click("mb_30141(Clone)/Black_bg02/INFO_button_Y");
        game.WaitFor("item_info_1 \"Ruby II\"");
        Assert.Equal(1, Items(a, 2050101));
        Assert.Equal(1, Items(a, 2050201));
    }

    [Fact]
    public void SocketsOpenFromLevel20AndGemsGoOnItemsFromLevel10()
    {
        using GameClient game = LogIn(out Account a, 19);
        game.Click("goods_home");
        game.Click("UI_ICON_ALL/obj_item(Clone)[3]/button");                           // the Lv-1 Shield
        game.Click("mb_icon(Clone)/icon_INFO 4/INFO_04_button 1");
        game.WaitFor("裝備等級 10 以上才能鑲嵌");
        game.Click("mb_message(Clone)/INFO_button_Y");
        game.Click("mb_icon(Clone)/X_BT");
        game.Click("backpack_home");
        game.Click("Scroll View1/obj_item(Clone)[2]/button");                           // the Lv-12 Heavy Smoke
        game.Click("mb_icon(Clone)/icon_INFO 4/INFO_04_button 1");
        game.Click("mb_3014(Clone)/obj_drill(Clone)[1]");
        game.WaitFor("角色等級 20 才能開孔");
        Assert.Equal(0, Box(a, 1060011).Slot_open);
    }

    [Fact]
    public void FilterSellTwoAtOnceDestructOneAndExpandTheBackpack()
    {
        using GameClient game = LogIn(out Account a);
        game.Click("backpack_home");
        // 11 items of 100 slots at the start.
        game.WaitFor("Size_Label \"背包 11/100\"", "icon sprite=1060011");

        game.Click("UI_Backpack(Clone)/UI_button_02");
        game.WaitFor("info_01_Label \"煙幕 2\"", "info_01_Label \"藍色 2 件\"");
        game.Click("UI_01_button8");                                                     // the Smokes
        // After the filter only the Smokes are listed, so a body's icon is gone and the Smoke's is
        // shown.
        game.Until(s => !s.Contains("icon sprite=1010001") && s.Contains("icon sprite=1060001"), "the Smokes only");

        game.Click("UI_Backpack(Clone)/UI_button_01");
        // elites (the Banner, the Heavy Smoke) are not for sale
        game.WaitFor("mb_401_Sale(Clone)", "info_1 \"綠色 7 件\"");
        game.Click("Sale_03/UI_INFO_01_button");                                         // the two blue parts
        game.WaitFor("出售 2 件裝備");
        // Selling the two blue parts leaves 9 of the 11 items.
        Assert.Null(Box(a, 1040001));
        Assert.Null(Box(a, 1050001));

        game.Click("UI_Backpack(Clone)/UI_count_button 1");                              // destruct: six chosen
        game.Click("mb_403(Clone)/Sprite/obj_item(Clone)[1]/button");
        // Boxes 2 to 6 are ticked, but INFO_button_R keeps only the first, so one item is
        // destructed: 9 - 1 = 8.
        for (int i = 2; i <= 6; i++) game.Click("obj_info(Clone)[" + i + "]/Control - Simple Checkbox");
        game.Click("mb_003a(Clone)/INFO_button_R");                                      // only the first
        game.Click("mb_403(Clone)/INFO_button_Y");
        // Only entries with a non-zero Item_ID are counted, since emptied places can stay in the
        // array with id 0.
        Until(game, () => Array.FindAll(a.Player.ItemData.EquipBox, e => e.Item_ID != 0).Length == 8);
        game.Click("mb_403(Clone)/X_BT");
        game.WaitFor("Size_Label \"背包 8/100\"");

        // Gives the account 100 diamonds through a server push, so the expansion has enough to
        // spend.
        Push(game, a, (byte)5, 100, (byte)1, 100, DateTime.Now, DateTime.Now, DateTime.Now);   // 100 diamonds
        game.Click("UI_Backpack(Clone)/UI_Add_Button");
        game.Click("mb_talk(Clone)/INFO_button_Y");
        game.WaitFor("背包擴充成功");
        game.WaitFor("Size_Label \"背包 8/110\"");                                      // Base_Main 300: 100 + 10 a purchase
    }

    [Fact]
    public void AnExpansionWithoutDiamondsIsNotSent()
    {
        using GameClient game = LogIn(out Account a, diamonds: 0);
        game.Click("backpack_home");
        Assert.Equal(0, Sent(100, 1, () =>
        {
            game.Click("UI_Backpack(Clone)/UI_Add_Button");
            game.Click("mb_talk(Clone)/INFO_button_Y");
            game.WaitFor("鑽石不足");
        }));
    }

    [Fact]
    public void OpenABoxLearnABookUseATicketAndBreakDownAShard()
    {
        using GameClient game = LogIn(out Account a);
        game.Click("backpack_home");
        game.Click("UI_ToggleBT_2");
        game.Click("Scroll View1/obj_item(Clone)[2]/button");                           // 3 supply boxes
        // 3 boxes are fewer than the 10 the x10 button needs, so only the message is shown. The x1
        // button then opens one box, leaving 2.
        game.Click("mb_004(Clone)/INFO_button_2");                                       // x10: too few
        game.WaitFor("數量不足 10 個");
        game.Click("mb_004(Clone)/INFO_button_1");
        Until(game, () => Items(a, 2020001) == 2);
        // The regex allows up to three lines between the item's label and its count, so the x2
        // must belong to the Supply Box entry.
        Until(game, () => System.Text.RegularExpressions.Regex.IsMatch(game.Show(), "label \"Supply Box\"\n(.*\n){0,3}?\\s*lbl_num \"x2\""));

        game.Click("Scroll View1/obj_item(Clone)[5]/button");                           // a boss ticket
        game.Click("mb_004(Clone)/INFO_button_1");
        game.WaitFor("首領挑戰次數 +1");
        // One of the two boss tickets is used.
        Assert.Equal(1, Items(a, 2010002));

        game.Click("Scroll View1/obj_item(Clone)[4]/button");                           // the shards
        game.Click("mb_004(Clone)/INFO_button_2");
        game.WaitFor("失去 Shining Shard 1");
        // Breaking down a shard spends one of the 10 shards.
        Assert.Equal(9, Items(a, 2011013));

        game.Click("mb_004(Clone)/X_BT");
        game.Click("UI_ToggleBT_3");
        game.Click("Scroll View1/obj_item(Clone)/button");                              // the skill book
        game.Click("mb_004(Clone)/INFO_button_1");
        game.WaitFor("學會了技能");
        // Learning the skill uses up the only book.
        Assert.Equal(0, Items(a, 2101001));
    }

    [Fact]
    public void CraftAnItemAndBuyOneOnTheBlackMarket()
    {
        using GameClient game = LogIn(out Account a);
        game.Click("backpack_home");
        game.Click("UI_Backpack(Clone)/UI_count_button");
        game.WaitFor("item_name \"Sight\"", "Info05Text \"擁有材料 1000     需要材料 100\"");   // Base_Main 210 N1
        game.Click("mb_4041(Clone)/INFO_button_R");
        game.WaitFor("製作完成");
        // The crafted Sight appears in the server's box.
        Assert.NotNull(Box(a, 1090001));

        game.Click("mb_4041(Clone)/UI_BK_button");
        game.WaitFor("item_info_4 \"需要材料 50\"", "item_info_4 \"需要材料 100\"");             // Base_Main 214 N2, N4
        game.Click("mb_4042(Clone)/Scroll View/Sprite/obj_market(Clone)[1]/INFO_button_R");
        game.WaitFor("購買滅火器?\\n需要聲望 100, 材料 50");                              // Base_Main 214
        game.Click("mb_talk(Clone)/INFO_button_Y");
        game.WaitFor("item_name \"Extinguisher\"");                                    // its box opens
        REquip e = Box(a, 1080001);
        // The Extinguisher bought on the black market comes as an elite of kind 2, with its main
        // value taken from Equip_para.
        Assert.Equal(2, e.Elit_Kind);
        Assert.Equal(50, e.Main_p1);                                                     // Equip_para's MAX_HP
    }

    [Fact]
    public void CraftingWithoutTheMaterialIsNotSent()
    {
        using GameClient game = LogIn(out Account a, with: p => p.Material = 99);
        game.Click("backpack_home");
        game.Click("UI_Backpack(Clone)/UI_count_button");
        // The client refuses on its own with 材料不足, so no 20_8 is sent.
        Assert.Equal(0, Sent(20, 8, () =>
        {
            game.Click("mb_4041(Clone)/INFO_button_R");
            game.WaitFor("材料不足");
        }));
    }
}
