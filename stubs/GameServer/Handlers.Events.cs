// The game-server stand-in: VIP, top-up, diamonds to gold, the 7-day event and the limited-time events (001_103 at login,
// 100_001 kind 13, 025_020..070, 070_010..030, 001_021). Prices, flags and rewards are the rows of the data bundle, read
// with the game's own table classes; the events are the server's own (Events). Each answer pushes the records it
// changed (001_100 kind 2 resources, 5 diamonds and VIP, 6 flags, 11 item box) before its reply, as the client reads them.
using System;
using System.IO;
using System.IO.Compression;
using CGEngine.Memory;
using DataType;

namespace GameServer
{
    public static partial class Handlers
    {
        static readonly object s_tablesLock = new object();
        static bool s_tables;

        // the tables these answers read, from the data bundle beside the program
        static void Tables()
        {
            lock (s_tablesLock)
            {
                if (s_tables) return;
                using (ZipArchive z = ZipFile.OpenRead(Path.Combine(AppContext.BaseDirectory, "StreamingAssets", "Android", "data.assetbundle")))
                    foreach (BaseData t in new BaseData[] { new Vip_Main(), new MissionReward_main(), new WeekReward(), new Shop_Week(),
                        new Shop_Daily(), new Treasure_Bowl(), new GoodActive_Main() })
                    {
                        MemoryStream m = new MemoryStream();
                        using (Stream e = z.GetEntry(t.GetType().Name.ToLowerInvariant() + ".bytes").Open()) e.CopyTo(m);
                        t.Deserialize(m.ToArray());
                    }
                s_tables = true;
            }
        }

        // the server's events (RNet_ServerActive ids as msgbox_gameBoard_2 reads them), open from yesterday for a week;
        // flag ids: FlagS_Infinity 611-651, FlagS_Temporary 10201-10222 (counters)
        static RNet_ServerActive[] Events()
        {
            DateTime from = DateTime.Today.AddDays(-1), to = DateTime.Today.AddDays(7);
            Func<byte, IByteArraySerialize, RNet_ServerActive> e = (id, item) =>
                new RNet_ServerActive { ID = id, Event = new RActiveEvent_Item { StartDate = from, EndDate = to, Item = item } };
            Func<ushort[], TAE_LvUpGo.RAE_LvUpGo_Item[]> lv = ids => Array.ConvertAll(ids, f => new TAE_LvUpGo.RAE_LvUpGo_Item { Flag_I = f });
            return new[] {
                e(4, new TAE_FristAddCash { Title = "First top-up", Text = "Double diamonds on the first top-up", GiftNo = 2 }),
                e(5, new TAE_Vip { Title = "VIP packs", Text = "A pack for each VIP level" }),
                e(6, new TAE_MonthCard { Title = "Month card", Text = "Diamonds every day for 30 days", GiftNo = 2 }),
                e(7, new TAE_LvUpGo { Title = "Level-up gifts", Text = "", Info = lv(new ushort[] { 611, 612 }) }),
                e(8, new TAE_FullCash { Title = "Top-up total", Text = "", Flag_T_Cash = 10201,
                    Info = new[] { new TAE_FullCash.RAE_FullCash_Item { Flag_I = 621 }, new TAE_FullCash.RAE_FullCash_Item { Flag_I = 622 } } }),
                e(9, new TAE_CashDay { Title = "Daily top-up", Text = "", Flag_T_Point = 10202, Info = new[] { new TAE_CashDay.RAE_CashDay_Item { Flag_I = 631 } } }),
                e(10, new TAE_LvUpFund { Title = "Level-up fund", Text = "", Price = 100, VIP_Limit = 1, Flag_I = 640,
                    Info = new[] { new TAE_LvUpFund.RAE_LvUpFund_Item { Flag_I = 641 }, new TAE_LvUpFund.RAE_LvUpFund_Item { Flag_I = 642 } } }),
                e(11, new TAE_BuyElit { Title = "Limited packs", Text = "", Info = new[] {
                    new TAE_BuyElit.RAE_BuyElit_Item { ID = 1, GiftNo = 1, Price = 30, Flag_T = 10211, MaxTime = 2 },
                    new TAE_BuyElit.RAE_BuyElit_Item { ID = 2, GiftNo = 3, Price = 50, Flag_T = 10212, MaxTime = 1 } } }),
                e(12, new TAE_FristBuyCash { Title = "First purchase", Text = "", Flag_T_BuyCash = 10221, Flag_T_BuyTime = 10222,
                    Info = new[] { new TAE_FristBuyCash.RAE_FristBuyCash_Item { Flag_I = 651 } } }),
            };
        }

