/*
 * Defines game data records for equipment, items, containers, event flags, skills and mercenary
 * gear, each of which writes and reads its own fields through a CGEngine ByteArrayBuffer. In every
 * class, Serialize and Deserialize visit the fields in the same order, and containers call their
 * elements' methods, so a nested record's bytes sit inline inside its parent's. Some lists carry a
 * count prefix, while fixed-size ones (skills, mercenary equipment and skills, equipped skill
 * indexes) have none and rely on Deserialize allocating the matching count. REquip also derives
 * power scores and main attribute values by looking up its Item_ID, Enchent, Color and gem slots
 * in static tables, and it manages refinement star and experience.
 */
using System;
using System.ComponentModel;
using CGEngine.Memory;


namespace DataType
{
    // 装备類別
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class REquip : CGEngine.Memory.IByteArraySerialize
    {

        /// <summary>
        /// Allocates both fixed arrays at four entries. Serialize and Deserialize use four per
        /// array, and the Str/Dex/Tac/Def accessors index Sub_Para 0 to 3.
        /// </summary>
        public REquip()
        {
            Sub_Para = new UInt16[4];
            Slot = new Int32[4];
        }

        //*物體索引
        public UInt16 Ind { get; set; }

        //*系列號
        public Int32 SearialNum { get; set; }

        //*編號
        public Int32 Item_ID { get; set; }


        
        //*顏色
	    public byte Color { get; set; }

        //*主屬性
	    public UInt16 Main_p1 { get; set; }
        /// <summary>
        /// Second main attribute value. EQ_MainAttr only uses it when Main_p1 is also nonzero.
        /// </summary>
        public UInt16 Main_p2 { get; set; }

        // 鎖定
        public byte Lock{get;set;}


        //*副屬性
        public UInt16[] Sub_Para { get; set; }

        //*鑄造値
        public byte Enchent { get; set; }

        //*精煉星級
        public byte Elit_Star { get; set; }

        //*精煉種類
	    public byte Elit_Kind { get; set; }

        //*精煉經驗値
        public UInt16 Elit_Exp { get; set; }

        //*寶石槽開啓數
	    public byte Slot_open { get; set; }

        //*寶石槽
        public Int32[] Slot { get; set; }

        //*增幅種類
        public byte Modify_type { get; set; }

        //*增幅等級
	    public byte Modyfi_LV { get; set; }

        //*套装效果
	    public UInt16 AdjustTime { get; set; }


        /// <summary>
        /// Deep copy. Both arrays get new four-element storage, so changing the clone's Sub_Para or
        /// Slot leaves this instance untouched.
        /// </summary>
        public REquip Clone()
        {
            REquip _EQ = new REquip();

            _EQ.Ind = this.Ind;
            _EQ.SearialNum = this.SearialNum;
            _EQ.Item_ID = this.Item_ID;
            _EQ.Color = this.Color;
            _EQ.Main_p1 = this.Main_p1;
            _EQ.Main_p2 = this.Main_p2;
            _EQ.Lock = this.Lock;

            // The copy loops run over the source's length into a new array of four, so the source
            // arrays are expected to hold four entries.
            _EQ.Sub_Para = new UInt16[4];
            for (int i = 0; i < Sub_Para.Length; i++)
            {
                _EQ.Sub_Para[i] = Sub_Para[i];
            }

            _EQ.Enchent = this.Enchent;
            _EQ.Elit_Star = this.Elit_Star;
            _EQ.Elit_Kind = this.Elit_Kind;
            _EQ.Elit_Exp = this.Elit_Exp;
            _EQ.Slot_open = this.Slot_open;

            _EQ.Slot = new int[4];
            for (int i = 0; i < Slot.Length; i++)
            {
                _EQ.Slot[i] = Slot[i];
            }

            _EQ.Modify_type = this.Modify_type;
            _EQ.Modyfi_LV = this.Modyfi_LV;
            _EQ.AdjustTime = this.AdjustTime;

            return _EQ;
        }
        #region IByteArraySerialize メンバ

        /// <summary>
        /// Writes every field in a fixed order: the Sub_Para and Slot loops emit all entries with
        /// no count prefix. Deserialize reads back exactly four of each, so any change to field
        /// order or array length must be made in both methods.
        /// </summary>
        public void Serialize(CGEngine.Memory.ByteArrayBuffer iData)
        {
            iData.WriteUShort(Ind);
            iData.WriteInt(SearialNum);
            iData.WriteInt(Item_ID);

            iData.WriteByte(Color);
            iData.WriteUShort(Main_p1);
            iData.WriteUShort(Main_p2);

            iData.WriteByte(Lock);

            for (int i = 0; i < Sub_Para.Length; i++)
            {
                iData.WriteUShort(Sub_Para[i]);
            }

            iData.WriteByte(Enchent);
            iData.WriteByte(Elit_Star);
            iData.WriteByte(Elit_Kind);
            iData.WriteUShort(Elit_Exp);
            iData.WriteByte(Slot_open);

            for (int i = 0; i < Slot.Length; i++)
            {
                iData.WriteInt(Slot[i]);
            }

            iData.WriteByte(Modify_type);
            iData.WriteByte(Modyfi_LV);
            iData.WriteUShort(AdjustTime);

            return;
        }

        /// <summary>
        /// Mirrors Serialize field for field. It replaces both arrays with fresh four-element ones
        /// rather than reusing the existing arrays.
        /// </summary>
        public void Deserialize(CGEngine.Memory.ByteArrayBuffer iData)
        {

            Ind = iData.ReadUShort();
            SearialNum = iData.ReadInt();
            Item_ID = iData.ReadInt();

            Color = iData.ReadByte();
            Main_p1 = iData.ReadUShort();
            Main_p2 = iData.ReadUShort();

            Lock = iData.ReadByte();

            Sub_Para = new ushort[4];
            for (int i = 0; i < Sub_Para.Length; i++)
            {
                Sub_Para[i] = iData.ReadUShort();
            }

            Enchent = iData.ReadByte();
            Elit_Star = iData.ReadByte();
            Elit_Kind = iData.ReadByte();
            Elit_Exp = iData.ReadUShort();
            Slot_open = iData.ReadByte();

            Slot = new int[4];
            for (int i = 0; i < Slot.Length; i++)
            {
                Slot[i] = iData.ReadInt();
            }

            Modify_type = iData.ReadByte();
            Modyfi_LV = iData.ReadByte();
            AdjustTime = iData.ReadUShort();

            return;
        }
        #endregion
        /// <summary>
        /// Score = (sum of enchanted main attributes − sum of the item's base stats from
        /// Equip_para, floored at 0) + 2 × the Attr of every nonzero gem slot. If any main
        /// attribute kind is 0 or MAX_SP, the main part is scaled by 0.1. For example, main sum
        /// 500, base 300 and slot Attr total 10 give 200 + 20 = 220, or 20 + 20 = 40 with the
        /// scaling.
        /// </summary>
        public int SuperPower()
        {

            // An empty item, or an ID missing from either table (signalled by a zero Equip_Id or
            // GID), scores zero.
            if (Item_ID == 0) return 0;

            Equip_Main.RData _Basic_Item = Equip_Main.Data(this.Item_ID);
            if (_Basic_Item.Equip_Id == 0) return 0;

            Equip_para.RData _para = Equip_para.Data(this.Item_ID);
            if (_para.GID == 0) return 0;

            float SelfPowerValue = 0;

            SelfPowerValue += _para.MAX_HP;
            SelfPowerValue += _para.MAX_SP;
            SelfPowerValue += _para.Max_DMG;
            SelfPowerValue += _para.Mini_DMG;
            SelfPowerValue += _para.Armo;
            SelfPowerValue += _para.Shell_Proof;
            SelfPowerValue += _para.Explo_Proof;
            SelfPowerValue += _para.Criticle;
            SelfPowerValue += _para.Hitablity;
            SelfPowerValue += _para.Dodg;
            SelfPowerValue += _para.Tou;


            // A null result from EQ_MainAttr (no main values or unknown item) becomes an empty
            // array, so the main sum stays 0.
            float MainPowerValue = 0;
            REQAttr[] att = EQ_MainAttr();
            if (att == null) att = new REQAttr[0];
            for (int i = 0; i < att.Length; i++)
            {
                MainPowerValue += att[i].Value;
            }

            // Only the part of the rolled main attributes above the item's base stats counts
            // toward the score.
            MainPowerValue -= SelfPowerValue;

            if (MainPowerValue < 0) MainPowerValue = 0;

            float ElitPowerValue = 0;

            // Zero slot IDs are empty gem slots and are skipped. Each other ID is resolved through
            // Eqslot_Main.
            for (int i = 0; i < this.Slot.Length; i++)
            {

                int slotID = this.Slot[i];
                if (slotID == 0) continue;

                Eqslot_Main.RIdToData Basic_SlotMain = Eqslot_Main.IdToData(slotID);
                ElitPowerValue += Basic_SlotMain.Data.Attr;
            }

            // The first main attribute whose kind is 0 or MAX_SP chooses the reduced formula;
            // otherwise the plain sum is returned.
            for (int i = 0; i < att.Length; i++)
            {
                if ((int)att[i].kind == 0 || att[i].kind == EQAttr_kind.MAX_SP)
                {
                    return (int)((MainPowerValue * 0.1f) + ElitPowerValue * 2);
                }
            }

            return (int)(MainPowerValue + ElitPowerValue * 2);
        }

        /// <summary>
        /// Score = main attributes evaluated at enchant level 0, plus 2 × the sum of the four
        /// Sub_Para values. As in SuperPower, the main part is multiplied by 0.1 when a main
        /// attribute's kind is 0 or MAX_SP. For example, main 300 with sub values 10+20+0+5 gives
        /// 300 + 70 = 370, or 30 + 70 = 100.
        /// </summary>
        public int Power
        {
            get
            {
                if (Item_ID == 0) return 0;

                Equip_Main.RData _Basic_Item = Equip_Main.Data(this.Item_ID);
                if (_Basic_Item.Equip_Id == 0) return 0;

                // Passing 0 evaluates the main attributes without the enchant multiplier, because
                // EQ_MainAttr(int) swaps Enchent in and out.
                REQAttr[] att = EQ_MainAttr(0);
                if (att == null) att = new REQAttr[0];

                float Value = 0;
                for (int i = 0; i < att.Length; i++)
                {
                    Value += att[i].Value;
                }

                float Value2 = 0;
                for (int i = 0; i < Sub_Para.Length; i++)
                {
                    Value2 += Sub_Para[i];
                }

                for (int i = 0; i < att.Length; i++)
                {
                    if ((int)att[i].kind == 0 || att[i].kind == EQAttr_kind.MAX_SP)
                    {
                        return (int)(Value * 0.1f + Value2 * 2);
                    }
                }

                return (int)(Value + Value2 * 2);
            }
        }

        /// <summary>
        /// Computes main attributes as if Enchent were test_enchent. The real value is saved,
        /// overwritten for the call, and then restored, so the record ends unchanged.
        /// </summary>
        public REQAttr[] EQ_MainAttr(int test_enchent)
        {
            byte temp = this.Enchent;
            this.Enchent = (byte)test_enchent;

            REQAttr[] att = EQ_MainAttr();

            this.Enchent = temp;

            return att;
        }

        /// <summary>
        /// Builds one REQAttr per nonzero main value (Main_p1, then Main_p2), scaled by the enchant
        /// multiplier. Each attribute's kind is the index of a nonzero entry in the item's
        /// Equip_para MainAttr list, taken in order. It returns null when Main_p1 is 0 or the item
        /// is not in Equip_para.
        /// </summary>
        public REQAttr[] EQ_MainAttr()
        {
            // Main_p2 is only counted when Main_p1 is set, so the count is 0, 1 or 2.
            byte MainCount = 0;
            if (this.Main_p1 != 0) MainCount = 1;
            if (MainCount == 1)
            {
                if (this.Main_p2 != 0) MainCount = 2;
            }

            if (MainCount == 0) return null;

            // Multiplier starts at 1 and rises by the enchant level's per-colour percentage. For
            // example, TClass_[Color] = 20 gives 1.2. A zero Enchent_LV from the table leaves it
            // at 1.
            float Multiplier = 1;

            Enchent_Grow.RData _Enchent = Enchent_Grow.Data(this.Enchent);
            if (_Enchent.Enchent_LV != 0)
            {
                Multiplier += (_Enchent.TClass_[this.Color] / 100f);
            }



            REQAttr[] MainAtt = new REQAttr[MainCount];

            Int32 _item_id = this.Item_ID;
            Equip_para.RData _Item = Equip_para.Data(_item_id);

            if (_Item.GID == 0) return null;

            // MainCount is reused as the output index. The break stops the scan once every main
            // value has a slot, which keeps writes within the array sized above.
            MainCount = 0;
            for (int i = 0; i < _Item.MainAttr.Length; i++)
            {
                if (_Item.MainAttr[i] != 0)
                {
                    if (MainCount == 0 && Main_p1 != 0 || MainCount == 1 && Main_p2 != 0)
                    {
                        // Index 0 takes Main_p1 and index 1 takes Main_p2.
                        Int32 val = (MainCount == 0 ? this.Main_p1 : 0);
                        if (val == 0) val = (MainCount == 1 ? this.Main_p2 : 0);

                        // Rounds down after scaling. For example, 150 × 1.2 = 180, and 155 × 1.15
                        // = 178.25 becomes 178.
                        val = UnityEngine.Mathf.FloorToInt(val * Multiplier);

                        MainAtt[MainCount] = new REQAttr();
                        MainAtt[MainCount].kind = (EQAttr_kind)i;
                        MainAtt[MainCount].Value = val;
                    }
                    else
                    {
                        break;
                    }

                    MainCount++;
                }
            }

            return MainAtt;
        }

        /// <summary>
        /// Str, Dex, Tac and Def expose Sub_Para entries 0 to 3 in that order and return 0 when the
        /// array is null.
        /// </summary>
        public UInt16 Str
        {
            get
            {
                return ((this.Sub_Para == null) ? (UInt16)0 : this.Sub_Para[0]);
            }
        }

        public UInt16 Dex
        {
            get
            {
                return ((this.Sub_Para == null) ? (UInt16)0 : this.Sub_Para[1]);
            }
        }

        public UInt16 Tac
        {
            get
            {
                return ((this.Sub_Para == null) ? (UInt16)0 : this.Sub_Para[2]);
            }
        }

        public UInt16 Def
        {
            get
            {
                return ((this.Sub_Para == null) ? (UInt16)0 : this.Sub_Para[3]);
            }
        }

        public Boolean IsElit
        {
            get
            {
                return (this.Elit_Star > 0);
            }
        }

        /// <summary>
        /// True when any gem slot holds a nonzero ID.
        /// </summary>
        public bool IsSlot
        {
            get
            {
                for (int i = 0; i < Slot.Length; i++)
                {
                    if (Slot[i] != 0) return (true);
                }

                return (false);
            }
        }

        //精錬水晶互換
        public void ChangeElit(REquip eq)
        {
            // Swaps refinement star, kind and experience between this item and eq. Temporaries
            // carry the old values across.
            int tempstar = this.Elit_Star;
            this.Elit_Star = eq.Elit_Star;
            eq.Elit_Star = (byte)tempstar;

            int tempkind = this.Elit_Kind;
            this.Elit_Kind = eq.Elit_Kind;
            eq.Elit_Kind = (byte)tempkind;

            int tempexp = this.Elit_Exp;
            this.Elit_Exp = eq.Elit_Exp;
            eq.Elit_Exp = (ushort)tempexp;
        }

        // 精錬星等轉經驗
        public int ElitStarToExp()
        {
            // Returns (star − 1)² + 1. For example, star 3 gives 5, and star 1 gives 1.
            int Exp = (Elit_Star - 1) * (Elit_Star - 1) + 1;
            return Exp;
        }
        // 升精練星等所需的經驗值
        public int ElitStarUpNeedExp()
        {
            // Equals 2 × star − 1, the gap between consecutive squares. For example, star 3 needs
            // 9 − 4 = 5.
            return Elit_Star * Elit_Star - (Elit_Star - 1) * (Elit_Star - 1);
        }
        // 升精練星等
        public void ElitStarUp()
        {
            // Spends stored experience on star levels while enough remains, capped at 100 levels
            // per call. For example, star 1 with 10 exp costs 1, then 3, then 5, ending at star 4
            // with 1 exp left because the next level needs 7.
            for (int i = 0; i < 100; i++)
            {
                int NeedEXP = ElitStarUpNeedExp();

                if (Elit_Exp >= NeedEXP)
                {
                    Elit_Exp -= (ushort)NeedEXP;
                    Elit_Star++;
                }
                else
                {
                    break;
                }
            }
        }

        // 清除結石精煉資訊
        public void ClearElit()
        {
            // Resets all three refinement fields together; IsElit then reports false.
            Elit_Star = 0;
            Elit_Kind = 0;
            Elit_Exp = 0;
        }

    }

