// The game-server stand-in: the league (brigade): 065_010..150 (browse, make, join, leave, hall, admin, members, shop),
// 066_010/020 and 010_020 kind 6 (fortress boss), 067_010..050 (hegemony), 001_220 kind 7 (league ranking), 100_001
// kind 28 (a boss attack bought), the 001_205 push to a kicked member. It keeps one league of its own (Wolves, four
// members) and those its players make (at level 2). No costs or rewards: check-in marks the day's flag, a donation too
// and adds its kind's contribution (DONATE_CONTRIBUTION), buildings and skills go up a level, the shop hands its goods over.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using CGEngine.Memory;
using DataType;

namespace GameServer
{
    public class LeagueMember
    {
        public RNet_BrigadeMember Info;
        public Account Account;                 // null: one of the stand-in's own members
        public byte Occupation;
        public List<RNetBrigadeSkill> Skills = new List<RNetBrigadeSkill>();
        public int BossDamage;
    }

    public class League
    {
        public RNet_BrigadeInfoB Info;          // its MemberS and SkillS are written from Members
        public List<LeagueMember> Members = new List<LeagueMember>();
        public RNet_BrigadePVE Boss;
        public RNet_BrigadePVP Hegemony;
        public RBrigadePvpReportS[] Reports;    // rounds of 16, 8, 4, 2 (067_050 kind 1-4)
    }

    public class LeagueStore
    {
        public readonly List<League> All = new List<League>();
        public int LastId = 1000;
    }

    public static partial class Handlers
    {
        public const int FLAG_DAY_CHECKIN = 6, FLAG_DAY_DONATE = 7;                       // DayFlagS_Infinity
        // the contribution a donation adds, by kind (msgbox_alms: 20000 gold, 40 diamonds, 200 diamonds)
        public static readonly int[] DONATE_CONTRIBUTION = { 100, 200, 1000 };
        // boss attacks (PlayerData.CanBrigadePveTime...): bought and left (FlagS_Temporary), bought, free used and double
        // attacks today (DayFlagS_Temporary)
        public const ushort FLAG_BOSS_BOUGHT = 10009, FLAG_DAY_BOSS_BOUGHT = 30019, FLAG_DAY_BOSS_FREE = 30020, FLAG_DAY_BOSS_TWICE = 30021;
        static readonly DateTime Online = new DateTime(1899, 12, 30);                       // a member's LogoutTime while online
        static readonly ConditionalWeakTable<Server, LeagueStore> s_leagues = new ConditionalWeakTable<Server, LeagueStore>();

        // the server's leagues; the first time, its own league Wolves
        public static LeagueStore Leagues(Server server)
        {
            return s_leagues.GetValue(server, x =>
            {
                LeagueStore st = new LeagueStore();
                League w = NewLeague(st, "Wolves");
                w.Info.Bulletin = "Welcome, tankers!";
                w.Info.Exp = 800;
                w.Info.Gold = 30000;
                w.Info.BuildS[0].Lv = 1;
                w.Info.BuildS[1].Lv = 1;
                string[] nicks = { "Wolf", "Fang", "Paw", "Tail" };
                for (int i = 0; i < nicks.Length; i++)
                {
                    LeagueMember m = AddMember(w, null, (byte)Math.Max(0, 2 - i));
                    m.Info.ID = 90001 + i;
                    m.Info.Nick = nicks[i];
                    m.Info.Lv = (ushort)(30 - 5 * i);
                    m.Info.Power = 3000 - 700 * i;
                    m.Info.T_Contribution = new[] { 900, 400, 80, 10 }[i];
                    m.Info.LogoutTime = DateTime.Now.AddHours(-3 * i);
                    m.Occupation = (byte)(1 + i % 3);
                    m.BossDamage = 600 - 150 * i;
                }
                w.Boss.PveBossHp = 2000;
                // its hegemony season is over: the reports of its four rounds
                w.Hegemony.IsOpen = false;
                string[] rivals = { "Bears", "Hawks", "Sharks", "Lions" };
                for (int r = 0; r < 4; r++)
                    w.Reports[r].Item = new[] { new RBrigadePvpReport { Winner = (byte)(r < 2 ? 1 : 2), ATeam = Team(w), BTeam = Team(rivals[r], 95001 + r) } };
                return st;
            });
        }

