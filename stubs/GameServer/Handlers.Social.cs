// The game-server stand-in: mail (045), friends (015) and a fight with a friend (010_020 kind 4), another player's info (002_020), own profile (060), the rankings box (001_220 kinds 0-4), CD keys (002_015).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using CGEngine.Memory;
using DataType;
using static game_protocol;

namespace GameServer
{
    public static partial class Handlers
    {
        // the server's own players (made up): nick, Lv, occupation, power; every new account has the first two as
        // friends and a friend request from the third
        static readonly (string Nick, ushort Lv, byte Occupation, int Power)[] OwnPlayers = { ("Anna", 12, 1, 1500), ("Boris", 8, 2, 900), ("Clara", 20, 3, 2600), ("Dmitri", 5, 1, 400) };
        // the CD keys that hold a gift: each answers "ok" once to an account, then "used"; any other key "no gift"
        static readonly string[] CdKeys = { "TANK2016", "WELCOME" };

        // an account's mails, friends, friend requests and redeemed keys; an Ind numbers friends and requests together
        class Social
        {
            public List<RNet_SystemMail> Mails = new List<RNet_SystemMail>();
            public List<RNet_Friend> Friends = new List<RNet_Friend>(), Requests = new List<RNet_Friend>();
            public HashSet<string> Keys = new HashSet<string>();
            public byte LastInd;
        }
        static readonly ConditionalWeakTable<Account, Social> s_social = new ConditionalWeakTable<Account, Social>();
        static int s_lastMail;

        static Social SocialOf(Session s, Account a)
        {
            Social x;
            if (s_social.TryGetValue(a, out x)) return x;
            x = new Social();
            s_social.Add(a, x);
            List<Account> own = OwnAccounts(s);
            if (own.Contains(a)) return x;
            x.Friends.Add(Friend(x, own[0]));
            x.Friends.Add(Friend(x, own[1]));
            x.Requests.Add(Friend(x, own[2]));
            DateTime now = DateTime.Now;
            x.Mails.Add(Mail(0, "System", "Welcome", "Welcome to the front, commander.", 1, now));
            RNet_SystemMail gift = Mail(0, "System", "Supplies", "", 2, now);
            gift.Reward = new RMail_Reward { GameGold = 500, ItemS = new[] { new RMail_Item { ID = 2010001, Num = 2 } } };
            x.Mails.Add(gift);
            RNet_SystemMail report = Mail(0, "System", "Battle report", "", 3, now);
            report.Report = new RMail_Report { Kind = 1, Battle = new RMail_BattleReportS { Count = 1, ReportS = new[] {
                new RMail_BattleReport { AWin = true, ATeam = Team(a, own[0]), BTeam = Team(own[1], own[2]) } } } };
            x.Mails.Add(report);
            RNet_SystemMail link = Mail(0, "System", "News", "", 5, now);
            link.WebLink = new RMail_WebLink { Url = "http://127.0.0.1/news.html" };
            x.Mails.Add(link);
            x.Mails.Add(Mail(own[0].GUID, own[0].Player.Nick, "Hello", "Good luck out there!", 6, now));
            return x;
        }

        // the server's own players as accounts of the store (made once)
        static List<Account> OwnAccounts(Session s)
        {
            List<Account> own = new List<Account>();
            foreach (var o in OwnPlayers)
            {
                Account a = s.Server.Players.FindByName("server " + o.Nick);
                if (a == null)
                {
                    a = s.Server.Players.Login("server " + o.Nick);
                    a.Player.Nick = o.Nick;
                    a.Player.Lv = o.Lv;
                    a.Player.Occupation = o.Occupation;
                    a.Player.Fight.Power = o.Power;
                    a.Player.Signature = "Hi, I am " + o.Nick + ".";
                    PlayerStore.SetFlag(a.Player.Flag.FlagS_Infinity, PlayerStore.FLAG_ROLE_CREATED);
                }
                own.Add(a);
            }
            return own;
        }

