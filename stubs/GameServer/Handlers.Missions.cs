// The game-server stand-in: daily missions and achievements (005), the PVP ladder (035), team PVP (055), the special boss (056), sky missions (010_006), the shops (025) and the cash buys of these boxes (100_001).
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using CGEngine.Memory;
using DataType;
using static game_protocol;

namespace GameServer
{
    public static partial class Handlers
    {
        // ---- what these handlers keep besides the player record ----

        // the PVP ladder of a server: rank = place + 1; made-up rivals hold ranks 1-5 until players pass them
        class PvpLadder
        {
            public readonly List<RNet_ChallengeRole> Ranks = new List<RNet_ChallengeRole>();
            public readonly Dictionary<int, DateTime> CoolDown = new Dictionary<int, DateTime>();

            public PvpLadder()
            {
                string[] nicks = { "Iron Duke", "Red Baron", "Steel Rose", "Old Tom", "Rookie Max" };
                for (int i = 0; i < nicks.Length; i++)
                    Ranks.Add(new RNet_ChallengeRole { IsNpc = true, Nick = nicks[i], Lv = (ushort)(30 - 5 * i), Occupation = (byte)(i % 3 + 1), Power = 5000 - 1000 * i });
            }
        }

        // team PVP of a server: who signed up (guid -> serial) and the teams (the leader, if any, first)
        class PvpTeam
        {
            public int Ind, Leader, KickCount;
            public readonly List<int> Members = new List<int>();
        }

        class TeamPvp
        {
            public int LastSerial;
            public readonly Dictionary<int, int> SignUp = new Dictionary<int, int>();
            public readonly List<PvpTeam> Teams = new List<PvpTeam>();
        }

        static readonly ConditionalWeakTable<PlayerStore, PvpLadder> _ladders = new ConditionalWeakTable<PlayerStore, PvpLadder>();
        static readonly ConditionalWeakTable<PlayerStore, TeamPvp> _teamPvp = new ConditionalWeakTable<PlayerStore, TeamPvp>();
        // the special boss of each account: a made-up boss (mob 10201) at level 1 with two skills
        static readonly ConditionalWeakTable<Account, RNet_SpecPveInfo> _specPve = new ConditionalWeakTable<Account, RNet_SpecPveInfo>();

        // the client's own tables (the flags a claim sets, the sky stages, the honor goods), loaded as the battle loads them
        static void MissionTables()
        {
            lock (s_Battle) LoadGameData();
        }

        // ---- fights of these boxes (010_020 kinds 3 sky, 5 PVP, 7 special boss), as the battle's own kinds are fought ----

        // the game's fight of the player against that side on the player's map point; 010_021 settles it; the reply
        // begins as the battle's: ok, kind, compressed, int length, the fight record XML compressed
        static bool MissionFight(Session s, byte kind, vs_side enemy, int[] mobs, ByteArrayBuffer reply)
        {
            RNet_PlayerBaseInfo p = s.Account.Player;
            return ReplyFight(s, kind, RunFight(p, MapOf(p.Area, p.Mission), kind - 1, enemy), mobs, reply);
        }

        static vs_side Mobs(int[] mobs)
        {
            return new vs_side { _mid = new vs_mobid { us = mobs } };
        }

        // byte 3, bool with diamonds, ushort stage -> the fight with the stage's boss; a win clears the stage (the last
        // one cleared goes on); either way today's count of the stage goes up
        static void SkyFight_010_020_k3(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            MissionTables();
            req.ReadByte();
            req.ReadBool();
            Confidential_Main.RData stage = Confidential_Main.Data(req.ReadUShort());
            RNet_PlayerBaseInfo p = s.Account.Player;
            if (stage.ID == 0 || stage.ID > Confidential_Main.Data(p.Confidential_LastStage).ID + 1)
            {
                reply.WriteByte(1);
                return;
            }
            int[] boss = { stage.Boss };
            if (MissionFight(s, 3, Mobs(boss), boss, reply) && stage.ID > Confidential_Main.Data(p.Confidential_LastStage).ID)
                p.Confidential_LastStage = stage.Stage_ID;
            ushort used = (ushort)(30100 + stage.ID - 1);
            PlayerStore.SetCounter(p, used, PlayerStore.Counter(p, used) + 1);
            PushRecords(s, 6);
        }

