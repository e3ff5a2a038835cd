/*
 * Defines binary records that move through ByteArrayBuffer: mercenary stats, mail rewards and
 * reports, shop stock, timed buffs, tournament schedules, brigade PvP reports and troops. Each
 * record implements IByteArraySerialize, and its Serialize and Deserialize must handle the same
 * fields in the same order and with the same widths, because the buffer carries no field tags. A
 * nested record is written inline by calling its own Serialize at the point where it appears.
 * Collections are either fixed-size with no count on the wire (six mercenaries, nine store items,
 * six shop ids, ten battle members) or are preceded by a byte or ushort count that is read back
 * before the elements. Deserialize creates new nested objects for each part it reads, while
 * Serialize expects those parts to be populated already. RMercenary also derives combat figures
 * from its Fight record and the Base_Main, Mercenary_Main and Char_Grow tables.
 */
using System;
using System.ComponentModel;
using CGEngine.Memory;
using UnityEngine;

namespace DataType
{
    /// <summary>
    /// Mercenary snapshot made of stat fields, four nested records and two trailing flags. The
    /// read-only properties further down take their values from Fight, not from the stat fields
    /// stored at the top of the class.
    /// </summary>
    [TypeConverter(typeof (ExpandableObjectConverter))]
    public class RMercenary : IByteArraySerialize
    {
        /// <summary>
        /// Used as Ind + 1 when looking up Mercenary_Main, so Ind 0 reads entry 1.
        /// </summary>
        public byte Ind { get; set; }

        /// <summary>
        /// These are serialized and restored but are not read by the Str, Dex, Tac and Def
        /// properties below, which return the values in Fight.
        /// </summary>
        public int _Str { get; set; }
        public int _Dex { get; set; }
        public int _Tac { get; set; }
        public int _Def { get; set; }

        public int BaseStr { get; set; }
        public int BaseDex { get; set; }
        public int BaseTac { get; set; }
        public int BaseDef { get; set; }

        /// <summary>
        /// The bonus stats are ushort, limited to 0 to 65535, while the base and underscore stats
        /// are int. Each width must match between the write and read calls.
        /// </summary>
        public ushort AddStr { get; set; }
        public ushort AddDex { get; set; }
        public ushort AddTac { get; set; }
        public ushort AddDef { get; set; }
        public ushort AddMax_SP { get; set; }

        public RMercenary_SkillS SkillS { get; set; }
        public RMercenary_EquipS EquipS { get; set; }
        public RFight Fight { get; set; }
        public RMercenary_TmpAttr TmpAttr { get; set; }

        public bool Participat { get; set; }
        public byte FashionEQ { get; set; }

        /// <summary>
        /// Writes one byte, eight ints, five ushorts, four nested records, a bool and a byte, and
        /// Deserialize mirrors this order exactly. SkillS, EquipS, Fight and TmpAttr must be
        /// non-null, because their Serialize is called on them directly.
        /// </summary>
        public void Serialize(ByteArrayBuffer iData)
        {
            iData.WriteByte(Ind);

            iData.WriteInt(_Str);
            iData.WriteInt(_Dex);
            iData.WriteInt(_Tac);
            iData.WriteInt(_Def);

            iData.WriteInt(BaseStr);
            iData.WriteInt(BaseDex);
            iData.WriteInt(BaseTac);
            iData.WriteInt(BaseDef);

            iData.WriteUShort(AddStr);
            iData.WriteUShort(AddDex);
            iData.WriteUShort(AddTac);
            iData.WriteUShort(AddDef);
            iData.WriteUShort(AddMax_SP);

            SkillS.Serialize(iData);
            EquipS.Serialize(iData);

            Fight.Serialize(iData);
            TmpAttr.Serialize(iData);

            iData.WriteBool(Participat);
            iData.WriteByte(FashionEQ);
        }

        /// <summary>
        /// Replaces all four nested records with new instances, so any reference still held to an
        /// old SkillS, EquipS, Fight or TmpAttr will not reflect the newly read data.
        /// </summary>
        public void Deserialize(ByteArrayBuffer iData)
        {
            Ind = iData.ReadByte();

            _Str = iData.ReadInt();
            _Dex = iData.ReadInt();
            _Tac = iData.ReadInt();
            _Def = iData.ReadInt();

            BaseStr = iData.ReadInt();
            BaseDex = iData.ReadInt();
            BaseTac = iData.ReadInt();
            BaseDef = iData.ReadInt();

            AddStr = iData.ReadUShort();
            AddDex = iData.ReadUShort();
            AddTac = iData.ReadUShort();
            AddDef = iData.ReadUShort();
            AddMax_SP = iData.ReadUShort();

            SkillS = new RMercenary_SkillS();
            SkillS.Deserialize(iData);
            EquipS = new RMercenary_EquipS();
            EquipS.Deserialize(iData);

            Fight = new RFight();
            Fight.Deserialize(iData);
            TmpAttr = new RMercenary_TmpAttr();
            TmpAttr.Deserialize(iData);

            Participat = iData.ReadBool();
            FashionEQ = iData.ReadByte();
        }

