/*
 * Defines network message records that are written to and read from a ByteArrayBuffer through the
 * IByteArraySerialize pair of Serialize and Deserialize. Each Deserialize reads fields in exactly
 * the order its matching Serialize writes them. If a field is added, removed or moved on one side
 * but not the other, every later read in the same buffer lands on the wrong bytes. Variable-size
 * lists carry a count prefix ahead of their elements, while fixed-size arrays are written bare and
 * read back with a hard-coded length. Outer records drive inner ones by calling their Serialize or
 * Deserialize on the same buffer, and Deserialize always allocates fresh nested objects and arrays
 * rather than filling existing ones.
 */
using System;
using CGEngine.Memory;
using System.ComponentModel;
// RNet_的資料結構必須要與DataType類似
// 利於客戶端、Data Serviece可以各持有DataType與RNet

public class RNet_OpenBox : IByteArraySerialize
{
    /// <summary>
    /// OkCount and FailCount are plain counters copied through unchanged. The item list after them
    /// uses a ushort count prefix, unlike the other counted lists in this file, which use a single
    /// byte.
    /// </summary>
    public ushort OkCount;
    public ushort FailCount;
    public RNet_BoxItem[] Item;

    public void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteUShort(this.OkCount);
        iData.WriteUShort(this.FailCount);
        // The length is cast to ushort, so at most 65535 items can be described. A longer array
        // wraps the count (65536 becomes 0), yet every item is still written, which leaves the
        // reader out of step. Item must be non-null, because reading Length on null throws.
        iData.WriteUShort((ushort)this.Item.Length);
        for (int i = 0; i < this.Item.Length; ++i)
        {
            this.Item[i].Serialize(iData);
        }

    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        this.OkCount = iData.ReadUShort();
        this.FailCount = iData.ReadUShort();
        // A count of zero yields an empty array, and nothing more is read for this box, so the
        // next bytes belong to whatever follows the box in the stream.
        ushort loop = iData.ReadUShort();
        this.Item = new RNet_BoxItem[loop];
        for (int i = 0; i < this.Item.Length; ++i)
        {
            this.Item[i] = new RNet_BoxItem();
            this.Item[i].Deserialize(iData);
        }
    }
}

public class RNet_OfflineFt : IByteArraySerialize
{
    public ushort Time;
    public ushort FightCount;
    public ushort WinCount;
    public int Exp;
    public int GameGold;
    /// <summary>
    /// ItemGetCount and ItemSellCount go on the wire with no length prefix, and Deserialize always
    /// reads back exactly five of each, so the sender's arrays must hold five entries apiece.
    /// </summary>
    public ushort[] ItemGetCount;
    public ushort[] ItemSellCount;
    /// <summary>
    /// OpenBox is likewise read back as exactly three boxes, each carrying its own ushort-counted
    /// item list, so the record's total size depends on those nested counts.
    /// </summary>
    public RNet_OpenBox[] OpenBox;
    public bool IsFull;

    public void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteUShort(this.Time);
        iData.WriteUShort(this.FightCount);
        iData.WriteUShort(this.WinCount);
        iData.WriteInt(this.Exp);
        iData.WriteInt(this.GameGold);
        // These loops write however many elements the arrays hold. With four ItemGetCount entries
        // instead of five, the reader would take the first ItemSellCount value as the fifth, and
        // every field after that would shift.
        for (int i = 0; i < this.ItemGetCount.Length; ++i)
        {
            iData.WriteUShort(this.ItemGetCount[i]);
        }
        for (int i = 0; i < this.ItemSellCount.Length; ++i)
        {
            iData.WriteUShort(this.ItemSellCount[i]);
        }
        for (int i = 0; i < this.OpenBox.Length; ++i)
        {
            this.OpenBox[i].Serialize(iData);
        }
        // IsFull sits after the three nested boxes, so its byte position changes with how many
        // items those boxes held. The reader reaches it only after fully consuming each box.
        iData.WriteBool(this.IsFull);

    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        this.Time = iData.ReadUShort();
        this.FightCount = iData.ReadUShort();
        this.WinCount = iData.ReadUShort();
        this.Exp = iData.ReadInt();
        this.GameGold = iData.ReadInt();