        // byte 5, byte rival (its place in the list last sent) -> the fight with that rival (a made-up rival fights as
        // mob 10001-10005 by its rank, a player as the player), then RNet_ChallengeRoleS: a win swaps the two ranks;
        // a challenge of the day is used
        static void PvpFight_010_020_k5(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            req.ReadByte();
            int ind = req.ReadByte();
            RNet_ChallengeRoleS before = Rivals(s);
            if (ind >= before.DataS.Length)
            {
                reply.WriteByte(1);
                return;
            }
            RNet_ChallengeRole rival = before.DataS[ind];
            PvpLadder l = Ladder(s);
            RNet_ChallengeRole self = l.Ranks[before.SelfRank - 1], other = l.Ranks[rival.Rank - 1];
            int[] mobs = rival.IsNpc ? new[] { 10000 + rival.Rank } : new int[0];
            vs_side enemy = rival.IsNpc ? Mobs(mobs) : new vs_side { _p = new vs_player { u = s.Server.Players.Find(rival.ID).Player } };
            if (MissionFight(s, 5, enemy, mobs, reply) && rival.Rank < before.SelfRank)
            {
                l.Ranks[rival.Rank - 1] = self;
                l.Ranks[before.SelfRank - 1] = other;
            }
            RNet_PlayerBaseInfo p = s.Account.Player;
            PlayerStore.SetCounter(p, 30013, PlayerStore.Counter(p, 30013) + 1);
            PushRecords(s, 6);
            Rivals(s).Serialize(reply);
        }

        // byte 7 -> the fight with the special boss: a win takes it to its next level, a loss counts; a free attack
        // of the day is used, else a bought one
        static void SpecPveFight_010_020_k7(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            RNet_SpecPveInfo boss = SpecPve(s);
            int[] mobs = { boss.MobID };
            if (MissionFight(s, 7, Mobs(mobs), mobs, reply))
            {
                boss.Level++;
                boss.FailCount = 0;
            }
            else
                boss.FailCount++;
            RNet_PlayerBaseInfo p = s.Account.Player;
            if (PlayerStore.Counter(p, 30022) < 3) PlayerStore.SetCounter(p, 30022, PlayerStore.Counter(p, 30022) + 1);
            else PlayerStore.SetCounter(p, 10012, PlayerStore.Counter(p, 10012) - 1);
            PushRecords(s, 6);
        }

        // ---- daily missions and achievements ----

        // byte kind (0 today's sign-in) -> ok; the sign-in mission (1) is done
        static void Sign_005_001(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            MissionTables();
            if (req.ReadByte() == 0)
            {
                DailyMission_Main.RData signIn = DailyMission_Main.Data(1);
                PlayerStore.SetCounter(s.Account.Player, signIn.D_Flag_T, signIn.N1);
                PushRecords(s, 6);
            }
            reply.WriteByte(0);
        }

        // byte count, int gift ids (the sets of today's points) -> ok; each gift is taken
        static void DailyGift_005_002(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            MissionTables();
            for (int n = req.ReadByte(); n > 0; n--)
                PlayerStore.SetFlag(s.Account.Player.Flag.DayFlagS_Infinity, DailyMission_Main.Set(req.ReadInt()).D_Flag_I);
            PushRecords(s, 6);
            reply.WriteByte(0);
        }

        // int achievement id -> ok; its reward is taken
        static void Achievement_005_003(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            MissionTables();
            PlayerStore.SetFlag(s.Account.Player.Flag.FlagS_Infinity, Achievement_Main.Data(req.ReadInt()).Flag_I);
            PushRecords(s, 6);
            reply.WriteByte(0);
        }