    // 物品類別
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class RItem : CGEngine.Memory.IByteArraySerialize
    {

        //索引
        public UInt16 Ind
        {
            get;
            set;
        }

        //系列號
        public Int32 SearialNum
        {
            get;
            set;
        }

        //物品編號
        public Int32 Item_ID
        {
            get;
            set;
        }

        //物品數量 
        public UInt16 Capacity
        {
            get;
            set;
        }
        #region IByteArraySerialize メンバ

        /// <summary>
        /// Four fields in fixed order with no prefix. Deserialize must read them back in the same
        /// sequence.
        /// </summary>
        public void Serialize(CGEngine.Memory.ByteArrayBuffer iData)
        {
            iData.WriteUShort(Ind);
            iData.WriteInt(SearialNum);
            iData.WriteInt(Item_ID);
            iData.WriteUShort(Capacity);
        }

        public void Deserialize(CGEngine.Memory.ByteArrayBuffer iData)
        {
            Ind = iData.ReadUShort();
            SearialNum = iData.ReadInt();
            Item_ID = iData.ReadInt();
            Capacity = iData.ReadUShort();
        }

        #endregion

        public RItem Clone()
        {
            RItem dest = new RItem();
            dest.Ind = this.Ind;
            dest.SearialNum = this.SearialNum;
            dest.Item_ID = this.Item_ID;
            dest.Capacity = this.Capacity;

            return dest;
        }

    }

