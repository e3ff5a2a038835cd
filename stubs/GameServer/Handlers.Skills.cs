// The game-server stand-in: skills (030_001/003, 100_001 kinds 3/4), mercenaries (040_001..008), spirit training (050_001..004) and fashions (075_010..040), each answered in the layout the client's RcvMsg_NNN_MMM reads.
using System;
using CGEngine.Memory;
using DataType;

namespace GameServer
{
    // The answers change the stored player as they say (an equipped skill set, a deployed mercenary, a kept training, a
    // spirit level, a fashion's star); the server holds no costs, odds or timers: nothing is taken, and a draw, refresh,
    // training or reroll draws nothing new (its result is the values the player has), a book draw yields SkBook.
    public static partial class Handlers
    {
        // the book every draw of the skill page yields (the data bundle's skill book of skill 1001)
        const int SkBook = 2101001;

        // byte set, REqSkillS -> ok, set, REqSkillS
        static void SkillEquip_030_001(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            byte kind = req.ReadByte();
            REqSkillS d = new REqSkillS();
            d.Deserialize(req);
            s.Account.Player.EqSkillS[kind] = d;
            reply.WriteByte(0);
            reply.WriteByte(kind);
            d.Serialize(reply);
        }

        // int book -> ok, book: the book made from scrolls is in the item box
        static void SkillMerge_030_003(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            int id = req.ReadInt();
            AddItem(s.Account.Player, id, 1);
            PushRecords(s, 11);
            reply.WriteByte(0);
            reply.WriteInt(id);
        }

        // ushort 3 -> ok, 3, int book (one book drawn)
        static void SkillBookOne_100_001_k3(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            SkillBooks(s, req, reply, 1);
        }

        // ushort 4 -> ok, 4, int book x10 (ten books drawn)
        static void SkillBookTen_100_001_k4(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            SkillBooks(s, req, reply, 10);
        }

        static void SkillBooks(Session s, ByteArrayBuffer req, ByteArrayBuffer reply, int n)
        {
            ushort kind = req.ReadUShort();
            reply.WriteByte(0);
            reply.WriteUShort(kind);
            AddItem(s.Account.Player, SkBook, n);
            PushRecords(s, 11);
            for (int i = 0; i < n; i++) reply.WriteInt(SkBook);
        }

        static RMercenary Soldier(Session s, byte ind)
        {
            return s.Account.Player.MercenaryS.Mercenary[ind];
        }

        static void SoldierPush(Session s, RMercenary m)
        {
            PushRecord(s, 12, m.Serialize);
        }

        // byte mercenary, ushort equipment box place -> ok: the equipment goes to the mercenary's place of its kind
        // (1-4: the id's 3rd and 4th digits, 1KK0001, as the data bundle numbers them), what was there to the box place;
        // 1 when the place is empty or the kind is not a mercenary's
        static void SoldierEquip_040_001(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            RMercenary m = Soldier(s, req.ReadByte());
            ushort ind = req.ReadUShort();
            REquip[] box = s.Account.Player.ItemData.EquipBox;
            int slot = box[ind].Item_ID / 10000 % 100 - 1;
            if (box[ind].Item_ID == 0 || slot < 0 || slot >= m.EquipS.EQ.Length)
            {
                reply.WriteByte(1);
                return;
            }
            REquip e = box[ind];
            box[ind] = m.EquipS.EQ[slot];
            m.EquipS.EQ[slot] = e;
            box[ind].Ind = ind;
            e.Ind = (ushort)slot;
            SoldierPush(s, m);
            PushRecords(s, 10);
            reply.WriteByte(0);
        }

        // byte mercenary, byte place -> ok: the equipment goes back to the first free box place; 1 when none is free
        static void SoldierUnequip_040_008(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            RMercenary m = Soldier(s, req.ReadByte());
            byte slot = req.ReadByte();
            REquip[] box = s.Account.Player.ItemData.EquipBox;
            int ind = Array.FindIndex(box, x => x.Item_ID == 0);
            if (ind < 0 || slot >= m.EquipS.EQ.Length || m.EquipS.EQ[slot].Item_ID == 0)
            {
                reply.WriteByte(1);
                return;
            }
            box[ind] = m.EquipS.EQ[slot];
            box[ind].Ind = (ushort)ind;
            m.EquipS.EQ[slot] = new REquip { Ind = slot };
            SoldierPush(s, m);
            PushRecords(s, 10);
            reply.WriteByte(0);
        }

