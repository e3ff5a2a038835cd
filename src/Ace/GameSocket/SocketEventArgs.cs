using System;

namespace Ace.GameSocket
{
    /// <summary>
    /// TCPClient 事件參數. 收到時 Data 為一個完整封包 [main][sub][data] (不含長度頭),
    /// 送出完成時為送出的 [main][sub][data], 連線/斷線事件為 null.
    /// </summary>
    public class SocketEventArgs : EventArgs
    {
        public byte[] Data;

        public SocketEventArgs(byte[] data)
        {
            Data = data;
        }
    }
}
