// The game-server stand-in: equipment and backpack (020_001-020_022, 100_001 kind 23), each answered in the layout the client's RcvMsg_NNN_MMM reads.
using System;
using CGEngine.Memory;
using DataType;

namespace GameServer
{
    // The answers change the stored player as they say (an equipped item leaves the backpack, a sold one is gone); the
    // server holds no costs, odds or drops: gold, stones and materials are not taken, a sale or a destruction gives nothing.
    public static partial class Handlers
    {
        static bool s_EqData;

        // the game's tables of equipment and gems (Equip_Main, Equip_para, Eqslot_Main) from its data bundle: what an
        // equipment is (its kind, main attributes), which gem is the next level's
        static void EqData()
        {
            if (s_EqData) return;
            string bundle = System.IO.Path.Combine(AppContext.BaseDirectory, "StreamingAssets", "Android", "data.assetbundle");
            using (System.IO.Compression.ZipArchive zip = System.IO.Compression.ZipFile.OpenRead(bundle))
            {
                new Equip_Main().Deserialize(EqTable(zip, "equip_main"));
                new Equip_para().Deserialize(EqTable(zip, "equip_para"));
                new Eqslot_Main().Deserialize(EqTable(zip, "eqslot_main"));
            }
            s_EqData = true;
        }

        static byte[] EqTable(System.IO.Compression.ZipArchive zip, string name)
        {
            System.IO.MemoryStream m = new System.IO.MemoryStream();
            using (System.IO.Stream st = zip.GetEntry(name + ".bytes").Open()) st.CopyTo(m);
            return m.ToArray();
        }

        static int EqKind(int itemId)
        {
            EqData();
            return Equip_Main.Data(itemId).Kind;
        }

        // a new equipment with the main attribute values of its kind of equipment (its first two Equip_para attributes)
        static REquip EqNew(RNet_PlayerBaseInfo p, int ind, int itemId)
        {
            EqData();
            ushort[] a = Array.FindAll(Equip_para.Data(itemId).MainAttr, v => v != 0);
            return new REquip { Ind = (ushort)ind, SearialNum = EqNewSerial(p), Item_ID = itemId, Main_p1 = a.Length > 0 ? a[0] : (ushort)0, Main_p2 = a.Length > 1 ? a[1] : (ushort)0 };
        }

        // the equipment a request names: place 0 worn, 1 backpack, 2-7 mercenary place - 2; null when there is none
        static REquip EqAt(RNet_PlayerBaseInfo p, byte place, ushort ind)
        {
            REquip[] list = place == 0 ? p.EquipS.EQ : place == 1 ? p.ItemData.EquipBox
                : place <= 7 ? p.MercenaryS.Mercenary[place - 2].EquipS.EQ : null;
            return list == null || ind >= list.Length || list[ind].Item_ID == 0 ? null : list[ind];
        }

        static int EqNewSerial(RNet_PlayerBaseInfo p)
        {
            int max = 0;
            foreach (REquip e in p.ItemData.EquipBox) max = Math.Max(max, e.SearialNum);
            foreach (REquip e in p.EquipS.EQ) max = Math.Max(max, e.SearialNum);
            foreach (RItem i in p.ItemData.ItemBox) max = Math.Max(max, i.SearialNum);
            return max + 1;
        }

        // the first free backpack place, -1 when full
        static int EqFree(RNet_PlayerBaseInfo p)
        {
            return Array.FindIndex(p.ItemData.EquipBox, e => e.Item_ID == 0);
        }

        // takes n of the item at this place of the item box; false when it has fewer
        static bool EqTakeItem(RNet_PlayerBaseInfo p, ushort ind, int n)
        {
            RItem[] box = p.ItemData.ItemBox;
            if (ind >= box.Length || box[ind].Item_ID == 0 || box[ind].Capacity < n) return false;
            box[ind].Capacity -= (ushort)n;
            if (box[ind].Capacity == 0) box[ind] = new RItem { Ind = ind };
            return true;
        }

        static void EqInfo(ByteArrayBuffer reply, byte place, REquip e)
        {
            reply.WriteByte(0);
            new RNet_EquipInfo { Kind = place, EQ = e }.Serialize(reply);
        }

        // ushort n, n backpack places, bool showmsg -> ok, ushort n, int gold 0, showmsg
        static void Sell_020_001(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            RNet_PlayerBaseInfo p = s.Account.Player;
            ushort n = req.ReadUShort();
            for (int i = 0; i < n; i++)
            {
                ushort ind = req.ReadUShort();
                if (EqAt(p, 1, ind) != null) p.ItemData.EquipBox[ind] = new REquip { Ind = ind };
            }
            bool showmsg = req.ReadBool();
            PushRecords(s, 10);
            reply.WriteByte(0);
            reply.WriteUShort(n);
            reply.WriteInt(0);
            reply.WriteBool(showmsg);
        }

