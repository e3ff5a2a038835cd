using System;
using System.Text.RegularExpressions;
using DataType;
using GameServer;
using Xunit;

// Skills, mercenaries, spirit training and fashions (jobs 17-20) through the real pages and NetManage against the
// server stand-in.
public class SkillsTests
{
    // the test account's player on the server, its role made, before it logs in (the client signs in as 92g_guest)
    static RNet_PlayerBaseInfo Player(GameClient game, int lv)
    {
        RNet_PlayerBaseInfo p = game.Server.Players.Login("92g_guest").Player;
        p.Nick = "tester";
        p.Occupation = 1;
        PlayerStore.SetFlag(p.Flag.FlagS_Infinity, PlayerStore.FLAG_ROLE_CREATED);
        p.Lv = (ushort)lv;
        // Three skill places open without a level; the Lv 12 test counts them.
        p.SkillNum = 3;
        return p;
    }

    static void LogIn(GameClient game)
    {
        game.Start();
        game.Click("UI_INFO_01_button");
        game.WaitFor("soldier_home");
    }

    static string Between(string shown, string from, string to)
    {
        // Both marks must be on the screen: a missing one gives -1, and IndexOf or Substring then
        // throws.
        int a = shown.IndexOf(from);
        return shown.Substring(a, shown.IndexOf(to, a) - a);
    }

    // what the box (or page) shows once it shows the text: its part of the screen, up to the next page
    static string In(GameClient game, string box, string text)
    {
        string part = "";
        // Up to 200 polls of 0.1 s give the screen up to 20 s of game time to show the text.
        for (int i = 0; i < 200 && !part.Contains(text); i++)
        {
            game.Wait(0.1f);
            string shown = game.Show();
            int a = shown.IndexOf(box);
            // A line with two spaces and then a non-space starts the next page at the same depth,
            // and the box's part ends there.
            Match next = a < 0 ? null : Regex.Match(shown.Substring(a), "\n  \\S");
            // While the box is absent the part stays empty and the polling goes on.
            part = a < 0 ? "" : next.Success ? shown.Substring(a, next.Index) : shown.Substring(a);
        }
        Assert.Contains(text, part);
        return part;
    }

    [Fact]
    public void TheSkillPageEquipsASkillDrawsABookAndMakesOne()
    {
        using var game = new GameClient();
        RNet_PlayerBaseInfo p = Player(game, 30);
        // This is set on the server's account record before logging in, so the client gets the 10
        // with its login.
        game.Server.Players.FindByName("92g_guest").Cash = 10;
        LogIn(game);
        game.Click("skill_home");
        game.WaitFor("Skill View", "Blast Lv1", "Lv15 開放");

        // Blast (learnt skill 2) goes to the first free place of set 0
        game.Click("Skill View/Grid/obj_skillset(Clone)[2]/Button_01");
        game.Until(s => Between(s, "Equip View", "Skill View").Contains("Blast Lv1"), "Blast in set 0 (030_001 answered)");
        // Place 0 of set 0 is already taken, so Blast lands in place 1.
        Assert.Equal(2, p.EqSkillS[0].Ind[1]);

        // 10 diamonds don't pay the ten books (250): not sent; the day's free book is drawn
        game.Click("Buy_10_button");
        game.WaitFor("鑽石不足");
        // The trailing space keeps longer codes that start with 100_1 from matching.
        Assert.DoesNotContain("SendMessage 100_1 ", game.Log());
        game.Click("mb_message(Clone)/INFO_button_Y");
        game.Click("Buy_01_button");
        // The screen dump shows line breaks as a literal backslash-n, so the text matches that
        // form.
        In(game, "mb_5011(Clone)", "Book: Blast\\n");
        game.Click("mb_5011(Clone)/X_BT");

        game.Click("Merge View/Grid/obj_merge/Action_button");
        In(game, "mb_5011(Clone)", "Book: Blast II\\n");
        Assert.Contains(p.ItemData.ItemBox, i => i.Item_ID == 2101002);
    }

