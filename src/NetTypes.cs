using System;
using CGEngine.Memory;

// 連線狀態 (NetManage.Update 的狀態機)
public enum NetStatus
{
    Normal,         // 沒有連線
    Conneting,      // 連線中
    Wait_Rcv,       // 等待回覆
    RcvReConnect,   // 等待重連
    Ready,          // 可以送出
    TimeOut,
}

// 等待送出的封包
public class NETMSG
{
    public byte MainNo;
    public byte SubNo;
    public ByteArrayBuffer Command;
}

// 收包處理 (依 main/sub 登記在 NetManage.AddEvent)
public delegate void TNetMessageProc(ByteArrayBuffer msg);

// 除錯 log
public delegate void LogEvent(string text);

// 連線與登入資料 (PlayerData 實作)
public interface IMobileNetInfo
{
    string Account { get; }
    string PassWord { get; }
    int GUID { get; set; }
    string Token { get; set; }
    int ProtoSerial { get; set; }
    string IP { get; set; }
    int PORT { get; set; }
    DateTime ServerTime { get; set; }
}

// 回覆不是最後送出的要求
public class PreUnPackProcErrorEventArgs : EventArgs
{
    public byte MainNo;
    public byte SubNo;
}

// 回覆的序號不對
public class ProtoSerialErrorEventArgs : EventArgs
{
    public byte MainNo;
    public byte SubNo;
}