    // 裝備欄
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class REquipS : CGEngine.Memory.IByteArraySerialize
    {
        public REquip[] EQ
        {
            set;
            get;
        }
        #region IByteArraySerialize メンバ

        public void Serialize(CGEngine.Memory.ByteArrayBuffer iData)
        {
            // The element count is written as one byte, and Deserialize allocates exactly that
            // many records before reading them.
            iData.WriteByte((byte)EQ.Length);

            for (int i = 0; i < EQ.Length; i++)
            {
                EQ[i].Serialize(iData);
            }
        }

        public void Deserialize(CGEngine.Memory.ByteArrayBuffer iData)
        {
            byte Count = iData.ReadByte();
            EQ = new REquip[Count];

            for (int i = 0; i < EQ.Length; i++)
            {
                EQ[i] = new DataType.REquip();
                EQ[i].Deserialize(iData);
            }
        }
        #endregion
    }

    // 裝備箱
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class REquipBox : CGEngine.Memory.IByteArraySerialize
    {
        public REquip[] EQ
        {
            get;
            set;
        }

        #region IByteArraySerialize メンバ

        /// <summary>
        /// Writes a ushort count, then only the records that are non-null and have a nonzero
        /// Item_ID. Empty slots are left out, so each record's own Ind must hold its slot position.
        /// </summary>
        public void Serialize(CGEngine.Memory.ByteArrayBuffer iData)
        {
            int count = 0;
            for (int i = 0; i < EQ.Length; i++)
            {
                if (this.EQ[i] != null && EQ[i].Item_ID != 0) count++;
            }

            iData.WriteUShort((ushort)count);

            for (int i = 0; i < EQ.Length; i++)
            {
                if (this.EQ[i] != null && EQ[i].Item_ID != 0)
                {
                    EQ[i].Serialize(iData);
                }
            }
        }

        public void Deserialize(CGEngine.Memory.ByteArrayBuffer iData)
        {
            int Count = 0;
            Count = iData.ReadUShort();
            // Rebuilds a fixed 300-slot box. Every slot starts as an empty REquip whose Ind equals
            // its index, so untransmitted slots stay valid empty entries.
            this.EQ = new REquip[300];

            for (int i = 0; i < EQ.Length; i++)
            {
                EQ[i] = new REquip();
                EQ[i].Ind = (ushort)i;
            }

            // Each record read from the stream is placed at the slot its Ind names, overwriting
            // that placeholder.
            for (int i = 0; i < Count; i++)
            {
                REquip tmp = new REquip();
                tmp.Deserialize(iData);
                this.EQ[tmp.Ind] = tmp;
            }
        }

        #endregion
    }

