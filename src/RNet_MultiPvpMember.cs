/*
 * Reads and writes one multi-PVP member, including a skill list prefixed by a one-byte count and
 * followed by Occupation.
 */
using CGEngine.Memory;

public class RNet_MultiPvpMember : IByteArraySerialize
{
    public byte Ind;
    public int ID;
    public ushort Lv;
    public string Nick;
    public int Power;
    public ushort[] Skill;
    public byte Occupation;

    public RNet_MultiPvpMember() { }

    #region IByteArraySerialize 成员

    public void Deserialize(ByteArrayBuffer iData)
    {
        Ind = iData.ReadByte();
        ID = iData.ReadInt();
        Lv = iData.ReadUShort();
        Nick = iData.ReadStringByByte();
        Power = iData.ReadInt();

        // Occupation is read after the skills, so a wrong skill count shifts Occupation and
        // everything read after this member.
        byte count = iData.ReadByte();
        Skill = new ushort[count];
        for (int i = 0; i < Skill.Length; i++)
            Skill[i] = iData.ReadUShort();
        Occupation = iData.ReadByte();
    }

    public void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteByte(this.Ind);
        iData.WriteInt(ID);
        iData.WriteUShort(Lv);
        iData.WriteStringByByte(Nick);
        iData.WriteInt(Power);

        // Skill must be non-null, and only up to 255 entries round-trip through the byte count.
        iData.WriteByte((byte)Skill.Length);
        for (int i = 0; i < Skill.Length; i++)
            iData.WriteUShort(Skill[i]);
        iData.WriteByte(Occupation);
    }

    #endregion
}