        // a league at level 2: the stand-in has no league exp to raise one, and hegemony opens at 2
        static League NewLeague(LeagueStore st, string name)
        {
            League l = new League();
            l.Info = new RNet_BrigadeInfoB { ID = ++st.LastId, Name = name, Bulletin = "", Lv = 2, Shop = new RNetBrigadeShop(),
                BuildS = new[] { new RNetBrigadeBuild(), new RNetBrigadeBuild() } };
            int[,] shop = { { 2010001, 5 }, { 2010002, 1 }, { 2020001, 1 }, { 2050101, 1 }, { 2050201, 1 }, { 2024000, 1 } };
            for (int i = 0; i < l.Info.Shop.ItemS.Length; i++)
                l.Info.Shop.ItemS[i] = new RNetBrigadeShopItem { ItemID = shop[i, 0], Capacity = (ushort)shop[i, 1] };
            l.Boss = new RNet_BrigadePVE { MaxPveMap_Lv = 3, PveMap_Lv = 1, PveMapID = 10101, PveBossHp = 3000, BrigadeName = name };
            // the season: sign-up from yesterday for three days, then the rounds at 20:00 of the day it ends
            DateTime t = DateTime.Now.Date;
            RSchedule sc = new RSchedule { SignUp = Span(t.AddDays(-1), t.AddDays(2)) };
            sc._Wait = Span(sc.SignUp._End, sc.SignUp._End.AddHours(20));
            sc._16 = Span(sc._Wait._End, sc._Wait._End.AddMinutes(15));
            sc._8 = Span(sc._16._End, sc._16._End.AddMinutes(15));
            sc._4 = Span(sc._8._End, sc._8._End.AddMinutes(15));
            sc._2 = Span(sc._4._End, sc._4._End.AddMinutes(15));
            l.Hegemony = new RNet_BrigadePVP { IsOpen = true, Schedule = sc };
            l.Reports = new RBrigadePvpReportS[4];
            for (int r = 0; r < 4; r++) l.Reports[r] = new RBrigadePvpReportS { Item = new RBrigadePvpReport[0] };
            st.All.Add(l);
            return l;
        }

        // a league a player makes, led by the player
        public static League MakeLeague(Server server, string name, Account leader)
        {
            League made = NewLeague(Leagues(server), name);
            AddMember(made, leader, 2);
            return made;
        }

        static RSchedule_Data Span(DateTime start, DateTime end)
        {
            return new RSchedule_Data { _Start = start, _End = end };
        }

        static RBrigadePvpReportMemberS Team(League l)
        {
            RBrigadePvpReportMemberS t = Team(l.Info.Name, l.Members[0].Info.ID);
            t.InspireTime = 2;
            t.MemberS = l.Members.Select((m, i) => new RBrigadePvpReportMember { ID = m.Info.ID, Nick = m.Info.Nick, Lv = m.Info.Lv, KillCount = 3 - i, Point = 30 - 10 * i }).ToArray();
            return t;
        }

        static RBrigadePvpReportMemberS Team(string name, int leader)
        {
            return new RBrigadePvpReportMemberS { BrigadeName = name, Leader = leader, MemberS = new[] {
                new RBrigadePvpReportMember { ID = leader, Nick = name + " Chief", Lv = 20, KillCount = 1, Point = 10 } } };
        }

        // a new member: a player (account) or one of the stand-in's own
        public static LeagueMember AddMember(League l, Account a, byte rank)
        {
            ushort ind = (ushort)(l.Members.Count == 0 ? 0 : l.Members.Max(m => m.Info.Ind) + 1);
            LeagueMember m = new LeagueMember { Account = a, Info = new RNet_BrigadeMember { Ind = ind, Rank = rank, Nick = "" } };
            l.Members.Add(m);
            if (a != null) a.Player.BrigadeID = l.Info.ID;
            return m;
        }

        static void RemoveMember(League l, LeagueMember m)
        {
            l.Members.Remove(m);
            if (m.Account != null) m.Account.Player.BrigadeID = 0;
        }

        static League LeagueById(Session s, int id)
        {
            return Leagues(s.Server).All.Find(l => l.Info.ID == id);
        }