        static RNet_Friend Friend(Social x, Account a)
        {
            return new RNet_Friend { Ind = ++x.LastInd, ID = a.GUID };
        }

        static RNet_SystemMail Mail(int from, string nick, string title, string text, byte kind, DateTime time)
        {
            return new RNet_SystemMail { ROWID = ++s_lastMail, IsNew = true, SendID = from, SendNick = nick, Title = title, Text = text, Kind = kind, Time = time };
        }

        static RMail_BRMemberS Team(Account leader, Account second)
        {
            RMail_BRMemberS t = new RMail_BRMemberS { Leader = leader.GUID };
            for (int i = 0; i < t.Member.Length; i++) t.Member[i] = new RMail_BRMember { Nick = "" };
            t.Member[0] = new RMail_BRMember { ID = leader.GUID, Nick = leader.Player.Nick, KillCount = 3, Point = 120 };
            t.Member[1] = new RMail_BRMember { ID = second.GUID, Nick = second.Player.Nick, KillCount = 1, Point = 60 };
            return t;
        }

        // players with a role, the strongest (or the one of highest level) first
        static List<Account> Ranked(Session s, Comparison<Account> order)
        {
            OwnAccounts(s);
            List<Account> all = new List<Account>();
            foreach (Account a in s.Server.Players.Accounts)
                if (!string.IsNullOrEmpty(a.Player.Nick)) all.Add(a);
            all.Sort(order);
            return all;
        }

        static void PushPlayerInfo(Session s)
        {
            RNet_PlayerBaseInfo p = s.Account.Player;
            ByteArrayBuffer b = new ByteArrayBuffer();
            b.WriteByte(19);
            new RNet_PlayerInfo { Nick = p.Nick, NextEditNickTime = p.NextEditNickTime, Signature = p.Signature, TitleNo = p.TitleNo }.Serialize(b);
            s.Server.Push(s.Account.GUID, 1, 100, b.ReadAllData());
        }

        // -> ok, RNet_SystemMailS
        static void MailList_045_001(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            reply.WriteByte(0);
            new RNet_SystemMailS { MailS = SocialOf(s, s.Account).Mails.ToArray() }.Serialize(reply);
        }

        // int receiver, title, text -> ok; a mail of kind 6 in the receiver's box (001_101 to the receiver); 1 when
        // there is no such player
        static void SendMail_045_002(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            Account to = s.Server.Players.Find(req.ReadInt());
            string title = req.ReadStringByByte();
            string text = req.ReadStringByByte();
            if (to == null)
            {
                reply.WriteByte(1);
                return;
            }
            SocialOf(s, to).Mails.Add(Mail(s.Account.GUID, s.Account.Player.Nick, title, text, 6, DateTime.Now));
            PushNewMail(s.Server, to);
            reply.WriteByte(0);
        }

        // int rowid, time -> the attachment into the player (001_100 kinds 2 and 11 before), ok, rowid, time; 1 when
        // the mail is not there or holds nothing
        static void ClaimMail_045_003(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            int row = req.ReadInt();
            DateTime time = req.ReadDateTime();
            List<RNet_SystemMail> mails = SocialOf(s, s.Account).Mails;
            RNet_SystemMail m = mails.Find(x => x.ROWID == row);
            if (m == null || m.Kind != 2)
            {
                reply.WriteByte(1);
                return;
            }
            RNet_PlayerBaseInfo p = s.Account.Player;
            p.GameGold += m.Reward.GameGold;
            p.Honor += m.Reward.Honor;
            p.Reputation += m.Reward.Reputation;
            p.Contribution += m.Reward.Contribution;
            foreach (RMail_Item it in m.Reward.ItemS) AddItem(p, it.ID, it.Num);
            PushRecords(s, 2, 11);
            mails.Remove(m);
            reply.WriteByte(0);
            reply.WriteInt(row);
            reply.WriteDateTime(time);
        }