        // ---- the PVP ladder ----

        static PvpLadder Ladder(Session s)
        {
            PvpLadder l = _ladders.GetOrCreateValue(s.Server.Players);
            if (!l.Ranks.Exists(r => !r.IsNpc && r.ID == s.Account.GUID))
                l.Ranks.Add(new RNet_ChallengeRole { ID = s.Account.GUID });
            foreach (RNet_ChallengeRole r in l.Ranks)
            {
                Account a = r.IsNpc ? null : s.Server.Players.Find(r.ID);
                if (a == null) continue;
                r.Nick = a.Player.Nick;
                r.Lv = a.Player.Lv;
                r.Occupation = a.Player.Occupation;
                r.Power = a.Player.Fight.Power;
            }
            return l;
        }

        // the own rank and the rivals one may challenge: the five ranks above (the first six when among them)
        static RNet_ChallengeRoleS Rivals(Session s)
        {
            PvpLadder l = Ladder(s);
            int self = l.Ranks.FindIndex(r => !r.IsNpc && r.ID == s.Account.GUID);
            List<RNet_ChallengeRole> rivals = new List<RNet_ChallengeRole>();
            for (int i = Math.Max(0, self - 5); i < l.Ranks.Count && rivals.Count < 5 && (i < self || self < 5); i++)
            {
                if (i == self) continue;
                RNet_ChallengeRole r = l.Ranks[i];
                rivals.Add(new RNet_ChallengeRole { Ind = (byte)rivals.Count, ID = r.ID, IsNpc = r.IsNpc, Lv = r.Lv, Nick = r.Nick, Occupation = r.Occupation, Power = r.Power, Rank = i + 1 });
            }
            DateTime cool;
            l.CoolDown.TryGetValue(s.Account.GUID, out cool);
            return new RNet_ChallengeRoleS { SelfRank = self + 1, DataS = rivals.ToArray(), CoolDown = cool };
        }

        // -> ok, RNet_ChallengeRoleS
        static void Ladder_035_010(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            reply.WriteByte(0);
            Rivals(s).Serialize(reply);
        }

        // the same list again (035_050 refresh)
        static void LadderRefresh_035_050(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            Ladder_035_010(s, req, reply);
        }

        // int points (a row of pkintegral_main) -> ok; that reward of today's points is taken; 1 when no row has them
        static void PvpPoints_035_060(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            MissionTables();
            PKIntegral_Main.RData row;
            if (!PKIntegral_Main._Datas.TryGetValue(req.ReadInt(), out row))
            {
                reply.WriteByte(1);
                return;
            }
            PlayerStore.SetFlag(s.Account.Player.Flag.DayFlagS_Infinity, (ushort)row.DayFlag_I);
            PushRecords(s, 6);
            reply.WriteByte(0);
        }

        // 001_220 byte kind 5 -> ok, kind, RNet_ChallengeRankS: the ladder by rank
        static void PvpRanking_001_220_k5(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            byte kind = req.ReadByte();
            List<RNet_ChallengeRole> ranks = Ladder(s).Ranks;
            reply.WriteByte(0);
            reply.WriteByte(kind);
            new RNet_ChallengeRankS { Data = ranks.ConvertAll(r => new RNet_ChallengeRank { PID = r.ID, IsNpc = r.IsNpc, Rank = ranks.IndexOf(r) + 1, Nick = r.Nick, Lv = r.Lv, Occupation = r.Occupation, Power = r.Power }).ToArray() }.Serialize(reply);
        }

        // 100_001 ushort kind 16 / 17 -> ok, kind: one / five challenges more (bought)
        static void PvpBuyOne_100_001_k16(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            PvpBuy(s, req, reply, 1);
        }

        static void PvpBuyFive_100_001_k17(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            PvpBuy(s, req, reply, 5);
        }