        static League MyLeague(Session s)
        {
            return s.Account.Player.BrigadeID == 0 ? null : LeagueById(s, s.Account.Player.BrigadeID);
        }

        static LeagueMember Me(League l, Session s)
        {
            return l.Members.Find(m => m.Account == s.Account);
        }

        // RNet_BrigadeInfoB as the session's player sees it: the players' own records, the player's own skills
        static void WriteLeague(Session s, League l, ByteArrayBuffer reply)
        {
            foreach (LeagueMember m in l.Members)
            {
                if (m.Account == null) continue;
                RNet_PlayerBaseInfo p = m.Account.Player;
                m.Info.ID = m.Account.GUID;
                m.Info.Nick = p.Nick ?? "";
                m.Info.Lv = p.Lv;
                m.Info.Power = p.Fight.Power;
                m.Occupation = p.Occupation;
                m.Info.LogoutTime = m.Account.Session != null ? Online : m.Info.LogoutTime == Online ? DateTime.Now : m.Info.LogoutTime;
            }
            LeagueMember me = Me(l, s);
            l.Info.MemberS = l.Members.Select(m => m.Info).ToArray();
            l.Info.SkillS = me == null ? new RNetBrigadeSkill[0] : me.Skills.ToArray();
            l.Info.Serialize(reply);
        }

        static RNet_BrigadeList LeagueList(IEnumerable<League> leagues)
        {
            return new RNet_BrigadeList { DataS = leagues.Select(l => new RNet_BrigadeInfoA { ID = l.Info.ID, Name = l.Info.Name, Lv = l.Info.Lv,
                LimitPower = l.Info.LimitPower, MemberCount = (ushort)l.Members.Count }).ToArray() };
        }

        static void AddTemporaryFlag(RFlagTmpType[] flags, Action<RFlagTmpType[]> set, ushort id)
        {
            RFlagTmpType f = Array.Find(flags, x => x.EvntID == id);
            if (f == null)
            {
                f = new RFlagTmpType { EvntID = id };
                set(flags.Append(f).ToArray());
            }
            f.EvntStatus++;
        }

        // -> ok, kind 1 + RNet_BrigadeInfoB (in a league) or kind 0 + RNet_BrigadeList (every league)
        static void LeagueOpen_065_060(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            League l = MyLeague(s);
            reply.WriteByte(0);
            reply.WriteByte((byte)(l == null ? 0 : 1));
            if (l == null) LeagueList(Leagues(s.Server).All).Serialize(reply);
            else WriteLeague(s, l, reply);
        }

        // name -> ok, the new league with the player as its leader; 51 when a league has the name
        static void LeagueMake_065_010(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            string name = req.ReadStringByByte();
            LeagueStore st = Leagues(s.Server);
            if (MyLeague(s) != null || st.All.Exists(l => l.Info.Name == name))
            {
                reply.WriteByte(51);
                return;
            }
            League made = MakeLeague(s.Server, name, s.Account);
            reply.WriteByte(0);
            WriteLeague(s, made, reply);
        }

        // int league id -> ok, the league joined; 1 when there is no such league or the player is in one
        static void LeagueJoin_065_020(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            League l = LeagueById(s, req.ReadInt());
            if (l == null || MyLeague(s) != null)
            {
                reply.WriteByte(1);
                return;
            }
            AddMember(l, s.Account, 0);
            reply.WriteByte(0);
            WriteLeague(s, l, reply);
        }

        // -> ok, DateTime until which the player may not join (no wait here); a league without members goes
        static void LeagueLeave_065_030(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            League l = MyLeague(s);
            if (l == null)
            {
                reply.WriteByte(1);
                return;
            }
            RemoveMember(l, Me(l, s));
            if (l.Members.Count == 0) Leagues(s.Server).All.Remove(l);
            reply.WriteByte(0);
            reply.WriteDateTime(s.Account.Player.JoinBrigadeLimitTime = DateTime.Now);
        }

        // int league id -> ok, RNet_BrigadeList of the leagues with that id (none or one)
        static void LeagueFind_065_040(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            int id = req.ReadInt();
            reply.WriteByte(0);
            LeagueList(Leagues(s.Server).All.Where(l => l.Info.ID == id)).Serialize(reply);
        }