        // at 002_001, before the player: the diamonds (not in the player record) and the events; the daily shop's goods
        // are the first rows of shop_daily
        static void EventsAtLogin(Session s)
        {
            Tables();
            RNet_PlayerBaseInfo p = s.Account.Player;
            if (Array.TrueForAll(p.Shop_Daily.ItemIdS, x => x == 0))
                for (int i = 0; i < p.Shop_Daily.ItemIdS.Length && i < Shop_Daily._DatasList.Count; i++)
                    p.Shop_Daily.ItemIdS[i] = Shop_Daily._DatasList[i].Item_ID;
            PushRecords(s, 5);
            ByteArrayBuffer b = new ByteArrayBuffer();
            RNet_ServerActive[] all = Events();
            b.WriteByte((byte)all.Length);
            foreach (RNet_ServerActive a in all) a.Serialize(b);
            s.Server.Push(s.Account.GUID, 1, 103, b.ReadAllData());
        }

        // 001_100 before the answer, as the server tells the client a part of the player that changed: the kind, then
        // what write puts (12 a mercenary, 15 spirit, 16 first clears, 18 general store, 21 fashion stars; PushRecords)
        static void PushRecord(Session s, byte kind, Action<ByteArrayBuffer> write)
        {
            ByteArrayBuffer b = new ByteArrayBuffer();
            b.WriteByte(kind);
            write(b);
            s.Server.Push(s.Account.GUID, 1, 100, b.ReadAllData());
        }

        // 001_100 of each kind named, as the player has it: 2 resources, 3 level, exp and skill slots, 5 diamonds/VIP/cards,
        // 6 flags, 10 the backpack's equipment, 11 the item box
        static void PushRecords(Session s, params byte[] kinds)
        {
            RNet_PlayerBaseInfo p = s.Account.Player;
            foreach (byte kind in kinds)
                PushRecord(s, kind, b =>
                {
                    if (kind == 2)
                        new RNet_Resources { GameGold = p.GameGold, Material = p.Material, Honor = p.Honor, Reputation = p.Reputation,
                            Lucky = p.Lucky, Contribution = p.Contribution, FashionChip = p.FashionChip }.Serialize(b);
                    else if (kind == 3)
                    {
                        b.WriteUShort(p.Lv);
                        b.WriteInt(p.Exp);
                        b.WriteByte(p.SkillNum);
                    }
                    else if (kind == 5)
                    {
                        b.WriteInt(s.Account.Cash);
                        b.WriteByte(p.VIP);
                        b.WriteInt(p.TRealCash);
                        b.WriteDateTime(p.MonthCardTime);
                        b.WriteDateTime(p.WeekCardTime);
                        b.WriteDateTime(p.TreasureBowlTime);
                    }
                    else if (kind == 6) p.Flag.Serialize(b);
                    else if (kind == 10) new REquipBox { EQ = p.ItemData.EquipBox }.Serialize(b);
                    else new RItemBox { Item = p.ItemData.ItemBox }.Serialize(b);
                });
        }

        // a counter flag: ids from 30000 are the day's (DayFlagS_Temporary), the others FlagS_Temporary
        static RFlagTmpType Counter(RNet_PlayerBaseInfo p, ushort id)
        {
            RFlagTmpType[] all = id >= 30000 ? p.Flag.DayFlagS_Temporary : p.Flag.FlagS_Temporary;
            RFlagTmpType f = Array.Find(all, x => x.EvntID == id);
            if (f != null) return f;
            Array.Resize(ref all, all.Length + 1);
            all[all.Length - 1] = f = new RFlagTmpType { EvntID = id };
            if (id >= 30000) p.Flag.DayFlagS_Temporary = all; else p.Flag.FlagS_Temporary = all;
            return f;
        }