        // byte mercenary, bool -> ok, mercenary, bool: it joins the fights or rests
        static void SoldierParticipat_040_007(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            byte ind = req.ReadByte();
            bool on = req.ReadBool();
            Soldier(s, ind).Participat = on;
            reply.WriteByte(0);
            reply.WriteByte(ind);
            reply.WriteBool(on);
        }

        // byte mercenary, byte n, n skill places locked -> ok: those places are locked, the others not; the refresh draws
        // no new skill
        static void SoldierSkill_040_002(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            RMercenary m = Soldier(s, req.ReadByte());
            foreach (RMercenary_Skill k in m.SkillS.Skill) k.Lock = 0;
            for (int n = req.ReadByte(); n > 0; n--) m.SkillS.Skill[req.ReadByte()].Lock = 1;
            SoldierPush(s, m);
            reply.WriteByte(0);
        }

        // byte mercenary, byte 0 gold / 1 diamonds -> ok, mercenary, RMercenary_TmpAttr: the reroll of strength, dexterity,
        // tactics and defence to keep or not (the values it has)
        static void SoldierWork_040_003(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            byte ind = req.ReadByte();
            req.ReadByte();
            RMercenary m = Soldier(s, ind);
            m.TmpAttr.TmpStr = m._Str;
            m.TmpAttr.TmpDex = m._Dex;
            m.TmpAttr.TmpTac = m._Tac;
            m.TmpAttr.TmpDef = m._Def;
            reply.WriteByte(0);
            reply.WriteByte(ind);
            m.TmpAttr.Serialize(reply);
        }

        // byte mercenary -> ok, mercenary: the reroll is kept
        static void SoldierWorkKeep_040_004(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            byte ind = req.ReadByte();
            RMercenary m = Soldier(s, ind);
            RMercenary_TmpAttr t = m.TmpAttr;
            if (t.TmpStr != 0 || t.TmpDex != 0 || t.TmpTac != 0 || t.TmpDef != 0)
            {
                m._Str = t.TmpStr; m._Dex = t.TmpDex; m._Tac = t.TmpTac; m._Def = t.TmpDef;
            }
            t.TmpStr = t.TmpDex = t.TmpTac = t.TmpDef = 0;
            SoldierPush(s, m);
            reply.WriteByte(0);
            reply.WriteByte(ind);
        }

        // byte mercenary, byte n, n attributes locked -> ok, mercenary, RMercenary_TmpAttr: the training's added
        // strength, dexterity, tactics, defence and SP to keep or not (the values it has)
        static void SoldierTrain_040_005(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            byte ind = req.ReadByte();
            RMercenary m = Soldier(s, ind);
            m.TmpAttr.TmpAdd = new ushort[] { m.AddStr, m.AddDex, m.AddTac, m.AddDef, m.AddMax_SP };
            reply.WriteByte(0);
            reply.WriteByte(ind);
            m.TmpAttr.Serialize(reply);
        }

        // byte mercenary -> ok, mercenary: the training is kept
        static void SoldierTrainKeep_040_006(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            byte ind = req.ReadByte();
            RMercenary m = Soldier(s, ind);
            ushort[] a = m.TmpAttr.TmpAdd;
            if (Array.Exists(a, v => v != 0))
            {
                m.AddStr = a[0]; m.AddDex = a[1]; m.AddTac = a[2]; m.AddDef = a[3]; m.AddMax_SP = a[4];
            }
            m.TmpAttr.TmpAdd = new ushort[a.Length];
            SoldierPush(s, m);
            reply.WriteByte(0);
            reply.WriteByte(ind);
        }

        static void SpiritPush(Session s)
        {
            RNet_PlayerBaseInfo p = s.Account.Player;
            PushRecord(s, 15, new RNet_Spirit
            {
                Fire_Spi = p.Fire_Spi, Earth_Spi = p.Earth_Spi, Wind_Spi = p.Wind_Spi, Water_Spi = p.Water_Spi,
                Fire_Exp = p.Fire_Exp, Earth_Exp = p.Earth_Exp, Wind_Exp = p.Wind_Exp, Water_Exp = p.Water_Exp
            }.Serialize);
        }

        // today's count of a day counter (DayFlagS_Temporary) goes up
        static void SkCount(Session s, ushort id)
        {
            RFlag f = s.Account.Player.Flag;
            int i = Array.FindIndex(f.DayFlagS_Temporary, x => x.EvntID == id);
            if (i < 0)
            {
                RFlagTmpType[] t = f.DayFlagS_Temporary;
                Array.Resize(ref t, t.Length + 1);
                i = t.Length - 1;
                t[i] = new RFlagTmpType { EvntID = id };
                f.DayFlagS_Temporary = t;
            }
            f.DayFlagS_Temporary[i].EvntStatus++;
            PushRecords(s, 6);
        }

