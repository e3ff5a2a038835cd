/*
 * Runs one fight locally for a server request and returns the fight log as text. The results go
 * into the static fields, and the next call overwrites them, so read them right after
 * RunBattle_Kind.
 */
using System;
using static game_protocol;

// 伺服器要求的戰鬥計算 (001_025): 以 GameBattle 計算, 回傳戰鬥過程 XML, 並留下勝負, 回合數, 右方血量
public static class battle_service
{
    public static bool is_winner;
    public static int get_round;
    public static int get_right_hp;

    public static string RunBattle_Kind(object d)
    {
        GameBattle gb = new GameBattle();
        gb._map = new GameMap();
        gb._map.apply();
        vs_side side = new vs_side();
        // Any object that is not an RNet_FightNpc is cast to RNet_FightPlayer. For NPC fights,
        // only kind 6 sets the side's HP from BrigadePve_BossHP.
        if (d is RNet_FightNpc)
        {
            RNet_FightNpc npc = (RNet_FightNpc)d;
            gb._map._fightKind = npc.Kind;
            side._mid = new vs_mobid();
            side._mid.us = Array.ConvertAll(npc.Enemy, id => (int)id);
            if (npc.Kind == 6)
                side._mid.set_hp(npc.BrigadePve_BossHP);
        }
        else
        {
            RNet_FightPlayer player = (RNet_FightPlayer)d;
            gb._map._fightKind = player.Kind;
            side._p = new vs_player();
            side._p.u = player.Enemy;
            side._p.skillType = 2;
        }
        gb.init_npcs();
        gb.init_enemy(side);
        gb.Play();

        is_winner = gb.IsWinner();
        get_round = gb._round;
        get_right_hp = gb.GetRightHp();
        return gb._desc.ToString();
    }
}