    // 物品箱
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class RItemBox : CGEngine.Memory.IByteArraySerialize
    {
        public RItem[] Item
        {
            get;
            set;
        }
        #region IByteArraySerialize メンバ

        /// <summary>
        /// Same scheme as the equipment box: a ushort count of non-empty items, then those items
        /// only.
        /// </summary>
        public void Serialize(CGEngine.Memory.ByteArrayBuffer iData)
        {
            int count = 0;
            for (int i = 0; i < Item.Length; i++)
            {
                if (this.Item[i] != null && Item[i].Item_ID != 0) count++;
            }

            iData.WriteUShort((ushort)count);

            for (int i = 0; i < Item.Length; i++)
            {
                if (this.Item[i] != null && Item[i].Item_ID != 0)
                {
                    Item[i].Serialize(iData);
                }
            }
        }

        public void Deserialize(CGEngine.Memory.ByteArrayBuffer iData)
        {
            int Count = iData.ReadUShort();
            // Rebuilds a fixed 200-slot item box. Each slot is an empty RItem indexed by position,
            // and the transmitted items are dropped in at their own Ind.
            this.Item = new RItem[200];

            for (int i = 0; i < Item.Length; i++)
            {
                Item[i] = new RItem();
                Item[i].Ind = (ushort)i;
            }

            for (int i = 0; i < Count; i++)
            {
                RItem tmp = new RItem();
                tmp.Deserialize(iData);
                this.Item[tmp.Ind] = tmp;
            }
        }

        #endregion
    }