    // mercenary 1 (Anna, open at Lv 15) joins the fights, is equipped, locks a skill and refreshes, rerolls ("work")
    // and trains, keeping each result; the server's record stands for what a draw gives
    [Fact]
    public void AMercenaryJoinsIsEquippedLocksASkillAndKeepsARerollAndATraining()
    {
        using var game = new GameClient();
        RNet_PlayerBaseInfo p = Player(game, 30);
        p.GameGold = 50000;
        RMercenary anna = p.MercenaryS.Mercenary[0];
        LogIn(game);
        game.Click("soldier_home");
        game.WaitFor("Anna");

        game.Click("obj_girl(Clone)[1]/job_1");
        game.WaitFor("出戰傭兵\\n1/4");
        Assert.True(anna.Participat);

        // her body place: the backpack's bodies she can drive, one is put on, then taken off again
        game.Click("UI_Mercenary(Clone)/obj_item(Clone)[1]/button");
        game.Click("Scroll View/Sprite/obj_info(Clone)/INFO_button_G");
        In(game, "UI_Mercenary(Clone)", "icon sprite=1010001");
        Assert.Equal(1010001, anna.EquipS.EQ[0].Item_ID);
        Assert.DoesNotContain(p.ItemData.EquipBox, e => e.Item_ID == 1010001);
        game.Click("UI_Mercenary(Clone)/obj_item(Clone)[1]/button");
        game.Click("mb_icon(Clone)/INFO_button_R");
        // In returns as soon as Anna shows, possibly before the icon goes, so Until keeps
        // re-reading the box.
        game.Until(_ => !In(game, "UI_Mercenary(Clone)", "Anna").Contains("icon sprite=1010001"), "the body taken off");
        Assert.Equal(0, anna.EquipS.EQ[0].Item_ID);

        game.Click("G_base02/skill 1/pic_1");
        game.Click("mb_602(Clone)/Skill_INFO/Scroll View/Sprite02/obj_skillset(Clone)[1]/Button_01");
        In(game, "mb_602(Clone)", "Button_01 sprite=lock_BT");
        game.Click("mb_602(Clone)/Button_Y");
        // Clone [1] in the box is Skill[0] in the record.
        game.Until(_ => anna.SkillS.Skill[0].Lock == 1, "skill 1 locked");
        Assert.Equal(0, anna.SkillS.Skill[1].Lock);
        game.Click("mb_602(Clone)/X_BT");

        game.Click("UI_Mercenary(Clone)/Button_01");
        Assert.Contains("Number01 \"12\"", In(game, "mb_603(Clone)", "UI_button_1"));
        // Set before the click so that the reroll's answer carries 15; it shows as 12 / 15 until
        // it is kept.
        anna._Str = 15;
        game.Click("mb_603(Clone)/UI_button_1");
        Assert.Contains("12 / [00FF00]15[-]", In(game, "mb_603(Clone)", "UI_button_3"));
        game.Click("mb_603(Clone)/UI_button_3");
        Assert.Contains("Number01 \"15\"", In(game, "mb_603(Clone)", "UI_button_1"));
        // Keeping the result clears the temporary value.
        Assert.Equal(0, anna.TmpAttr.TmpStr);
        game.Click("mb_603(Clone)/X_BT");

        game.Click("UI_Mercenary(Clone)/Button_02");
        Assert.Contains("0.20/0.70", In(game, "mb_604(Clone)", "UI_button_1"));
        // The page shows a hundredth of the value: 35 shows as 0.35 of 0.70.
        anna.AddStr = 35;
        game.Click("mb_604(Clone)/UI_button_1");
        Assert.Contains("0.20 / [00FF00]0.35[-]", In(game, "mb_604(Clone)", "UI_button_2"));
        game.Click("mb_604(Clone)/UI_button_2");
        Assert.Contains("0.35/0.70", In(game, "mb_604(Clone)", "UI_button_1"));
        Assert.Equal(0, anna.TmpAttr.TmpAdd[0]);
    }

