/*
 * Holds three PVP status flags, a nested RSchedule and two byte values, all written and read in
 * one shared order.
 */
using CGEngine.Memory;

public class RNet_BrigadePVP : IByteArraySerialize
{
    public bool IsOpen;
    public bool IsSignUp;
    public bool IsRunGame;
    public DataType.RSchedule Schedule;
    public byte InspireMaxHP;
    public byte InspireMaxDMG;


    public void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteBool(IsOpen);
        iData.WriteBool(IsSignUp);
        iData.WriteBool(IsRunGame);
        // Schedule must be non-null here. Deserialize creates a new RSchedule before reading into
        // it, so a deserialized instance always has one.
        Schedule.Serialize(iData);
        iData.WriteByte(InspireMaxHP);
        iData.WriteByte(InspireMaxDMG);
    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        IsOpen = iData.ReadBool();
        IsSignUp = iData.ReadBool();
        IsRunGame = iData.ReadBool();
        Schedule = new DataType.RSchedule();
        Schedule.Deserialize(iData);
        InspireMaxHP = iData.ReadByte();
        InspireMaxDMG = iData.ReadByte();
    }
}