        // takes the price in diamonds; answers 1 (and false) when the balance can't pay it
        static bool Pay(Session s, int price, ByteArrayBuffer reply)
        {
            if (s.Account.Cash < price)
            {
                reply.WriteByte(1);
                return false;
            }
            s.Account.Cash -= price;
            return true;
        }

        // n of the item into the box: onto the same item, else into the first free slot; false when the box is full
        static bool AddItem(RNet_PlayerBaseInfo p, int id, int n)
        {
            if (id == 0 || n == 0) return true;
            RItem[] box = p.ItemData.ItemBox;
            int i = Array.FindIndex(box, x => x.Item_ID == id);
            if (i < 0)
            {
                i = Array.FindIndex(box, x => x.Item_ID == 0);
                if (i < 0) return false;
                box[i] = new RItem { Ind = (ushort)i, SearialNum = EqNewSerial(p), Item_ID = id };
            }
            box[i].Capacity += (ushort)n;
            return true;
        }

        // ushort kind 13 (diamonds to gold) -> ok, kind, int gold got; the price of msgbox_markToGold by today's count
        static void Exchange_100_001_k13(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            ushort kind = req.ReadUShort();
            RNet_PlayerBaseInfo p = s.Account.Player;
            RFlagTmpType count = Counter(p, (ushort)PlayerData.DAY_FLAG.CASH_2_GOLD);
            int step = count.EvntStatus <= 2 ? 0 : count.EvntStatus <= 9 ? 1 : count.EvntStatus <= 29 ? 2 : count.EvntStatus <= 59 ? 3 : 4;
            int gold = p.Lv * new[] { 2000, 3500, 5000, 7000, 15000 }[step];
            if (!Pay(s, new[] { 20, 50, 100, 200, 500 }[step], reply)) return;
            p.GameGold += gold;
            count.EvntStatus++;
            PushRecords(s, 2, 5, 6);
            reply.WriteByte(0);
            reply.WriteUShort(kind);
            reply.WriteInt(gold);
        }

        // byte VIP level -> ok, byte diamonds got: the level's pack (Vip_Main NeedGold, Flag_I)
        static void VipPack_025_020(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            Vip_Main.RData d = Vip_Main.Data(req.ReadByte());
            if (!Pay(s, d.NeedGold, reply)) return;
            PlayerStore.SetFlag(s.Account.Player.Flag.FlagS_Infinity, (ushort)d.Flag_I);
            PushRecords(s, 5, 6);
            reply.WriteByte(0);
            reply.WriteByte(0);
        }

        // -> ok: today's VIP reward (missionreward_main 5 + VIP - 1: gold and items; day flag 11)
        static void VipReward_025_030(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            RNet_PlayerBaseInfo p = s.Account.Player;
            MissionReward_main.RData r = MissionReward_main.Data(5 + p.VIP - 1);
            PlayerStore.SetFlag(p.Flag.DayFlagS_Infinity, 11);
            p.GameGold += r.Get_Gold;
            AddItem(p, r.ID_A, r.Get_A);
            AddItem(p, r.ID_B, r.Get_B);
            AddItem(p, r.ID_C, r.Get_C);
            PushRecords(s, 2, 6, 11);
            reply.WriteByte(0);
        }

        // byte weekreward id -> ok: the 7-day login reward (its item, Flag_I); 1 while its day has not come
        static void WeekReward_025_040(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            WeekReward.RData d = WeekReward.Data(req.ReadByte());
            if (d.Day > s.Account.Player.CreateDay + 1)
            {
                reply.WriteByte(1);
                return;
            }
            PlayerStore.SetFlag(s.Account.Player.Flag.FlagS_Infinity, (ushort)d.Flag_I);
            AddItem(s.Account.Player, d.ItemID, d.ItemNum);
            PushRecords(s, 6, 11);
            reply.WriteByte(0);
        }

