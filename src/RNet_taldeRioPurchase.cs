/*
 * Packs seven strings into a ByteArrayBuffer and reads them back in the same order, with no count
 * or tag between them.
 */
using CGEngine.Memory;

public class RNet_taldeRioPurchase : IByteArraySerialize
{
    public string mcode;
    public string scode;
    public string Gameid;
    public string Playerid;
    public string Serverid;
    public string Roleid;
    public string Checksum;

    public void Serialize(ByteArrayBuffer iData)
    {
        // Because every field is a string, reordering any two on one side would not fail on read;
        // it would only swap their values.
        iData.WriteStringByByte(mcode);
        iData.WriteStringByByte(scode);
        iData.WriteStringByByte(Gameid);
        iData.WriteStringByByte(Playerid);
        iData.WriteStringByByte(Serverid);
        iData.WriteStringByByte(Roleid);
        iData.WriteStringByByte(Checksum);
    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        mcode = iData.ReadStringByByte();
        scode = iData.ReadStringByByte();
        Gameid = iData.ReadStringByByte();
        Playerid = iData.ReadStringByByte();
        Serverid = iData.ReadStringByByte();
        Roleid = iData.ReadStringByByte();
        Checksum = iData.ReadStringByByte();
    }
}