        // check-in -> ok, the league; the day's check-in flag set
        static void LeagueCheckIn_065_050(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            LeagueDayFlag(s, reply, FLAG_DAY_CHECKIN);
        }

        // byte kind (gold, diamonds, more diamonds) -> ok, the league; the day's donation flag set, the kind's
        // contribution added to the donor's in the league and to the player's (001_100 kind 2 before the answer)
        static void LeagueDonate_065_140(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            int given = DONATE_CONTRIBUTION[req.ReadByte()];
            League l = MyLeague(s);
            if (l != null)
            {
                Me(l, s).Info.T_Contribution += given;
                s.Account.Player.Contribution += given;
                PushRecords(s, 2);
            }
            LeagueDayFlag(s, reply, FLAG_DAY_DONATE);
        }

        static void LeagueDayFlag(Session s, ByteArrayBuffer reply, int flag)
        {
            League l = MyLeague(s);
            if (l == null)
            {
                reply.WriteByte(1);
                return;
            }
            PlayerStore.SetFlag(s.Account.Player.Flag.DayFlagS_Infinity, (ushort)flag);
            PushRecords(s, 6);
            reply.WriteByte(0);
            WriteLeague(s, l, reply);
        }

        // bulletin, int power limit -> ok, the league with them
        static void LeagueNotice_065_070(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            LeagueChange(s, reply, l =>
            {
                l.Info.Bulletin = req.ReadStringByByte();
                l.Info.LimitPower = req.ReadInt();
                return true;
            });
        }

        // byte member ind -> ok, the league without the member, who is told (001_205) when online
        static void LeagueKick_065_080(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            ushort ind = req.ReadByte();
            LeagueChange(s, reply, l =>
            {
                LeagueMember m = l.Members.Find(x => x.Info.Ind == ind);
                if (m == null || m.Account == s.Account) return false;
                RemoveMember(l, m);
                if (m.Account != null)
                {
                    ByteArrayBuffer b = new ByteArrayBuffer();
                    b.WriteDateTime(m.Account.Player.JoinBrigadeLimitTime = DateTime.Now);
                    s.Server.Push(m.Account.GUID, 1, 205, b.ReadAllData());
                }
                return true;
            });
        }

        // byte member ind, byte rank (0 member, 1 deputy, 2 leader) -> ok, the league; a new leader's predecessor becomes a deputy
        static void LeagueRank_065_090(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            ushort ind = req.ReadByte();
            byte rank = req.ReadByte();
            LeagueChange(s, reply, l =>
            {
                LeagueMember m = l.Members.Find(x => x.Info.Ind == ind);
                if (m == null || rank > 2) return false;
                if (rank == 2)
                    foreach (LeagueMember x in l.Members)
                        if (x.Info.Rank == 2) x.Info.Rank = 1;
                m.Info.Rank = rank;
                return true;
            });
        }

        // -> ok, DateTime until which the player may not join (no wait here); the league is gone, its players told (001_205)
        static void LeagueDisband_065_100(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            League l = MyLeague(s);
            if (l == null)
            {
                reply.WriteByte(1);
                return;
            }
            foreach (LeagueMember m in l.Members.ToArray())
            {
                RemoveMember(l, m);
                if (m.Account == null || m.Account == s.Account) continue;
                ByteArrayBuffer b = new ByteArrayBuffer();
                b.WriteDateTime(m.Account.Player.JoinBrigadeLimitTime = DateTime.Now);
                s.Server.Push(m.Account.GUID, 1, 205, b.ReadAllData());
            }
            Leagues(s.Server).All.Remove(l);
            reply.WriteByte(0);
            reply.WriteDateTime(s.Account.Player.JoinBrigadeLimitTime = DateTime.Now);
        }

        // byte member ind, byte order (the hegemony line-up mark) -> ok, the league
        static void LeagueOrder_065_110(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            ushort ind = req.ReadByte();
            byte order = req.ReadByte();
            LeagueChange(s, reply, l =>
            {
                LeagueMember m = l.Members.Find(x => x.Info.Ind == ind);
                if (m == null) return false;
                m.Info.Order = order;
                return true;
            });
        }

        // byte building (0 school, 1 shop) -> ok, the league with that building a level up
        static void LeagueBuild_065_130(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            byte b = req.ReadByte();
            LeagueChange(s, reply, l =>
            {
                if (b >= l.Info.BuildS.Length) return false;
                l.Info.BuildS[b].Lv++;
                return true;
            });
        }