        static void PvpBuy(Session s, ByteArrayBuffer req, ByteArrayBuffer reply, int n)
        {
            PlayerStore.SetCounter(s.Account.Player, 10003, PlayerStore.Counter(s.Account.Player, 10003) + n);
            PushRecords(s, 6);
            reply.WriteByte(0);
            reply.WriteUShort(req.ReadUShort());
        }

        // 100_001 ushort kind 18 -> ok, kind: no cool-down before the next challenge
        static void PvpCoolDown_100_001_k18(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            Ladder(s).CoolDown.Remove(s.Account.GUID);
            reply.WriteByte(0);
            reply.WriteUShort(req.ReadUShort());
        }

        // ---- team PVP ----

        static RNet_MultiPvpInfo TeamInfo(Session s)
        {
            TeamPvp t = _teamPvp.GetOrCreateValue(s.Server.Players);
            RNet_MultiPvpInfo info = new RNet_MultiPvpInfo { MemberS = new RNet_MultiPvpMember[0] };
            int serial;
            if (!t.SignUp.TryGetValue(s.Account.GUID, out serial)) return info;
            info.SerialNo = serial;
            PvpTeam team = t.Teams.Find(x => x.Members.Contains(s.Account.GUID));
            if (team == null) return info;
            info.TeamInd = team.Ind;
            info.Leader = team.Leader;
            info.KickCount = team.KickCount;
            info.MemberS = new RNet_MultiPvpMember[team.Members.Count];
            for (int i = 0; i < team.Members.Count; i++)
            {
                RNet_PlayerBaseInfo p = s.Server.Players.Find(team.Members[i]).Player;
                List<ushort> skills = new List<ushort>();
                foreach (byte slot in p.EqSkillS[0].Ind)
                    if (slot != 0) skills.Add(p.SkillS.Skill[slot].ID);
                info.MemberS[i] = new RNet_MultiPvpMember { Ind = (byte)i, ID = team.Members[i], Lv = p.Lv, Nick = p.Nick, Power = p.Fight.Power, Skill = skills.ToArray(), Occupation = p.Occupation };
            }
            return info;
        }

        static void TeamReply(Session s, ByteArrayBuffer reply)
        {
            reply.WriteByte(0);
            TeamInfo(s).Serialize(reply);
        }

        // -> ok, RNet_MultiPvpInfo
        static void TeamPvp_055_010(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            TeamReply(s, reply);
        }

        // sign up alone -> ok, info: the stand-in matches at once, into the first team with room, else into a new team
        // without a leader
        static void TeamJoin_055_020(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            TeamPvp t = _teamPvp.GetOrCreateValue(s.Server.Players);
            if (!t.SignUp.ContainsKey(s.Account.GUID))
            {
                t.SignUp[s.Account.GUID] = ++t.LastSerial;
                PvpTeam team = t.Teams.Find(x => x.Members.Count < 10);
                if (team == null) t.Teams.Add(team = new PvpTeam { Ind = t.Teams.Count + 1 });
                team.Members.Add(s.Account.GUID);
            }
            TeamReply(s, reply);
        }

        // byte member ind -> ok, info: the leader puts a member back into the waiting area; 1 from others
        static void TeamKick_055_030(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            TeamPvp t = _teamPvp.GetOrCreateValue(s.Server.Players);
            int ind = req.ReadByte();
            PvpTeam team = t.Teams.Find(x => x.Leader == s.Account.GUID);
            if (team == null || ind >= team.Members.Count || team.Members[ind] == team.Leader)
            {
                reply.WriteByte(1);
                return;
            }
            team.Members.RemoveAt(ind);
            team.KickCount++;
            TeamReply(s, reply);
        }

        // the team again (055_040 refresh)
        static void TeamRefresh_055_040(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            TeamReply(s, reply);
        }

