/*
 * Carries a special PVE entry: level, mob ID, a byte-counted skill list, a damage byte and a fail
 * count, kept in one wire order.
 */
using CGEngine.Memory;

public class RNet_SpecPveInfo : IByteArraySerialize
{
    public ushort Level;
    public ushort MobID;
    public ushort[] Skill;
    public byte Damage;
    public int FailCount;

    public void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteUShort(Level);
        iData.WriteUShort(MobID);
        // Skill must be non-null. A list longer than 255 loses count bits in the cast and breaks
        // the reading side.
        iData.WriteByte((byte)Skill.Length);
        for (int i = 0; i < Skill.Length; i++)
            iData.WriteUShort(Skill[i]);
        iData.WriteByte(Damage);
        iData.WriteInt(FailCount);
    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        Level = iData.ReadUShort();
        MobID = iData.ReadUShort();
        byte count = iData.ReadByte();
        Skill = new ushort[count];
        for (int i = 0; i < Skill.Length; i++)
            Skill[i] = iData.ReadUShort();
        Damage = iData.ReadByte();
        FailCount = iData.ReadInt();
    }
}
