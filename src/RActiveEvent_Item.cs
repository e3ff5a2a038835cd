/*
 * Serializes server events whose body can be any of ten event kinds. RActiveEvent_Item writes the
 * start and end times, then a one-byte kind code equal to the body type's index in _Kinds, then
 * the body. Reading reverses this and builds the body with Activator from that code. Most bodies
 * extend TAE_Base, which supplies Title and Text and the count-prefixed array helpers WriteS and
 * ReadS.
 */
using System;
using CGEngine.Memory;

// 伺服器活動: 起迄時間 + 一種 TAE_ 活動內容 (前置 1 byte 種類)
public class RActiveEvent_Item : IByteArraySerialize
{
    public DateTime StartDate;
    public DateTime EndDate;
    public IByteArraySerialize Item;

    /// <summary>
    /// The position in this array is the wire code, so inserting or reordering entries changes the
    /// meaning of existing data; new kinds go at the end. Activator needs every listed type to have
    /// a public parameterless constructor.
    /// </summary>
    static readonly Type[] _Kinds = {
        typeof(TAE_Add), typeof(TAE_FristAddCash), typeof(TAE_Vip), typeof(TAE_MonthCard), typeof(TAE_LvUpGo),
        typeof(TAE_FullCash), typeof(TAE_CashDay), typeof(TAE_LvUpFund), typeof(TAE_FristBuyCash), typeof(TAE_BuyElit),
    };

    public void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteDateTime(StartDate);
        iData.WriteDateTime(EndDate);
        // GetType gives the exact runtime type, so a TAE_MonthCard is written as 3 even though it
        // derives from TAE_FristAddCash at 1. Item must be one of the listed types: otherwise
        // IndexOf returns -1, the cast writes it as 255, and reading that code back indexes past
        // the ten entries.
        iData.WriteByte((byte)Array.IndexOf(_Kinds, Item.GetType()));
        Item.Serialize(iData);
    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        StartDate = iData.ReadDateTime();
        EndDate = iData.ReadDateTime();
        // A code of 10 or more throws IndexOutOfRangeException before any body bytes are read.
        Item = (IByteArraySerialize)Activator.CreateInstance(_Kinds[iData.ReadByte()]);
        Item.Deserialize(iData);
    }
}

// 活動內容的共同欄位: 標題, 說明
public abstract class TAE_Base : IByteArraySerialize
{
    public string Title;
    public string Text;

    /// <summary>
    /// Every derived Serialize calls this first, and every derived Deserialize calls
    /// base.Deserialize first, so Title and Text always lead the body. The ByByte and ByUShort
    /// string forms must be paired the same way on both sides.
    /// </summary>
    public virtual void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteStringByByte(Title);
        iData.WriteStringByUShort(Text);
    }

    public virtual void Deserialize(ByteArrayBuffer iData)
    {
        Title = iData.ReadStringByByte();
        Text = iData.ReadStringByUShort();
    }

    // 各項目 (前置 1 byte 數量)
    protected static void WriteS(ByteArrayBuffer iData, IByteArraySerialize[] s)
    {
        // The count is cast to byte, so an array may hold at most 255 entries. With 256 entries
        // the count is written as 0 while all 256 items still follow. A null array throws at
        // s.Length.
        iData.WriteByte((byte)s.Length);
        for (int i = 0; i < s.Length; i++) s[i].Serialize(iData);
    }

    protected static T[] ReadS<T>(ByteArrayBuffer iData) where T : IByteArraySerialize, new()
    {
        // The array is allocated from the count byte before any item is read, so a zero count
        // yields an empty array, not null.
        T[] s = new T[iData.ReadByte()];
        for (int i = 0; i < s.Length; i++)
        {
            s[i] = new T();
            s[i].Deserialize(iData);
        }
        return s;
    }
}

// 只有領取旗標的項目
public class RAE_Flag_Item : IByteArraySerialize
{
    /// <summary>
    /// Each empty subclass below shares this one-ushort layout and exists only to give ReadS a
    /// distinct type to create for its event.
    /// </summary>
    public ushort Flag_I;

    public void Serialize(ByteArrayBuffer iData) { iData.WriteUShort(Flag_I); }
    public void Deserialize(ByteArrayBuffer iData) { Flag_I = iData.ReadUShort(); }
}

// 折扣
public class TAE_Add : IByteArraySerialize
{
    public double Discount;

    /// <summary>
    /// The double goes out as eight raw BitConverter bytes in machine byte order, so both ends must
    /// share endianness. TAE_Add carries no Title or Text because it does not extend TAE_Base.
    /// </summary>
    public void Serialize(ByteArrayBuffer iData) { iData.Write(BitConverter.GetBytes(Discount)); }
    public void Deserialize(ByteArrayBuffer iData) { Discount = BitConverter.ToDouble(iData.ReadByteS(8), 0); }
}

// 首儲禮
public class TAE_FristAddCash : TAE_Base
{
    public int GiftNo;

    public override void Serialize(ByteArrayBuffer iData) { base.Serialize(iData); iData.WriteInt(GiftNo); }
    public override void Deserialize(ByteArrayBuffer iData) { base.Deserialize(iData); GiftNo = iData.ReadInt(); }
}

// VIP
public class TAE_Vip : TAE_Base
{
}