    // the equipment page's power button (Lv 20): the fire spirit goes up a level as the server's answer says; the
    // free trainings of the day (2 at VIP 1) are counted by the server, and the third is refused before it is sent;
    // a transform moves experience from one spirit to another
    [Fact]
    public void SpiritTrainingRaisesALevelAndCountsTheFreeTrainings()
    {
        using var game = new GameClient();
        RNet_PlayerBaseInfo p = Player(game, 20);
        LogIn(game);
        game.Click("goods_home");
        game.Click("morepowerBT");
        Assert.Contains("需要火靈氣 100", In(game, "mb_303(Clone)", "目前 0 級"));

        game.Click("mb_303(Clone)/MindView01/WarView01/UI_button_Y");
        Assert.Contains("需要火靈氣 200", In(game, "mb_303(Clone)", "目前 1 級"));
        Assert.Equal(1, p.Fire_Spi);

        int sent = 0;
        Handler train = Handlers.Table[(50, 2)];
        // Wrapping the handler counts the requests that reach the server. The table is static, so
        // the finally block must put it back, or later tests would see the wrapper.
        Handlers.Table[(50, 2)] = (s, req, reply) => { sent++; train(s, req, reply); };
        try
        {
            game.Click("mb_303(Clone)/MindView02/UI_button_G");
            In(game, "mb_303(Clone)", "今日免費修練 1/2");
            game.Click("mb_303(Clone)/MindView02/UI_button_G");
            In(game, "mb_303(Clone)", "今日免費修練 0/2");
            game.Click("mb_303(Clone)/MindView02/UI_button_G");
            game.WaitFor("今日免費修練次數已用完");
            // Two sends: the third training was refused by the client.
            Assert.Equal(2, sent);
        }
        finally { Handlers.Table[(50, 2)] = train; }

        // the transform (Base_Main 234): 100 of the fire spirit's 300 experience become 200 of the earth spirit's
        game.Click("mb_message(Clone)/INFO_button_Y");
        game.Click("mb_303(Clone)/MindView02/WarView05/UI_button_G01");
        game.WaitFor("[FF00FF]大成功! 地靈氣經驗 +200[-]");
        Assert.Contains("MindBT_info_1 \"火靈氣 200\"", In(game, "mb_303(Clone)", "MindBT_info_4 \"地靈氣 200\""));
    }

    // below Lv 15 the mercenary page is refused; the skill page's places open at the levels of the growth table
    // (places 4-6 at Lv 15, 20, 25) and can't be used before
    [Fact]
    public void BelowLv15TheMercenaryPageIsRefusedAndSkillPlacesWaitForTheirLevel()
    {
        using var game = new GameClient();
        Player(game, 12);
        LogIn(game);
        game.Click("fight_home");
        game.Click("soldier_home");
        game.WaitFor("傭兵 Lv15 開放");
        // The refused page lists no mercenaries.
        Assert.DoesNotContain("obj_girl", game.Show());
        game.Click("mb_message(Clone)/INFO_button_Y");

        game.Click("skill_home");
        string set = Between(In(game, "UI_Skill(Clone)", "Lv25 開放"), "Equip View", "Skill View");
        Assert.Contains("Lv15 開放", set);
        Assert.Contains("Lv20 開放", set);
        // Only the three open places hold either an empty label or Shot.
        Assert.Equal(3, Regex.Matches(set, "未裝備技能|Shot").Count);
        // The places from the Lv15 one on have no button, so they can't be clicked.
        Assert.DoesNotContain("Button_01", set.Substring(set.IndexOf("Lv15")));
    }

