/*
 * Carries one brigade summary (ID, name, level, power limit and member count) and reads or writes
 * it as a single record whose field order is the same in both directions.
 */
using CGEngine.Memory;

public class RNet_BrigadeInfoA : IByteArraySerialize
{
    public int ID;
    public string Name;
    public ushort Lv;
    public int LimitPower;
    public ushort MemberCount;

    #region IByteArraySerialize 成员

    public void Deserialize(ByteArrayBuffer iData)
    {
        ID = iData.ReadInt();
        // Name is read with ReadStringByByte, which matches WriteStringByByte in Serialize.
        Name = iData.ReadStringByByte();
        Lv = iData.ReadUShort();
        LimitPower = iData.ReadInt();
        MemberCount = iData.ReadUShort();
    }

    public void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteInt(ID);
        iData.WriteStringByByte(Name);
        iData.WriteUShort(Lv);
        iData.WriteInt(LimitPower);
        iData.WriteUShort(MemberCount);
    }

    #endregion
}