        // The sizes 5, 5 and 3 hard-coded here are the only statement of these array sizes in the
        // layout, and they must agree with what the sender fills in.
        this.ItemGetCount = new ushort[5];
        for (int i = 0; i < this.ItemGetCount.Length; ++i)
        {
            this.ItemGetCount[i] = iData.ReadUShort();
        }
        this.ItemSellCount = new ushort[5];
        for (int i = 0; i < this.ItemSellCount.Length; ++i)
        {
            this.ItemSellCount[i] = iData.ReadUShort();
        }
        this.OpenBox = new RNet_OpenBox[3];
        for (int i = 0; i < this.OpenBox.Length; ++i)
        {
            this.OpenBox[i] = new RNet_OpenBox();
            this.OpenBox[i].Deserialize(iData);
        }
        this.IsFull = iData.ReadBool();
    }
}

public class RNet_FightOption : IByteArraySerialize
{
    /// <summary>
    /// AutoSellEQ is a fixed block of entries with no count on the wire. Each entry serializes
    /// itself through its own methods.
    /// </summary>
    public DataType.RAutoSellEQ[] AutoSellEQ;

    public void Serialize(ByteArrayBuffer iData)
    {
        for (int i = 0; i < this.AutoSellEQ.Length; ++i)
        {
            this.AutoSellEQ[i].Serialize(iData);
        }
    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        // Exactly four entries are always read. A sender whose array has any other length leaves
        // later data misaligned.
        this.AutoSellEQ = new DataType.RAutoSellEQ[4];
        for (int i = 0; i < this.AutoSellEQ.Length; ++i)
        {
            this.AutoSellEQ[i] = new DataType.RAutoSellEQ();
            this.AutoSellEQ[i].Deserialize(iData);
        }
    }
}

public class RNet_Map : IByteArraySerialize
{
    /// <summary>
    /// Four single bytes in a fixed order with no variable part, so this record always takes the
    /// same number of bytes.
    /// </summary>
    public byte Area;
    public byte Mission;
    public byte NextArea;
    public byte NextMission;

    public void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteByte(this.Area);
        iData.WriteByte(this.Mission);
        iData.WriteByte(this.NextArea);
        iData.WriteByte(this.NextMission);

    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        this.Area = iData.ReadByte();
        this.Mission = iData.ReadByte();
        this.NextArea = iData.ReadByte();
        this.NextMission = iData.ReadByte();
    }
}


public class RNet_Enchent : IByteArraySerialize
{
    /// <summary>
    /// NowGameGold leads the record, then Kind, then the nested equipment, in the same order on
    /// both sides.
    /// </summary>
    public int NowGameGold;
    public byte Kind;
    public DataType.REquip EQ;

    public void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteInt(this.NowGameGold);
        iData.WriteByte(this.Kind);
        // EQ must be set before Serialize is called, since calling Serialize on a null reference
        // throws NullReferenceException. Deserialize replaces EQ with a new REquip instead of
        // reusing the existing one.
        this.EQ.Serialize(iData);
    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        this.NowGameGold = iData.ReadInt();
        this.Kind = iData.ReadByte();
        this.EQ = new DataType.REquip();
        this.EQ.Deserialize(iData);

    }
}

public class RNet_EquipInfo : IByteArraySerialize
{
    /// <summary>
    /// Same layout as RNet_Enchent without the leading gold int. Because of that int, neither
    /// record can be read as the other.
    /// </summary>
    public byte Kind;
    public DataType.REquip EQ;

    public void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteByte(this.Kind);
        this.EQ.Serialize(iData);

    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        this.Kind = iData.ReadByte();
        this.EQ = new DataType.REquip();
        this.EQ.Deserialize(iData);

    }
}

public class RNet_Destruct : IByteArraySerialize
{
    public int Material;
    public ushort[] EquipIndS;
    public RNet_DropItem[] EQItem;

    public void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteInt(this.Material);
        // Both lists here are prefixed by a single byte, so each can describe at most 255 entries.
        // With 300 indices, the count byte becomes 44 while all 300 values are still written.
        iData.WriteByte((byte)this.EquipIndS.Length);
        for (int i = 0; i < this.EquipIndS.Length; ++i)
        {
            iData.WriteUShort(this.EquipIndS[i]);
        }
        iData.WriteByte((byte)this.EQItem.Length);
        for (int i = 0; i < this.EQItem.Length; ++i)
        {
            this.EQItem[i].Serialize(iData);
        }
    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        // Loop is reused for both counts. The second read overwrites it only after the EquipIndS
        // array has been sized and filled.
        byte Loop = 0;
        this.Material = iData.ReadInt();
        Loop = iData.ReadByte();
        this.EquipIndS = new ushort[Loop];
        for (int i = 0; i < this.EquipIndS.Length; ++i)
        {
            this.EquipIndS[i] = iData.ReadUShort();
        }
        Loop = iData.ReadByte();
        // EQItem entries are read immediately after the last EquipIndS value, so the two lists
        // must be consumed in this order.
        this.EQItem = new RNet_DropItem[Loop];
        for (int i = 0; i < this.EQItem.Length; ++i)
        {
            this.EQItem[i] = new RNet_DropItem();
            this.EQItem[i].Deserialize(iData);
        }
    }
}