    /// <summary>
    /// 裝備物品欄
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class RItemData : CGEngine.Memory.IByteArraySerialize
    {

        /// <summary>
        /// Both boxes are created by Deserialize. ItemBox, EquipBox and the methods below
        /// dereference them, so they must be set before use.
        /// </summary>
        public REquipBox _EquipBox;
        public RItemBox _ItemBox;

        #region IByteArraySerialize メンバ

        /// <summary>
        /// Equipment box first, then item box. Deserialize reads them in the same order, so the two
        /// calls must not be reordered.
        /// </summary>
        public void Serialize(CGEngine.Memory.ByteArrayBuffer iData)
        {
            _EquipBox.Serialize(iData);
            _ItemBox.Serialize(iData);
        }

        public void Deserialize(CGEngine.Memory.ByteArrayBuffer iData)
        {
            _EquipBox = new REquipBox();
            _EquipBox.Deserialize(iData);

            _ItemBox = new RItemBox();
            _ItemBox.Deserialize(iData);
        }
        #endregion

        /// <summary>
        /// ItemBox and EquipBox pass straight through to the arrays held by the inner box objects.
        /// </summary>
        public RItem[] ItemBox
        {
            get
            {
                return (_ItemBox.Item);
            }
            set
            {
                _ItemBox.Item = value;
            }
        }

        public REquip[] EquipBox
        {
            get
            {
                return (_EquipBox.EQ);
            }
            set
            {
                _EquipBox.EQ = value;
            }
        }

        /// <summary>
        /// Consumes one unit from the first slot whose ID matches, and does nothing if none
        /// matches. When the count reaches zero, the slot's ID and serial number are cleared, which
        /// turns it into an empty slot that box serialization then skips.
        /// </summary>
        public void UseItem(Int32 itemid)
        {
            for (int i = 0; i < this.ItemBox.Length; i++)
            {
                if (this.ItemBox[i].Item_ID == itemid)
                {
                    this.ItemBox[i].Capacity -= 1;
                    if (this.ItemBox[i].Capacity == 0)
                    {
                        this.ItemBox[i].Item_ID = 0;
                        this.ItemBox[i].SearialNum = 0;
                    }
                    return;
                }
            }
        }

        /// <summary>
        /// False for a zero ID or a zero count. Otherwise it compares the total across all stacks.
        /// For example, stacks of 3 and 5 give 8, so a request for 6 is true and one for 9 is
        /// false.
        /// </summary>
        public bool HaveItem(Int32 itemid, Int32 count)
        {
            if (itemid == 0) return (false);
            if (count == 0) return (false);

            if (this.HaveItemNum(itemid) < count) return (false);

            return (true);
        }
        /// <summary>
        /// Adds Capacity over every slot with a matching ID. A zero ID returns −1, which HaveItem
        /// never reaches because it rejects zero first.
        /// </summary>
        public int HaveItemNum(Int32 itemid)
        {
            if (itemid == 0) return (-1);

            int ItemNum = 0;

            for (int i = 0; i < this.ItemBox.Length; i++)
            {
                if (this.ItemBox[i].Item_ID == itemid)
                {
                    ItemNum += ItemBox[i].Capacity;
                }
            }

            return (ItemNum);
        }
    }

