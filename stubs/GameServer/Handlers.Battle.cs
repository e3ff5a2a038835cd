// The game-server stand-in, battle: fights computed by the game's own GameBattle (its Lua skill scripts and data bundle), their results, offline and quick fights, fight options, map area, world chat, boss ticket and boss attacks.
using System;
using System.Collections;
using System.Collections.Generic;
using CGEngine.Memory;
using UnityEngine;
using static game_protocol;

namespace GameServer
{
    // the object that runs the game's loading of its data bundle in this process
    public sealed class DataLoader : MonoBehaviour { }

    // the last fight an account was sent (010_020), that 010_021 settles
    public sealed class Fight
    {
        public byte Kind;
        public bool Win;
        public int Round;
        public int[] Mobs;
    }

    // an account's settled fights (the statistics 001_100 kind 4 and the quick fight come from them), and the
    // answer of its client to the fight it was asked to compute (001_025)
    public sealed class FightRecord
    {
        public int Fights, Wins, Exp, GameGold;
        public DateTime First = DateTime.Now;
        public DateTime Last;           // when its last fight was settled (or its time away counted, Away)
        public bool Asked;
        public bool? ComputedWin;
        public int ComputedRound;
        public string ComputedRecord;
    }

    public static partial class Handlers
    {
        static readonly object s_Battle = new object();
        static bool s_DataLoaded;
        static readonly Dictionary<Account, Fight> s_Fights = new Dictionary<Account, Fight>();
        static readonly Dictionary<Account, FightRecord> s_Records = new Dictionary<Account, FightRecord>();
        static readonly List<RNet_Talk> s_Talk = new List<RNet_Talk>();

        /// <summary>The account's settled fights and its client's compute answer.</summary>
        public static FightRecord RecordOf(Account a)
        {
            lock (s_Records)
            {
                FightRecord r;
                if (!s_Records.TryGetValue(a, out r)) s_Records[a] = r = new FightRecord();
                return r;
            }
        }

        // the game's data bundle as its local start loads it (bundle_loader.initialize2: tables, skill.xml, Lua scripts)
        static void LoadGameData()
        {
            if (s_DataLoaded) return;
            DataLoader d = new GameObject("server data").AddComponent<DataLoader>();
            bool done = false;
            d.StartCoroutine(Load(d, () => done = true));
            while (!done) { Engine.Step(); System.Threading.Thread.Sleep(1); }
            s_DataLoaded = true;
        }

        static IEnumerator Load(MonoBehaviour m, Action done)
        {
            yield return m.StartCoroutine(bundle_loader.initialize2(m));
            done();
        }

        /// <summary>The game's fight of a player against a side (mobs, a player, a boss) on a map point (GameBattle.Play):
        /// its record, winner and rounds.</summary>
        public static GameBattle RunFight(RNet_PlayerBaseInfo p, ushort map, int kind, vs_side enemy)
        {
            lock (s_Battle)
            {
                LoadGameData();
                GameBattle gb = new GameBattle();
                gb._map = new GameMap();
                gb._map.apply_map(map);
                gb._map._fightKind = kind;
                gb.init_npcs(new vs_side { _p = new vs_player { u = p } });
                gb.init_enemy(enemy);
                gb.Play();
                return gb;
            }
        }

        // the fight kept as the account's last (010_021 settles it) and 010_020's answer: ok, kind, compressed, int
        // length, the fight record XML compressed as the client decompresses it; whether the player won
        static bool ReplyFight(Session s, byte kind, GameBattle gb, int[] mobs, ByteArrayBuffer reply)
        {
            bool win = gb.IsWinner();
            lock (s_Fights) s_Fights[s.Account] = new Fight { Kind = kind, Win = win, Round = gb._round, Mobs = mobs };
            byte[] record = EngineTools.CompressBytes(System.Text.Encoding.UTF8.GetBytes(gb._desc.ToString()));
            reply.WriteByte(0);
            reply.WriteByte(kind);
            reply.WriteBool(true);
            reply.WriteInt(record.Length);
            reply.WriteByteS(record);
            return win;
        }