public class RNet_CustomItem : IByteArraySerialize
{
    /// <summary>
    /// CustomItemS is written bare and always read back as three entries.
    /// </summary>
    public DataType.RItemOrEQ[] CustomItemS;

    public void Serialize(ByteArrayBuffer iData)
    {
        for (int i = 0; i < this.CustomItemS.Length; ++i)
        {
            this.CustomItemS[i].Serialize(iData);
        }
    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        // The length 3 fixed here must match the sender's array, or the stream falls out of step.
        this.CustomItemS = new DataType.RItemOrEQ[3];
        for (int i = 0; i < this.CustomItemS.Length; ++i)
        {
            this.CustomItemS[i] = new DataType.RItemOrEQ();
            this.CustomItemS[i].Deserialize(iData);
        }
    }
}

public class RNet_BlackMarkItem : IByteArraySerialize
{
    /// <summary>
    /// Ten ints with no prefix. Deserialize always allocates exactly ten, so the sender's array
    /// must be that long.
    /// </summary>
    public int[] BlackMarketItemS;

    public void Serialize(ByteArrayBuffer iData)
    {
        for (int i = 0; i < this.BlackMarketItemS.Length; ++i)
        {
            iData.WriteInt(this.BlackMarketItemS[i]);
        }
    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        this.BlackMarketItemS = new int[10];
        for (int i = 0; i < this.BlackMarketItemS.Length; ++i)
        {
            this.BlackMarketItemS[i] = iData.ReadInt();
        }
    }
}

public class RNet_Resources : IByteArraySerialize
{
    public int GameGold;
    public int Material;
    public ushort Honor;
    public ushort Reputation;
    public int Lucky;
    public int Contribution;
    /// <summary>
    /// FashionChip follows the six scalar fields without a count and is read back as exactly five
    /// ints.
    /// </summary>
    public int[] FashionChip;

    public void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteInt(this.GameGold);
        iData.WriteInt(this.Material);
        // Honor and Reputation are ushorts placed between ints, so the reader must use ReadUShort
        // at exactly these two positions.
        iData.WriteUShort(this.Honor);
        iData.WriteUShort(this.Reputation);
        iData.WriteInt(this.Lucky);
        iData.WriteInt(this.Contribution);
        for (int i = 0; i < this.FashionChip.Length; ++i)
        {
            iData.WriteInt(this.FashionChip[i]);
        }
    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        this.GameGold = iData.ReadInt();
        this.Material = iData.ReadInt();
        this.Honor = iData.ReadUShort();
        this.Reputation = iData.ReadUShort();
        this.Lucky = iData.ReadInt();
        this.Contribution = iData.ReadInt();
        this.FashionChip = new int[5];
        for (int i = 0; i < this.FashionChip.Length; ++i)
        {
            this.FashionChip[i] = iData.ReadInt();
        }
    }
}

public class RNet_Player : IByteArraySerialize
{

    /// <summary>
    /// These System.ComponentModel attributes are metadata that designer tools such as a property
    /// grid read. They have no effect on the byte layout, which only Serialize and Deserialize
    /// define.
    /// </summary>
    [ReadOnly(true), DescriptionAttribute("角色ID")]
    public int GUID { get; set; }

    [ReadOnly(true), DescriptionAttribute("帳號")]
    public string Account { get; set; }

    [DescriptionAttribute("角色生成時間"), ReadOnly(true)]
    public DateTime CreateTime { get; set; }

    [DescriptionAttribute("虛點")]
    public int VirtualCash { get; set; }

    [DescriptionAttribute("基本資料")]
    public RNet_PlayerBaseInfo Data { get; set; }



