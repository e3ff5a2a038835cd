// The game-server stand-in: the handler table (main, sub) -> handler, and the handlers, each answering in the layout the client's RcvMsg_NNN_MMM reads.
using System;
using System.Collections.Generic;
using CGEngine.Memory;

namespace GameServer
{
    // req: the request's data (after token and serial); reply: already holds [main][sub] (and the serial for main != 1),
    // the handler writes the rest. Nothing written: no reply.
    public delegate void Handler(Session s, ByteArrayBuffer req, ByteArrayBuffer reply);

    public static partial class Handlers
    {
        public const ushort DB_ID = 1;

        // every handler method named <What>_NNN_MMM answers message NNN_MMM; each area adds its own file (Handlers.<Area>.cs)
        public static readonly Dictionary<(byte, byte), Handler> Table = Build();

        static Dictionary<(byte, byte), Handler> Build()
        {
            Dictionary<(byte, byte), Handler> t = new Dictionary<(byte, byte), Handler>();
            Dictionary<(byte, byte), Dictionary<byte, Handler>> kinds = new Dictionary<(byte, byte), Dictionary<byte, Handler>>();
            foreach (System.Reflection.MethodInfo m in typeof(Handlers).GetMethods(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Public))
            {
                System.Text.RegularExpressions.Match n = System.Text.RegularExpressions.Regex.Match(m.Name, @"_(\d{3})_(\d{3})(?:_k(\d+))?$");
                if (!n.Success) continue;
                (byte, byte) key = (byte.Parse(n.Groups[1].Value), byte.Parse(n.Groups[2].Value));
                Handler h = (Handler)Delegate.CreateDelegate(typeof(Handler), m);
                if (!n.Groups[3].Success)
                    t[key] = h;
                else
                {
                    if (!kinds.ContainsKey(key)) kinds[key] = new Dictionary<byte, Handler>();
                    kinds[key][byte.Parse(n.Groups[3].Value)] = h;
                }
            }
            // <What>_NNN_MMM_kK answers kind K of a message several areas share (001_220, 100_001...): the kind is the
            // request's first byte (a ushort kind's low byte); the handler reads the request from its start. Other kinds
            // go to the plain <What>_NNN_MMM handler, if any.
            foreach (KeyValuePair<(byte, byte), Dictionary<byte, Handler>> k in kinds)
            {
                Dictionary<byte, Handler> byKind = k.Value;
                (byte, byte) key = k.Key;
                Handler plain;
                t.TryGetValue(key, out plain);
                t[key] = (s, req, reply) =>
                {
                    Handler h;
                    byte[] rest = req.CopyBuff();
                    if (rest.Length > 0 && byKind.TryGetValue(rest[0], out h)) h(s, req, reply);
                    else if (plain != null) plain(s, req, reply);
                    else Console.WriteLine("[GameServer] no handler for " + key.Item1.ToString("000") + "_" + key.Item2.ToString("000") + " kind " + (rest.Length > 0 ? rest[0] : -1));
                };
            }
            return t;
        }

        // RNet_Connect -> ok, ushort DB_id
        static void Connect_001_000(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            new RNet_Connect().Deserialize(req);
            reply.WriteByte(0);
            reply.WriteUShort(DB_ID);
        }

        // RNet_AccountLogin + RNet_CheckFileS -> ok, RNet_AccountLoginResult
        static void Login_001_001(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            RNet_AccountLogin login = new RNet_AccountLogin();
            login.Deserialize(req);
            new RNet_CheckFileS().Deserialize(req);
            Account a = s.Server.Players.Login(login.Account);
            s.Attach(a);
            reply.WriteByte(0);
            new RNet_AccountLoginResult { GUID = a.GUID, Token = a.Token, Protoserial = 1, GameServerTime = DateTime.Now }.Serialize(reply);
        }

        // account, int GUID, token -> ok, int GUID, token, DateTime server time; 1 when the token is not the account's
        static void Relogin_001_002(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            Account a = s.Server.Players.FindByName(req.ReadStringByByte());
            int guid = req.ReadInt();
            string token = req.ReadStringByByte();
            if (a == null || a.GUID != guid || a.Token != token)
            {
                reply.WriteByte(1);
                return;
            }
            s.Attach(a);
            reply.WriteByte(0);
            reply.WriteInt(a.GUID);
            reply.WriteStringByByte(a.Token);
            reply.WriteDateTime(DateTime.Now);
        }

        // -> ok, RNet_PlayerBaseInfo, int length, the tutorial blob; before it, 001_105 for an account away (Away)
        static void Player_002_001(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            EventsAtLogin(s);
            RNet_OfflineFt away = Away(s.Account);
            if (away.Time != 0) PushOfflineFight(s.Server, s.Account, away);
            reply.WriteByte(0);
            s.Account.Player.Serialize(reply);
            reply.WriteInt(s.Account.Teach.Length);
            reply.WriteByteS(s.Account.Teach);
            PushFirstClears(s);
        }

        // nick, byte occupation -> ok, nick, occupation; 1 when another account has the nick
        static void CreateRole_002_006(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            string nick = req.ReadStringByByte();
            byte occupation = req.ReadByte();
            if (s.Server.Players.NickTaken(nick, s.Account))
            {
                reply.WriteByte(1);
                return;
            }
            RNet_PlayerBaseInfo p = s.Account.Player;
            p.Nick = nick;
            p.Occupation = occupation;
            PlayerStore.SetFlag(p.Flag.FlagS_Infinity, PlayerStore.FLAG_ROLE_CREATED);
            reply.WriteByte(0);
            reply.WriteStringByByte(nick);
            reply.WriteByte(occupation);
        }

        // nick -> ok; 1 when another account has the nick
        static void CheckNick_002_007(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            reply.WriteByte((byte)(s.Server.Players.NickTaken(req.ReadStringByByte(), s.Account) ? 1 : 0));
        }

        // the tutorial blob (the rest of the request) -> ok
        static void SaveTeach_002_021(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            s.Account.Teach = req.ReadAllData();
            reply.WriteByte(0);
        }
    }
}