    // 讓寄售可以同時記錄道具與裝備用，
    // 一般直接使用第一版的item 或 Eq 就好，
    // 只有交易專用的函數需要使用這個種類
    /// <summary>
    /// 道具與裝備間介面
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class RItemOrEQ : CGEngine.Memory.IByteArraySerialize
    {

        /// <summary>
        /// 1 means Item holds the payload and 2 means EQ does. Any other value serializes as the
        /// kind byte alone, and on read it leaves both references as they were.
        /// </summary>
        public byte Kind
        {
            set;
            get;
        }
        public RItem Item
        {
            get;
            set;
        }
        public REquip EQ
        {
            get;
            set;
        }

        #region IByteArraySerialize メンバ

        public void Serialize(CGEngine.Memory.ByteArrayBuffer iData)
        {
            iData.WriteByte(Kind);
            if (Kind == 1)
            {
                Item.Serialize(iData);
            }
            else if (Kind == 2)
            {
                EQ.Serialize(iData);
            }
        }

        public void Deserialize(CGEngine.Memory.ByteArrayBuffer iData)
        {
            Kind = iData.ReadByte();
            if (Kind == 1)
            {
                Item = new DataType.RItem();
                Item.Deserialize(iData);
            }
            else if (Kind == 2)
            {
                EQ = new DataType.REquip();
                EQ.Deserialize(iData);
            }
        }


        #endregion
    }

    // 事件
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class RFlagTmpType : CGEngine.Memory.IByteArraySerialize
    {
        public UInt16 EvntID
        {
            set;
            get;
        }
        public Int32 EvntStatus
        {
            set;
            get;
        }

        #region IByteArraySerialize メンバ

        public void Serialize(CGEngine.Memory.ByteArrayBuffer iData)
        {
            iData.WriteUShort(EvntID);
            iData.WriteInt(EvntStatus);
        }

        public void Deserialize(CGEngine.Memory.ByteArrayBuffer iData)
        {
            EvntID = iData.ReadUShort();
            EvntStatus = iData.ReadInt();
        }

        #endregion
    }