    public void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteInt(this.GUID);
        // Account is written with the byte-suffixed string method, and Deserialize uses the
        // matching ReadStringByByte. Swapping either side for the UShort variant would break the
        // pairing.
        iData.WriteStringByByte(this.Account);
        iData.WriteDateTime(this.CreateTime);
        iData.WriteInt(this.VirtualCash);
        // Data must be non-null when serializing. The nested base info comes last, so its own
        // layout forms the tail of this record.
        this.Data.Serialize(iData);
    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        this.GUID = iData.ReadInt();
        this.Account = iData.ReadStringByByte();
        this.CreateTime = iData.ReadDateTime();
        this.VirtualCash = iData.ReadInt();
        this.Data = new RNet_PlayerBaseInfo();
        this.Data.Deserialize(iData);
    }
}

public class RNet_Spirit : IByteArraySerialize
{
    /// <summary>
    /// CategoryAttribute places each of these properties under the "Base" group in a property grid.
    /// The wire order comes only from the methods below.
    /// </summary>
    [DescriptionAttribute("戰意"), CategoryAttribute("Base")]
    public byte Fire_Spi { get; set; }

    [DescriptionAttribute("毅力"), CategoryAttribute("Base")]
    public byte Earth_Spi { get; set; }

    [DescriptionAttribute("集中"), CategoryAttribute("Base")]
    public byte Wind_Spi { get; set; }

    [DescriptionAttribute("根性"), CategoryAttribute("Base")]
    public byte Water_Spi { get; set; }

    [DescriptionAttribute("戰意值"), CategoryAttribute("Base")]
    public int Fire_Exp { get; set; }

    [DescriptionAttribute("毅力值"), CategoryAttribute("Base")]
    public int Earth_Exp { get; set; }

    [DescriptionAttribute("集中值"), CategoryAttribute("Base")]
    public int Wind_Exp { get; set; }

    [DescriptionAttribute("根性值"), CategoryAttribute("Base")]
    public int Water_Exp { get; set; }

    public void Serialize(ByteArrayBuffer iData)
    {
        // All four byte values are written first, then all four ints, not one byte-int pair per
        // element. A reader that read pairs would misread everything after the first value.
        iData.WriteByte(this.Fire_Spi);
        iData.WriteByte(this.Earth_Spi);
        iData.WriteByte(this.Wind_Spi);
        iData.WriteByte(this.Water_Spi);
        iData.WriteInt(this.Fire_Exp);
        iData.WriteInt(this.Earth_Exp);
        iData.WriteInt(this.Wind_Exp);
        iData.WriteInt(this.Water_Exp);
    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        this.Fire_Spi = iData.ReadByte();
        this.Earth_Spi = iData.ReadByte();
        this.Wind_Spi = iData.ReadByte();
        this.Water_Spi = iData.ReadByte();
        this.Fire_Exp = iData.ReadInt();
        this.Earth_Exp = iData.ReadInt();
        this.Wind_Exp = iData.ReadInt();
        this.Water_Exp = iData.ReadInt();
    }
}

public class RNet_Talk : IByteArraySerialize
{
    public int PID;
    public string Nick;
    public ushort Lv;
    public DateTime Time;
    public string Msg;

    public void Serialize(ByteArrayBuffer iData)
    {
        // PID, Nick, Lv, Time and Msg are read back in this same order. The two strings use the
        // byte-suffixed pair of methods.
        iData.WriteInt(this.PID);
        iData.WriteStringByByte(this.Nick);
        iData.WriteUShort(this.Lv);
        iData.WriteDateTime(this.Time);
        iData.WriteStringByByte(this.Msg);
    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        this.PID = iData.ReadInt();
        this.Nick = iData.ReadStringByByte();
        this.Lv = iData.ReadUShort();
        this.Time = iData.ReadDateTime();
        this.Msg = iData.ReadStringByByte();
    }
}

public class RNet_TalkS : IByteArraySerialize
{
    public RNet_Talk[] Data;

    public void Serialize(ByteArrayBuffer iData)
    {
        // The list length is sent as one byte, so at most 255 messages fit. A larger array wraps
        // the count, while all messages are still written.
        iData.WriteByte((byte)this.Data.Length);
        for (int i = 0; i < this.Data.Length; ++i)
        {
            this.Data[i].Serialize(iData);
        }
    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        // A count of zero gives an empty array and reads nothing more for this list.
        byte Loop = iData.ReadByte();
        this.Data = new RNet_Talk[Loop];
        for (int i = 0; i < this.Data.Length; ++i)
        {
            this.Data[i] = new RNet_Talk();
            this.Data[i].Deserialize(iData);
        }
    }
}

