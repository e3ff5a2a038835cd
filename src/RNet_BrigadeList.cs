/*
 * Holds a list of brigade summaries behind a one-byte count, reading each entry in turn through
 * RNet_BrigadeInfoA.
 */
using CGEngine.Memory;

public class RNet_BrigadeList : IByteArraySerialize
{
    public RNet_BrigadeInfoA[] DataS;

    #region IByteArraySerialize 成员

    public void Deserialize(ByteArrayBuffer iData)
    {
        byte count = iData.ReadByte();
        DataS = new RNet_BrigadeInfoA[count];

        for (int i = 0; i < DataS.Length; i++)
        {
            DataS[i] = new RNet_BrigadeInfoA();
            DataS[i].Deserialize(iData);
        }
    }

    public void Serialize(ByteArrayBuffer iData)
    {
        // The count is cast to byte, so the list must hold no more than 255 entries to read back
        // intact. DataS must be assigned before writing.
        iData.WriteByte((byte)DataS.Length);

        for (int i = 0; i < DataS.Length; i++)
            DataS[i].Serialize(iData);
    }

    #endregion
}