        // ushort backpack place -> ok, place, byte worn place (kind - 1), RNet_FightAttr; 1 when the place is empty
        static void Equip_020_002(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            RNet_PlayerBaseInfo p = s.Account.Player;
            ushort ind = req.ReadUShort();
            REquip e = EqAt(p, 1, ind);
            if (e == null)
            {
                reply.WriteByte(1);
                return;
            }
            byte worn = (byte)(EqKind(e.Item_ID) - 1);
            p.ItemData.EquipBox[ind] = p.EquipS.EQ[worn];
            p.ItemData.EquipBox[ind].Ind = ind;
            p.EquipS.EQ[worn] = e;
            e.Ind = worn;
            reply.WriteByte(0);
            reply.WriteUShort(ind);
            reply.WriteByte(worn);
            new RNet_FightAttr { Fight = p.Fight }.Serialize(reply);
        }

        // byte worn place -> ok, place, ushort backpack place, RNet_FightAttr; 1 when nothing is worn there or the backpack is full
        static void Unequip_020_003(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            RNet_PlayerBaseInfo p = s.Account.Player;
            byte worn = req.ReadByte();
            REquip e = EqAt(p, 0, worn);
            int free = EqFree(p);
            if (e == null || free < 0)
            {
                reply.WriteByte(1);
                return;
            }
            p.EquipS.EQ[worn] = p.ItemData.EquipBox[free];
            p.EquipS.EQ[worn].Ind = worn;
            p.ItemData.EquipBox[free] = e;
            e.Ind = (ushort)free;
            reply.WriteByte(0);
            reply.WriteByte(worn);
            reply.WriteUShort((ushort)free);
            new RNet_FightAttr { Fight = p.Fight }.Serialize(reply);
        }

        // byte place, ushort ind -> ok, RNet_Enchent (gold, place, the equipment one enchant level up)
        static void Enchant_020_004(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            RNet_PlayerBaseInfo p = s.Account.Player;
            byte place = req.ReadByte();
            REquip e = EqAt(p, place, req.ReadUShort());
            if (e == null)
            {
                reply.WriteByte(1);
                return;
            }
            e.Enchent++;
            reply.WriteByte(0);
            new RNet_Enchent { NowGameGold = p.GameGold, Kind = place, EQ = e }.Serialize(reply);
        }

        // byte place, ushort ind -> ok, RNet_EquipInfo; the attributes a re-roll gives are the server's odds: they stay
        static void Adjust_020_005(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            byte place = req.ReadByte();
            REquip e = EqAt(s.Account.Player, place, req.ReadUShort());
            if (e == null) reply.WriteByte(1);
            else EqInfo(reply, place, e);
        }

        // byte place, ushort ind, byte kept attribute -> as 020_005
        static void AdjustKeep_020_006(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            byte place = req.ReadByte();
            REquip e = EqAt(s.Account.Player, place, req.ReadUShort());
            req.ReadByte();
            if (e == null) reply.WriteByte(1);
            else EqInfo(reply, place, e);
        }

        // byte n, n backpack places -> ok, RNet_Destruct (no material, no items: the server holds no drops)
        static void Destruct_020_007(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            RNet_PlayerBaseInfo p = s.Account.Player;
            ushort[] inds = new ushort[req.ReadByte()];
            for (int i = 0; i < inds.Length; i++)
            {
                inds[i] = req.ReadUShort();
                if (EqAt(p, 1, inds[i]) != null) p.ItemData.EquipBox[inds[i]] = new REquip { Ind = inds[i] };
            }
            PushRecords(s, 10);
            reply.WriteByte(0);
            new RNet_Destruct { Material = 0, EquipIndS = inds, EQItem = new RNet_DropItem[0] }.Serialize(reply);
        }

        // byte offer (0-2) -> ok, RNet_DropItem: the offered equipment goes to the backpack (the offer stays: the
        // server makes no new ones); 1 when nothing is offered there, 6 when the backpack is full
        static void Craft_020_008(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            RNet_PlayerBaseInfo p = s.Account.Player;
            byte k = req.ReadByte();
            RItemOrEQ offer = k < p.CustomItemS.Length ? p.CustomItemS[k] : null;
            int free = EqFree(p);
            if (offer == null || offer.Kind != 2)
            {
                reply.WriteByte(1);
                return;
            }
            if (free < 0)
            {
                reply.WriteByte(6);
                return;
            }
            REquip e = offer.EQ.Clone();
            e.Ind = (ushort)free;
            e.SearialNum = EqNewSerial(p);
            p.ItemData.EquipBox[free] = e;
            PushRecords(s, 10);
            reply.WriteByte(0);
            new RNet_DropItem { ID = e.Item_ID, Capacity = 1, BoxKind = 1 }.Serialize(reply);
        }