public class RNet_PowerRank : IByteArraySerialize
{
    public int PID;
    public int Rank;
    public string Nick;
    public ushort Lv;
    public byte Occupation;
    public int Power;

    /// <summary>
    /// RNet_ExpRank has the same shape as this record, differing only in what the final int holds,
    /// so a mismatch between the two would go unnoticed on the wire.
    /// </summary>
    public void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteInt(this.PID);
        iData.WriteInt(this.Rank);
        iData.WriteStringByByte(this.Nick);
        iData.WriteUShort(this.Lv);
        iData.WriteByte(this.Occupation);
        iData.WriteInt(this.Power);
    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        this.PID = iData.ReadInt();
        this.Rank = iData.ReadInt();
        this.Nick = iData.ReadStringByByte();
        this.Lv = iData.ReadUShort();
        this.Occupation = iData.ReadByte();
        this.Power = iData.ReadInt();
    }
}

public class RNet_PowerRankS : IByteArraySerialize
{
    public RNet_PowerRank[] Data;

    public void Serialize(ByteArrayBuffer iData)
    {
        // Byte-sized count prefix, with the same 255-entry limit as the other ranking lists.
        iData.WriteByte((byte)this.Data.Length);
        for (int i = 0; i < this.Data.Length; ++i)
        {
            this.Data[i].Serialize(iData);
        }
    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        byte Loop = iData.ReadByte();
        this.Data = new RNet_PowerRank[Loop];
        for (int i = 0; i < this.Data.Length; ++i)
        {
            this.Data[i] = new RNet_PowerRank();
            this.Data[i].Deserialize(iData);
        }
    }
}

public class RNet_ExpRank : IByteArraySerialize
{
    public int PID;
    public int Rank;
    public string Nick;
    public ushort Lv;
    public byte Occupation;
    public int Exp;

    public void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteInt(this.PID);
        iData.WriteInt(this.Rank);
        iData.WriteStringByByte(this.Nick);
        iData.WriteUShort(this.Lv);
        iData.WriteByte(this.Occupation);
        iData.WriteInt(this.Exp);
    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        this.PID = iData.ReadInt();
        this.Rank = iData.ReadInt();
        this.Nick = iData.ReadStringByByte();
        this.Lv = iData.ReadUShort();
        this.Occupation = iData.ReadByte();
        this.Exp = iData.ReadInt();
    }
}

public class RNet_ExpRankS : IByteArraySerialize
{
    public RNet_ExpRank[] Data;

    public void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteByte((byte)this.Data.Length);
        for (int i = 0; i < this.Data.Length; ++i)
        {
            this.Data[i].Serialize(iData);
        }
    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        byte Loop = iData.ReadByte();
        this.Data = new RNet_ExpRank[Loop];
        for (int i = 0; i < this.Data.Length; ++i)
        {
            this.Data[i] = new RNet_ExpRank();
            this.Data[i].Deserialize(iData);
        }
    }
}


public class RNet_SpecPveRank : IByteArraySerialize
{
    public int PID;
    public int Rank;
    public string Nick;
    public ushort Lv;
    public byte Occupation;
    public ushort Level;
    public string Signature;

    public void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteInt(this.PID);
        iData.WriteInt(this.Rank);
        iData.WriteStringByByte(this.Nick);
        iData.WriteUShort(this.Lv);
        iData.WriteByte(this.Occupation);
        // Level is a second ushort after Occupation, and Signature is a byte-suffixed string that
        // closes the record.
        iData.WriteUShort(this.Level);
        iData.WriteStringByByte(this.Signature);
    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        this.PID = iData.ReadInt();
        this.Rank = iData.ReadInt();
        this.Nick = iData.ReadStringByByte();
        this.Lv = iData.ReadUShort();
        this.Occupation = iData.ReadByte();
        this.Level = iData.ReadUShort();
        this.Signature = iData.ReadStringByByte();
    }
}

public class RNet_SpecPveRankS : IByteArraySerialize
{
    public RNet_SpecPveRank[] Data;

    public void Serialize(ByteArrayBuffer iData)
    {
        // Each ranking wrapper follows the same pattern: a count byte followed by its entries,
        // each serialized in turn.
        iData.WriteByte((byte)this.Data.Length);
        for (int i = 0; i < this.Data.Length; ++i)
        {
            this.Data[i].Serialize(iData);
        }
    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        byte Loop = iData.ReadByte();
        this.Data = new RNet_SpecPveRank[Loop];
        for (int i = 0; i < this.Data.Length; ++i)
        {
            this.Data[i] = new RNet_SpecPveRank();
            this.Data[i].Deserialize(iData);
        }
    }
}


