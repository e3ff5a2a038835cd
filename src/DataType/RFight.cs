/*
 * Holds a flat record of fight values and round-trips it through a ByteArrayBuffer. Serialize
 * writes every property in one fixed sequence, and Deserialize reads them back in that same
 * sequence. Together they define one layout: four ushorts, eleven ints, nineteen ushorts, then one
 * final int. Because no names, tags or lengths are written between values, the field order and
 * each field's read/write type are the whole contract between the writer and the reader.
 */
using System.ComponentModel;
using CGEngine.Memory;

namespace DataType
{
    /// <summary>
    /// ExpandableObjectConverter lets a property grid expand the instance into its properties. A
    /// fresh instance holds zero in every field and writes those zeros.
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class RFight : IByteArraySerialize
    {
        /// <summary>
        /// The first four values are ushorts, written with WriteUShort; changing one of them to int
        /// would shift every later value on the wire.
        /// </summary>
        public ushort Str { get; set; }
        public ushort Dex { get; set; }
        public ushort Tac { get; set; }
        public ushort Def { get; set; }

        /// <summary>
        /// From MAX_HP through Tou there are eleven ints, read and written with ReadInt and
        /// WriteInt.
        /// </summary>
        public int MAX_HP { get; set; }
        public int MAX_SP { get; set; }
        public int Max_DMG { get; set; }
        public int Mini_DMG { get; set; }
        public int Armo { get; set; }

        public int Shell_Proof { get; set; }
        public int Explo_Proof { get; set; }
        public int Criticle { get; set; }
        public int Hitablity { get; set; }
        public int Dodg { get; set; }
        public int Tou { get; set; }
        /// <summary>
        /// The Buf_ block is nineteen ushorts between Tou and Power. Adding or removing one means
        /// editing Serialize and Deserialize at the same position.
        /// </summary>
        public ushort Buf_AddMax_Hp_P { get; set; }
        public ushort Buf_AddMax_Sp_P { get; set; }
        public ushort Buf_AddGameGlod_P { get; set; }
        public ushort Buf_AddGoodEQ_P { get; set; }
        public ushort Buf_AddExp_P { get; set; }
        public ushort Buf_AddDropItem_P { get; set; }
        public ushort Buf_AddStr_P { get; set; }
        public ushort Buf_AddDex_P { get; set; }
        public ushort Buf_AddTac_P { get; set; }
        public ushort Buf_AddDef_P { get; set; }
        public ushort Buf_AddDMG_P { get; set; }
        public ushort Buf_AddArmo_P { get; set; }
        public ushort Buf_AddShell_Proof_P { get; set; }
        public ushort Buf_AddExplo_Proof_P { get; set; }
        public ushort Buf_AddCriticle_P { get; set; }
        public ushort Buf_AddCriDMG_P { get; set; }
        public ushort Buf_AddHitablity_P { get; set; }
        public ushort Buf_AddDodg_P { get; set; }
        public ushort Buf_AddTou_P { get; set; }
        /// <summary>
        /// Power is the last value in both directions.
        /// </summary>
        public int Power { get; set; }

        #region IByteArraySerialize 成员

        /// <summary>
        /// Writes in declaration order. The reading side must consume the identical sequence, since
        /// nothing on the wire marks where one value ends.
        /// </summary>
        public void Serialize(ByteArrayBuffer iData)
        {
            iData.WriteUShort(Str);
            iData.WriteUShort(Dex);
            iData.WriteUShort(Tac);
            iData.WriteUShort(Def);
            iData.WriteInt(MAX_HP);
            iData.WriteInt(MAX_SP);
            iData.WriteInt(Max_DMG);
            iData.WriteInt(Mini_DMG);
            iData.WriteInt(Armo);
            iData.WriteInt(Shell_Proof);
            iData.WriteInt(Explo_Proof);
            iData.WriteInt(Criticle);
            iData.WriteInt(Hitablity);
            iData.WriteInt(Dodg);
            iData.WriteInt(Tou);
            iData.WriteUShort(Buf_AddMax_Hp_P);
            iData.WriteUShort(Buf_AddMax_Sp_P);
            iData.WriteUShort(Buf_AddGameGlod_P);
            iData.WriteUShort(Buf_AddGoodEQ_P);
            iData.WriteUShort(Buf_AddExp_P);
            iData.WriteUShort(Buf_AddDropItem_P);
            iData.WriteUShort(Buf_AddStr_P);
            iData.WriteUShort(Buf_AddDex_P);
            iData.WriteUShort(Buf_AddTac_P);
            iData.WriteUShort(Buf_AddDef_P);
            iData.WriteUShort(Buf_AddDMG_P);
            iData.WriteUShort(Buf_AddArmo_P);
            iData.WriteUShort(Buf_AddShell_Proof_P);
            iData.WriteUShort(Buf_AddExplo_Proof_P);
            iData.WriteUShort(Buf_AddCriticle_P);
            iData.WriteUShort(Buf_AddCriDMG_P);
            iData.WriteUShort(Buf_AddHitablity_P);
            iData.WriteUShort(Buf_AddDodg_P);
            iData.WriteUShort(Buf_AddTou_P);
            iData.WriteInt(Power);
        }

        /// <summary>
        /// Overwrites every property starting from the buffer's current read position. It consumes
        /// exactly what Serialize produced, so a record written with a different order or count
        /// would assign later properties from the wrong bytes.
        /// </summary>
        public void Deserialize(ByteArrayBuffer iData)
        {
            Str = iData.ReadUShort();
            Dex = iData.ReadUShort();
            Tac = iData.ReadUShort();
            Def = iData.ReadUShort();
            // Switches from ReadUShort to ReadInt here, mirroring the WriteInt calls in Serialize.
            MAX_HP = iData.ReadInt();
            MAX_SP = iData.ReadInt();
            Max_DMG = iData.ReadInt();
            Mini_DMG = iData.ReadInt();
            Armo = iData.ReadInt();
            Shell_Proof = iData.ReadInt();
            Explo_Proof = iData.ReadInt();
            Criticle = iData.ReadInt();
            Hitablity = iData.ReadInt();
            Dodg = iData.ReadInt();
            Tou = iData.ReadInt();
            // Back to ReadUShort for the nineteen Buf_ values, then one ReadInt for Power.
            Buf_AddMax_Hp_P = iData.ReadUShort();
            Buf_AddMax_Sp_P = iData.ReadUShort();
            Buf_AddGameGlod_P = iData.ReadUShort();
            Buf_AddGoodEQ_P = iData.ReadUShort();
            Buf_AddExp_P = iData.ReadUShort();
            Buf_AddDropItem_P = iData.ReadUShort();
            Buf_AddStr_P = iData.ReadUShort();
            Buf_AddDex_P = iData.ReadUShort();
            Buf_AddTac_P = iData.ReadUShort();
            Buf_AddDef_P = iData.ReadUShort();
            Buf_AddDMG_P = iData.ReadUShort();
            Buf_AddArmo_P = iData.ReadUShort();
            Buf_AddShell_Proof_P = iData.ReadUShort();
            Buf_AddExplo_Proof_P = iData.ReadUShort();
            Buf_AddCriticle_P = iData.ReadUShort();
            Buf_AddCriDMG_P = iData.ReadUShort();
            Buf_AddHitablity_P = iData.ReadUShort();
            Buf_AddDodg_P = iData.ReadUShort();
            Buf_AddTou_P = iData.ReadUShort();
            Power = iData.ReadInt();
        }

        #endregion
    }
}
