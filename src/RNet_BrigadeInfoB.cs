/*
 * Defines the brigade detail record and the nested records it is built from.
 * RNet_BrigadeInfoB.Deserialize reads the scalar fields first. It then hands off to
 * RNetBrigadeShop for a fixed run of six shop items. Next come three lists (builds, members,
 * skills), each prefixed by a one-byte count and filled by calling each element's own Deserialize.
 * Serialize mirrors that order, so every nested type's read and write must stay in step for the
 * outer record to line up.
 */
using System;
using CGEngine.Memory;

public class RNetBrigadeShopItem : IByteArraySerialize
{
    public int ItemID;
    public ushort Capacity;
    public int BuyCount;

    #region IByteArraySerialize 成员

    public void Deserialize(ByteArrayBuffer iData)
    {
        ItemID = iData.ReadInt();
        Capacity = iData.ReadUShort();
        BuyCount = iData.ReadInt();
    }

    public void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteInt(ItemID);
        iData.WriteUShort(Capacity);
        iData.WriteInt(BuyCount);
    }

    #endregion
}

public class RNetBrigadeShop : IByteArraySerialize
{
    /// <summary>
    /// Fixed at six slots with no count on the wire, so both sides must agree on six. A fresh
    /// instance holds six nulls until Deserialize fills them.
    /// </summary>
    public RNetBrigadeShopItem[] ItemS = new RNetBrigadeShopItem[6];

    #region IByteArraySerialize 成员

    public void Deserialize(ByteArrayBuffer iData)
    {
        for (var i = 0; i < ItemS.Length; i++)
        {
            // Each slot is replaced with a new item rather than reusing any existing one.
            ItemS[i] = new RNetBrigadeShopItem();
            ItemS[i].Deserialize(iData);
        }
    }

    /// <summary>
    /// Needs all six slots non-null; a null slot throws NullReferenceException.
    /// </summary>
    public void Serialize(ByteArrayBuffer iData)
    {
        for (var i = 0; i < ItemS.Length; i++)
            ItemS[i].Serialize(iData);
    }

    #endregion
}

public class RNetBrigadeBuild : IByteArraySerialize
{
    public byte Lv;

    #region IByteArraySerialize 成员

    public void Deserialize(ByteArrayBuffer iData)
    {
        Lv = iData.ReadByte();
    }

    public void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteByte(Lv);
    }

    #endregion
}

public class RNetBrigadeSkill : IByteArraySerialize
{
    public int ID;
    public byte Lv;

    #region IByteArraySerialize 成员

    public void Deserialize(ByteArrayBuffer iData)
    {
        ID = iData.ReadInt();
        Lv = iData.ReadByte();
    }

    public void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteInt(ID);
        iData.WriteByte(Lv);
    }

    #endregion
}

public class RNet_BrigadeMember : IByteArraySerialize
{
    public ushort Ind;
    public int ID;
    public string Nick;
    public byte Rank;
    public byte Order;
    public int T_Contribution;
    public ushort Lv;
    public int Power;
    public System.DateTime LogoutTime;

    #region IByteArraySerialize 成员

    public void Deserialize(ByteArrayBuffer iData)
    {
        Ind = iData.ReadUShort();
        ID = iData.ReadInt();
        Nick = iData.ReadStringByByte();
        Rank = iData.ReadByte();
        Order = iData.ReadByte();
        T_Contribution = iData.ReadInt();
        Lv = iData.ReadUShort();
        Power = iData.ReadInt();
        // LogoutTime is the last value of a member record, read with ReadDateTime to match
        // WriteDateTime.
        LogoutTime = iData.ReadDateTime();
    }

    public void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteUShort(Ind);
        iData.WriteInt(ID);
        iData.WriteStringByByte(Nick);
        iData.WriteByte(Rank);
        iData.WriteByte(Order);
        iData.WriteInt(T_Contribution);
        iData.WriteUShort(Lv);
        iData.WriteInt(Power);
        iData.WriteDateTime(LogoutTime);
    }

    #endregion
}


public class RNet_BrigadeInfoB : IByteArraySerialize
{
    public int ID;
    public string Name;
    public string Bulletin;
    public ushort Lv;
    public int Exp;
    public int LimitPower;
    public int Gold;

    /// <summary>
    /// Shop and the three arrays stay null until Deserialize runs. Serialize dereferences all four,
    /// so they must be assigned before writing.
    /// </summary>
    public RNetBrigadeShop Shop;
    public RNetBrigadeBuild[] BuildS;
    public RNet_BrigadeMember[] MemberS;
    public RNetBrigadeSkill[] SkillS;

    #region IByteArraySerialize 成员

    public void Deserialize(ByteArrayBuffer iData)
    {
        ID = iData.ReadInt();
        Name = iData.ReadStringByByte();
        Bulletin = iData.ReadStringByByte();
        Lv = iData.ReadUShort();
        Exp = iData.ReadInt();
        LimitPower = iData.ReadInt();
        Gold = iData.ReadInt();

        Shop = new RNetBrigadeShop();
        Shop.Deserialize(iData);

        // The count is one byte, so each list holds at most 255 entries. A count of zero yields an
        // empty array and the loop reads nothing.
        byte count = iData.ReadByte();
        BuildS = new RNetBrigadeBuild[count];
        for (var i = 0; i < BuildS.Length; i++)
        {
            BuildS[i] = new RNetBrigadeBuild();
            BuildS[i].Deserialize(iData);
        }

        // The same count variable is reused for members and then for skills.
        count = iData.ReadByte();
        MemberS = new RNet_BrigadeMember[count];
        for (var i = 0; i < MemberS.Length; i++)
        {
            MemberS[i] = new RNet_BrigadeMember();
            MemberS[i].Deserialize(iData);
        }

        count = iData.ReadByte();
        SkillS = new RNetBrigadeSkill[count];
        for (var i = 0; i < SkillS.Length; i++)
        {
            SkillS[i] = new RNetBrigadeSkill();
            SkillS[i].Deserialize(iData);
        }
    }

    public void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteInt(ID);
        iData.WriteStringByByte(Name);
        iData.WriteStringByByte(Bulletin);
        iData.WriteUShort(Lv);
        iData.WriteInt(Exp);
        iData.WriteInt(LimitPower);
        iData.WriteInt(Gold);

        Shop.Serialize(iData);

        // The byte cast keeps only the low eight bits. A 256-element array would write a count of
        // 0 while still writing all 256 elements, and the reader would then fall out of step.
        iData.WriteByte((byte)BuildS.Length);
        for (var i = 0; i < BuildS.Length; i++)
            BuildS[i].Serialize(iData);

        iData.WriteByte((byte)MemberS.Length);
        for (var i = 0; i < MemberS.Length; i++)
            MemberS[i].Serialize(iData);

        iData.WriteByte((byte)SkillS.Length);
        for (var i = 0; i < SkillS.Length; i++)
            SkillS[i].Serialize(iData);
    }
    #endregion
}
