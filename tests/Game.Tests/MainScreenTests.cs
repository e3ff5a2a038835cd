using System.IO;
using System.Text;
using GameServer;
using Xunit;

public class MainScreenTests
{
    static Account Me(GameClient game)
    {
        // Every login in these tests ends up on this account name, looked up on the shared server.
        return game.Server.Players.FindByName("92g_guest");
    }

    // from the login screen to the main screen, once the server has answered the new role
    static void LogIn(GameClient game)
    {
        game.LogIn("tester");
        // The loop waits at most 200 × 0.1 s. It does not assert on its own; the first WaitFor
        // after it fails if the role never arrived.
        for (int i = 0; i < 200 && (string)game.Get("PlayerData", "Nick") != "tester"; i++) game.Wait(0.1f);
    }

    static bool Flag(Account a, int id)
    {
        // Flags are packed eight to a byte, lowest bit first. For example, 401 is byte 50, bit 1
        // (50 × 8 + 1), and 410 is byte 51, bit 2.
        return (a.Player.Flag.FlagS_Infinity[id / 8] & (1 << (id % 8))) != 0;
    }

    // the battle page comes first; each bottom button shows its page, Skill from level 5 and Mercenary from 15
    [Fact]
    public void TheBottomButtonsSwitchPagesSkillAndMercenaryOpenAtTheirLevels()
    {
        using var game = new GameClient();
        LogIn(game);
        Assert.DoesNotContain("UI_Main(Clone)", game.WaitFor("UI_Fight(Clone)"));
        game.Click("menu_home");
        string shown = game.WaitFor("UI_Main(Clone)", "Label \"tester\"", "Label \"LV 1\"", "Label \"5000\"", "info_01_Label \"VIP1\"");
        Assert.DoesNotContain("UI_Fight(Clone)", shown);

        game.Click("skill_home");
        game.WaitFor("mb_message(Clone)", "技能 Lv5 開放");
        game.Click("mb_message(Clone)/INFO_button_Y");
        game.Click("soldier_home");
        game.WaitFor("mb_message(Clone)", "傭兵 Lv15 開放");
        game.Click("mb_message(Clone)/INFO_button_Y");
        Assert.Contains("UI_Main(Clone)", game.Show());
        game.Click("goods_home");
        Assert.DoesNotContain("UI_Main(Clone)", game.WaitFor("UI_Equip(Clone)"));
        game.Click("backpack_home");
        Assert.DoesNotContain("UI_Equip(Clone)", game.WaitFor("UI_Backpack(Clone)"));

        // level 15 from the server: the tip of the skill button shows, and both pages open
        Account me = Me(game);
        // Changing Lv on the server's copy shows nothing on the client until the value is pushed.
        me.Player.Lv = 15;
        Handlers.PushValues(me, 3);
        game.WaitFor("技能已開放", "skill_home\n      s_tip");
        game.Click("skill_home");
        Assert.DoesNotContain("UI_Backpack(Clone)", game.WaitFor("UI_Skill(Clone)"));
        game.Click("soldier_home");
        Assert.DoesNotContain("UI_Skill(Clone)", game.WaitFor("UI_Mercenary(Clone)"));
        game.Click("fight_home");
        Assert.DoesNotContain("UI_Mercenary(Clone)", game.WaitFor("UI_Fight(Clone)"));
        Assert.DoesNotContain("mb_message", game.Show());
    }

    // changed values pushed by the server show on the HUD; new mail and a new friend mark their buttons; an offline
    // fight result opens its box
    [Fact]
    public void ServerPushesUpdateTheHudTheBadgesAndShowTheOfflineResult()
    {
        using var game = new GameClient();
        LogIn(game);
        game.Click("menu_home");
        string shown = game.WaitFor("Label \"5000\"");
        // The badges are checked as absent first, so the waits after the pushes prove that the
        // pushes set them.
        Assert.DoesNotContain("Middle_BT03\n        new", shown);
        Assert.DoesNotContain("Middle_BT05\n        new", shown);

        Account me = Me(game);
        me.Player.GameGold = 12345;
        me.Cash = 77;
        Handlers.PushValues(me, 2, 5);
        game.WaitFor("Label \"12345\"", "Label \"77\"");

        Handlers.PushNewMail(game.Server, me);
        game.WaitFor("Middle_BT03\n        new");
        Handlers.PushNewFriend(game.Server, me);
        game.WaitFor("Middle_BT05\n        new");

        // Every array in the result is given, empty or zeroed, rather than left null.
        RNet_OpenBox none = new RNet_OpenBox { Item = new RNet_BoxItem[0] };
        Handlers.PushOfflineFight(game.Server, me, new RNet_OfflineFt
        {
            Time = 30, FightCount = 12, WinCount = 10, Exp = 300, GameGold = 400, ItemGetCount = new ushort[5],
            ItemSellCount = new ushort[5], OpenBox = new[] { none, none, none },
        });
        game.WaitFor("mb_outline(Clone)");
    }