        /// <summary>
        /// Str, Dex, Tac and Def pass through the Fight values. Like every derived property below,
        /// they dereference Fight, so Deserialize or a caller must have set it first.
        /// </summary>
        public ushort Str
        {
            get { return Fight.Str; }
        }

        public ushort Dex
        {
            get { return Fight.Dex; }
        }

        public ushort Tac
        {
            get { return Fight.Tac; }
        }

        public ushort Def
        {
            get { return Fight.Def; }
        }

        public int MAX_HP
        {
            // Scales the Fight value by its percentage buff. For example, MAX_HP 1000 with
            // Buf_AddMax_Hp_P 20 gives 1000 * 120 / 100 = 1200. A negative buff lowers the result,
            // and -100 brings it to 0.
            get { return Mathf.FloorToInt(Fight.MAX_HP*(100 + Fight.Buf_AddMax_Hp_P)/100); }
        }

        public int MAX_SP
        {
            // Unlike the neighbouring totals, MAX_SP applies no percentage buff and only floors
            // the Fight value.
            get { return Mathf.FloorToInt(Fight.MAX_SP); }
        }

        public int Max_DMG
        {
            // Max_DMG and Mini_DMG both use Buf_AddDMG_P, so one buff moves both ends of the
            // damage range by the same percentage.
            get { return Mathf.FloorToInt(Fight.Max_DMG*(100 + Fight.Buf_AddDMG_P)/100); }
        }

        public int Mini_DMG
        {
            get { return Mathf.FloorToInt(Fight.Mini_DMG*(100 + Fight.Buf_AddDMG_P)/100); }
        }

        public int Armo
        {
            // Armo, Shell_Proof, Explo_Proof, Criticle, Hitablity, Dodg and Tou all follow the
            // same (100 + buff) / 100 pattern, each with its own buff field in Fight.
            get { return Mathf.FloorToInt(Fight.Armo*(100 + Fight.Buf_AddArmo_P)/100); }
        }

        public int Shell_Proof
        {
            get { return Mathf.FloorToInt(Fight.Shell_Proof*(100 + Fight.Buf_AddShell_Proof_P)/100); }
        }

        public int Explo_Proof
        {
            get { return Mathf.FloorToInt(Fight.Explo_Proof*(100 + Fight.Buf_AddExplo_Proof_P)/100); }
        }

        public int Criticle
        {
            get { return Mathf.FloorToInt(Fight.Criticle*(100 + Fight.Buf_AddCriticle_P)/100); }
        }

        public int Hitablity
        {
            get { return Mathf.FloorToInt(Fight.Hitablity*(100 + Fight.Buf_AddHitablity_P)/100); }
        }

        public int Dodg
        {
            get { return Mathf.FloorToInt(Fight.Dodg*(100 + Fight.Buf_AddDodg_P)/100); }
        }

        public int Tou
        {
            get { return Mathf.FloorToInt(Fight.Tou*(100 + Fight.Buf_AddTou_P)/100); }
        }

        public int Power
        {
            // Power is returned from Fight without any buff scaling.
            get { return Fight.Power; }
        }

        public int OccupationToMaxDMG
        {
            get
            {
                // The occupation of Mercenary_Main entry Ind + 1 picks the stat and table row.
                // Occupation 1 uses Str with Base_Main row 100, 2 uses Dex with row 101, and 3
                // uses Tac with row 102; any other value yields 0. For example, occupation 2 with
                // Dex 150 and row 101 N1 of 40 gives 150 * 40 / 100 = 60.
                switch (Mercenary_Main.Data(Ind + 1).Occupation)
                {
                    case 1:
                        return Mathf.FloorToInt(Fight.Str*Base_Main.Data(100).N1/100);
                    case 2:
                        return Mathf.FloorToInt(Fight.Dex*Base_Main.Data(101).N1/100);
                    case 3:
                        return Mathf.FloorToInt(Fight.Tac*Base_Main.Data(102).N1/100);
                    default:
                        return 0;
                }
            }
        }