    // at Lv 30 mercenaries 5-6 (Lv 35, 40) stay chained and can't be chosen; a mercenary's skill places 3-4 (Lv 35,
    // 45) can't be opened, and a refresh that would lock every open place is refused before it is sent
    [Fact]
    public void LockedMercenariesAndSkillPlacesAreRefused()
    {
        using var game = new GameClient();
        Player(game, 30);
        LogIn(game);
        game.Click("soldier_home");
        string page = In(game, "UI_Mercenary(Clone)", "Lv40 開放");
        Assert.Contains("Lv35 開放", page);
        // One chain for each of mercenaries 5 and 6.
        Assert.Equal(2, Regex.Matches(page, "Chain").Count);

        game.Click("obj_girl(Clone)[5]/G01");
        game.Click("G_base02/skill 3/pic_1");                // (both refused in the click)
        // The chosen mercenary is still Anna after clicking a chained one.
        Assert.Contains("LV:30 Anna", game.Show());
        Assert.DoesNotContain("mb_602", game.Show());

        int sent = 0;
        // This is the same counting wrapper as in the spirit test, and it must be restored the
        // same way.
        Handler refresh = Handlers.Table[(40, 2)];
        Handlers.Table[(40, 2)] = (s, req, reply) => { sent++; refresh(s, req, reply); };
        try
        {
            game.Click("G_base02/skill 1/pic_1");
            string box = In(game, "mb_602(Clone)", "Lv45 開放");
            Assert.Contains("Lv35 開放", box);
            // Only places 1 and 2 have a lock button; the Lv-gated ones have none.
            Assert.Equal(2, Regex.Matches(box, "Button_01").Count);
            game.Click("mb_602(Clone)/Skill_INFO/Scroll View/Sprite02/obj_skillset(Clone)[1]/Button_01");
            game.Click("mb_602(Clone)/Skill_INFO/Scroll View/Sprite02/obj_skillset(Clone)[2]/Button_01");
            // Both open places are locked, so the refresh is refused and nothing is sent.
            game.Click("mb_602(Clone)/Button_Y");
            game.WaitFor("至少要留一個技能不鎖定");
            Assert.Equal(0, sent);
        }
        finally { Handlers.Table[(40, 2)] = refresh; }
    }

    // the main page's fashion entry: two fashions are unlocked with chips; one is worn by the player, the other by
    // mercenary 1, and each list row names its wearer
    [Fact]
    public void FashionsAreUnlockedAndWornByThePlayerAndAMercenary()
    {
        using var game = new GameClient();
        RNet_PlayerBaseInfo p = Player(game, 30);
        p.FashionChip[0] = 30;
        p.FashionChip[1] = 20;
        LogIn(game);
        game.Click("menu_home");
        game.Click("aa View/obj(Clone)[5]");   // after the treasure bowl and the events of 001_103
        const string list = "mb_1161(Clone)/View_1/Source_1/Sprite01/";
        const string who = "mb_11612(Clone)/View/Source_2/Sprite01/";
        In(game, "mb_1161(Clone)", "Snow Skin");

        game.Click(list + "list_INFO_1/check_button_2");
        game.WaitFor("mb_talk(Clone)", "花費 10 碎片, 1000 金幣");
        game.Click("mb_talk(Clone)/INFO_button_Y");
        In(game, "mb_1161(Clone)", "穿上");
        Assert.Equal(1, p.FashionStar[0]);
        game.Click(list + "list_INFO_1/check_button_1");
        In(game, "mb_11612(Clone)", "Anna");
        game.Click(who + "list_INFO_1/check_button_1");
        In(game, "mb_1161(Clone)", "脫下");
        // FashionEQ counts from 1 while FashionStar counts from 0, so the first fashion is
        // FashionStar[0] and FashionEQ 1.
        Assert.Equal(1, p.FashionEQ);

        game.Click(list + "list_INFO_1(Clone)/check_button_2");
        game.Click("mb_talk(Clone)/INFO_button_Y");
        game.Click(list + "list_INFO_1(Clone)/check_button_1");
        // Row [1] of the wearer list is Anna; the first row is the player.
        game.Click(who + "list_INFO_1(Clone)[1]/check_button_1");
        string box = In(game, "mb_1161(Clone)", "label \"Anna\"");
        Assert.Contains("label \"tester\"", box);
        Assert.Equal(2, Regex.Matches(box, "脫下").Count);
        Assert.Equal(2, p.MercenaryS.Mercenary[0].FashionEQ);
        // Dressing the mercenary leaves the player's fashion as it was.
        Assert.Equal(1, p.FashionEQ);
    }
}
