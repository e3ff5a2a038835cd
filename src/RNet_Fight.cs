/*
 * Fight messages are written to and read from a ByteArrayBuffer as flat binary records. Each
 * Deserialize reads fields in exactly the order its Serialize writes them, with no per-field tags,
 * so the two must change together or every later field in the buffer is misread. Arrays go as a
 * one-byte count followed by the elements. Nested records (drop items, player info, RFight,
 * RItemData) call their own Serialize/Deserialize on the same buffer. Deserialize always allocates
 * new nested objects, so a record can be read into again without clearing it.
 */
using System;
using CGEngine.Memory;

// 開箱得到的物品 (ID <= 3 為貨幣種類)
public class RNet_BoxItem : IByteArraySerialize
{
    public int ID;
    public ushort Capacity;

    public void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteInt(this.ID);
        iData.WriteUShort(this.Capacity);
    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        this.ID = iData.ReadInt();
        this.Capacity = iData.ReadUShort();
    }
}

// 戰鬥掉落 (BoxKind 0 = 無箱子; IsSell = 已自動賣出)
public class RNet_DropItem : IByteArraySerialize
{
    public int ID;
    public ushort Capacity;
    public byte BoxKind;
    public bool IsSell;

    public void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteInt(this.ID);
        iData.WriteUShort(this.Capacity);
        iData.WriteByte(this.BoxKind);
        iData.WriteBool(this.IsSell);
    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        this.ID = iData.ReadInt();
        this.Capacity = iData.ReadUShort();
        this.BoxKind = iData.ReadByte();
        this.IsSell = iData.ReadBool();
    }
}

// 戰鬥結果
public class RNet_OverFight : IByteArraySerialize
{
    public bool Win;
    public int Exp;
    public int GameGold;
    public int Reputation;
    public RNet_DropItem[] DropItem;
    public byte[] OpenFail_Box;
    public DateTime NextTime;
    public DateTime ConfidentialTime;

    public void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteBool(this.Win);
        iData.WriteInt(this.Exp);
        iData.WriteInt(this.GameGold);
        iData.WriteInt(this.Reputation);
        // The count is a single byte, so DropItem and OpenFail_Box can each carry at most 255
        // entries. Both arrays must be non-null, since .Length is read directly.
        iData.WriteByte((byte)this.DropItem.Length);
        for (int i = 0; i < this.DropItem.Length; ++i)
        {
            this.DropItem[i].Serialize(iData);
        }
        iData.WriteByte((byte)this.OpenFail_Box.Length);
        iData.WriteByteS(this.OpenFail_Box);
        iData.WriteDateTime(this.NextTime);
        iData.WriteDateTime(this.ConfidentialTime);
    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        this.Win = iData.ReadBool();
        this.Exp = iData.ReadInt();
        this.GameGold = iData.ReadInt();
        this.Reputation = iData.ReadInt();
        // The one-byte count sizes the array. A count of 0 gives an empty array rather than null,
        // so callers can loop without a null check.
        this.DropItem = new RNet_DropItem[iData.ReadByte()];
        for (int i = 0; i < this.DropItem.Length; ++i)
        {
            this.DropItem[i] = new RNet_DropItem();
            this.DropItem[i].Deserialize(iData);
        }
        // The inner ReadByte runs first and supplies the length, matching the separate count byte
        // written before WriteByteS.
        this.OpenFail_Box = iData.ReadByteS(iData.ReadByte());
        this.NextTime = iData.ReadDateTime();
        this.ConfidentialTime = iData.ReadDateTime();
    }
}

// PVE 戰鬥資料: 種類, 敵人 (怪物 ID), 聯盟要塞王血量
public class RNet_FightNpc : IByteArraySerialize
{
    public byte Kind;
    public ushort[] Enemy;
    public int BrigadePve_BossHP;

    public void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteByte(this.Kind);
        // Monster IDs go as a byte count and then one ushort each. BrigadePve_BossHP is always
        // written after them, though battle_service reads it only when Kind is 6.
        iData.WriteByte((byte)this.Enemy.Length);
        for (int i = 0; i < this.Enemy.Length; ++i)
        {
            iData.WriteUShort(this.Enemy[i]);
        }
        iData.WriteInt(this.BrigadePve_BossHP);
    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        this.Kind = iData.ReadByte();
        this.Enemy = new ushort[iData.ReadByte()];
        for (int i = 0; i < this.Enemy.Length; ++i)
        {
            this.Enemy[i] = iData.ReadUShort();
        }
        this.BrigadePve_BossHP = iData.ReadInt();
    }
}

// PVP 戰鬥資料: 種類, 對手
public class RNet_FightPlayer : IByteArraySerialize
{
    public byte Kind;
    public RNet_PlayerBaseInfo Enemy;

    public void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteByte(this.Kind);
        // Enemy must be set before serializing; its layout follows the Kind byte directly.
        this.Enemy.Serialize(iData);
    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        this.Kind = iData.ReadByte();
        this.Enemy = new RNet_PlayerBaseInfo();
        this.Enemy.Deserialize(iData);
    }
}

// 戰鬥屬性
public class RNet_FightAttr : IByteArraySerialize
{
    public DataType.RFight Fight;

    public void Serialize(ByteArrayBuffer iData) { this.Fight.Serialize(iData); }

    public void Deserialize(ByteArrayBuffer iData)
    {
        this.Fight = new DataType.RFight();
        this.Fight.Deserialize(iData);
    }
}

// 戰鬥統計
public class RNet_FightStatistics : IByteArraySerialize
{
    /// <summary>
    /// Both are single bytes, so each value must fit 0 to 255.
    /// </summary>
    public byte AvgFtTime;
    public byte VictoryRatio;
    public int AvgExp;
    public int AvgGameGold;

    public void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteByte(this.AvgFtTime);
        iData.WriteByte(this.VictoryRatio);
        iData.WriteInt(this.AvgExp);
        iData.WriteInt(this.AvgGameGold);
    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        this.AvgFtTime = iData.ReadByte();
        this.VictoryRatio = iData.ReadByte();
        this.AvgExp = iData.ReadInt();
        this.AvgGameGold = iData.ReadInt();
    }
}

// 背包
public class RNet_Backpack : IByteArraySerialize
{
    public DataType.RItemData ItemData;

    public void Serialize(ByteArrayBuffer iData) { this.ItemData.Serialize(iData); }

    public void Deserialize(ByteArrayBuffer iData)
    {
        this.ItemData = new DataType.RItemData();
        this.ItemData.Deserialize(iData);
    }
}