        public int OccupationToMiniDMG
        {
            get
            {
                // Same occupation switch as OccupationToMaxDMG, but it reads column N2 of the row,
                // so the minimum and maximum differ only by the table column they read.
                switch (Mercenary_Main.Data(Ind + 1).Occupation)
                {
                    case 1:
                        return Mathf.FloorToInt(Fight.Str*Base_Main.Data(100).N2/100);
                    case 2:
                        return Mathf.FloorToInt(Fight.Dex*Base_Main.Data(101).N2/100);
                    case 3:
                        return Mathf.FloorToInt(Fight.Tac*Base_Main.Data(102).N2/100);
                    default:
                        return 0;
                }
            }
        }

        /// <summary>
        /// Each of these conversions multiplies one Fight stat by a column of Base_Main row 125 or
        /// 126 and divides by 100. For example, Str 200 with row 125 N3 equal to 15 gives 200 * 15
        /// / 100 = 30.
        /// </summary>
        public int StrToShell_Proof
        {
            get { return Mathf.FloorToInt(Fight.Str*Base_Main.Data(125).N3/100); }
        }

        public int StrToHitablity
        {
            get { return Mathf.FloorToInt(Fight.Str*Base_Main.Data(126).N2/100); }
        }

        public int DexToCriticle
        {
            get { return Mathf.FloorToInt(Fight.Dex*Base_Main.Data(126).N1/100); }
        }

        public int DexToDodg
        {
            get { return Mathf.FloorToInt(Fight.Dex*Base_Main.Data(126).N3/100); }
        }

        public int TacToExplo_Proof
        {
            get { return Mathf.FloorToInt(Fight.Tac*Base_Main.Data(125).N4/100); }
        }

        public int TacToAddSPPerRound
        {
            // Takes the square root of Tac and truncates it, so Tac 50 gives 7 and Tac 100 gives
            // 10; doubling Tac does not double the result.
            get { return (int) Mathf.Sqrt((float) Fight.Tac); }
        }

        public int DefToMaxHP
        {
            // For example, Def 80 with row 125 N1 equal to 50 gives 80 * 50 / 100 = 40.
            get { return Mathf.FloorToInt(Fight.Def*Base_Main.Data(125).N1/100); }
        }

        public int DefToTou
        {
            get { return Mathf.FloorToInt(Fight.Def*Base_Main.Data(126).N4/100); }
        }

        /// <summary>
        /// Returns the stat's share of (stat + Char_Grow TarAtk for level lv) as a percentage. Armo
        /// 300 against a TarAtk of 700 gives 300 / 1000 * 100 = 30. With a positive TarAtk the
        /// result stays under 100 and approaches 100 as Armo grows. When both values are 0, the
        /// double division gives NaN instead of throwing.
        /// </summary>
        public double ArmoToDmgPer100(ushort lv)
        {
            double A = Fight.Armo;
            double B = (Fight.Armo + Char_Grow.Data(lv).TarAtk);
            return (A/B)*100;
        }

        /// <summary>
        /// Same ratio as ArmoToDmgPer100 with Shell_Proof as the stat. All three defence ratios
        /// compare against the same TarAtk for the given level.
        /// </summary>
        public double Shell_ProofToAtkDmgPer100(ushort lv)
        {
            double A = Fight.Shell_Proof;
            double B = (Fight.Shell_Proof + Char_Grow.Data(lv).TarAtk);
            return (A/B)*100;
        }

        public double Explo_ProofToSkillDmgPer100(ushort lv)
        {
            double A = Fight.Explo_Proof;
            double B = (Fight.Explo_Proof + Char_Grow.Data(lv).TarAtk);
            return (A/B)*100;
        }

        /// <summary>
        /// Unlike the defence ratios, the denominator multiplies TarTou by lv itself. Criticle 200
        /// at lv 10 with TarTou 30 gives 200 / (200 + 300) * 100 = 40.
        /// </summary>
        public double CriToAtkCriPer100(ushort lv)
        {
            double A = Fight.Criticle;
            double B = (Fight.Criticle + lv*Char_Grow.Data(lv).TarTou);
            return (A/B)*100;
        }

        /// <summary>
        /// Half of the attack critical rate at the same level, so the 40 in the example above
        /// becomes 20.
        /// </summary>
        public double CriToSkillCriPer100(ushort lv)
        {
            return CriToAtkCriPer100(lv)*0.5;
        }

        public double CriToDmgPer100
        {
            // Adds the critical damage buff to Base_Main row 105 N2. Unlike the critical rate
            // methods, this value does not depend on level.
            get { return Base_Main.Data(105).N2 + Fight.Buf_AddCriDMG_P; }
        }
    }