        // byte offer -> ok (the offers stay: the server makes no new ones)
        static void CraftRefresh_020_009(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            req.ReadByte();
            reply.WriteByte(0);
        }

        // byte star (0: elite kind 2, 1: kind 3), byte offer -> ok, RNet_DropItem: the offered equipment, elite, goes to
        // the backpack (pushed first: the client reads it as the newest); 1 when nothing is offered there or the backpack is full
        static void BlackMarket_020_010(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            RNet_PlayerBaseInfo p = s.Account.Player;
            byte star = req.ReadByte();
            byte k = req.ReadByte();
            int id = k < p.BlackMarketItemS.Length ? p.BlackMarketItemS[k] : 0;
            int free = EqFree(p);
            if (id == 0 || free < 0)
            {
                reply.WriteByte(1);
                return;
            }
            REquip e = EqNew(p, free, id);
            e.Color = 4;
            e.Elit_Kind = (byte)(star + 2);
            e.Elit_Star = 1;
            p.ItemData.EquipBox[free] = e;
            PushRecords(s, 10);
            reply.WriteByte(0);
            new RNet_DropItem { ID = id, Capacity = 1, BoxKind = 1 }.Serialize(reply);
        }

        // byte place, ushort ind, byte lock -> ok, place, ind, lock
        static void Lock_020_011(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            byte place = req.ReadByte();
            ushort ind = req.ReadUShort();
            byte lck = req.ReadByte();
            REquip e = EqAt(s.Account.Player, place, ind);
            if (e == null)
            {
                reply.WriteByte(1);
                return;
            }
            e.Lock = lck;
            reply.WriteByte(0);
            reply.WriteByte(place);
            reply.WriteUShort(ind);
            reply.WriteByte(lck);
        }

        // byte place, ushort ind of the source, then of the target -> ok, the same four: the two swap their elite stars
        static void EliteMove_020_012(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            RNet_PlayerBaseInfo p = s.Account.Player;
            byte k1 = req.ReadByte();
            ushort i1 = req.ReadUShort();
            byte k2 = req.ReadByte();
            ushort i2 = req.ReadUShort();
            REquip src = EqAt(p, k1, i1), dest = EqAt(p, k2, i2);
            if (src == null || dest == null || src == dest)
            {
                reply.WriteByte(1);
                return;
            }
            src.ChangeElit(dest);
            reply.WriteByte(0);
            reply.WriteByte(k1);
            reply.WriteUShort(i1);
            reply.WriteByte(k2);
            reply.WriteUShort(i2);
        }

        // byte place, ushort ind, byte n, n backpack places -> ok, the same: the equipment takes the elite experience of
        // the others, which are gone
        static void EliteMerge_020_013(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            RNet_PlayerBaseInfo p = s.Account.Player;
            byte place = req.ReadByte();
            ushort ind = req.ReadUShort();
            ushort[] inds = new ushort[req.ReadByte()];
            for (int i = 0; i < inds.Length; i++) inds[i] = req.ReadUShort();
            REquip e = EqAt(p, place, ind);
            if (e == null || Array.Exists(inds, i => EqAt(p, 1, i) == null || EqAt(p, 1, i) == e))
            {
                reply.WriteByte(1);
                return;
            }
            foreach (ushort i in inds)
            {
                REquip f = p.ItemData.EquipBox[i];
                e.Elit_Exp += (ushort)(f.ElitStarToExp() + f.Elit_Exp);
                p.ItemData.EquipBox[i] = new REquip { Ind = i };
            }
            e.ElitStarUp();
            reply.WriteByte(0);
            reply.WriteByte(place);
            reply.WriteUShort(ind);
            reply.WriteByte((byte)inds.Length);
            foreach (ushort i in inds) reply.WriteUShort(i);
        }

        // byte place, ushort ind, byte socket -> ok, byte socket (how the client pays: 0 gold, n its nth drill item),
        // RNet_EquipInfo with the socket open
        static void Drill_020_014(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            byte place = req.ReadByte();
            REquip e = EqAt(s.Account.Player, place, req.ReadUShort());
            byte slot = req.ReadByte();
            if (e == null || slot != e.Slot_open || slot >= e.Slot.Length)
            {
                reply.WriteByte(1);
                return;
            }
            e.Slot_open++;
            reply.WriteByte(0);
            reply.WriteByte(slot);
            new RNet_EquipInfo { Kind = place, EQ = e }.Serialize(reply);
        }