// 月卡
public class TAE_MonthCard : TAE_FristAddCash
{
}

// 升級禮
public class TAE_LvUpGo : TAE_Base
{
    public class RAE_LvUpGo_Item : RAE_Flag_Item { }
    public RAE_LvUpGo_Item[] Info;

    public override void Serialize(ByteArrayBuffer iData) { base.Serialize(iData); WriteS(iData, Info); }
    public override void Deserialize(ByteArrayBuffer iData) { base.Deserialize(iData); Info = ReadS<RAE_LvUpGo_Item>(iData); }
}

// 累計儲值
public class TAE_FullCash : TAE_Base
{
    public class RAE_FullCash_Item : RAE_Flag_Item { }
    public ushort Flag_T_Cash;
    public RAE_FullCash_Item[] Info;

    /// <summary>
    /// Both sides place the ushort flag between the base fields and the list.
    /// </summary>
    public override void Serialize(ByteArrayBuffer iData) { base.Serialize(iData); iData.WriteUShort(Flag_T_Cash); WriteS(iData, Info); }
    public override void Deserialize(ByteArrayBuffer iData) { base.Deserialize(iData); Flag_T_Cash = iData.ReadUShort(); Info = ReadS<RAE_FullCash_Item>(iData); }
}

// 每日儲值
public class TAE_CashDay : TAE_Base
{
    public class RAE_CashDay_Item : RAE_Flag_Item { }
    public ushort Flag_T_Point;
    public RAE_CashDay_Item[] Info;

    public override void Serialize(ByteArrayBuffer iData) { base.Serialize(iData); iData.WriteUShort(Flag_T_Point); WriteS(iData, Info); }
    public override void Deserialize(ByteArrayBuffer iData) { base.Deserialize(iData); Flag_T_Point = iData.ReadUShort(); Info = ReadS<RAE_CashDay_Item>(iData); }
}

// 成長基金
public class TAE_LvUpFund : TAE_Base
{
    public class RAE_LvUpFund_Item : RAE_Flag_Item { }
    public int Price;
    public byte VIP_Limit;
    public ushort Flag_I;
    public RAE_LvUpFund_Item[] Info;

    /// <summary>
    /// The order is base fields, Price int, VIP_Limit byte, Flag_I ushort, then the list;
    /// Deserialize mirrors it field by field.
    /// </summary>
    public override void Serialize(ByteArrayBuffer iData)
    {
        base.Serialize(iData);
        iData.WriteInt(Price);
        iData.WriteByte(VIP_Limit);
        iData.WriteUShort(Flag_I);
        WriteS(iData, Info);
    }

    public override void Deserialize(ByteArrayBuffer iData)
    {
        base.Deserialize(iData);
        Price = iData.ReadInt();
        VIP_Limit = iData.ReadByte();
        Flag_I = iData.ReadUShort();
        Info = ReadS<RAE_LvUpFund_Item>(iData);
    }
}

// 首購禮
public class TAE_FristBuyCash : TAE_Base
{
    public class RAE_FristBuyCash_Item : RAE_Flag_Item { }
    public ushort Flag_T_BuyCash;
    public ushort Flag_T_BuyTime;
    public RAE_FristBuyCash_Item[] Info;

    /// <summary>
    /// The two ushort flags go in the order BuyCash then BuyTime, matching the reads below.
    /// </summary>
    public override void Serialize(ByteArrayBuffer iData)
    {
        base.Serialize(iData);
        iData.WriteUShort(Flag_T_BuyCash);
        iData.WriteUShort(Flag_T_BuyTime);
        WriteS(iData, Info);
    }

    public override void Deserialize(ByteArrayBuffer iData)
    {
        base.Deserialize(iData);
        Flag_T_BuyCash = iData.ReadUShort();
        Flag_T_BuyTime = iData.ReadUShort();
        Info = ReadS<RAE_FristBuyCash_Item>(iData);
    }
}

// 限時精品
public class TAE_BuyElit : TAE_Base
{
    public class RAE_BuyElit_Item : IByteArraySerialize
    {
        public byte ID;
        public int GiftNo;
        public int Price;
        public ushort Flag_T;
        public int MaxTime;

        /// <summary>
        /// Each item keeps the order ID, GiftNo, Price, Flag_T, MaxTime on both sides; the list
        /// prefix comes from WriteS.
        /// </summary>
        public void Serialize(ByteArrayBuffer iData)
        {
            iData.WriteByte(ID);
            iData.WriteInt(GiftNo);
            iData.WriteInt(Price);
            iData.WriteUShort(Flag_T);
            iData.WriteInt(MaxTime);
        }

        public void Deserialize(ByteArrayBuffer iData)
        {
            ID = iData.ReadByte();
            GiftNo = iData.ReadInt();
            Price = iData.ReadInt();
            Flag_T = iData.ReadUShort();
            MaxTime = iData.ReadInt();
        }
    }
    public RAE_BuyElit_Item[] Info;

    public override void Serialize(ByteArrayBuffer iData) { base.Serialize(iData); WriteS(iData, Info); }
    public override void Deserialize(ByteArrayBuffer iData) { base.Deserialize(iData); Info = ReadS<RAE_BuyElit_Item>(iData); }
}