    /// <summary>
    /// Mercenaries are stored back to back with no count or separator, so reading relies on each
    /// RMercenary consuming exactly its own bytes.
    /// </summary>
    [TypeConverter(typeof (ExpandableObjectConverter))]
    public class RMercenaryS : IByteArraySerialize
    {
        public RMercenary[] Mercenary { get; set; }

        public void Serialize(ByteArrayBuffer iData)
        {
            for (int i = 0; i < Mercenary.Length; i++)
            {
                Mercenary[i].Serialize(iData);
            }
        }

        public void Deserialize(ByteArrayBuffer iData)
        {
            // Deserialize always reads six entries, whereas Serialize writes however many the
            // array holds. Mercenary must therefore contain six non-null entries for the bytes to
            // read back in step.
            Mercenary = new RMercenary[6];
            for (int i = 0; i < Mercenary.Length; i++)
            {
                Mercenary[i] = new RMercenary();
                Mercenary[i].Deserialize(iData);
            }
        }
    }

    /// <summary>
    /// Pairs a stage ID with a nickname that is written through the byte string variant of the
    /// buffer.
    /// </summary>
    [TypeConverter(typeof (ExpandableObjectConverter))]
    public class RConfi_FristCloseMan : IByteArraySerialize
    {
        public ushort StageID { get; set; }
        public string Nick { get; set; }

        public void Serialize(ByteArrayBuffer iData)
        {
            iData.WriteUShort(StageID);
            iData.WriteStringByByte(Nick);
        }

        public void Deserialize(ByteArrayBuffer iData)
        {
            StageID = iData.ReadUShort();
            Nick = iData.ReadStringByByte();
        }
    }

    /// <summary>
    /// Two ints, written and read in the same ID-then-Num order.
    /// </summary>
    [TypeConverter(typeof (ExpandableObjectConverter))]
    public class RMail_Item : IByteArraySerialize
    {
        public int ID;
        public int Num;

        public void Deserialize(ByteArrayBuffer iData)
        {
            ID = iData.ReadInt();
            Num = iData.ReadInt();
        }

        public void Serialize(ByteArrayBuffer iData)
        {
            iData.WriteInt(ID);
            iData.WriteInt(Num);
        }
    }

    /// <summary>
    /// Mail reward bundle laid out as three ushort amounts, gold, a counted item list, then six
    /// ints in the order declared.
    /// </summary>
    [TypeConverter(typeof (ExpandableObjectConverter))]
    public class RMail_Reward : IByteArraySerialize
    {
        public ushort Cash;
        public ushort Honor;
        public ushort Reputation;
        public int GameGold;
        public RMail_Item[] ItemS;
        public int GiftNo;
        public int Contribution;
        public int Fire_Exp;
        public int Earth_Exp;
        public int Wind_Exp;
        public int Water_Exp;

        public void Serialize(ByteArrayBuffer iData)
        {
            iData.WriteUShort(Cash);
            iData.WriteUShort(Honor);
            iData.WriteUShort(Reputation);
            iData.WriteInt(GameGold);

            // The item count is stored in one byte, so ItemS must be non-null and hold at most 255
            // items for the reader's count to match the elements that follow.
            iData.WriteByte((byte) ItemS.Length);
            for (int i = 0; i < ItemS.Length; i++)
            {
                ItemS[i].Serialize(iData);
            }

            iData.WriteInt(GiftNo);
            iData.WriteInt(Contribution);

            iData.WriteInt(Fire_Exp);
            iData.WriteInt(Earth_Exp);
            iData.WriteInt(Wind_Exp);
            iData.WriteInt(Water_Exp);
        }

        public void Deserialize(ByteArrayBuffer iData)
        {
            Cash = iData.ReadUShort();
            Honor = iData.ReadUShort();
            Reputation = iData.ReadUShort();
            GameGold = iData.ReadInt();

            // A count of 0 produces an empty array rather than null, so code that loops over ItemS
            // after reading needs no null check.
            byte c = iData.ReadByte();
            ItemS = new RMail_Item[c];
            for (int i = 0; i < ItemS.Length; i++)
            {
                ItemS[i] = new RMail_Item();
                ItemS[i].Deserialize(iData);
            }

            GiftNo = iData.ReadInt();
            Contribution = iData.ReadInt();

            Fire_Exp = iData.ReadInt();
            Earth_Exp = iData.ReadInt();
            Wind_Exp = iData.ReadInt();
            Water_Exp = iData.ReadInt();
        }
    }