public class RNet_BrigadeRank : IByteArraySerialize
{
    public int ID;
    public int Rank;
    public int Lv;
    public int Exp;
    public string Name;
    public string LeaderName;
    public int LeaderGuid;
    public byte LeaderOccupation;

    public void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteInt(this.ID);
        iData.WriteInt(this.Rank);
        // Lv and Exp are ints here, whereas the player rankings send Lv as a ushort, so the two
        // kinds of ranking entry cannot share a reader.
        iData.WriteInt(this.Lv);
        iData.WriteInt(this.Exp);
        iData.WriteStringByByte(this.Name);
        iData.WriteStringByByte(this.LeaderName);
        iData.WriteInt(this.LeaderGuid);
        iData.WriteByte(this.LeaderOccupation);
    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        this.ID = iData.ReadInt();
        this.Rank = iData.ReadInt();
        this.Lv = iData.ReadInt();
        this.Exp = iData.ReadInt();
        this.Name = iData.ReadStringByByte();
        this.LeaderName = iData.ReadStringByByte();
        this.LeaderGuid = iData.ReadInt();
        this.LeaderOccupation = iData.ReadByte();
    }
}

public class RNet_BrigadeRankS : IByteArraySerialize
{
    public RNet_BrigadeRank[] Data;

    public void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteByte((byte)this.Data.Length);
        for (int i = 0; i < this.Data.Length; ++i)
        {
            this.Data[i].Serialize(iData);
        }
    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        byte Loop = iData.ReadByte();
        this.Data = new RNet_BrigadeRank[Loop];
        for (int i = 0; i < this.Data.Length; ++i)
        {
            this.Data[i] = new RNet_BrigadeRank();
            this.Data[i].Deserialize(iData);
        }
    }
}

public class RNet_ChallengeRank : IByteArraySerialize
{
    public int PID;
    public bool IsNpc;
    public int Rank;
    public string Nick;
    public ushort Lv;
    public byte Occupation;
    public int Power;

    public void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteInt(this.PID);
        // IsNpc sits between PID and Rank. RNet_ChallengeRole carries much the same data but puts
        // Rank last, so each type needs its own reader.
        iData.WriteBool(this.IsNpc);
        iData.WriteInt(this.Rank);
        iData.WriteStringByByte(this.Nick);
        iData.WriteUShort(this.Lv);
        iData.WriteByte(this.Occupation);
        iData.WriteInt(this.Power);
    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        this.PID = iData.ReadInt();
        this.IsNpc = iData.ReadBool();
        this.Rank = iData.ReadInt();
        this.Nick = iData.ReadStringByByte();
        this.Lv = iData.ReadUShort();
        this.Occupation = iData.ReadByte();
        this.Power = iData.ReadInt();
    }
}

public class RNet_ChallengeRankS : IByteArraySerialize
{
    public RNet_ChallengeRank[] Data;

    public void Serialize(ByteArrayBuffer iData)
    {
        // Count byte first, then each entry. Data must be non-null.
        iData.WriteByte((byte)this.Data.Length);
        for (int i = 0; i < this.Data.Length; ++i)
        {
            this.Data[i].Serialize(iData);
        }
    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        byte Loop = iData.ReadByte();
        this.Data = new RNet_ChallengeRank[Loop];
        for (int i = 0; i < this.Data.Length; ++i)
        {
            this.Data[i] = new RNet_ChallengeRank();
            this.Data[i].Deserialize(iData);
        }
    }
}

public class RNet_Confidential_Stage : IByteArraySerialize
{
    public ushort Stage_ID;
    public bool Win;
    public int Exp;
    public int DropID;

    public void Serialize(ByteArrayBuffer iData)
    {
        // A fixed-size record of a ushort, a bool and two ints, with no strings or lists.
        iData.WriteUShort(this.Stage_ID);
        iData.WriteBool(this.Win);
        iData.WriteInt(this.Exp);
        iData.WriteInt(this.DropID);
    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        this.Stage_ID = iData.ReadUShort();
        this.Win = iData.ReadBool();
        this.Exp = iData.ReadInt();
        this.DropID = iData.ReadInt();
    }
}
public class RNet_Confidential : IByteArraySerialize
{
    public RNet_Confidential_Stage[] Stage;

