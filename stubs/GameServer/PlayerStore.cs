// The game-server stand-in: the accounts and their players, kept in memory for the server's lifetime; a new player starts from player.txt.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using CGEngine.Memory;
using DataType;

namespace GameServer
{
    public class Account
    {
        public string Name;
        public int GUID;
        public string Token;
        public RNet_PlayerBaseInfo Player;
        public byte[] Teach = new byte[0];   // the tutorial blob (002_021 saves it, 002_001 returns it)
        public Session Session;              // the connection logged in to it, or null
        public int Cash;                     // diamonds (PlayerData.Cash): not in the player record, 001_100 kind 5 sends them
    }

    public class PlayerStore
    {
        // PlayerData.CompCraeteRole
        public const ushort FLAG_ROLE_CREATED = 8;

        readonly string _file;
        readonly Dictionary<string, Account> _accounts = new Dictionary<string, Account>();
        int _lastGuid = 10000;
        int _lastSerial;
        int _cash;

        public PlayerStore(string file)
        {
            _file = file;
        }

        // 001_001: the account by name, made with a new player (no role yet) the first time; a fresh token each login.
        public Account Login(string name)
        {
            Account a;
            if (!_accounts.TryGetValue(name, out a))
            {
                a = new Account { Name = name, GUID = ++_lastGuid, Player = NewPlayer(), Cash = _cash };
                _accounts[name] = a;
            }
            a.Token = Guid.NewGuid().ToString("N");
            return a;
        }

        public Account FindByName(string name)
        {
            Account a;
            _accounts.TryGetValue(name, out a);
            return a;
        }

        public IEnumerable<Account> Accounts { get { return _accounts.Values; } }

        public Account Find(int guid)
        {
            foreach (Account a in _accounts.Values)
                if (a.GUID == guid) return a;
            return null;
        }

        public bool NickTaken(string nick, Account by)
        {
            foreach (Account a in _accounts.Values)
                if (a != by && a.Player.Nick == nick) return true;
            return false;
        }

        public static void SetFlag(byte[] flags, ushort id)
        {
            flags[id / 8] |= (byte)(1 << (id % 8));
        }

        // A counter flag (RFlagTmpType): ids from 30000 are the day's (DayFlagS_Temporary), the others FlagS_Temporary.
        public static int Counter(RNet_PlayerBaseInfo p, ushort id)
        {
            RFlagTmpType f = Array.Find(id >= 30000 ? p.Flag.DayFlagS_Temporary : p.Flag.FlagS_Temporary, x => x.EvntID == id);
            return f == null ? 0 : f.EvntStatus;
        }

        public static void SetCounter(RNet_PlayerBaseInfo p, ushort id, int value)
        {
            RFlagTmpType[] all = id >= 30000 ? p.Flag.DayFlagS_Temporary : p.Flag.FlagS_Temporary;
            RFlagTmpType f = Array.Find(all, x => x.EvntID == id);
            if (f == null)
            {
                Array.Resize(ref all, all.Length + 1);
                all[all.Length - 1] = f = new RFlagTmpType { EvntID = id };
                if (id >= 30000) p.Flag.DayFlagS_Temporary = all; else p.Flag.FlagS_Temporary = all;
            }
            f.EvntStatus = value;
        }