    /// <summary>
    /// Battle report entry: an ID, a byte-string nickname, a kill count and points.
    /// </summary>
    [TypeConverter(typeof (ExpandableObjectConverter))]
    public class RMail_BRMember : IByteArraySerialize
    {
        public int ID;
        public string Nick;
        public int KillCount;
        public int Point;

        public void Deserialize(ByteArrayBuffer iData)
        {
            ID = iData.ReadInt();
            Nick = iData.ReadStringByByte();
            KillCount = iData.ReadInt();
            Point = iData.ReadInt();
        }

        public void Serialize(ByteArrayBuffer iData)
        {
            iData.WriteInt(ID);
            iData.WriteStringByByte(Nick);
            iData.WriteInt(KillCount);
            iData.WriteInt(Point);
        }
    }

    /// <summary>
    /// Member starts with ten slots. Deserialize fills those same ten slots in place, and Serialize
    /// writes all ten with no count, so every slot must be assigned before a newly built instance
    /// is serialized.
    /// </summary>
    [TypeConverter(typeof (ExpandableObjectConverter))]
    public class RMail_BRMemberS : IByteArraySerialize
    {
        public int Leader;
        public RMail_BRMember[] Member = new RMail_BRMember[10];

        public void Deserialize(ByteArrayBuffer iData)
        {
            Leader = iData.ReadInt();
            for (int i = 0; i < Member.Length; i++)
            {
                Member[i] = new RMail_BRMember();
                Member[i].Deserialize(iData);
            }
        }

        public void Serialize(ByteArrayBuffer iData)
        {
            iData.WriteInt(Leader);
            for (int i = 0; i < Member.Length; i++)
            {
                Member[i].Serialize(iData);
            }
        }
    }

    [TypeConverter(typeof (ExpandableObjectConverter))]
    public class RMail_BattleReport : IByteArraySerialize
    {
        /// <summary>
        /// A result flag followed by two full ten-member teams, with A written and read before B.
        /// </summary>
        public bool AWin;
        public RMail_BRMemberS ATeam;
        public RMail_BRMemberS BTeam;

        public void Deserialize(ByteArrayBuffer iData)
        {
            AWin = iData.ReadBool();
            ATeam = new RMail_BRMemberS();
            ATeam.Deserialize(iData);
            BTeam = new RMail_BRMemberS();
            BTeam.Deserialize(iData);
        }

        public void Serialize(ByteArrayBuffer iData)
        {
            iData.WriteBool(AWin);
            ATeam.Serialize(iData);
            BTeam.Serialize(iData);
        }
    }

    [TypeConverter(typeof (ExpandableObjectConverter))]
    public class RMail_BattleReportS : IByteArraySerialize
    {
        public RMail_BattleReport[] ReportS;
        /// <summary>
        /// Count is written and read separately from ReportS.Length. Serialize writes only the
        /// first Count reports, so ReportS must hold at least that many.
        /// </summary>
        public byte Count;

        public void Deserialize(ByteArrayBuffer iData)
        {
            Count = iData.ReadByte();
            ReportS = new RMail_BattleReport[Count];
            for (int i = 0; i < Count; i++)
            {
                ReportS[i] = new RMail_BattleReport();
                ReportS[i].Deserialize(iData);
            }
        }

        public void Serialize(ByteArrayBuffer iData)
        {
            iData.WriteByte(Count);
            for (int i = 0; i < Count; i++)
            {
                ReportS[i].Serialize(iData);
            }
        }
    }

    [TypeConverter(typeof (ExpandableObjectConverter))]
    public class RMail_Report : IByteArraySerialize
    {
        /// <summary>
        /// Kind determines the payload, and only Kind 1 carries a battle report. For any other
        /// value only the byte is written, and Deserialize leaves Battle unchanged.
        /// </summary>
        public byte Kind;

        public RMail_BattleReportS Battle;

        public void Serialize(ByteArrayBuffer iData)
        {
            iData.WriteByte(Kind);

            switch (Kind)
            {
                case 1:
                    Battle.Serialize(iData);
                    break;
            }
        }

        public void Deserialize(ByteArrayBuffer iData)
        {
            Kind = iData.ReadByte();

            switch (Kind)
            {
                case 1:
                    Battle = new RMail_BattleReportS();
                    Battle.Deserialize(iData);
                    break;
            }

        }
    }

    /// <summary>
    /// Holds only a kind byte and no payload.
    /// </summary>
    [TypeConverter(typeof (ExpandableObjectConverter))]
    public class RMail_Quest : IByteArraySerialize
    {
        public byte Kind;

