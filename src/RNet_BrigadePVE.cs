/*
 * Defines three brigade PVE records: a member entry, a list of members behind a one-byte count,
 * and a map and boss status record. Each type's Serialize and Deserialize touch their fields in
 * the same order. RNet_BrigadePVE_Sort builds its entries by calling
 * RNet_BrigadePVE_Member.Deserialize once per counted element.
 */
using CGEngine.Memory;

public class RNet_BrigadePVE_Member : IByteArraySerialize
{
    public int ID;
    public ushort Lv;
    public byte Occupation;
    public string Nick;
    public int AtkPveBoss;
    public string Signature;

    #region IByteArraySerialize 成员

    /// <summary>
    /// Nick and Signature are written with WriteStringByByte and must be read back with
    /// ReadStringByByte at the same positions, or every later field shifts.
    /// </summary>
    public void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteInt(ID);
        iData.WriteUShort(Lv);
        iData.WriteByte(Occupation);
        iData.WriteStringByByte(Nick);
        iData.WriteInt(AtkPveBoss);
        iData.WriteStringByByte(Signature);
    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        ID = iData.ReadInt();
        Lv = iData.ReadUShort();
        Occupation = iData.ReadByte();
        Nick = iData.ReadStringByByte();
        AtkPveBoss = iData.ReadInt();
        Signature = iData.ReadStringByByte();
    }

    #endregion
}

public class RNet_BrigadePVE_Sort : IByteArraySerialize
{
    public RNet_BrigadePVE_Member[] MemberS;

    #region IByteArraySerialize 成员

    public void Serialize(ByteArrayBuffer iData)
    {
        // MemberS must be assigned before writing. Its length is cast to byte, so at most 255
        // members round-trip.
        iData.WriteByte((byte)MemberS.Length);

        for (int i = 0; i < MemberS.Length; i++)
            MemberS[i].Serialize(iData);
    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        // A zero count gives an empty array, not null.
        byte count = iData.ReadByte();
        MemberS = new RNet_BrigadePVE_Member[count];
        for (int i = 0; i < MemberS.Length; i++)
        {
            MemberS[i] = new RNet_BrigadePVE_Member();
            MemberS[i].Deserialize(iData);
        }
    }

    #endregion
}

public class RNet_BrigadePVE : IByteArraySerialize
{
    public byte MaxPveMap_Lv;
    public byte PveMap_Lv;
    public ushort PveMapID;
    public int PveBossHp;
    public string BrigadeName;

    #region IByteArraySerialize 成员

    public void Serialize(ByteArrayBuffer iData)
    {
        // MaxPveMap_Lv comes before PveMap_Lv. Both are single bytes, so swapping them on one side
        // would not fail; it would silently exchange the two values.
        iData.WriteByte(MaxPveMap_Lv);
        iData.WriteByte(PveMap_Lv);
        iData.WriteUShort(PveMapID);
        iData.WriteInt(PveBossHp);
        iData.WriteStringByByte(BrigadeName);
    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        MaxPveMap_Lv = iData.ReadByte();
        PveMap_Lv = iData.ReadByte();
        PveMapID = iData.ReadUShort();
        PveBossHp = iData.ReadInt();
        BrigadeName = iData.ReadStringByByte();
    }




    #endregion
}