        // byte spirit (0 fire, 1 earth, 2 wind, 3 water) -> ok, spirit: its level goes up one
        static void SpiritUp_050_001(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            byte kind = req.ReadByte();
            RNet_PlayerBaseInfo p = s.Account.Player;
            if (kind == 0) p.Fire_Spi++;
            else if (kind == 1) p.Earth_Spi++;
            else if (kind == 2) p.Wind_Spi++;
            else p.Water_Spi++;
            SpiritPush(s);
            reply.WriteByte(0);
            reply.WriteByte(kind);
        }

        // -> ok, byte trainings, int 0: a free training (today's count 30007 goes up); it draws no spirit experience
        static void SpiritTrain_050_002(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            SkCount(s, 30007);
            SpiritPush(s);
            reply.WriteByte(0);
            reply.WriteByte(1);
            reply.WriteInt(0);
        }

        // -> ok, int x4 experience gained of each spirit (none): a training with diamonds (today's count 30008 goes up)
        static void SpiritTrainCash_050_003(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            SkCount(s, 30008);
            SpiritPush(s);
            reply.WriteByte(0);
            for (int i = 0; i < 4; i++) reply.WriteInt(0);
        }

        // byte from, byte to -> ok, byte 1, int 0, to, int its experience: Base_Main 234 N1 of the first spirit's
        // experience becomes N2 of the second's
        static void SpiritTransform_050_004(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            byte from = req.ReadByte();
            byte to = req.ReadByte();
            RNet_PlayerBaseInfo p = s.Account.Player;
            Base_Main.RData n;
            lock (s_Battle)
            {
                LoadGameData();
                n = Base_Main.Data(234);
            }
            SpiritExp(p, from) -= n.N1;
            SpiritExp(p, to) += n.N2;
            SpiritPush(s);
            reply.WriteByte(0);
            reply.WriteByte(1);
            reply.WriteInt(0);
            reply.WriteByte(to);
            reply.WriteInt(SpiritExp(p, to));
        }

        static ref int SpiritExp(RNet_PlayerBaseInfo p, byte spirit)
        {
            if (spirit == 0) return ref p.Fire_Exp;
            if (spirit == 1) return ref p.Earth_Exp;
            if (spirit == 2) return ref p.Wind_Exp;
            return ref p.Water_Exp;
        }

        // 001_100 kind 2: gold and the other resources with the fashion chips (the client compares the chips it had)
        static void FashionResources(Session s)
        {
            RNet_PlayerBaseInfo p = s.Account.Player;
            PushRecord(s, 2, new RNet_Resources
            {
                GameGold = p.GameGold, Material = p.Material, Honor = p.Honor, Reputation = p.Reputation, Lucky = p.Lucky,
                Contribution = p.Contribution, FashionChip = p.FashionChip
            }.Serialize);
        }

        // byte fashion -> ok: the fashion is unlocked, or gains a star
        static void FashionUp_075_010(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            byte[] star = s.Account.Player.FashionStar;
            star[req.ReadByte() - 1]++;
            PushRecord(s, 21, b => b.WriteByteS(star));
            FashionResources(s);
            reply.WriteByte(0);
        }

        // byte fashion, byte wearer (0 the player, 1 nobody, 2-7 mercenary - 2) -> ok, fashion, wearer: whoever wore it
        // takes it off, the wearer puts it on
        static void FashionWear_075_020(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            byte id = req.ReadByte();
            byte to = req.ReadByte();
            RNet_PlayerBaseInfo p = s.Account.Player;
            RMercenary[] ms = p.MercenaryS.Mercenary;
            if (p.FashionEQ == id) p.FashionEQ = 0;
            foreach (RMercenary m in ms)
                if (m.FashionEQ == id) m.FashionEQ = 0;
            if (to == 0) p.FashionEQ = id;
            else if (to >= 2) ms[to - 2].FashionEQ = id;
            reply.WriteByte(0);
            reply.WriteByte(id);
            reply.WriteByte(to);
        }

        // byte 0 one / 1 ten -> ok: the chip draw draws no chips
        static void FashionDraw_075_030(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            FashionResources(s);
            reply.WriteByte(0);
        }

        // byte 0 gold / 1 diamonds, byte colour -> ok: the chip exchange draws no chips
        static void FashionExchange_075_040(Session s, ByteArrayBuffer req, ByteArrayBuffer reply)
        {
            FashionResources(s);
            reply.WriteByte(0);
        }
    }
}