        // the map point of an area's mission and its mobs (Map_Mission, Map_Mob)
        static ushort MapOf(byte area, byte mission)
        {
            lock (s_Battle)
            {
                LoadGameData();
                Map_Mission.RData a = Map_Mission.Data(area);
                return mission < a.Misssion.Length ? a.Misssion[mission].ID : (ushort)0;
            }
        }

        static int[] MobsOf(ushort map)
        {
            var rows = (Dictionary<ushort, Map_Mob.RData>)typeof(Map_Mob).GetField("_Datas", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).GetValue(null);
            Map_Mob.RData r;
            return rows.TryGetValue(map, out r) ? Array.ConvertAll(Array.FindAll(r.Mob, m => m != 0), m => (int)m) : new int[0];
        }

        // byte kind 1 -> the idle fight at the player's map point (FightAt)
        static void Fight_010_020_k1(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            RNet_PlayerBaseInfo p = s.Account.Player;
            FightAt(s, req.ReadByte(), p.Area, p.Mission, reply);
        }

        // byte kind 2, byte area, byte mission -> the boss fight at that map point (FightAt)
        static void BossFight_010_020_k2(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            byte kind = req.ReadByte();
            byte area = req.ReadByte();
            FightAt(s, kind, area, req.ReadByte(), reply);
        }

        // -> ok, kind, compressed, int length, the fight record XML compressed as the client decompresses it: the player
        // against the map point's mobs (Map_Mob); 1 for no such map point
        static void FightAt(Session s, byte kind, byte area, byte mission, ByteArrayBuffer reply)
        {
            RNet_PlayerBaseInfo p = s.Account.Player;
            ushort map = MapOf(area, mission);
            int[] mobs = MobsOf(map);
            if (mobs.Length == 0)
            {
                reply.WriteByte(1);
                return;
            }
            ReplyFight(s, kind, RunFight(p, map, kind - 1, new vs_side { _mid = new vs_mobid { us = mobs } }), mobs, reply);
            AskCompute(s, mobs);
        }

        // -> ok, kind, DateTime next fight, RNet_OverFight of the last fight sent: a win gives its mobs' Exp (Mob_Main),
        // as exp and as gold; 1 when no fight was sent
        static void FightResult_010_021(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            Fight f;
            lock (s_Fights)
                if (s_Fights.TryGetValue(s.Account, out f)) s_Fights.Remove(s.Account);
            if (f == null)
            {
                reply.WriteByte(1);
                return;
            }
            int exp = 0;
            if (f.Win)
                foreach (int m in f.Mobs) exp += Mob_Main.Data((ushort)m).EXP;
            RNet_PlayerBaseInfo p = s.Account.Player;
            AddExp(p, exp);
            p.GameGold += exp;
            p.NextFightTime = DateTime.Now;
            FightRecord r = RecordOf(s.Account);
            r.Fights++;
            r.Last = DateTime.Now;
            r.Wins += f.Win ? 1 : 0;
            r.Exp += exp;
            r.GameGold += exp;
            PushStatistics(s, r);
            PushEarnings(s);
            reply.WriteByte(0);
            reply.WriteByte(f.Kind);
            reply.WriteDateTime(p.NextFightTime);
            new RNet_OverFight
            {
                Win = f.Win, Exp = exp, GameGold = exp, DropItem = new RNet_DropItem[0], OpenFail_Box = new byte[0],
                NextTime = p.NextFightTime, ConfidentialTime = p.ConfidentialTime,
            }.Serialize(reply);
        }
    