        // byte shop_week id -> ok: the week shop's pack for its diamonds (Falg_I)
        static void WeekShop_025_050(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            byte id = req.ReadByte();
            Shop_Week.RData d = Shop_Week._DatasList.Find(x => x.ID == id);
            RNet_PlayerBaseInfo p = s.Account.Player;
            if (!Pay(s, d.Cash, reply)) return;
            PlayerStore.SetFlag(p.Flag.FlagS_Infinity, (ushort)d.Falg_I);
            p.GameGold += d.Gold;
            AddItem(p, d.Item.ID, d.Item.Num);
            PushRecords(s, 2, 5, 6, 11);
            reply.WriteByte(0);
        }

        // byte slot of today's daily shop -> ok: its goods for their diamonds (day flag 50 + slot)
        static void DailyShop_025_060(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            byte ind = req.ReadByte();
            RNet_PlayerBaseInfo p = s.Account.Player;
            Shop_Daily.RData d = Shop_Daily.Data(p.Shop_Daily.ItemIdS[ind]);
            if (!Pay(s, d.Price_Diamond, reply)) return;
            PlayerStore.SetFlag(p.Flag.DayFlagS_Infinity, (ushort)(50 + ind));
            AddItem(p, d.Equip_ID, d.Quantity);
            PushRecords(s, 2, 5, 6, 11);
            reply.WriteByte(0);
        }

        // byte goodactive ActiveNo -> ok: the activity's diamonds (D_Flag_I)
        static void GoodActive_025_070(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            byte no = req.ReadByte();
            GoodActive_Main.RData d = GoodActive_Main._DatasList.Find(x => x.ActiveNo == no);
            PlayerStore.SetFlag(s.Account.Player.Flag.DayFlagS_Infinity, d.D_Flag_I);
            s.Account.Cash += d.Cash;
            PushRecords(s, 5, 6);
            reply.WriteByte(0);
        }

        static T Event<T>(int id)
        {
            return (T)(object)Array.Find(Events(), x => x.ID == id).Event.Item;
        }

        // -> ok: the level-up fund of event 10 (Price, Flag_I)
        static void LvUpFund_070_010(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            TAE_LvUpFund d = Event<TAE_LvUpFund>(10);
            if (!Pay(s, d.Price, reply)) return;
            PlayerStore.SetFlag(s.Account.Player.Flag.FlagS_Infinity, d.Flag_I);
            PushRecords(s, 5, 6);
            reply.WriteByte(0);
        }

        // byte pack id -> ok: a limited pack of event 11 for its Price, counted in its Flag_T
        static void LimitedPack_070_020(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            byte id = req.ReadByte();
            TAE_BuyElit.RAE_BuyElit_Item d = Array.Find(Event<TAE_BuyElit>(11).Info, x => x.ID == id);
            if (!Pay(s, d.Price, reply)) return;
            Counter(s.Account.Player, d.Flag_T).EvntStatus++;
            PushRecords(s, 5, 6);
            reply.WriteByte(0);
        }

        // byte treasure bowl No -> ok, No, int diamonds back: the step's Price in, Min_Profit back (Flag_I)
        static void TreasureBowl_070_030(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            byte no = req.ReadByte();
            Treasure_Bowl.RData d = Treasure_Bowl.Data(no);
            if (!Pay(s, d.Price, reply)) return;
            PlayerStore.SetFlag(s.Account.Player.Flag.FlagS_Infinity, d.Flag_I);
            s.Account.Cash += d.Min_Profit;
            PushRecords(s, 5, 6);
            reply.WriteByte(0);
            reply.WriteByte(no);
            reply.WriteInt(d.Min_Profit);
        }

        // RNet_taldeRioPurchase: a paid purchase's report. The stand-in verifies no receipt, so nothing is credited and
        // no 001_104 follows.
        static void Purchase_001_021(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            new RNet_taldeRioPurchase().Deserialize(req);
        }
    }
}