        // int skill id -> ok, the league with the player's skill a level up
        static void LeagueSkill_065_150(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            int id = req.ReadInt();
            LeagueChange(s, reply, l =>
            {
                LeagueMember me = Me(l, s);
                RNetBrigadeSkill k = me.Skills.Find(x => x.ID == id);
                if (k == null) me.Skills.Add(k = new RNetBrigadeSkill { ID = id });
                k.Lv++;
                return true;
            });
        }

        // a change of the player's league -> ok, the league; 1 when the player has none or change refuses
        static void LeagueChange(Session s, ByteArrayBuffer reply, Func<League, bool> change)
        {
            League l = MyLeague(s);
            if (l == null || !change(l))
            {
                reply.WriteByte(1);
                return;
            }
            reply.WriteByte(0);
            WriteLeague(s, l, reply);
        }

        // byte shop item -> ok, byte item, int times bought; the item goes to the item box
        static void LeagueShop_065_120(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            byte ind = req.ReadByte();
            League l = MyLeague(s);
            if (l == null || ind >= l.Info.Shop.ItemS.Length)
            {
                reply.WriteByte(1);
                return;
            }
            RNetBrigadeShopItem it = l.Info.Shop.ItemS[ind];
            if (!AddItem(s.Account.Player, it.ItemID, it.Capacity))
            {
                reply.WriteByte(1);
                return;
            }
            it.BuyCount++;
            PushRecords(s, 11);
            reply.WriteByte(0);
            reply.WriteByte(ind);
            reply.WriteInt(it.BuyCount);
        }

        // -> ok, RNet_BrigadePVE (the league's fortress boss)
        static void LeagueBoss_066_010(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            League l = MyLeague(s);
            if (l == null)
            {
                reply.WriteByte(1);
                return;
            }
            reply.WriteByte(0);
            l.Boss.BrigadeName = l.Info.Name;
            l.Boss.Serialize(reply);
        }

        // -> ok, RNet_BrigadePVE_Sort (every member's damage to the boss)
        static void LeagueBossRank_066_020(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            League l = MyLeague(s);
            if (l == null)
            {
                reply.WriteByte(1);
                return;
            }
            reply.WriteByte(0);
            new RNet_BrigadePVE_Sort { MemberS = l.Members.Select(m => new RNet_BrigadePVE_Member { ID = m.Account != null ? m.Account.GUID : m.Info.ID,
                Lv = m.Info.Lv, Occupation = m.Occupation, Nick = m.Info.Nick, AtkPveBoss = m.BossDamage, Signature = "" }).ToArray() }.Serialize(reply);
        }

        // ushort kind 28 -> ok, kind; one more boss attack bought (today's count too)
        static void LeagueBossBuy_100_001_k28(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            ushort kind = req.ReadUShort();
            RFlag f = s.Account.Player.Flag;
            AddTemporaryFlag(f.FlagS_Temporary, x => f.FlagS_Temporary = x, FLAG_BOSS_BOUGHT);
            AddTemporaryFlag(f.DayFlagS_Temporary, x => f.DayFlagS_Temporary = x, FLAG_DAY_BOSS_BOUGHT);
            PushRecords(s, 6);
            reply.WriteByte(0);
            reply.WriteUShort(kind);
        }