        // int rowid, time -> ok, rowid, time; 1 when the mail is not there
        static void DeleteMail_045_004(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            int row = req.ReadInt();
            DateTime time = req.ReadDateTime();
            if (SocialOf(s, s.Account).Mails.RemoveAll(x => x.ROWID == row) == 0)
            {
                reply.WriteByte(1);
                return;
            }
            reply.WriteByte(0);
            reply.WriteInt(row);
            reply.WriteDateTime(time);
        }

        // byte kind 4, int pid -> a fight with that player (a friend's VS button), answered as the battle's fights:
        // ok, kind, compressed, int length, the game's GameBattle record; 010_021 settles it (no mobs, nothing won);
        // 1 when there is no such player
        static void FriendFight_010_020_k4(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            byte kind = req.ReadByte();
            Account other = s.Server.Players.Find(req.ReadInt());
            if (other == null)
            {
                reply.WriteByte(1);
                return;
            }
            RNet_PlayerBaseInfo p = s.Account.Player;
            GameBattle gb = RunFight(p, MapOf(p.Area, p.Mission), kind - 1, new vs_side { _p = new vs_player { u = other.Player } });
            ReplyFight(s, kind, gb, new int[0], reply);
        }

        // -> ok, RNet_FriendS (each as its player is now; online: the time 1899-12-30)
        static void Friends_015_010(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            Social x = SocialOf(s, s.Account);
            foreach (RNet_Friend f in x.Friends.Concat(x.Requests))
            {
                Account a = s.Server.Players.Find(f.ID);
                f.Nick = a.Player.Nick;
                f.Lv = a.Player.Lv;
                f.Occupation = a.Player.Occupation;
                f.Time = a.Session != null ? new DateTime(1899, 12, 30) : a.Player.CreateTime;
            }
            reply.WriteByte(0);
            new RNet_FriendS { DataS = x.Friends.ToArray(), ApplyS = x.Requests.ToArray() }.Serialize(reply);
        }

        // byte ind -> ok, ind: the friend is gone from both lists; 1 when there is no such friend
        static void DeleteFriend_015_020(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            byte ind = req.ReadByte();
            Social x = SocialOf(s, s.Account);
            RNet_Friend f = x.Friends.Find(y => y.Ind == ind);
            if (f == null)
            {
                reply.WriteByte(1);
                return;
            }
            x.Friends.Remove(f);
            SocialOf(s, s.Server.Players.Find(f.ID)).Friends.RemoveAll(y => y.ID == s.Account.GUID);
            reply.WriteByte(0);
            reply.WriteByte(ind);
        }

        // byte kind (0 accept, 1 refuse), byte ind -> ok, ind; accepted: friends of each other (001_102 to the other);
        // 1 when there is no such request
        static void AnswerRequest_015_030(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            byte kind = req.ReadByte();
            byte ind = req.ReadByte();
            Social x = SocialOf(s, s.Account);
            RNet_Friend f = x.Requests.Find(y => y.Ind == ind);
            if (f == null)
            {
                reply.WriteByte(1);
                return;
            }
            x.Requests.Remove(f);
            if (kind == 0)
            {
                x.Friends.Add(f);
                Account other = s.Server.Players.Find(f.ID);
                Social o = SocialOf(s, other);
                o.Friends.Add(Friend(o, s.Account));
                PushNewFriend(s.Server, other);
            }
            reply.WriteByte(0);
            reply.WriteByte(ind);
        }

        // int pid -> ok: a friend request in that player's list (001_102 to that player); 1 no such player, 2 already a
        // friend or asked
        static void AskFriend_015_040(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            Account to = s.Server.Players.Find(req.ReadInt());
            if (to == null || to == s.Account)
            {
                reply.WriteByte(1);
                return;
            }
            Social o = SocialOf(s, to);
            if (o.Friends.Exists(y => y.ID == s.Account.GUID) || o.Requests.Exists(y => y.ID == s.Account.GUID))
            {
                reply.WriteByte(2);
                return;
            }
            o.Requests.Add(Friend(o, s.Account));
            PushNewFriend(s.Server, to);
            reply.WriteByte(0);
        }

