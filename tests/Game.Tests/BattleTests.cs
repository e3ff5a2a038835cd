using System;
using System.Diagnostics;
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
        Stopwatch w = Stopwatch.StartNew();
        while (!done())
        {
            if (w.Elapsed.TotalSeconds > seconds) throw new TimeoutException(game.Show() + "\n" + game.Log());
            game.Wait(0.1f);
        }
    }

    [Fact]
    public void AFightRecordIsReplayedRoundByRoundToItsResultAndTheNextFightStarts()
    {
        Handler fight = Handlers.Table[(10, 20)];
        int fights = 0;
        // a player who hits every shot for more than any mob's HP: one round, won
        Handlers.Table[(10, 20)] = (s, req, reply) =>
        {
            s.Account.Player.Fight.Hitablity = 100;
            s.Account.Player.Fight.Max_DMG = s.Account.Player.Fight.Mini_DMG = 5000;
            fights++;
            fight(s, req, reply);
        };
        try
        {
            using var game = new GameClient();
            game.LogIn("tester", 1);
            string shown = game.WaitFor("戰鬥勝利", 30);
            Assert.Contains("Label \"LV1 Scout\"", shown);           // the enemies' HP bars
            Assert.Contains("Label \"LV3 Raider\"", shown);
            Assert.Contains("擊中 Scout, 造成", shown);              // a line of the replayed rounds
            game.WaitFor("獲得經驗 80");                              // 010_021: Scout 20 + Raider 60 (Mob_Main EXP)
            Until(game, () => fights >= 2);                           // the next fight is asked for
            Assert.True(AccountOf(game).Player.Exp >= 80);
        }
        finally
        {
            Handlers.Table[(10, 20)] = fight;
        }
    }

    // 001_025 as the server sends it: compute the client's player against these mobs
    static byte[] ComputeRequest(params ushort[] mobs)
    {
        ByteArrayBuffer m = new ByteArrayBuffer();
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
        Until(game, () => r.ComputedWin != null);                    // asked once with the first fight
        Assert.Contains("<clearing val=", r.ComputedRecord);

        // a Scout (100 HP, hits for 1 through the player's armour): the player wins
        r.ComputedWin = null;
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
}