        // -> ok, info: leaves the waiting area
        static void TeamLeave_055_050(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            TeamPvp t = _teamPvp.GetOrCreateValue(s.Server.Players);
            if (!t.Teams.Exists(x => x.Members.Contains(s.Account.GUID)))
                t.SignUp.Remove(s.Account.GUID);
            TeamReply(s, reply);
        }

        // byte member ind -> ok, int guid, RNet_PlayerBaseInfo of that member
        static void TeamMember_055_060(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            PvpTeam team = _teamPvp.GetOrCreateValue(s.Server.Players).Teams.Find(x => x.Members.Contains(s.Account.GUID));
            int ind = req.ReadByte();
            if (team == null || ind >= team.Members.Count)
            {
                reply.WriteByte(1);
                return;
            }
            reply.WriteByte(0);
            reply.WriteInt(team.Members[ind]);
            s.Server.Players.Find(team.Members[ind]).Player.Serialize(reply);
        }

        // -> ok, info: signs up with a team of one's own, as its leader
        static void TeamCreate_055_070(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            TeamPvp t = _teamPvp.GetOrCreateValue(s.Server.Players);
            if (!t.SignUp.ContainsKey(s.Account.GUID))
            {
                t.SignUp[s.Account.GUID] = ++t.LastSerial;
                PvpTeam team = new PvpTeam { Ind = t.Teams.Count + 1, Leader = s.Account.GUID };
                team.Members.Add(s.Account.GUID);
                t.Teams.Add(team);
            }
            TeamReply(s, reply);
        }

        // ---- the special boss ----

        static RNet_SpecPveInfo SpecPve(Session s)
        {
            return _specPve.GetValue(s.Account, a => new RNet_SpecPveInfo { Level = 1, MobID = 10201, Skill = new ushort[] { 1001, 1000, 0, 0, 0 } });
        }

        // -> ok, RNet_SpecPveInfo
        static void SpecPve_056_010(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            reply.WriteByte(0);
            SpecPve(s).Serialize(reply);
        }

        // -> ok, RNet_SpecPveInfo: the boss's skills are taken away
        static void SpecPveReset_056_020(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            RNet_SpecPveInfo boss = SpecPve(s);
            boss.Skill = new ushort[boss.Skill.Length];
            SpecPve_056_010(s, req, reply);
        }

        // 001_220 byte kind 6 -> ok, kind, RNet_SpecPveRankS: the accounts that met their special boss, by its level
        static void SpecPveRanking_001_220_k6(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            byte kind = req.ReadByte();
            SpecPve(s);
            List<Account> met = new List<Account>();
            foreach (KeyValuePair<Account, RNet_SpecPveInfo> b in _specPve)
                if (s.Server.Players.Find(b.Key.GUID) == b.Key) met.Add(b.Key);
            met.Sort((a, b) => SpecPveLevel(b).CompareTo(SpecPveLevel(a)));
            reply.WriteByte(0);
            reply.WriteByte(kind);
            new RNet_SpecPveRankS { Data = met.ConvertAll(a => new RNet_SpecPveRank { PID = a.GUID, Rank = met.IndexOf(a) + 1, Nick = a.Player.Nick, Lv = a.Player.Lv, Occupation = a.Player.Occupation, Level = SpecPveLevel(a), Signature = a.Player.Signature }).ToArray() }.Serialize(reply);
        }

        static ushort SpecPveLevel(Account a)
        {
            RNet_SpecPveInfo boss;
            return _specPve.TryGetValue(a, out boss) ? boss.Level : (ushort)0;
        }

        // 100_001 ushort kind 32 -> ok, kind: one boss attack more (bought; today's count of buys goes up)
        static void SpecPveBuy_100_001_k32(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            RNet_PlayerBaseInfo p = s.Account.Player;
            PlayerStore.SetCounter(p, 10012, PlayerStore.Counter(p, 10012) + 1);
            PlayerStore.SetCounter(p, 30023, PlayerStore.Counter(p, 30023) + 1);
            PushRecords(s, 6);
            reply.WriteByte(0);
            reply.WriteUShort(req.ReadUShort());
        }