    // the first step talks, points at the main-page button and waits for its click, then claims its reward and sets
    // its flag; it is kept (server and local save) and does not come back after a restart
    [Fact]
    public void TheTutorialsFirstStepAdvancesOnItsClickAndStaysDone()
    {
        using var game = new GameClient();
        LogIn(game);
        game.WaitFor("歡迎來到戰場, 指揮官!");
        game.Click("obj_teach(Clone)/mb_015/Next_button");
        game.WaitFor("先到主頁看看吧.");
        game.Click("obj_teach(Clone)/mb_015/Next_button");
        game.WaitFor("NEW_Hand", "menu_home\n      tip");
        game.Wait(0.5f);                                    // it stays until the click (a pause on purpose)
        Assert.Contains("NEW_Hand", game.Show());

        game.Click("menu_home");
        // 6000 is the starting 5000 gold plus the tutorial reward.
        game.WaitFor("獲得教學獎勵", "Label \"6000\"");
        game.WaitGone("obj_teach");
        Account me = Me(game);
        Assert.True(Flag(me, 401));
        // Flag 401 is already set when the reward shows. Flag 410 follows the later 005_005, so
        // the test polls for it.
        game.Until(_ => Flag(me, 410), "flag 410 (005_005)");
        Assert.Contains("<t1 count=\"1\"/>", Encoding.UTF8.GetString(me.Teach));
        string save = Path.Combine(game.SaveDir, "save_1_" + me.GUID + ".xml");
        Assert.True(File.Exists(save));

        // The new client has its own save directory and nothing is copied into it, so the tutorial
        // staying done rests on the server's record.
        using var again = new GameClient(server: game.Server);
        LogIn(again);
        // UI_Menu's first update makes the tutorial (game_global._teach) and opens the battle page, where it would start
        again.Until(_ => again.Get("game_global", "_teach") != null, "the tutorial read (UI_Menu.update_outline_fight)");
        // The tutorial has been read by now, so the missing obj_teach means it was skipped, not
        // merely not yet made.
        Assert.DoesNotContain("obj_teach", again.WaitFor("UI_Fight(Clone)"));
    }

    // a reward the account has had (its flag set) is refused: the client says so, ends the tutorial, and nothing is given
    [Fact]
    public void AClaimedTutorialRewardIsRefusedAndEndsTheTutorial()
    {
        using var game = new GameClient();
        LogIn(game);
        Account me = Me(game);
        // Setting the flag on the server before the claim makes the claim come back with
        // errCode=2.
        PlayerStore.SetFlag(me.Player.Flag.FlagS_Infinity, 401);
        game.Click("obj_teach(Clone)/mb_015/Next_button");
        game.WaitFor("先到主頁看看吧.");
        game.Click("obj_teach(Clone)/mb_015/Next_button");
        game.WaitFor("NEW_Hand");
        game.Click("menu_home");
        game.WaitFor("教學獎勵領取失敗, errCode=2", "Label \"5000\"");
        game.WaitGone("obj_teach");
        Assert.DoesNotContain(" 5_5 ", game.Log());              // no 005_005 sent or queued (it would be, in that frame)
        Assert.False(Flag(me, 410));
        // The gold stays at the starting 5000: the refused claim gave nothing.
        Assert.Equal(5000, me.Player.GameGold);
    }

    // options: the sound toggles are kept in the local save and read back at the next start; log out asks, then quits
    [Fact]
    public void OptionsAreSavedLocallyAndReadBackAndLogOutAsksThenQuits()
    {
        using var game = new GameClient();
        LogIn(game);
        game.Click("menu_home");
        game.Click("Middle_BT07");
        game.Click("More_BT02");
        // Background music starts checked ([x]).
        game.WaitFor("mb_1143(Clone)", "BLACK_SALEBASE\n            Control - Simple Checkbox [x]");
        game.Click("mb_1143(Clone)/BLACK_SALEBASE/Control - Simple Checkbox");
        game.Click("mb_1143(Clone)/Save_button");
        Assert.DoesNotContain("mb_1143", game.WaitFor("mb_114(Clone)"));
        Assert.False((bool)game.Get("game_global", "_opt_sound_bgm"));
        Assert.True((bool)game.Get("game_global", "_opt_sound_effect"));
        string name = "save_1_" + Me(game).GUID + ".xml";
        string saved = File.ReadAllText(Path.Combine(game.SaveDir, name));
        Assert.Contains("sound_bgm=\"0\"", saved);
        Assert.Contains("sound_effect=\"1\"", saved);

        game.Click("More_BT03");
        game.WaitFor("確定要離開遊戲嗎?");
        // The question alone does not quit. Only the confirm button does.
        Assert.False((bool)game.Get("UnityEngine.Application", "quitRequested"));
        game.Click("mb_talk(Clone)/INFO_button_Y");
        Assert.True((bool)game.Get("UnityEngine.Application", "quitRequested"));

        using var again = new GameClient(server: game.Server);
        // The save is copied into the new client's own directory. Without it, the new client has
        // no saved options to read back.
        File.Copy(Path.Combine(game.SaveDir, name), Path.Combine(again.SaveDir, name));
        LogIn(again);
        again.Click("menu_home");
        again.Click("Middle_BT07");
        again.Click("More_BT02");
        // The music box is unchecked and the effect box ("BLACK_SALEBASE 1") is still checked, as
        // they were saved.
        again.WaitFor("mb_1143(Clone)", "BLACK_SALEBASE\n            Control - Simple Checkbox [ ]", "BLACK_SALEBASE 1\n            Control - Simple Checkbox [x]");
        Assert.False((bool)again.Get("game_global", "_opt_sound_bgm"));
    }
}
