/*
 * Defines gift packages and their contents and reads and writes them through ByteArrayBuffer.
 * GiftMgr holds every package in a static dictionary keyed by serial number. A TGift is written as
 * its serial number, two strings, a one-byte item count, and then each item as a one-byte kind
 * code followed by that item's own fields. TGift.DeserializeItem and TGift.SerializeItem hold the
 * mapping between kind codes and item classes, and the two must stay in step. GiftMgr.Init must
 * run before any other GiftMgr member, because its constructor creates the dictionary.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CGEngine.Memory;
using System.ComponentModel;

/// <summary>
/// Base for every gift item. Both methods read and write nothing, so a subclass that does not
/// override them has no payload beyond its kind byte.
/// </summary>
[TypeConverter(typeof(TBase))]
[Description("Expand to see the spelling options for the application.")]
public class TBase : IDataFlow
{
    public TBase()
    {

    }
    public virtual void Deserialize(ByteArrayBuffer iData)
    {

    }
    
    public virtual void Serialize(ByteArrayBuffer iData)
    {

    }
}

/// <summary>
/// Shared shape for the plain-amount items: a single int Num, read with ReadInt and written with
/// WriteInt. Its subclasses add no fields, so in the stream they differ only by the kind byte that
/// TGift writes before them.
/// </summary>
[Description("Expand to see the spelling options for the application.")]
[TypeConverter(typeof(TNum))]
public class TNum : TBase
{
    public TNum()
    {

    }

    [Description("數量")]
    public int Num { get; set; }

    public override void Deserialize(ByteArrayBuffer iData)
    {
        Num = iData.ReadInt();
    }

    public override void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteInt(Num);
    }
}

[Description("虛點")]
public class TGiftVirtualCash : TNum
{
    public TGiftVirtualCash()
    {

    }
}

[Description("遊戲幣")]
public class TGiftGameGold : TNum
{
    public TGiftGameGold()
    {

    }
}

[Description("經驗值")]
public class TGiftExp : TNum
{
    public TGiftExp()
    {

    }
}

[Description("聲望值")]
public class TGiftReputation : TNum
{
    public TGiftReputation()
    {

    }
}

[Description("貢獻值")]
public class TGiftContribution : TNum
{
    public TGiftContribution()
    {

    }
}

[Description("榮譽值")]
public class TGiftHonor : TNum
{
    public TGiftHonor()
    {

    }
}

[Description("材料數")]
public class TGiftMaterial : TNum
{
    public TGiftMaterial()
    {

    }
}


public class TGiftSkillBook : TBase
{
    public TGiftSkillBook()
    {

    }

    [Description("技能書能Lv")]
    public Byte Lv { get; set; }

    [Description("技能書數量")]
    public Byte Num { get; set; }

    /// <summary>
    /// Reads Lv and then Num, one byte each, in the same order Serialize writes them.
    /// </summary>
    public override void Deserialize(ByteArrayBuffer iData)
    {
        Lv = iData.ReadByte();
        Num = iData.ReadByte();
    }

    public override void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteByte(Lv);
        iData.WriteByte(Num);
    }
}

public class TGiftItem : TBase
{
    public TGiftItem()
    {

    }

    [Description("道具ID")]
    public int ID { get; set; }

    [Description("道具數量")]
    public int Num { get; set; }

    /// <summary>
    /// Reads ID and then Num, both as ints, mirrored by Serialize.
    /// </summary>
    public override void Deserialize(ByteArrayBuffer iData)
    {
        ID = iData.ReadInt();
        Num = iData.ReadInt();
    }

    public override void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteInt(ID);
        iData.WriteInt(Num);
    }
}

public class TGiftEQ : TBase
{
    public TGiftEQ()
    {

    }

    [Description("裝備ID")]
    public int ID { get; set; }

    /// <summary>
    /// The payload is only the equipment ID.
    /// </summary>
    public override void Deserialize(ByteArrayBuffer iData)
    {
        ID = iData.ReadInt();
    }

    public override void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteInt(ID);
    }
}


[DefaultProperty("客製化裝備")]
public class TGiftCustomEQ : TBase
{
    /// <summary>
    /// Sub_Para starts with four entries, so a new object can be serialized without setting it
    /// first.
    /// </summary>
    public TGiftCustomEQ()
    {
        Sub_Para = new UInt16[4];
    }

    [Description("裝備ID")]
    public int ID { get; set; }

    [Description("顏色 0=白色 1=綠色 2=藍色 3=紫色 4=橙色")]
    public Byte Color { get; set; }

    [Description("主屬性1")]
    public UInt16 Main_p1 { get; set; }

    [Description("主屬性2")]
    public UInt16 Main_p2 { get; set; }

    [Description("副屬性 順序str dex tac def")]
    public UInt16[] Sub_Para { get; set; }

    [Description("神器屬性 0:未開 1:開啟屬性1 2:開啟屬性2 3:開啟屬性1&2")]
    public Byte Elit_Kind { get; set; }


    /// <summary>
    /// Reads ID, Color, the two main values, exactly four Sub_Para values and then Elit_Kind.
    /// Sub_Para is replaced with a new four-entry array.
    /// </summary>
    public override void Deserialize(ByteArrayBuffer iData)
    {
        ID = iData.ReadInt();
        Color = iData.ReadByte();
        Main_p1 = iData.ReadUShort();
        Main_p2 = iData.ReadUShort();

        Sub_Para = new UInt16[4];

        for (int i = 0; i < Sub_Para.Length; i++)
        {
            Sub_Para[i] = iData.ReadUShort();
        }

        Elit_Kind = iData.ReadByte();

    }

    /// <summary>
    /// Writes every entry of Sub_Para, while Deserialize always reads four. The array must
    /// therefore hold exactly four values for the bytes to read back correctly.
    /// </summary>
    public override void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteInt(ID);
        iData.WriteByte(Color);
        iData.WriteUShort(Main_p1);
        iData.WriteUShort(Main_p2);

        for (int i = 0; i < Sub_Para.Length; i++)
        {
            iData.WriteUShort(Sub_Para[i]);
        }

        iData.WriteByte(Elit_Kind);
    }
}

[Description("隨機等級裝備")]
public class TGiftRoleLvEQ : TBase
{
    public TGiftRoleLvEQ()
    {

    }

    [Description("裝備位置")]
    public Byte Kind { get; set; }

    [Description("最低等級  0.依玩家等級")]
    public UInt16 MinLv { get; set; }

    [Description("最高等級  0.依玩家等級")]
    public UInt16 MaxLv { get; set; }

    [Description("顏色 0=白色 1=綠色 2=藍色 3=紫色 4=橙色")]
    public Byte Color { get; set; }

    [Description("神器屬性 0:未開 1:開啟屬性1 2:開啟屬性2 3:開啟屬性1&2")]
    public Byte Elit_Kind { get; set; }

    /// <summary>
    /// The field order Kind, MinLv, MaxLv, Color, Elit_Kind matches Serialize below; changing only
    /// one side misaligns every later item.
    /// </summary>
    public override void Deserialize(ByteArrayBuffer iData)
    {
        Kind = iData.ReadByte();
        MinLv = iData.ReadUShort();
        MaxLv = iData.ReadUShort();
        Color = iData.ReadByte();
        Elit_Kind = iData.ReadByte();
    }

    public override void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteByte(Kind);
        iData.WriteUShort(MinLv);
        iData.WriteUShort(MaxLv);
        iData.WriteByte(Color);
        iData.WriteByte(Elit_Kind);
    }
}


[Description("寶箱機率")]
public class TGiftBox : TBase
{
    /// <summary>
    /// Ratio always has ten slots, and any slot left unset stays 0.
    /// </summary>
    public TGiftBox()
    {
        Ratio = new int[10];

        
    }

    [Description("要填寶箱時，在Item最後新增\"10.寶箱機率\"項目，在該處從上往下填對應Item的機率，原則用萬分率，總和為1萬。一定要填在所有Item最後面。")]
    public int[] Ratio { get; set; }


    /// <summary>
    /// Reads every ratio the stream declares, so the read position stays correct, but keeps only
    /// the first ten. For example, a count of 12 reads twelve ints and drops the last two. A count
    /// of 3 fills Ratio[0] to Ratio[2] and leaves the other slots as they were.
    /// </summary>
    public override void Deserialize(ByteArrayBuffer iData)
    {
        Byte count = iData.ReadByte();

        Byte kept = (Byte)Math.Min(count, Ratio.Length);

        for (int i = 0; i < count; i++)
        {
            int value = iData.ReadInt();
            if (i < kept)
            {
                Ratio[i] = value;
            }
        }
    }

    /// <summary>
    /// Always writes all ten ratios, with ten as the count, whatever count was read.
    /// </summary>
    public override void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteByte((Byte)Ratio.Length);
        for (int i = 0; i < Ratio.Length; i++)
        {
            iData.WriteInt(Ratio[i]);
        }
    }
}


/// <summary>
/// Carries no payload: in the stream this item is only its kind byte, 15.
/// </summary>
[Description("寶箱機率")]
public class TGiftOccupationBox : TBase
{
    public TGiftOccupationBox()
    {


    }

    public override void Deserialize(ByteArrayBuffer iData)
    {
    }

    public override void Serialize(ByteArrayBuffer iData)
    {
    }
}

[Description("精神戰力值")]
public class TGiftSpirit : TBase
{
    public TGiftSpirit()
    {
    }

    [Description("戰意值")]
    public int Fire_Exp { get; set; }

    [Description("毅力值")]
    public int Earth_Exp { get; set; }

    [Description("集中值")]
    public int Wind_Exp { get; set; }

    [Description("根性值")]
    public int Water_Exp { get; set; }

    /// <summary>
    /// Reads Fire, Earth, Wind and Water, one int each, in the order Serialize writes them.
    /// </summary>
    public override void Deserialize(ByteArrayBuffer iData)
    {
        Fire_Exp = iData.ReadInt();
        Earth_Exp = iData.ReadInt();
        Wind_Exp = iData.ReadInt();
        Water_Exp = iData.ReadInt();
    }

    public override void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteInt(Fire_Exp);
        iData.WriteInt(Earth_Exp);
        iData.WriteInt(Wind_Exp);
        iData.WriteInt(Water_Exp);
    }
}

[Description("時裝碎片")]
public class TGiftFashionChip : TBase
{
    public TGiftFashionChip()
    {
    }

    [Description("碎片種類（0..4）")]
    public byte Kind { get; set; }

    [Description("碎片數量")]
    public Int32 Num { get; set; }

    /// <summary>
    /// Reads Kind with ReadByte and Num with ReadInt, in the same order Serialize writes them.
    /// </summary>
    public override void Deserialize(ByteArrayBuffer iData)
    {
        Kind = iData.ReadByte();
        Num = iData.ReadInt();
    }

    public override void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteByte(Kind);
        iData.WriteInt(Num);
    }
}

/// <summary>
/// A gift package made of a serial number, a note, a description and an ordered list of items;
/// GiftMgr keys it by SerialNo.
/// </summary>
[TypeConverter(typeof(ExpandableObjectConverter))]
public class TGift : TBase
{
    /// <summary>
    /// Backing list for Item. Its order is the order in which items are written and read.
    /// </summary>
    public List<TBase> _Item;

    public TGift()
    {
        _Item = new List<TBase>();
    }

    [Description("禮包流水號")]
    public Int32 SerialNo { get; set; }

    [Description("禮包備註")]
    public string Note { get; set; }

    [Description("禮包說明")]
    public string Desc { get; set; }

    [Description("禮包內容")]
    public TBase[] Item
    {
        // Returns a copy, so changing the returned array does not change the package.
        get 
        {
            return _Item.ToArray();
        }
        // Replaces the whole contents with the given array's elements, in order.
        set
        { 
            _Item.Clear();

            for (int i = 0; i < value.Length; i++ )
            {
                _Item.Add(value[i]);
            }
        }
    }

    /// <summary>
    /// Reads the kind byte, creates the matching item class, then lets that item read its own
    /// fields. Kind 0 and any code above 16 throw, which stops the whole package from loading.
    /// </summary>
    public static TBase DeserializeItem(ByteArrayBuffer iData)
    {
        TBase item;
        byte kind = iData.ReadByte();

        switch (kind)
        {
            case 1:
                item = new TGiftVirtualCash();
                break;
            case 2:
                item = new TGiftGameGold();
                break;
            case 3:
                item = new TGiftExp();
                break;
            case 4:
                item = new TGiftItem();
                break;
            case 5:
                item = new TGiftEQ();
                break;
            case 6:
                item = new TGiftCustomEQ();
                break;
            case 7:
                item = new TGiftRoleLvEQ();
                break;
            case 8:
                item = new TGiftReputation();
                break;
            case 9:
                item = new TGiftSkillBook();
                break;
            case 10:
                item = new TGiftBox();
                break;
            case 11:
                item = new TGiftContribution();
                break;
            case 12:
                item = new TGiftHonor();
                break;
            case 13:
                item = new TGiftMaterial();
                break;
            case 14:
                item = new TGiftSpirit();
                break;
            case 15:
                item = new TGiftOccupationBox();
                break;
            case 16:
                item = new TGiftFashionChip();
                break;
            default:
                throw new Exception("禮包資料有問題");
        }

        item.Deserialize(iData);

        return item;
    }

    /// <summary>
    /// Picks the kind code from the item's runtime type. Each item class derives directly from TNum
    /// or TBase, so no check shadows another. A plain TNum or TBase instance has no code and
    /// throws. The code is written before the item's payload, matching DeserializeItem.
    /// </summary>
    public static void SerializeItem(ByteArrayBuffer iData, TBase item)
    {
        Byte kind = 0;

        if (item is TGiftVirtualCash)
        {
            kind = 1;
        }
        else if (item is TGiftGameGold)
        {
            kind = 2;
        }
        else if (item is TGiftExp)
        {
            kind = 3;
        }
        else if (item is TGiftItem)
        {
            kind = 4;
        }
        else if (item is TGiftEQ)
        {
            kind = 5;
        }
        else if (item is TGiftCustomEQ)
        {
            kind = 6;
        }
        else if (item is TGiftRoleLvEQ)
        {
            kind = 7;
        }
        else if (item is TGiftReputation)
        {
            kind = 8;
        }
        else if (item is TGiftSkillBook)
        {
            kind = 9;
        }
        else if (item is TGiftBox)
        {
            kind = 10;
        }
        else if (item is TGiftContribution)
        {
            kind = 11;
        }
        else if (item is TGiftHonor)
        {
            kind = 12;
        }
        else if (item is TGiftMaterial)
        {
            kind = 13;
        }
        else if (item is TGiftSpirit)
        {
            kind = 14;
        }
        else if (item is TGiftOccupationBox)
        {
            kind = 15;
        }
        else if (item is TGiftFashionChip)
        {
            kind = 16;
        }
        else
        {
            throw new Exception("禮包資料有問題");
        }
       
        iData.WriteByte(kind);

        item.Serialize(iData);
    }

    /// <summary>
    /// Adds the items it reads to the existing _Item list without clearing it first, so it expects
    /// a newly constructed TGift. GiftMgr.Deserialize creates one for each package.
    /// </summary>
    public override void Deserialize(ByteArrayBuffer iData)
    {
        SerialNo = iData.ReadInt();
        Note = iData.ReadStringByUShort();
        Desc = iData.ReadStringByUShort();

        Byte count = iData.ReadByte();
        for (int i = 0; i < count; i++)
        {
            TBase item = DeserializeItem(iData);
            _Item.Add(item);
        }
    }

    /// <summary>
    /// Writes the item count as one byte, matching the one-byte count Deserialize reads.
    /// </summary>
    public override void Serialize(ByteArrayBuffer iData)
    {
        TBase[] items = _Item.ToArray();

        iData.WriteInt(SerialNo);
        iData.WriteStringByUShort(Note);
        iData.WriteStringByUShort(Desc);

        iData.WriteByte((Byte)items.Length);

        for (int i = 0; i < items.Length; i++)
        {
            SerializeItem(iData, items[i]);
        }
    }
}

/// <summary>
/// Static registry of gift packages keyed by SerialNo. It also hands out serial numbers and loads
/// and saves the whole registry.
/// </summary>
public class GiftMgr
{
    private static GiftMgr _Instance;
    private static Dictionary<int, TGift> _Datas;

    private GiftMgr()
    {
        _Instance = this;

        _Datas = new Dictionary<int, TGift>();
    }

    /// <summary>
    /// Next candidate serial number; new packages are numbered from 100000 upward.
    /// </summary>
    private static int LastSerialNo = 100000;

    /// <summary>
    /// Skips any number already used as a key, returns the first free one and moves past it. For
    /// example, with 100000 and 100001 loaded and LastSerialNo at 100000, it returns 100002 and
    /// leaves LastSerialNo at 100003.
    /// </summary>
    private static int NewSerialNo()
    {
        while (_Datas.ContainsKey(LastSerialNo))
        {
            LastSerialNo++;
        }

        int serialNo = LastSerialNo;

        LastSerialNo++;

        return serialNo;
    }

    /// <summary>
    /// Empties the registry and restarts numbering at 100000, so numbers freed by a reload can be
    /// handed out again.
    /// </summary>
    private static void Clear()
    {
        _Datas.Clear();

        LastSerialNo = 100000;
    }

    public static TGift[] ToArray()
    {
        TGift[] items = new TGift[_Datas.Count];
        _Datas.Values.CopyTo(items, 0);
        return items;
    }

    /// <summary>
    /// The first call creates the single instance, which also creates _Datas. Later calls return
    /// that instance without touching loaded data.
    /// </summary>
    public static GiftMgr Init()
    {
        if (_Instance == null)
        {
            return new GiftMgr();
        }

        return _Instance;
    }

    /// <summary>
    /// Returns null for an unknown id, unlike the table lookups, which return blank rows.
    /// </summary>
    public static TGift Data(int id)
    {
        if (_Datas.ContainsKey(id))
        {
            return _Datas[id];
        }

        return null;
    }

    /// <summary>
    /// A package whose SerialNo is already registered is ignored, and the existing one stays in
    /// place.
    /// </summary>
    public static void Add(TGift item)
    {
        if (!_Datas.ContainsKey(item.SerialNo))
        {
            _Datas.Add(item.SerialNo, item);
        }
    }

    public static void Delete(int id)
    {
        if (_Datas.ContainsKey(id))
        {
            _Datas.Remove(id);
        }
    }

    /// <summary>
    /// Allocates a free serial number, registers an empty package under it and returns the package
    /// for the caller to fill.
    /// </summary>
    public static TGift NewItem()
    {
        TGift data = new TGift();

        data.SerialNo = NewSerialNo();

        Add(data);

        return data;
    }

    /// <summary>
    /// Clears the registry first, then reads a ushort package count and each package in turn. Any
    /// failure, including a SerialNo repeated within the data (Dictionary.Add throws on a duplicate
    /// key), is rethrown as Load Gift Error. Packages read before the failure stay registered.
    /// </summary>
    public static void Deserialize(ByteArrayBuffer iData)
    {
        Clear();
        
        UInt16 count = iData.ReadUShort();

        TGift[] items = new TGift[count];

        for (int i = 0; i < items.Length; i++)
        {
            items[i] = new TGift();
            try
            {
                items[i].Deserialize(iData);

                _Datas.Add(items[i].SerialNo, items[i]);
            }
            catch
            {
                throw new Exception("Load Gift Error");
            }
        }
    }

    /// <summary>
    /// Writes the count as a ushort, then each package in the dictionary's enumeration order.
    /// </summary>
    public static void Serialize(ByteArrayBuffer iData)
    {
        TGift[] items = ToArray(); 

        iData.WriteUShort((UInt16)items.Length);

        for (int i = 0; i < items.Length; i++)
        {
            items[i].Serialize(iData);
        }
    }

    /// <summary>
    /// Copies the bytes into a new ByteArrayBuffer with WriteByteS and passes it to Deserialize,
    /// which replaces everything loaded before.
    /// </summary>
    public static void LoadFile(byte[] datas)
    {
        ByteArrayBuffer byteBuffer = new ByteArrayBuffer();
        byteBuffer.WriteByteS(datas);

        Deserialize(byteBuffer);
    }
}
