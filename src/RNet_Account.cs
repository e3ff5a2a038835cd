/*
 * Defines the connection and login message bodies. Each Serialize writes its fields in the order
 * its Deserialize reads them, so changing one side without the other misaligns every later field.
 */
using System;
using CGEngine.Memory;

// 連線: 平台, 市場, 版本
public class RNet_Connect : IByteArraySerialize
{
    public string OS;
    public string Market;
    public string Version;

    public void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteStringByByte(this.OS);
        iData.WriteStringByByte(this.Market);
        iData.WriteStringByByte(this.Version);
    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        this.OS = iData.ReadStringByByte();
        this.Market = iData.ReadStringByByte();
        this.Version = iData.ReadStringByByte();
    }
}

// 帳號登入: 種類 (0 自有帳號, 1 Niceplay, 3 taldeRio), 帳號, 密碼
public class RNet_AccountLogin : IByteArraySerialize
{
    public byte Kind;
    public string Account;
    public string Password;

    public void Serialize(ByteArrayBuffer iData)
    {
        // Kind is a single byte placed ahead of the two strings, so its values must fit 0 to 255.
        iData.WriteByte(this.Kind);
        iData.WriteStringByByte(this.Account);
        iData.WriteStringByByte(this.Password);
    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        this.Kind = iData.ReadByte();
        this.Account = iData.ReadStringByByte();
        this.Password = iData.ReadStringByByte();
    }
}

// 登入結果
public class RNet_AccountLoginResult : IByteArraySerialize
{
    public int GUID;
    public string Token;
    public int Protoserial;
    public DateTime GameServerTime;

    public void Serialize(ByteArrayBuffer iData)
    {
        iData.WriteInt(this.GUID);
        iData.WriteStringByByte(this.Token);
        // Protoserial sits between the token and the server time; a reader that expected the time
        // right after the token would misread both.
        iData.WriteInt(this.Protoserial);
        iData.WriteDateTime(this.GameServerTime);
    }

    public void Deserialize(ByteArrayBuffer iData)
    {
        this.GUID = iData.ReadInt();
        this.Token = iData.ReadStringByByte();
        this.Protoserial = iData.ReadInt();
        this.GameServerTime = iData.ReadDateTime();
    }
}

// 檔案檢查 (無欄位)
public class RNet_CheckFileS : IByteArraySerialize
{
    /// <summary>
    /// Has no fields, so it writes and reads nothing and the body is empty.
    /// </summary>
    public void Serialize(ByteArrayBuffer iData) { }
    public void Deserialize(ByteArrayBuffer iData) { }
}

// 戰鬥計算要求的認證頭 (無欄位)
public class RNet_SockAuth : IByteArraySerialize
{
    /// <summary>
    /// Also empty: both methods leave the buffer untouched.
    /// </summary>
    public void Serialize(ByteArrayBuffer iData) { }
    public void Deserialize(ByteArrayBuffer iData) { }
}