    public void Serialize(ByteArrayBuffer iData)
    {
        // Stage count is one byte. Zero stages writes just the byte.
        iData.WriteByte((byte)this.Stage.Length);
        for (int i = 0; i < this.Stage.Length; ++i)
        {
            this.Stage[i].Serialize(iData);
        }
    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        byte Loop = iData.ReadByte();
        this.Stage = new RNet_Confidential_Stage[Loop];
        for (int i = 0; i < this.Stage.Length; ++i)
        {
            this.Stage[i] = new RNet_Confidential_Stage();
            this.Stage[i].Deserialize(iData);
        }
    }
}


public class RNet_SystemMail : IByteArraySerialize
{
    public int ROWID;
    public bool IsNew;
    public int GUID;
    public int SendID;
    public string SendNick;
    public string Title;
    public string Text;
    public DateTime Time;
    /// <summary>
    /// Kind decides which one of the attachment fields below goes onto the wire, and it is written
    /// before them so the reader can choose.
    /// </summary>
    public byte Kind;
    //各式內容自已實作
    public DataType.RMail_Reward Reward;
    public DataType.RMail_Report Report;
    public DataType.RMail_Quest Quest;
    public DataType.RMail_WebLink WebLink;

    public void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteInt(this.ROWID);
        iData.WriteBool(this.IsNew);
        iData.WriteInt(this.GUID);
        iData.WriteInt(this.SendID);
        iData.WriteStringByByte(this.SendNick);
        // Title and Text use the UShort-suffixed string writer, while SendNick uses the Byte one.
        // Deserialize pairs each field with the same variant.
        iData.WriteStringByUShort(this.Title);
        iData.WriteStringByUShort(this.Text);
        iData.WriteDateTime(this.Time);
        iData.WriteByte(this.Kind);
        // Only kinds 2 through 5 add an attachment, and any other Kind ends the record right after
        // the Kind byte. For Kind 3 only Report is written, and the other three fields are skipped
        // whatever they hold. The field for the chosen kind must be non-null.
        switch (this.Kind)
        {
            case 2:
                this.Reward.Serialize(iData);
                break;
            case 3:
                this.Report.Serialize(iData);
                break;
            case 4:
                this.Quest.Serialize(iData);
                break;
            case 5:
                this.WebLink.Serialize(iData);
                break;
        }
    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        this.ROWID = iData.ReadInt();
        this.IsNew = iData.ReadBool();
        this.GUID = iData.ReadInt();
        this.SendID = iData.ReadInt();
        this.SendNick = iData.ReadStringByByte();
        this.Title = iData.ReadStringByUShort();
        this.Text = iData.ReadStringByUShort();
        this.Time = iData.ReadDateTime();
        this.Kind = iData.ReadByte();
        // Mirrors the writer. For a Kind outside 2 to 5 nothing more is read, and the attachment
        // fields keep their prior values, which are null on a freshly created instance like the
        // ones RNet_SystemMailS builds.
        switch (this.Kind)
        {
            case 2:
                this.Reward = new DataType.RMail_Reward();
                this.Reward.Deserialize(iData);
                break;
            case 3:
                this.Report = new DataType.RMail_Report();
                this.Report.Deserialize(iData);
                break;
            case 4:
                this.Quest = new DataType.RMail_Quest();
                this.Quest.Deserialize(iData);
                break;
            case 5:
                this.WebLink = new DataType.RMail_WebLink();
                this.WebLink.Deserialize(iData);
                break;
        }
    }
}

public class RNet_SystemMailS : IByteArraySerialize
{
    public RNet_SystemMail[] MailS;

    public void Serialize(ByteArrayBuffer iData)
    {
        // Because each mail's size depends on its Kind, the reader must parse each mail completely
        // before the next one begins.
        iData.WriteByte((byte)this.MailS.Length);
        for (int i = 0; i < this.MailS.Length; ++i)
        {
            this.MailS[i].Serialize(iData);
        }
    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        byte Loop = iData.ReadByte();
        this.MailS = new RNet_SystemMail[Loop];
        for (int i = 0; i < this.MailS.Length; ++i)
        {
            this.MailS[i] = new RNet_SystemMail();
            this.MailS[i].Deserialize(iData);
        }
    }
}


public class RNet_Friend : IByteArraySerialize
{
    public byte Ind;
    public int ID;
    public ushort Lv;
    public string Nick;
    public DateTime Time;
    public byte Occupation;