    // 事件旗標
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class RFlag : CGEngine.Memory.IByteArraySerialize
    {
        // 永續類
        public byte[] FlagS_Infinity
        {
            get;
            set;
        }
        public RFlagTmpType[] FlagS_Temporary
        {
            get;
            set;
        }
        public byte[] DayFlagS_Infinity
        {
            get;
            set;
        }
        public RFlagTmpType[] DayFlagS_Temporary
        {
            get;
            set;
        }

        #region IByteArraySerialize メンバ

        /// <summary>
        /// Writes four lists in order. Each one has a ushort length prefix followed by its bytes or
        /// its RFlagTmpType records, which Deserialize reads back in the same order.
        /// </summary>
        public void Serialize(CGEngine.Memory.ByteArrayBuffer iData)
        {
            iData.WriteUShort((UInt16)this.FlagS_Infinity.Length);
            for (int i = 0; i < FlagS_Infinity.Length; i++)
            {
                iData.WriteByte(FlagS_Infinity[i]);
            }

            iData.WriteUShort((UInt16)this.FlagS_Temporary.Length);
            for (int i = 0; i < FlagS_Temporary.Length; i++)
            {
                FlagS_Temporary[i].Serialize(iData);
            }

            iData.WriteUShort((UInt16)this.DayFlagS_Infinity.Length);
            for (int i = 0; i < DayFlagS_Infinity.Length; i++)
            {
                iData.WriteByte(DayFlagS_Infinity[i]);
            }

            iData.WriteUShort((UInt16)this.DayFlagS_Temporary.Length);
            for (int i = 0; i < DayFlagS_Temporary.Length; i++)
            {
                DayFlagS_Temporary[i].Serialize(iData);
            }
        }

        /// <summary>
        /// One length variable is reused for each list. Each array is sized from its own prefix
        /// before its elements are read.
        /// </summary>
        public void Deserialize(CGEngine.Memory.ByteArrayBuffer iData)
        {
            UInt16 cell_size = 0;
            cell_size = iData.ReadUShort();
            this.FlagS_Infinity = new byte[cell_size];
            for (int i = 0; i < FlagS_Infinity.Length; i++)
            {
                FlagS_Infinity[i] = iData.ReadByte();
            }

            cell_size = iData.ReadUShort();
            this.FlagS_Temporary = new RFlagTmpType[cell_size];
            for (int i = 0; i < FlagS_Temporary.Length; i++)
            {
                FlagS_Temporary[i] = new RFlagTmpType();
                FlagS_Temporary[i].Deserialize(iData);
            }

            cell_size = iData.ReadUShort();
            this.DayFlagS_Infinity = new byte[cell_size];
            for (int i = 0; i < DayFlagS_Infinity.Length; i++)
            {
                DayFlagS_Infinity[i] = iData.ReadByte();
            }

            cell_size = iData.ReadUShort();
            this.DayFlagS_Temporary = new RFlagTmpType[cell_size];
            for (int i = 0; i < DayFlagS_Temporary.Length; i++)
            {
                DayFlagS_Temporary[i] = new RFlagTmpType();
                DayFlagS_Temporary[i].Deserialize(iData);
            }
        }
        #endregion
    }

    // 自由設定要自動販賣的裝備等級
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class RAutoSellEQ : CGEngine.Memory.IByteArraySerialize
    {
        // 自動竇賣列表開倆種模式
        // 一種讓玩家自由設定，
        // 另一種以玩家等級的10%部分為設定上限，
        // unity 端在計算顯示用。

        /// <summary>
        /// 自動販賣的等級上限
        /// </summary>
        public UInt16 LimitLv
        {
            get;
            set;
        }
        public bool Switch
        {
            get;
            set;
        }

        #region IByteArraySerialize メンバ

        /// <summary>
        /// LimitLv comes first, then Switch; Deserialize reads them in the same order.
        /// </summary>
        public void Serialize(CGEngine.Memory.ByteArrayBuffer iData)
        {

            iData.WriteUShort(LimitLv);
            iData.WriteBool(Switch);

            return;
        }

        public void Deserialize(CGEngine.Memory.ByteArrayBuffer iData)
        {
            LimitLv = iData.ReadUShort();
            Switch = iData.ReadBool();

            return;
        }
        #endregion
    }

    // 技能
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class RSkill : CGEngine.Memory.IByteArraySerialize
    {
        // 技能ID
        public UInt16 ID
        {
            get;
            set;
        }

        // 技能Lv
        public byte Lv
        {
            get;
            set;
        }
        #region IByteArraySerialize メンバ

        public void Serialize(CGEngine.Memory.ByteArrayBuffer iData)
        {
            iData.WriteUShort(ID);
            iData.WriteByte(Lv);
        }

        public void Deserialize(CGEngine.Memory.ByteArrayBuffer iData)
        {
            ID = iData.ReadUShort();
            Lv = iData.ReadByte();
        }
        #endregion
    }

    // 技能集合
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class RSkillS : CGEngine.Memory.IByteArraySerialize
    {
        public RSkill[] Skill
        {
            get;
            set;
        }
        #region IByteArraySerialize メンバ

        /// <summary>
        /// Starts at index 1, so entry 0 is never written. Deserialize reads back exactly 15
        /// entries into a 16-slot array, so the array must hold 16 entries to stay in step.
        /// </summary>
        public void Serialize(CGEngine.Memory.ByteArrayBuffer iData)
        {
            for (int i = 1; i < Skill.Length; i++)
            {
                Skill[i].Serialize(iData);
            }
        }

        public void Deserialize(CGEngine.Memory.ByteArrayBuffer iData)
        {
            // Index 0 is filled with a blank RSkill that is not read from the stream.
            Skill = new RSkill[16];
            Skill[0] = new RSkill();
            for (int i = 1; i < Skill.Length; i++)
            {
                Skill[i] = new RSkill();
                Skill[i].Deserialize(iData);
            }
        }
        #endregion
    }


