/*
 * Round-trips a player's nick, next nick-edit time, signature and title number through a
 * ByteArrayBuffer in one fixed order.
 */
using System;
using CGEngine.Memory;

public class RNet_PlayerInfo : IByteArraySerialize
{
    public string Nick;
    public System.DateTime NextEditNickTime;
    public string Signature;
    public byte TitleNo;

    #region IByteArraySerialize 成员

    public void Deserialize(ByteArrayBuffer iData)
    {
        Nick = iData.ReadStringByByte();
        // Uses ReadDateTime, which matches WriteDateTime at the same position in Serialize.
        NextEditNickTime = iData.ReadDateTime();
        Signature = iData.ReadStringByByte();
        TitleNo = iData.ReadByte();
    }

    public void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteStringByByte(Nick);
        iData.WriteDateTime(NextEditNickTime);
        iData.WriteStringByByte(Signature);
        iData.WriteByte(TitleNo);
    }

    #endregion
}