        // byte place, ushort ind, byte socket, int gem -> ok, int gem, RNet_EquipInfo: the gem leaves the item box for the socket
        static void Inlay_020_015(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            RNet_PlayerBaseInfo p = s.Account.Player;
            byte place = req.ReadByte();
            REquip e = EqAt(p, place, req.ReadUShort());
            byte slot = req.ReadByte();
            int gem = req.ReadInt();
            int box = Array.FindIndex(p.ItemData.ItemBox, x => x.Item_ID == gem);
            if (e == null || slot >= e.Slot_open || e.Slot[slot] != 0 || box < 0)
            {
                reply.WriteByte(1);
                return;
            }
            EqTakeItem(p, (ushort)box, 1);
            e.Slot[slot] = gem;
            reply.WriteByte(0);
            reply.WriteInt(gem);
            new RNet_EquipInfo { Kind = place, EQ = e }.Serialize(reply);
        }

        // byte place, ushort ind -> ok, RNet_EquipInfo: the gems leave their sockets for the item box
        static void Ungem_020_016(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            RNet_PlayerBaseInfo p = s.Account.Player;
            byte place = req.ReadByte();
            REquip e = EqAt(p, place, req.ReadUShort());
            if (e == null)
            {
                reply.WriteByte(1);
                return;
            }
            for (int i = 0; i < e.Slot.Length; i++)
            {
                if (e.Slot[i] == 0) continue;
                AddItem(p, e.Slot[i], 1);
                e.Slot[i] = 0;
            }
            PushRecords(s, 11);
            EqInfo(reply, place, e);
        }

        // ushort item place -> ok: the gem becomes the next level's (Eqslot_Main); 1 when it is the last level
        static void GemUp_020_017(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            RNet_PlayerBaseInfo p = s.Account.Player;
            ushort ind = req.ReadUShort();
            int gem = ind < p.ItemData.ItemBox.Length ? p.ItemData.ItemBox[ind].Item_ID : 0;
            EqData();
            Eqslot_Main.RIdToData d = Eqslot_Main.IdToData(gem);
            Eqslot_Main.RData next = Eqslot_Main.Data(d.Data.LV + 1);
            if (gem == 0 || next.LV == 0 || !EqTakeItem(p, ind, 1))
            {
                reply.WriteByte(1);
                return;
            }
            AddItem(p, next.ItemIdS[d.Kind], 1);
            PushRecords(s, 11);
            reply.WriteByte(0);
        }

        // byte place, ushort ind, byte attribute (1-3), byte level -> ok, RNet_EquipInfo with that reform
        static void Reform_020_018(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            byte place = req.ReadByte();
            REquip e = EqAt(s.Account.Player, place, req.ReadUShort());
            byte attr = req.ReadByte();
            byte lv = req.ReadByte();
            if (e == null)
            {
                reply.WriteByte(1);
                return;
            }
            e.Modify_type = attr;
            e.Modyfi_LV = lv;
            EqInfo(reply, place, e);
        }

        // ushort item place, byte n -> ok: n boxes are opened (what is inside is the server's drops: nothing here)
        static void OpenBox_020_019(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            ushort ind = req.ReadUShort();
            EqUse(s, ind, req.ReadByte(), reply);
        }

        // ushort item place -> ok: the skill book is used up
        static void LearnBook_020_020(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            EqUse(s, req.ReadUShort(), 1, reply);
        }

        // ushort item place -> ok, int item id: one is used up
        static void UseItem_020_021(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            ushort ind = req.ReadUShort();
            RItem[] box = s.Account.Player.ItemData.ItemBox;
            int id = ind < box.Length ? box[ind].Item_ID : 0;
            if (EqUse(s, ind, 1, reply)) reply.WriteInt(id);
        }

        // ushort item place -> ok: one is broken down
        static void BreakDown_020_022(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            EqUse(s, req.ReadUShort(), 1, reply);
        }

        static bool EqUse(Session s, ushort ind, int n, ByteArrayBuffer reply)
        {
            if (!EqTakeItem(s.Account.Player, ind, n))
            {
                reply.WriteByte(1);
                return false;
            }
            PushRecords(s, 11);
            reply.WriteByte(0);
            return true;
        }

        // ushort kind 23 -> ok, kind: one more backpack purchase (FlagS_Temporary 10001 counts them; the client reads
        // the places it gives from its data)
        static void BuyBackpack_100_001_k23(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            RNet_PlayerBaseInfo p = s.Account.Player;
            ushort kind = req.ReadUShort();
            RFlagTmpType[] t = p.Flag.FlagS_Temporary;
            int i = Array.FindIndex(t, f => f.EvntID == 10001);
            if (i < 0)
            {
                Array.Resize(ref t, t.Length + 1);
                i = t.Length - 1;
                t[i] = new RFlagTmpType { EvntID = 10001 };
                p.Flag.FlagS_Temporary = t;
            }
            t[i].EvntStatus++;
            PushRecords(s, 6);
            reply.WriteByte(0);
            reply.WriteUShort(kind);
        }
    }
}