        // byte kind 6 (the league's fortress boss, the battle page's type 5), bool double attack -> the fight as kind 1
        // answers it (010_021 settles it), fought by the game's GameBattle against the boss at its HP left (fight kind 6,
        // as battle_service computes it); the boss and the member keep the damage (twice for a double attack); a beaten
        // boss gives way to the next level's; one attack used (the day's free ones first)
        static void LeagueBossFight_010_020_k6(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            byte kind = req.ReadByte();
            bool twice = req.ReadBool();
            League l = MyLeague(s);
            if (l == null || l.Boss.PveBossHp == 0)
            {
                reply.WriteByte(1);
                return;
            }
            RNet_PlayerBaseInfo p = s.Account.Player;
            int[] mobs = { l.Boss.PveMapID };
            game_protocol.vs_side boss = new game_protocol.vs_side { _mid = new game_protocol.vs_mobid { us = mobs } };
            boss._mid.set_hp(l.Boss.PveBossHp);
            game_protocol.GameBattle gb = RunFight(p, MapOf(p.Area, p.Mission), kind, boss);
            int damage = Math.Min(l.Boss.PveBossHp, (l.Boss.PveBossHp - gb.GetRightHp()) * (twice ? 2 : 1));
            Me(l, s).BossDamage += damage;
            l.Boss.PveBossHp -= damage;
            if (l.Boss.PveBossHp == 0 && l.Boss.PveMap_Lv < l.Boss.MaxPveMap_Lv)
            {
                l.Boss.PveMap_Lv++;
                l.Boss.PveBossHp = 3000;
            }
            RFlag f = p.Flag;
            if (Array.Exists(f.FlagS_Temporary, x => x.EvntID == FLAG_BOSS_BOUGHT && x.EvntStatus > 0)
                && Array.Exists(f.DayFlagS_Temporary, x => x.EvntID == FLAG_DAY_BOSS_FREE && x.EvntStatus >= 3))
                Array.Find(f.FlagS_Temporary, x => x.EvntID == FLAG_BOSS_BOUGHT).EvntStatus--;
            else
                AddTemporaryFlag(f.DayFlagS_Temporary, x => f.DayFlagS_Temporary = x, FLAG_DAY_BOSS_FREE);
            if (twice) AddTemporaryFlag(f.DayFlagS_Temporary, x => f.DayFlagS_Temporary = x, FLAG_DAY_BOSS_TWICE);
            PushRecords(s, 6);
            ReplyFight(s, kind, gb, mobs, reply);
        }

        // byte kind 7 -> ok, kind, RNet_BrigadeRankS (the leagues by level, then exp)
        static void LeagueRanking_001_220_k7(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            byte kind = req.ReadByte();
            reply.WriteByte(0);
            reply.WriteByte(kind);
            new RNet_BrigadeRankS { Data = Leagues(s.Server).All.OrderByDescending(l => l.Info.Lv).ThenByDescending(l => l.Info.Exp).Select((l, i) =>
            {
                LeagueMember lead = l.Members.Find(m => m.Info.Rank == 2) ?? l.Members[0];
                return new RNet_BrigadeRank { ID = l.Info.ID, Rank = i + 1, Lv = l.Info.Lv, Exp = l.Info.Exp, Name = l.Info.Name,
                    LeaderName = lead.Info.Nick, LeaderGuid = lead.Info.ID, LeaderOccupation = lead.Occupation };
            }).ToArray() }.Serialize(reply);
        }

        // -> ok, RNet_BrigadePVP (the league's hegemony season)
        static void Hegemony_067_010(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            HegemonyChange(s, reply, h => true);
        }

        // sign up -> ok, the season signed up
        static void HegemonySignUp_067_020(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            HegemonyChange(s, reply, h => h.IsSignUp = true);
        }

        // keep the inspiration offered -> ok, the season with it
        static void HegemonyInspireKeep_067_030(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            HegemonyChange(s, reply, h =>
            {
                h.InspireMaxHP++;
                return true;
            });
        }

        // inspire -> ok, byte HP step, byte damage step offered (the next HP step)
        static void HegemonyInspire_067_040(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            League l = MyLeague(s);
            if (l == null)
            {
                reply.WriteByte(1);
                return;
            }
            reply.WriteByte(0);
            reply.WriteByte((byte)(l.Hegemony.InspireMaxHP + 1));
            reply.WriteByte(0);
        }

        // byte round (1 of 16 .. 4 final) -> ok, RBrigadePvpReportS
        static void HegemonyReport_067_050(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            byte round = req.ReadByte();
            League l = MyLeague(s);
            if (l == null || round < 1 || round > 4)
            {
                reply.WriteByte(1);
                return;
            }
            reply.WriteByte(0);
            l.Reports[round - 1].Serialize(reply);
        }

        static void HegemonyChange(Session s, ByteArrayBuffer reply, Func<RNet_BrigadePVP, bool> change)
        {
            League l = MyLeague(s);
            if (l == null || !change(l.Hegemony))
            {
                reply.WriteByte(1);
                return;
            }
            reply.WriteByte(0);
            l.Hegemony.Serialize(reply);
        }
    }
}