    public void Serialize(ByteArrayBuffer iData)
    {
        // Ind, ID, Lv, Nick, Time and Occupation are read back in exactly this order.
        iData.WriteByte(this.Ind);
        iData.WriteInt(this.ID);
        iData.WriteUShort(this.Lv);
        iData.WriteStringByByte(this.Nick);
        iData.WriteDateTime(this.Time);
        iData.WriteByte(this.Occupation);

    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        this.Ind = iData.ReadByte();
        this.ID = iData.ReadInt();
        this.Lv = iData.ReadUShort();
        this.Nick = iData.ReadStringByByte();
        this.Time = iData.ReadDateTime();
        this.Occupation = iData.ReadByte();
    }
}

public class RNet_FriendS : IByteArraySerialize
{
    public RNet_Friend[] DataS;
    public RNet_Friend[] ApplyS;

    public void Serialize(ByteArrayBuffer iData)
    {
        // DataS is written first, then ApplyS, each with its own byte count. Both arrays must be
        // non-null, even when empty.
        iData.WriteByte((byte)this.DataS.Length);
        for (int i = 0; i < this.DataS.Length; ++i)
        {
            this.DataS[i].Serialize(iData);
        }
        iData.WriteByte((byte)this.ApplyS.Length);
        for (int i = 0; i < this.ApplyS.Length; ++i)
        {
            this.ApplyS[i].Serialize(iData);
        }
    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        byte Loop = 0;
        Loop = iData.ReadByte();
        this.DataS = new RNet_Friend[Loop];
        for (int i = 0; i < this.DataS.Length; ++i)
        {
            this.DataS[i] = new RNet_Friend();
            this.DataS[i].Deserialize(iData);
        }
        // The second count is read only after every DataS entry has been consumed, so it sits
        // right after the last friend record.
        Loop = iData.ReadByte();
        this.ApplyS = new RNet_Friend[Loop];
        for (int i = 0; i < this.ApplyS.Length; ++i)
        {
            this.ApplyS[i] = new RNet_Friend();
            this.ApplyS[i].Deserialize(iData);
        }
    }
}

public class RNet_ChallengeRole : IByteArraySerialize
{
    public byte Ind;
    public int ID;
    public bool IsNpc;
    public ushort Lv;
    public string Nick;
    public byte Occupation;
    public int Power;
    public int Rank;

    public void Serialize(ByteArrayBuffer iData)
    {
        // Rank is the last field here, unlike RNet_ChallengeRank, and Ind leads the record.
        iData.WriteByte(this.Ind);
        iData.WriteInt(this.ID);
        iData.WriteBool(this.IsNpc);
        iData.WriteUShort(this.Lv);
        iData.WriteStringByByte(this.Nick);
        iData.WriteByte(this.Occupation);
        iData.WriteInt(this.Power);
        iData.WriteInt(this.Rank);
    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        this.Ind = iData.ReadByte();
        this.ID = iData.ReadInt();
        this.IsNpc = iData.ReadBool();
        this.Lv = iData.ReadUShort();
        this.Nick = iData.ReadStringByByte();
        this.Occupation = iData.ReadByte();
        this.Power = iData.ReadInt();
        this.Rank = iData.ReadInt();

    }
}

public class RNet_ChallengeRoleS : IByteArraySerialize
{
    /// <summary>
    /// SelfRank is written before the role list and read back first.
    /// </summary>
    public int SelfRank;
    public RNet_ChallengeRole[] DataS;
    public DateTime CoolDown;

    public void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteInt(this.SelfRank);
        iData.WriteByte((byte)this.DataS.Length);
        for (int i = 0; i < this.DataS.Length; ++i)
        {
            this.DataS[i].Serialize(iData);
        }
        // CoolDown follows the role list, so the reader reaches it only after parsing every role.
        // Its position therefore shifts with the list length.
        iData.WriteDateTime(this.CoolDown);
    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        this.SelfRank = iData.ReadInt();
        // With a count of zero, the DateTime is read directly after the count byte.
        byte Loop = 0;
        Loop = iData.ReadByte();
        this.DataS = new RNet_ChallengeRole[Loop];
        for (int i = 0; i < this.DataS.Length; ++i)
        {
            this.DataS[i] = new RNet_ChallengeRole();
            this.DataS[i].Deserialize(iData);
        }
        this.CoolDown = iData.ReadDateTime();
    }
}