        public void Serialize(ByteArrayBuffer iData)
        {
            iData.WriteByte(Kind);
        }

        public void Deserialize(ByteArrayBuffer iData)
        {
            Kind = iData.ReadByte();
        }
    }

    [TypeConverter(typeof (ExpandableObjectConverter))]
    public class RMail_WebLink : IByteArraySerialize
    {
        /// <summary>
        /// Uses the UShort string methods rather than the Byte variant used for the nicknames in
        /// this file, so the two kinds of string are not interchangeable on the wire.
        /// </summary>
        public string Url;

        public void Serialize(ByteArrayBuffer iData)
        {
            iData.WriteStringByUShort(Url);
        }

        public void Deserialize(ByteArrayBuffer iData)
        {
            Url = iData.ReadStringByUShort();
        }
    }

    /// <summary>
    /// Store entry whose eight fields are written and read in declaration order, each with the
    /// width shown in its type.
    /// </summary>
    [TypeConverter(typeof (ExpandableObjectConverter))]
    public class RStoreItem : IByteArraySerialize
    {
        public bool Vip;
        public int ItemID;
        public byte PriceKind;
        public int Price;
        public byte Discount;
        public byte EQColor;
        public byte EQElitKind;
        public ushort Capacity;

        public void Serialize(ByteArrayBuffer iData)
        {
            iData.WriteBool(Vip);
            iData.WriteInt(ItemID);
            iData.WriteByte(PriceKind);
            iData.WriteInt(Price);
            iData.WriteByte(Discount);
            iData.WriteByte(EQColor);
            iData.WriteByte(EQElitKind);
            iData.WriteUShort(Capacity);
        }

        public void Deserialize(ByteArrayBuffer iData)
        {
            Vip = iData.ReadBool();
            ItemID = iData.ReadInt();
            PriceKind = iData.ReadByte();
            Price = iData.ReadInt();
            Discount = iData.ReadByte();
            EQColor = iData.ReadByte();
            EQElitKind = iData.ReadByte();
            Capacity = iData.ReadUShort();
        }
    }

    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class RShop_Store : IByteArraySerialize
    {
        public RStoreItem[] ItemS;

        public void Serialize(ByteArrayBuffer iData)
        {
            for (int i = 0; i < ItemS.Length; i++)
            {
                ItemS[i].Serialize(iData);
            }
        }

        public void Deserialize(ByteArrayBuffer iData)
        {
            // Nine store slots with no count on the wire. Serialize writes ItemS.Length items, so
            // only a nine-entry array reads back correctly.
            ItemS = new RStoreItem[9];

            for (int i = 0; i < ItemS.Length; i++)
            {
                ItemS[i] = new RStoreItem();
                ItemS[i].Deserialize(iData);
            }
        }
    }

    [TypeConverter(typeof (ExpandableObjectConverter))]
    public class RShop_Honor : IByteArraySerialize
    {
        public int[] ItemIdS;

        public void Serialize(ByteArrayBuffer iData)
        {
            for (int i = 0; i < ItemIdS.Length; i++)
            {
                iData.WriteInt(ItemIdS[i]);
            }
        }

        public void Deserialize(ByteArrayBuffer iData)
        {
            // Six ints with no count. RShop_Daily below uses the identical layout.
            ItemIdS = new int[6];

            for (int i = 0; i < ItemIdS.Length; i++)
            {
                ItemIdS[i] = iData.ReadInt();
            }
        }
    }

    [TypeConverter(typeof (ExpandableObjectConverter))]
    public class RShop_Daily : IByteArraySerialize
    {
        public int[] ItemIdS;
        public void Serialize(ByteArrayBuffer iData)
        {
            for (int i = 0; i < ItemIdS.Length; i++)
            {
                iData.WriteInt(ItemIdS[i]);
            }
        }

        public void Deserialize(ByteArrayBuffer iData)
        {
            // Like RShop_Honor, it reads exactly six ids, and Serialize writes whatever length
            // ItemIdS has.
            ItemIdS = new int[6];

            for (int i = 0; i < ItemIdS.Length; i++)
            {
                ItemIdS[i] = iData.ReadInt();
            }
        }
    }

    /// <summary>
    /// Timed buff made of a kind byte, a ushort value, and start and expiry dates passed through
    /// the buffer's DateTime methods. Nothing here checks that ExpireDate comes after StartDate.
    /// </summary>
    [TypeConverter(typeof (ExpandableObjectConverter))]
    public class RTimeBufAdd : IByteArraySerialize
    {
        public byte Kind;
        public ushort Value;
        public DateTime StartDate;
        public DateTime ExpireDate;

