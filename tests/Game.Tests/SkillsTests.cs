using System;
using DataType;
using GameServer;
using Xunit;

// Skills, mercenaries, spirit training and fashions (jobs 17-20) through the real pages and NetManage against the
// server stand-in.
public class SkillsTests
{
    // the test account's player on the server before it logs in (the client signs in as 92g_guest)
    static RNet_PlayerBaseInfo Player(GameClient game, int lv)
    {
        RNet_PlayerBaseInfo p = game.Server.Players.Login("92g_guest").Player;
        p.Lv = (ushort)lv;
        p.SkillNum = 3;
        return p;
    }

    static string Between(string shown, string from, string to)
    {
        int a = shown.IndexOf(from);
        return shown.Substring(a, shown.IndexOf(to, a) - a);
    }

    [Fact]
    public void TheSkillPageEquipsASkillDrawsABookAndMakesOne()
    {
        using var game = new GameClient();
        RNet_PlayerBaseInfo p = Player(game, 30);
        game.LogIn("tester");
        game.Click("skill_home");
        string page = game.WaitFor("Skill View");
        Assert.Contains("Blast Lv1", page);
        Assert.Contains("Lv15 開放", page);

        // Blast (learnt skill 2) goes to the first free place of set 0
        game.Click("Skill View/Grid/obj_skillset(Clone)[2]/Button_01");
        game.Wait(0.5f);
        Assert.Equal(2, p.EqSkillS[0].Ind[1]);
        Assert.Contains("Blast Lv1", Between(game.Show(), "Equip View", "Skill View"));

        game.Click("Buy_01_button");
        Assert.Contains("Book: Blast\\n", Between(game.WaitFor("icon_INFO 2"), "mb_5011(Clone)", "UI_Skill"));
        game.Click("mb_5011(Clone)/X_BT");

        game.Click("Merge View/Grid/obj_merge/Action_button");
        Assert.Contains("Book: Blast II\\n", Between(game.WaitFor("icon_INFO 2"), "mb_5011(Clone)", "UI_Skill"));
        Assert.Contains(p.ItemData.ItemBox, i => i.Item_ID == 2101002);
    }
}
