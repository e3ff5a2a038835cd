// The game-server stand-in, main screen: pushes of changed values (001_100), new mail (001_101), new friend (001_102), an offline fight result (001_105); the tutorial's reward (005_004) and flag (005_005).
using System;
using CGEngine.Memory;
using DataType;

namespace GameServer
{
    public static partial class Handlers
    {
        static bool s_TeachData;

        /// <summary>001_100 of each kind named, from the account's records as PlayerData reads them, to its connection:
        /// 3 level, exp and skill points; the others as the server tells them after its answers (PushRecords: 2 resources,
        /// 5 diamonds, VIP and cards, 6 flags, 11 item box).</summary>
        public static void PushValues(Account a, params byte[] kinds)
        {
            Session s = a.Session;
            if (s == null) return;
            foreach (byte kind in kinds)
            {
                if (kind != 3)
                {
                    PushRecords(s, kind);
                    continue;
                }
                ByteArrayBuffer b = new ByteArrayBuffer();
                b.WriteByte(kind);
                b.WriteUShort(a.Player.Lv);
                b.WriteInt(a.Player.Exp);
                b.WriteByte(a.Player.SkillNum);
                s.Server.Push(a.GUID, 1, 100, b.ReadAllData());
            }
        }

        /// <summary>001_101: the account has new mail (the client marks its mail button).</summary>
        public static void PushNewMail(Server server, Account a)
        {
            server.Push(a.GUID, 1, 101, new byte[] { 0 });
        }

        /// <summary>001_102: someone made the account a friend (the client marks its friend button).</summary>
        public static void PushNewFriend(Server server, Account a)
        {
            server.Push(a.GUID, 1, 102, new byte[] { 0 });
        }

        /// <summary>001_105: the result of the fights the account's tank fought while it was away.</summary>
        public static void PushOfflineFight(Server server, Account a, RNet_OfflineFt r)
        {
            ByteArrayBuffer b = new ByteArrayBuffer();
            r.Serialize(b);
            server.Push(a.GUID, 1, 105, b.ReadAllData());
        }

        // int tutorial id -> ok: its Teach_Item row's reward (gold, diamonds, material, honor, reputation, items) with
        // 001_100 pushes before the answer, and its flag set; 1 no such row, 2 the flag is set (claimed before)
        static void TeachReward_005_004(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            int id = req.ReadInt();
            if (!s_TeachData)
            {
                using (System.IO.Compression.ZipArchive zip = System.IO.Compression.ZipFile.OpenRead(
                    System.IO.Path.Combine(AppContext.BaseDirectory, "StreamingAssets", "Android", "data.assetbundle")))
                    new Teach_Item().Deserialize(EqTable(zip, "teach_item"));
                s_TeachData = true;
            }
            Teach_Item.RData r;
            try { r = Teach_Item.Data((byte)id); }
            catch (System.Collections.Generic.KeyNotFoundException) { reply.WriteByte(1); return; }
            RNet_PlayerBaseInfo p = s.Account.Player;
            if (TeachFlag(p, r.Flag_I))
            {
                reply.WriteByte(2);
                return;
            }
            p.GameGold += r.GameGold;
            p.Material += r.Material;
            p.Honor += (ushort)r.Honor;
            p.Reputation += (ushort)r.Reputation;
            s.Account.Cash += r.Cash;
            foreach (Teach_Item.RItem i in r.ItemS) AddItem(p, i.ItemID, i.ItemNum);
            PlayerStore.SetFlag(p.Flag.FlagS_Infinity, (ushort)r.Flag_I);
            PushRecords(s, 2, 5, 11, 6);
            reply.WriteByte(0);
        }

        // int flag id -> ok, the flag set (001_100 kind 6 before the answer); 1 when the id is past the flags
        static void TeachFlag_005_005(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            int id = req.ReadInt();
            RNet_PlayerBaseInfo p = s.Account.Player;
            if (id <= 0 || id / 8 >= p.Flag.FlagS_Infinity.Length)
            {
                reply.WriteByte(1);
                return;
            }
            PlayerStore.SetFlag(p.Flag.FlagS_Infinity, (ushort)id);
            PushRecords(s, 6);
            reply.WriteByte(0);
        }

        static bool TeachFlag(RNet_PlayerBaseInfo p, int id)
        {
            return id > 0 && (p.Flag.FlagS_Infinity[id / 8] & (1 << (id % 8))) != 0;
        }
    }
}