        public void Deserialize(ByteArrayBuffer iData)
        {
            Kind = iData.ReadByte();
            Value = iData.ReadUShort();
            StartDate = iData.ReadDateTime();
            ExpireDate = iData.ReadDateTime();
        }

        public void Serialize(ByteArrayBuffer iData)
        {
            iData.WriteByte(Kind);
            iData.WriteUShort(Value);
            iData.WriteDateTime(StartDate);
            iData.WriteDateTime(ExpireDate);
        }
    }

    [TypeConverter(typeof (ExpandableObjectConverter))]
    public class RTimeBufAddS : IByteArraySerialize
    {
        public RTimeBufAdd[] DataS;

        public void Deserialize(ByteArrayBuffer iData)
        {
            // A byte count comes before the entries, so at most 255 buffs survive a round trip,
            // and a count of 0 yields an empty array.
            byte c = iData.ReadByte();
            DataS = new RTimeBufAdd[c];

            for (int i = 0; i < DataS.Length; i++)
            {
                DataS[i] = new RTimeBufAdd();
                DataS[i].Deserialize(iData);
            }
        }

        public void Serialize(ByteArrayBuffer iData)
        {
            iData.WriteByte((byte) DataS.Length);

            for (int i = 0; i < DataS.Length; i++)
            {
                DataS[i].Serialize(iData);
            }
        }
    }

    /// <summary>
    /// Plain holder of three int amounts with no serialization, unlike the ushort Cash, Honor and
    /// Reputation fields in RMail_Reward.
    /// </summary>
    public class Reward_Challenge
    {
        public int Cash;
        public int Honor;
        public int Reputation;
    }

    /// <summary>
    /// A start and end pair written as two DateTime values.
    /// </summary>
    public class RSchedule_Data : IByteArraySerialize
    {
        public DateTime _Start;
        public DateTime _End;

        public void Serialize(ByteArrayBuffer iData)
        {
            iData.WriteDateTime(_Start);
            iData.WriteDateTime(_End);
        }

        public void Deserialize(ByteArrayBuffer iData)
        {
            _Start = iData.ReadDateTime();
            _End = iData.ReadDateTime();
        }
    }

    public class RSchedule : IByteArraySerialize
    {
        /// <summary>
        /// Six phases in a fixed wire order: SignUp, _Wait, then _16, _8, _4 and _2. All six must
        /// be non-null before Serialize is called.
        /// </summary>
        public RSchedule_Data SignUp;
        public RSchedule_Data _Wait;
        public RSchedule_Data _16;
        public RSchedule_Data _8;
        public RSchedule_Data _4;
        public RSchedule_Data _2;

        public void Serialize(ByteArrayBuffer iData)
        {
            SignUp.Serialize(iData);
            _Wait.Serialize(iData);

            _16.Serialize(iData);
            _8.Serialize(iData);
            _4.Serialize(iData);
            _2.Serialize(iData);
        }

        public void Deserialize(ByteArrayBuffer iData)
        {
            SignUp = new RSchedule_Data();
            SignUp.Deserialize(iData);
            _Wait = new RSchedule_Data();
            _Wait.Deserialize(iData);

            _16 = new RSchedule_Data();
            _16.Deserialize(iData);
            _8 = new RSchedule_Data();
            _8.Deserialize(iData);
            _4 = new RSchedule_Data();
            _4.Deserialize(iData);
            _2 = new RSchedule_Data();
            _2.Deserialize(iData);
        }
    }

    /// <summary>
    /// Unlike RMail_BRMember, this record adds a ushort Lv between Nick and KillCount, so the two
    /// member layouts cannot be read as each other.
    /// </summary>
    public class RBrigadePvpReportMember : IByteArraySerialize
    {
        public int ID;
        public string Nick;
        public ushort Lv;
        public int KillCount;
        public int Point;

        public void Serialize(ByteArrayBuffer iData)
        {
            iData.WriteInt(ID);
            iData.WriteStringByByte(Nick);
            iData.WriteUShort(Lv);
            iData.WriteInt(KillCount);
            iData.WriteInt(Point);
        }

        public void Deserialize(ByteArrayBuffer iData)
        {
            ID = iData.ReadInt();
            Nick = iData.ReadStringByByte();
            Lv = iData.ReadUShort();
            KillCount = iData.ReadInt();
            Point = iData.ReadInt();
        }
    }

    public class RBrigadePvpReportMemberS : IByteArraySerialize
    {
        public string BrigadeName;
        public int Leader;
        public ushort InspireTime;

        public RBrigadePvpReportMember[] MemberS;