        // ---- sky missions ----

        // 001_100 kind 16: who first cleared each sky stage (nobody here); the sky box reads it
        static void PushFirstClears(Session s)
        {
            PushRecord(s, 16, b => b.WriteInt(0));
        }

        // -> ok, RNet_Confidential: every stage up to the last one cleared that has tries left today (vip_main) is
        // cleared once more (its count of the day goes up), won, without experience or drop
        static void SkyClearAll_010_006(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            MissionTables();
            RNet_PlayerBaseInfo p = s.Account.Player;
            List<RNet_Confidential_Stage> done = new List<RNet_Confidential_Stage>();
            for (Confidential_Main.RData d = Confidential_Main.Data(p.Confidential_LastStage); d.ID != 0; d = Confidential_Main.Data(d.PreStage_ID))
            {
                ushort used = (ushort)(30100 + d.ID - 1);
                if (PlayerStore.Counter(p, used) >= Vip_Main.Data(p.VIP).Confidential) continue;
                PlayerStore.SetCounter(p, used, PlayerStore.Counter(p, used) + 1);
                done.Add(new RNet_Confidential_Stage { Stage_ID = d.Stage_ID, Win = true });
            }
            PushRecords(s, 6);
            reply.WriteByte(0);
            new RNet_Confidential { Stage = done.ToArray() }.Serialize(reply);
        }

        // ---- the shops ----

        // refresh the general store -> ok; 001_100 kind 18 brings its goods (no new goods: the stand-in draws none)
        static void StoreRefresh_025_001(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            RNet_PlayerBaseInfo p = s.Account.Player;
            PushRecord(s, 18, b => { b.WriteUShort(p.StoreLuck); p.Shop_Store.Serialize(b); });
            reply.WriteByte(0);
        }

        // byte count, byte slots -> ok, count, slots: the goods go into the item box, the slots are empty
        static void StoreBuy_025_002(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            RStoreItem[] goods = s.Account.Player.Shop_Store.ItemS;
            ShopBuy(s, req, reply, slot =>
            {
                if (slot >= goods.Length || goods[slot].ItemID == 0) return false;
                AddItem(s.Account.Player, goods[slot].ItemID, goods[slot].Capacity);
                goods[slot] = new RStoreItem();
                return true;
            });
        }

        // byte count, byte slots, each taken into the item box (001_100 kind 11 before the answer) -> ok, count, slots;
        // 1 when none was
        static bool ShopBuy(Session s, ByteArrayBuffer req, ByteArrayBuffer reply, Func<byte, bool> take)
        {
            List<byte> bought = new List<byte>();
            for (int n = req.ReadByte(); n > 0; n--)
            {
                byte slot = req.ReadByte();
                if (take(slot)) bought.Add(slot);
            }
            if (bought.Count == 0)
            {
                reply.WriteByte(1);
                return false;
            }
            PushRecords(s, 11);
            reply.WriteByte(0);
            reply.WriteByte((byte)bought.Count);
            reply.Write(bought.ToArray());
            return true;
        }

        // refresh the honor shop -> ok, RShop_Honor (its goods as they are: the stand-in draws none)
        static void HonorRefresh_025_010(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            reply.WriteByte(0);
            s.Account.Player.Shop_Honor.Serialize(reply);
        }

        // byte count, byte slots -> ok, count, slots, RShop_Honor: the goods (shop_honor's count) go into the item box
        static void HonorBuy_025_011(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            MissionTables();
            int[] goods = s.Account.Player.Shop_Honor.ItemIdS;
            bool ok = ShopBuy(s, req, reply, slot =>
            {
                if (slot >= goods.Length || goods[slot] == 0) return false;
                AddItem(s.Account.Player, goods[slot], Shop_Honor.Data(goods[slot]).Present);
                goods[slot] = 0;
                return true;
            });
            if (ok) s.Account.Player.Shop_Honor.Serialize(reply);
        }
    }
}