        // nick -> ok, int pid, RNet_PlayerBaseInfo; 1 when no player has that nick
        static void FindPlayer_015_050(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            string nick = req.ReadStringByByte();
            OwnAccounts(s);
            foreach (Account a in s.Server.Players.Accounts)
            {
                if (string.IsNullOrEmpty(nick) || a.Player.Nick != nick) continue;
                reply.WriteByte(0);
                reply.WriteInt(a.GUID);
                a.Player.Serialize(reply);
                return;
            }
            reply.WriteByte(1);
        }

        // int pid -> ok, RNet_PlayerBaseInfo; 1 when there is no such player
        static void PlayerInfo_002_020(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            Account a = s.Server.Players.Find(req.ReadInt());
            if (a == null)
            {
                reply.WriteByte(1);
                return;
            }
            reply.WriteByte(0);
            a.Player.Serialize(reply);
        }

        // key -> 0 ok (once), 4 already used, 1 no gift for that key
        static void CdKey_002_015(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            string key = req.ReadStringByByte();
            if (Array.IndexOf(CdKeys, key) < 0)
                reply.WriteByte(1);
            else
                reply.WriteByte((byte)(SocialOf(s, s.Account).Keys.Add(key) ? 0 : 4));
        }

        // nick -> the new nick (001_100 kind 19), ok; 1 when another player has it
        static void ChangeNick_060_010(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            string nick = req.ReadStringByByte();
            OwnAccounts(s);
            if (s.Server.Players.NickTaken(nick, s.Account))
            {
                reply.WriteByte(1);
                return;
            }
            s.Account.Player.Nick = nick;
            PushPlayerInfo(s);
            reply.WriteByte(0);
        }

        // byte title -> the title worn (001_100 kind 19), ok
        static void ChangeTitle_060_020(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            s.Account.Player.TitleNo = req.ReadByte();
            PushPlayerInfo(s);
            reply.WriteByte(0);
        }

        // signature -> the new signature (001_100 kind 19), ok
        static void ChangeSignature_060_030(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            s.Account.Player.Signature = req.ReadStringByByte();
            PushPlayerInfo(s);
            reply.WriteByte(0);
        }

        // byte kind -> ok, kind, the ranking of the rankings box (mb_110): 0 power, 1-3 power of occupation 1-3, 4 level;
        // kinds 5 (ladder), 6 (special boss) and 7 (leagues) are answered by their areas' _k5/_k6/_k7 handlers
        static void Rankings_001_220(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            byte kind = req.ReadByte();
            reply.WriteByte(0);
            reply.WriteByte(kind);
            if (kind == 4)
            {
                List<Account> byLevel = Ranked(s, (a, b) => b.Player.Lv != a.Player.Lv ? b.Player.Lv.CompareTo(a.Player.Lv) : b.Player.Exp.CompareTo(a.Player.Exp));
                new RNet_ExpRankS { Data = byLevel.ConvertAll(a => new RNet_ExpRank { PID = a.GUID, Rank = byLevel.IndexOf(a) + 1, Nick = a.Player.Nick, Lv = a.Player.Lv, Occupation = a.Player.Occupation, Exp = a.Player.Exp }).ToArray() }.Serialize(reply);
                return;
            }
            List<RNet_PowerRank> power = new List<RNet_PowerRank>();
            foreach (Account a in Ranked(s, (x, y) => y.Player.Fight.Power.CompareTo(x.Player.Fight.Power)))
                if (kind == 0 || a.Player.Occupation == kind)
                    power.Add(new RNet_PowerRank { PID = a.GUID, Rank = power.Count + 1, Nick = a.Player.Nick, Lv = a.Player.Lv, Occupation = a.Player.Occupation, Power = a.Player.Fight.Power });
            new RNet_PowerRankS { Data = power.ToArray() }.Serialize(reply);
        }
    }
}
