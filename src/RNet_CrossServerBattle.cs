/*
 * Describes a cross-server battle as three per-occupation entries, followed by the winning
 * occupation, the winner text and an entry flag. The outer record delegates each entry to
 * RNet_CrossServerBattle_Occupation, whose fields are read and written in the same order.
 */
using CGEngine.Memory;

public class RNet_CrossServerBattle_Occupation : IByteArraySerialize
{
    public int TolPower;
    public string TrumpText;
    public ushort WinCount;
    public byte WinKind;

    #region IByteArraySerialize 成员

    public void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteInt(TolPower);
        iData.WriteStringByByte(TrumpText);
        iData.WriteUShort(WinCount);
        iData.WriteByte(WinKind);
    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        TolPower = iData.ReadInt();
        TrumpText = iData.ReadStringByByte();
        WinCount = iData.ReadUShort();
        WinKind = iData.ReadByte();
    }

    #endregion
}

public class RNet_CrossServerBattle : IByteArraySerialize
{
    public RNet_CrossServerBattle_Occupation[] Occupation;
    public byte WinOccupation;
    public string WinnerText;
    public bool EnterWar;

    #region IByteArraySerialize 成员

    public void Serialize(ByteArrayBuffer iData)
    {
        // No count is written before the entries. Because Deserialize always reads exactly three,
        // Occupation must hold three non-null entries or the reader falls out of step.
        for (int i = 0; i < Occupation.Length; i++)
        {
            Occupation[i].Serialize(iData);
        }
        iData.WriteByte(WinOccupation);
        iData.WriteStringByByte(WinnerText);
        iData.WriteBool(EnterWar);
    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        // The array size is fixed at three and is not taken from the data.
        Occupation = new RNet_CrossServerBattle_Occupation[3];
        for (int i = 0; i < Occupation.Length; i++)
        {
            Occupation[i] = new RNet_CrossServerBattle_Occupation();
            Occupation[i].Deserialize(iData);
        }
        WinOccupation = iData.ReadByte();
        WinnerText = iData.ReadStringByByte();
        EnterWar = iData.ReadBool();
    }

    #endregion
}
