using Ace.GameSocket;

public partial class NetManage
{
    public NetManage(IMobileNetInfo netinfo, LogEvent debuglog) : base(debuglog)
    {
        _NetInfo = netinfo;

        OnConnectCompleted += ConnectCompleted;
        OnDisconnectCompleted += DisconnectCompleted;
        OnReceiveCompleted += ReceiveCompleted;
        OnSendCompleted += SendCompleted;

        // 不做 Token/序號 檢查的 main: 只有 1 (系統).
        // 001_000/001_001/001_002 是登入, 送出時還沒有 Token (force 送出, 不進 Wait_Rcv),
        // 回覆也不帶序號 (001_001 才給 ProtoSerial);
        // 001_025 (伺服器要求計算戰鬥) 與 001_100..001_105, 001_205 是伺服器主動送來的, 沒有對應的要求.
        // 檢查只看 main, 所以 main 1 的其他要求 (001_021, 001_200, 001_201, 001_220) 也一樣不帶 Token/序號.
        // 其他 main 都是一問一答: 送出時前面加 Token + ProtoSerial, 回覆開頭是 ProtoSerial + 1.
        _NonPreMainNo.Add(1);

        LinkRcvMsg();
    }
}