        // 001_100 kind 4: the averages of the account's settled fights (seconds a fight, win %, exp and gold a win)
        static void PushStatistics(Session s, FightRecord r)
        {
            RNet_PlayerBaseInfo p = s.Account.Player;
            p.AvgFtTime = (byte)Math.Min(255, Math.Max(1, (DateTime.Now - r.First).TotalSeconds / r.Fights));
            p.VictoryRatio = (byte)(r.Wins * 100 / r.Fights);
            p.AvgExp = r.Wins == 0 ? 0 : r.Exp / r.Wins;
            p.AvgGameGold = r.Wins == 0 ? 0 : r.GameGold / r.Wins;
            ByteArrayBuffer m = new ByteArrayBuffer();
            m.WriteByte(4);
            new RNet_FightStatistics { AvgFtTime = p.AvgFtTime, VictoryRatio = p.VictoryRatio, AvgExp = p.AvgExp, AvgGameGold = p.AvgGameGold }.Serialize(m);
            s.Server.Push(s.Account.GUID, 1, 100, m.CopyBuff());
        }

        // 001_100 kinds 2 (gold and the other resources) and 3 (level, exp, skill slots) as the player now has them
        static void PushEarnings(Session s)
        {
            PushRecords(s, 2, 3);
        }

        // once an account: 001_025 asks its client to compute a fight against these mobs (RNet_FightNpc kind 0)
        static void AskCompute(Session s, int[] mobs)
        {
            FightRecord r = RecordOf(s.Account);
            if (r.Asked) return;
            r.Asked = true;
            ByteArrayBuffer m = new ByteArrayBuffer();
            new RNet_SockAuth().Serialize(m);
            m.WriteInt(1);
            m.WriteByte(0);
            new RNet_FightNpc { Kind = 0, Enemy = Array.ConvertAll(mobs, x => (ushort)x), BrigadePve_BossHP = 0 }.Serialize(m);
            s.Server.Push(s.Account.GUID, 1, 25, m.CopyBuff());
        }

        // the client's answer: RNet_SockAuth, int id, byte kind, bool winner, int rounds, int length, the compressed
        // fight record (boss damage for kind 6) -> kept with the account's record; no reply
        static void Compute_001_025(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            new RNet_SockAuth().Deserialize(req);
            req.ReadInt();
            req.ReadByte();
            FightRecord r = RecordOf(s.Account);
            bool win = req.ReadBool();
            r.ComputedRound = req.ReadInt();
            r.ComputedRecord = System.Text.Encoding.UTF8.GetString(EngineTools.DeCompressBytes(req.ReadByteS(req.ReadInt())));
            r.ComputedWin = win;
        }

        // -> ok, RNet_OfflineFt: the time away since the last fight (Away; Time 0 within AWAY_MINUTES of it)
        static void OfflineFight_010_004(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            RNet_OfflineFt ft = Away(s.Account);
            if (ft.Time != 0) PushEarnings(s);
            reply.WriteByte(0);
            ft.Serialize(reply);
        }

        /// <summary>Minutes after its last fight from which an account counts as away (Away).</summary>
        public const int AWAY_MINUTES = 5;

        // the fights of the minutes since the account's last settled fight when more than AWAY_MINUTES (then counted
        // from now on), fought as the quick fight's (Fought); none (Time 0) otherwise or when it never fought
        static RNet_OfflineFt Away(Account a)
        {
            FightRecord r = RecordOf(a);
            int minutes = r.Fights == 0 ? 0 : (int)(DateTime.Now - r.Last).TotalMinutes;
            if (minutes <= AWAY_MINUTES) minutes = 0;
            else r.Last = DateTime.Now;
            return Fought(a.Player, minutes);
        }

        // the minutes fought at the player's statistics (seconds a fight, win %, exp and gold a win), added to the player
        static RNet_OfflineFt Fought(RNet_PlayerBaseInfo p, int minutes)
        {
            int fights = p.AvgFtTime == 0 ? 0 : minutes * 60 / p.AvgFtTime;
            int wins = fights * p.VictoryRatio / 100;
            AddExp(p, wins * p.AvgExp);
            p.GameGold += wins * p.AvgGameGold;
            RNet_OpenBox[] boxes = new RNet_OpenBox[3];
            for (int i = 0; i < boxes.Length; i++) boxes[i] = new RNet_OpenBox { Item = new RNet_BoxItem[0] };
            return new RNet_OfflineFt
            {
                Time = (ushort)minutes, FightCount = (ushort)fights, WinCount = (ushort)wins, Exp = wins * p.AvgExp,
                GameGold = wins * p.AvgGameGold, ItemGetCount = new ushort[5], ItemSellCount = new ushort[5], OpenBox = boxes,
            };
        }