        public void Serialize(ByteArrayBuffer iData)
        {
            iData.WriteStringByByte(BrigadeName);
            iData.WriteInt(Leader);
            iData.WriteUShort(InspireTime);

            // The member count is a ushort, allowing up to 65535 members, which is wider than the
            // byte counts used elsewhere in this file.
            iData.WriteUShort((ushort) MemberS.Length);

            for (int i = 0; i < MemberS.Length; i++)
            {
                MemberS[i].Serialize(iData);
            }
        }

        public void Deserialize(ByteArrayBuffer iData)
        {
            BrigadeName = iData.ReadStringByByte();
            Leader = iData.ReadInt();
            InspireTime = iData.ReadUShort();

            ushort c = iData.ReadUShort();

            MemberS = new RBrigadePvpReportMember[c];

            for (int i = 0; i < c; i++)
            {
                MemberS[i] = new RBrigadePvpReportMember();
                MemberS[i].Deserialize(iData);
            }
        }
    }

    public class RBrigadePvpReport : IByteArraySerialize
    {
        /// <summary>
        /// Winner is a byte here, whereas RMail_BattleReport uses a bool, and it is followed by
        /// both team blocks with A first.
        /// </summary>
        public byte Winner;
        public RBrigadePvpReportMemberS ATeam;
        public RBrigadePvpReportMemberS BTeam;

        public void Serialize(ByteArrayBuffer iData)
        {
            iData.WriteByte(Winner);
            ATeam.Serialize(iData);
            BTeam.Serialize(iData);
        }

        public void Deserialize(ByteArrayBuffer iData)
        {
            Winner = iData.ReadByte();

            ATeam = new RBrigadePvpReportMemberS();
            ATeam.Deserialize(iData);
            BTeam = new RBrigadePvpReportMemberS();
            BTeam.Deserialize(iData);
        }
    }

    public class RBrigadePvpReportS : IByteArraySerialize
    {
        public RBrigadePvpReport[] Item;

        public void Serialize(ByteArrayBuffer iData)
        {
            // The report count is stored in one byte, so Item must be non-null and hold at most
            // 255 reports.
            iData.WriteByte((byte) Item.Length);

            for (int i = 0; i < Item.Length; i++)
            {
                Item[i].Serialize(iData);
            }
        }

        public void Deserialize(ByteArrayBuffer iData)
        {
            byte c = iData.ReadByte();

            Item = new RBrigadePvpReport[c];

            for (int i = 0; i < c; i++)
            {
                Item[i] = new RBrigadePvpReport();
                Item[i].Deserialize(iData);
            }
        }
    }

    [TypeConverter(typeof (ExpandableObjectConverter))]
    public class RTroop : IByteArraySerialize
    {
        public byte ID;
        public byte Star;
        public byte Morale;

        public void Serialize(ByteArrayBuffer iData)
        {
            iData.WriteByte(ID);
            iData.WriteByte(Star);
            iData.WriteByte(Morale);
        }

        public void Deserialize(ByteArrayBuffer iData)
        {
            ID = iData.ReadByte();
            Star = iData.ReadByte();
            Morale = iData.ReadByte();
        }
    }

    [TypeConverter(typeof (ExpandableObjectConverter))]
    public class RTroopS : IByteArraySerialize
    {
        /// <summary>
        /// MainMorale comes before the troop count on the wire, so the reader must consume it
        /// first.
        /// </summary>
        public byte MainMorale;
        public RTroop[] Troop;

        public void Serialize(ByteArrayBuffer iData)
        {
            iData.WriteByte(MainMorale);

            // The troop count is stored in one byte, so Troop must be non-null and hold at most
            // 255 entries; on reading, a count of 0 gives an empty array.
            iData.WriteByte((byte) Troop.Length);

            for (int i = 0; i < Troop.Length; i++)
            {
                Troop[i].Serialize(iData);
            }
        }

        public void Deserialize(ByteArrayBuffer iData)
        {
            MainMorale = iData.ReadByte();

            byte c = iData.ReadByte();

            Troop = new RTroop[c];
            for (int i = 0; i < Troop.Length; i++)
            {
                Troop[i] = new RTroop();
                Troop[i].Deserialize(iData);
            }
        }
    }

    /// <summary>
    /// Base for records read from a streamCutter through IStreamDeserializer, which is a separate
    /// path from the ByteArrayBuffer records above. Subclasses supply only Deserialize.
    /// </summary>
    public abstract class ExcelData : IStreamDeserializer
    {
        public abstract void Deserialize(streamCutter sc);
    }
}