    // 技能集合
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class REqSkillS : CGEngine.Memory.IByteArraySerialize
    {
        public byte[] Ind
        {
            get;
            set;
        }
        #region IByteArraySerialize メンバ

        /// <summary>
        /// No length prefix. Deserialize always reads back six bytes, so Ind must hold six entries.
        /// </summary>
        public void Serialize(CGEngine.Memory.ByteArrayBuffer iData)
        {
            for (int i = 0; i < Ind.Length; i++)
            {
                iData.WriteByte(Ind[i]);
            }
        }

        public void Deserialize(CGEngine.Memory.ByteArrayBuffer iData)
        {
            this.Ind = new byte[6];
            for (int i = 0; i < Ind.Length; i++)
            {
                Ind[i] = iData.ReadByte();
            }
        }
        #endregion
    }

    // 玩家角色所帶的雇傭兵(寵物)
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class RMercenary_EquipS : CGEngine.Memory.IByteArraySerialize
    {
        public REquip[] EQ
        {
            set;
            get;
        }
        #region IByteArraySerialize メンバ

        /// <summary>
        /// Writes every equipment record with no count. Deserialize reads back exactly four, so EQ
        /// must hold four.
        /// </summary>
        public void Serialize(CGEngine.Memory.ByteArrayBuffer iData)
        {
            for (int i = 0; i < EQ.Length; i++)
            {
                EQ[i].Serialize(iData);
            }
        }

        public void Deserialize(CGEngine.Memory.ByteArrayBuffer iData)
        {
            EQ = new REquip[4];

            for (int i = 0; i < EQ.Length; i++)
            {
                EQ[i] = new DataType.REquip();
                EQ[i].Deserialize(iData);
            }
        }
        #endregion
    }

    // 技能
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class RMercenary_Skill : CGEngine.Memory.IByteArraySerialize
    {

        // 技能ID
        public UInt16 ID
        {
            get;
            set;
        }

        // 鎖定
        public byte Lock
        {
            get;
            set;
        }
        #region IByteArraySerialize メンバ

        public void Serialize(CGEngine.Memory.ByteArrayBuffer iData)
        {
            iData.WriteUShort(ID);
            iData.WriteByte(Lock);
        }

        public void Deserialize(CGEngine.Memory.ByteArrayBuffer iData)
        {
            ID = iData.ReadUShort();
            Lock = iData.ReadByte();
        }
        #endregion
    }

    // 技能集合
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class RMercenary_SkillS : CGEngine.Memory.IByteArraySerialize
    {
        public RMercenary_Skill[] Skill
        {
            get;
            set;
        }
        #region IByteArraySerialize メンバ

        /// <summary>
        /// No count is written. Deserialize reads back exactly four skills.
        /// </summary>
        public void Serialize(CGEngine.Memory.ByteArrayBuffer iData)
        {
            for (int i = 0; i < Skill.Length; i++)
            {
                Skill[i].Serialize(iData);
            }
        }

        public void Deserialize(CGEngine.Memory.ByteArrayBuffer iData)
        {
            Skill = new RMercenary_Skill[4];
            for (int i = 0; i < Skill.Length; i++)
            {
                Skill[i] = new RMercenary_Skill();
                Skill[i].Deserialize(iData);
            }
        }
        #endregion
    }

    // 臨時衝量
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class RMercenary_TmpAttr : CGEngine.Memory.IByteArraySerialize
    {

        /// <summary>
        /// 力量臨時値
        /// </summary>
        public Int32 TmpStr
        {
            set;
            get;
        }
        /// <summary>
        /// 敏捷臨時値
        /// </summary>
        public Int32 TmpDex
        {
            set;
            get;
        }
        /// <summary>
        /// 命中臨時値
        /// </summary>
        public Int32 TmpTac
        {
            set;
            get;
        }
        /// <summary>
        /// 防禦臨時値
        /// </summary>
        public Int32 TmpDef
        {
            set;
            get;
        }
        /// <summary>
        /// 其他臨時値
        /// </summary>
        public UInt16[] TmpAdd
        {
            set;
            get;
        }

        #region IByteArraySerialize メンバ

        /// <summary>
        /// Four ints, then every TmpAdd entry with no count. Deserialize reads back five entries,
        /// so TmpAdd must hold five.
        /// </summary>
        public void Serialize(CGEngine.Memory.ByteArrayBuffer iData)
        {
            iData.WriteInt(TmpStr);
            iData.WriteInt(TmpDex);
            iData.WriteInt(TmpTac);
            iData.WriteInt(TmpDef);
            for (int i = 0; i < TmpAdd.Length; i++)
            {
                iData.WriteUShort(TmpAdd[i]);
            }
        }

        public void Deserialize(CGEngine.Memory.ByteArrayBuffer iData)
        {
            TmpStr = iData.ReadInt();
            TmpDex = iData.ReadInt();
            TmpTac = iData.ReadInt();
            TmpDef = iData.ReadInt();

            TmpAdd = new UInt16[5];

            for (int i = 0; i < TmpAdd.Length; i++)
            {
                TmpAdd[i] = iData.ReadUShort();
            }
        }
        #endregion
    }


}