        // experience added to the player (none at a login not away): while it reaches its level's Char_Grow Exp and the
        // table holds the next level, that is taken off, the level goes up and its skill slots (Sk_Num of the
        // occupation) are added
        static void AddExp(RNet_PlayerBaseInfo p, int exp)
        {
            p.Exp += exp;
            if (exp == 0) return;
            lock (s_Battle)
            {
                LoadGameData();
                Char_Grow.RData g = Grow(p.Lv), next = Grow(p.Lv + 1);
                while (g != null && next != null && p.Exp >= g.Exp)
                {
                    p.Exp -= g.Exp;
                    p.Lv++;
                    p.SkillNum += next.Sk_Num[p.Occupation - 1];
                    g = next;
                    next = Grow(p.Lv + 1);
                }
            }
        }

        static Char_Grow.RData Grow(int lv)
        {
            try { return Char_Grow.Data((ushort)lv); }
            catch (KeyNotFoundException) { return null; }
        }

        // quick fight -> ok, RNet_OfflineFt: the hours of Base_Main 301 fought (Fought)
        static void QuickFight_010_005(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            int hours;
            lock (s_Battle)
            {
                LoadGameData();
                hours = Base_Main.Data(301).N1;
            }
            RNet_OfflineFt ft = Fought(s.Account.Player, hours * 60);
            PushEarnings(s);
            reply.WriteByte(0);
            ft.Serialize(reply);
        }

        // RNet_FightOption (auto-sell) -> ok, the options, kept as the player's
        static void FightOption_010_010(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            RNet_FightOption o = new RNet_FightOption();
            o.Deserialize(req);
            s.Account.Player.AutoSellEQ = o.AutoSellEQ;
            reply.WriteByte(0);
            o.Serialize(reply);
        }

        // byte area, byte mission -> ok, RNet_Map (the player's place and furthest place); 1 for no such map point
        static void ChangeMap_021_005(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            byte area = req.ReadByte(), mission = req.ReadByte();
            if (MapOf(area, mission) == 0)
            {
                reply.WriteByte(1);
                return;
            }
            RNet_PlayerBaseInfo p = s.Account.Player;
            p.Area = area;
            p.Mission = mission;
            reply.WriteByte(0);
            new RNet_Map { Area = p.Area, Mission = p.Mission, NextArea = p.NextArea, NextMission = p.NextMission }.Serialize(reply);
        }

        // world chat -> ok, RNet_TalkS: the lines said so far (the last 20)
        static void Talk_001_200(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            reply.WriteByte(0);
            lock (s_Talk) new RNet_TalkS { Data = s_Talk.ToArray() }.Serialize(reply);
        }

        // a line -> RNet_TalkS with the line as said by the player (kept for 001_200)
        static void Say_001_201(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            RNet_PlayerBaseInfo p = s.Account.Player;
            RNet_Talk t = new RNet_Talk { PID = s.Account.GUID, Nick = p.Nick, Lv = p.Lv, Time = DateTime.Now, Msg = req.ReadStringByByte() };
            lock (s_Talk)
            {
                s_Talk.Add(t);
                if (s_Talk.Count > 20) s_Talk.RemoveAt(0);
            }
            new RNet_TalkS { Data = new[] { t } }.Serialize(reply);
        }

        // ushort kind 2: one more boss attack -> ok, kind (the item use 020_021 is in Handlers.Equip.cs)
        static void Buy_100_001_k2(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            ushort kind = req.ReadUShort();
            reply.WriteByte(0);
            reply.WriteUShort(kind);
        }
    }
}