        // An all-zero record gives every fixed-size array and nested record in its empty state; player.txt sets the rest.
        RNet_PlayerBaseInfo NewPlayer()
        {
            ByteArrayBuffer zero = new ByteArrayBuffer();
            zero.Write(new byte[1 << 16]);
            RNet_PlayerBaseInfo p = new RNet_PlayerBaseInfo();
            p.Deserialize(zero);
            p.CreateTime = DateTime.Now;
            // worn equipment: slot = equipment kind - 1 (kinds 1-10), as RcvMsg_020_002/003 index it
            p.EquipS.EQ = new REquip[10];
            for (int i = 0; i < p.EquipS.EQ.Length; i++) p.EquipS.EQ[i] = new REquip { Ind = (ushort)i };
            // mercenary i is Mercenary_Main row i + 1
            for (int i = 0; i < p.MercenaryS.Mercenary.Length; i++) p.MercenaryS.Mercenary[i].Ind = (byte)i;

            foreach (string line in File.ReadAllLines(_file))
            {
                string[] w = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
                if (w.Length == 0 || w[0].StartsWith("#")) continue;
                switch (w[0])
                {
                    case "flags":
                        p.Flag.FlagS_Infinity = new byte[int.Parse(w[1])];
                        p.Flag.DayFlagS_Infinity = new byte[int.Parse(w[2])];
                        break;
                    case "cash":
                        _cash = int.Parse(w[1]);
                        break;
                    case "skill":
                        p.SkillS.Skill[int.Parse(w[1])] = new RSkill { ID = ushort.Parse(w[2]), Lv = byte.Parse(w[3]) };
                        break;
                    case "eqskill":
                        p.EqSkillS[int.Parse(w[1])].Ind[int.Parse(w[2])] = byte.Parse(w[3]);
                        break;
                    case "wear":
                        p.EquipS.EQ[int.Parse(w[1])] = Equip(ushort.Parse(w[1]), w, 2);
                        break;
                    case "equip":
                        ushort e = Free(p.ItemData.EquipBox, x => x.Item_ID);
                        p.ItemData.EquipBox[e] = Equip(e, w, 1);
                        break;
                    case "custom":
                        p.CustomItemS[int.Parse(w[1])] = new RItemOrEQ { Kind = 2, EQ = Equip(0, w, 2) };
                        break;
                    case "market":
                        p.BlackMarketItemS[int.Parse(w[1])] = int.Parse(w[2]);
                        break;
                    case "item":
                        ushort i = Free(p.ItemData.ItemBox, x => x.Item_ID);
                        p.ItemData.ItemBox[i] = new RItem { Ind = i, SearialNum = ++_lastSerial, Item_ID = int.Parse(w[1]), Capacity = ushort.Parse(w[2]) };
                        break;
                    case "flag":
                        SetFlag(p.Flag.FlagS_Infinity, ushort.Parse(w[1]));
                        break;
                    case "counter":
                        SetCounter(p, ushort.Parse(w[1]), int.Parse(w[2]));
                        break;
                    case "store":
                        p.Shop_Store.ItemS[int.Parse(w[1])] = new RStoreItem { ItemID = int.Parse(w[2]), Capacity = ushort.Parse(w[3]), PriceKind = byte.Parse(w[4]), Price = int.Parse(w[5]) };
                        break;
                    case "honor":
                        p.Shop_Honor.ItemIdS[int.Parse(w[1])] = int.Parse(w[2]);
                        break;
                    default:
                        Set(p, w[0], line.Trim().Substring(w[0].Length).Trim());
                        break;
                }
            }
            return p;
        }

        // w[at..]: id, colour, then optionally the main attribute values and the elite kind and star
        REquip Equip(ushort ind, string[] w, int at)
        {
            REquip e = new REquip { Ind = ind, SearialNum = ++_lastSerial, Item_ID = int.Parse(w[at]), Color = byte.Parse(w[at + 1]) };
            if (w.Length > at + 2) e.Main_p1 = ushort.Parse(w[at + 2]);
            if (w.Length > at + 3) e.Main_p2 = ushort.Parse(w[at + 3]);
            if (w.Length > at + 5) { e.Elit_Kind = byte.Parse(w[at + 4]); e.Elit_Star = byte.Parse(w[at + 5]); }
            return e;
        }

        static ushort Free<T>(T[] box, Func<T, int> id)
        {
            return (ushort)Array.FindIndex(box, x => id(x) == 0);
        }

        // A field or property of the record by name; a dotted path reaches into a nested record (Fight.Str) or an
        // array's element by its index (FashionChip.0).
        static void Set(object o, string path, string value)
        {
            string[] names = path.Split('.');
            for (int i = 0; ; i++)
            {
                int at;
                if (o is Array arr && int.TryParse(names[i], out at))
                {
                    if (i < names.Length - 1) { o = arr.GetValue(at); continue; }
                    arr.SetValue(Convert.ChangeType(value, arr.GetType().GetElementType(), CultureInfo.InvariantCulture), at);
                    return;
                }
                FieldInfo f = o.GetType().GetField(names[i]);
                PropertyInfo pr = f == null ? o.GetType().GetProperty(names[i]) : null;
                if (f == null && pr == null) throw new InvalidDataException("player.txt: no field " + path);
                if (i < names.Length - 1)
                {
                    o = f != null ? f.GetValue(o) : pr.GetValue(o);
                    continue;
                }
                Type type = f != null ? f.FieldType : pr.PropertyType;
                object v = type == typeof(DateTime) && value == "now" ? DateTime.Now : Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
                if (f != null) f.SetValue(o, v); else pr.SetValue(o, v);
                return;
            }
        }
    }
}
