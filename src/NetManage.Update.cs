/*
 * Drives the connection from a per-frame Update call. Each call takes at most one complete frame
 * from the receive ring, checks it and dispatches it. It then runs a state machine that shows the
 * connecting UI, resets a stalled socket and reconnects. Last, it sends one queued request if
 * Status is Ready. _Timeout times the Wait_Rcv and RcvReConnect states. After a reconnect, token
 * login and CheckReSendMessage replay the request that never got a reply.
 */
using System;
using Ace.GameSocket;
using CGEngine.Memory;
using DataType;
using UnityEngine;

public partial class NetManage : TCPClient
{
    #region 参数
    /// <summary>
    /// Connection state read by Update_ReAutoConnect and SendMessagePLus. Socket callbacks and
    /// PreUnPackProc outcomes change it, mostly under m_synStatus.
    /// </summary>
    protected static NetStatus Status { get; set; }
    /// <summary>
    /// These properties hold no state of their own. Each reads or writes _NetInfo, so its values
    /// outlive reconnects of the socket.
    /// </summary>
    protected static String Account { get { return _NetInfo.Account; } }
    protected static String PassWord { get { return _NetInfo.PassWord; } }
    protected static Int32 PlayerID { get { return _NetInfo.GUID; } set { _NetInfo.GUID = value; } }
    protected static String Token { get { return _NetInfo.Token; } set { _NetInfo.Token = value; } }
    /// <summary>
    /// Serial of the last accepted reply. PrePackProc sends this value, and PreUnPackProc accepts
    /// only this value plus one.
    /// </summary>
    protected static Int32 ProtoSerial { get { return _NetInfo.ProtoSerial; } set { _NetInfo.ProtoSerial = value; } }
    protected static String IP { get { return _NetInfo.IP; } set { _NetInfo.IP = value; } }
    protected static Int32 PORT { get { return _NetInfo.PORT; } set { _NetInfo.PORT = value; } }
    protected static DateTime ServerTime { get { return _NetInfo.ServerTime; } set { _NetInfo.ServerTime = value; } }
    /// <summary>
    /// Start time for the Wait_Rcv and RcvReConnect checks. It is set when a pending request is
    /// sent and when a reconnect attempt starts.
    /// </summary>
    static DateTime _Timeout;
    #endregion
    #region 方法
    #region 重要接口
    /// <summary>
    /// Returns the existing instance without creating one, so it is null until Init(netinfo,
    /// debuglog) has run.
    /// </summary>
    public static NetManage Init()
    {
        return _Instance;
    }
    /// <summary>
    /// Each step has its own try so an exception in one does not skip the others. Order: handle one
    /// received frame, update the connection state, then send one queued request.
    /// </summary>
    public static void Update()
    {
        try
        {
            Update_ProtocolAnalyzer();
        }
        catch
        {
            AddDebugLog("[SOCKET] ERROR = Update_ProtocolAnalyzer()");
        }

        try
        {
            Update_ReAutoConnect();
        }
        catch
        {
            AddDebugLog("[SOCKET] ERROR = Update_ReAutoConnect()");
        }

        try
        {
            // 沒有連線，不會重送
            Update_DetectSendQuene();
        }
        catch
        {
            AddDebugLog("[SOCKET] ERROR = Update_DetectSendQuene()");
        }
    }

    /// <summary>
    /// Per-frame connection state machine. Conneting keeps the connecting UI open. Wait_Rcv shows
    /// it after 3 s and resets the socket after 5 s. RcvReConnect reconnects once the socket is
    /// closed. Ready closes the UI, or switches to RcvReConnect if the link has dropped.
    /// </summary>
    public static void Update_ReAutoConnect()
    {
        switch (Status)
        {
            case NetStatus.Normal:
                {
                    break;
                }

            case NetStatus.Conneting:
                {
                    UIManage.OpenUI("UI_ShowConnect");
                    break;
                }

            case NetStatus.Wait_Rcv:
                {
                    TimeSpan span;
                    span = DateTime.Now - _Timeout;
                    // TimeSpan.Seconds is only the seconds part of the span (0..59), not the total
                    // elapsed time.
                    if (span.Seconds > 5)
                    {
                        // Disposing the socket closes it, which lets the RcvReConnect branch start
                        // a new connect on a later frame.
                        _Instance.Dispose();  // 要較積極強制清理

                        Status = NetStatus.RcvReConnect;
                        AddDebugLogFmt("[SOCKET] Wait_Rcv to Status = {0}", Status.ToString());
                    }
                    else if (span.Seconds > 3)
                    {
                        UIManage.OpenUI("UI_ShowConnect");
                    }

                    break;
                }

            case NetStatus.RcvReConnect:
                {
                    TimeSpan span;
                    span = DateTime.Now - _Timeout;
                    // A new connect starts only when the socket is closed and more than 3 s have
                    // passed. _Timeout is reset at once so later frames do not start another
                    // connect straight away.
                    if (!_Instance.IsConnected && span.Seconds > 3)
                    {
                        AddDebugLog("[SOCKET] StartConnect" );
                        _Timeout = DateTime.Now;

                        UIManage.OpenUI("UI_ShowConnect");
                        StartConnect();
                    }
                    break;
                }
            case NetStatus.Ready:
                {
                    if (!Connected)
                    {
                        // The link dropped while Status was Ready, so the socket is disposed and
                        // the reconnect path takes over. _Timeout is not reset here.
                        _Instance.Dispose();  // 要較積極強制清理
                        Status = NetStatus.RcvReConnect;
                        AddDebugLogFmt("[SOCKET] Ready to Status = {0}", Status.ToString());
                    }
                    else
                    {
                        UIManage.CloseUI("UI_ShowConnect");
                    }
                    break;
                }

            // TimeOut does nothing in the loop. It stays as it is until StatusToRcvReConnect is
            // called.
            case NetStatus.TimeOut:
                break;
            default:
                break;
        }
    }

    public static void StatusToTimeout()
    {
        // A repeat call while already in TimeOut returns without logging again.
        if (Status == NetStatus.TimeOut) return;// 已經是這個狀態不需要再轉換
        Debug.Log("[conn] StatusToTimeout");
        Status = NetStatus.TimeOut;
    }

    public static void StatusToRcvReConnect()
    {
        // Acts only from TimeOut, so other states are never forced into a reconnect through this
        // call.
        if (Status != NetStatus.TimeOut) return; //必須是此狀態才會轉換
        Debug.Log("[conn] StatusToRcvReConnect");
        _Instance.Dispose();

        // Resetting _Timeout makes the RcvReConnect branch wait more than 3 s before the first new
        // connect.
        _Timeout = DateTime.Now;
        Status = NetStatus.RcvReConnect;
    }

    /// <summary>
    /// Called after a successful token resume. The pending record is cleared before the forced send
    /// because SendMessagePLus2 records the request again under a new serial. With nothing pending
    /// it returns at once.
    /// </summary>
    protected static void CheckReSendMessage()
    {
        AddDebugLog("[ConnMgr] CheckReSendMessage");
        if (_PreMainno == 0) return;    // 沒有等待的回覆不需任何動作

        _msg.Clear();

        #region 要求 Server 回傳最後一動作結果
        if (_PreMainno > 0)
        {
            _msg.Write(_PreMsg.ReadAllData());
            AddDebugLog(string.Format("[Info] ReSendMessage {0}_{1}", _PreMainno, _PreSubno));
        }

        #endregion
        AddDebugLog("[ConnMgr] CheckReSendMessage_______2");

        // Main and sub are copied before the fields are cleared, since the resend needs them.
        byte tmpPreMainno = _PreMainno;
        byte tmpPreSubno = _PreSubno;
        _PreMsg.Clear();
        _PreMainno = 0;
        _PreSubno = 0;
        SendMessagePLus(tmpPreMainno, tmpPreSubno, _msg, true);
    }

    /// <summary>
    /// Sends at most one queued request per call, and only when connected, not logging in and
    /// Ready. A pre-processed request puts Status into Wait_Rcv, so the next one waits for its
    /// reply.
    /// </summary>
    public static void Update_DetectSendQuene()
    {
        if (!Connected) return;

        if (Logining) return;

        lock (m_synStatus)
        {
            if (_SendQuene.Count > 0 && Status == NetStatus.Ready)
            {
                NETMSG tmpNetMsg;
                tmpNetMsg = _SendQuene.Dequeue();
                SendMessagePLus2(tmpNetMsg.MainNo, tmpNetMsg.SubNo, tmpNetMsg.Command);
            }
        }
    }

    /// <summary>
    /// Takes one frame from m_RecBuf under m_synRec. Example: a ring holding 14 bytes, whose first
    /// 4 encode 10, yields main, sub and an 8-byte body. A frame whose bytes have not all arrived
    /// stays in the ring until a later call.
    /// </summary>
    public static void Update_ProtocolAnalyzer()
    {
        lock (m_synRec)
        {
            if (m_RecBuf.Length == 0) return;
            int len = 0;
            // 資料總長
            byte[] head = BitConverter.GetBytes(len);
            // The false argument reads the 4-byte length without removing it, so a partial frame
            // stays whole for the next check.
            m_RecBuf.ReadData(head, 0, head.Length, false);
            len = BitConverter.ToInt32(head, 0);
            // The frame is handled only once the whole body after the 4-byte length is in the
            // ring.
            if (len <= m_RecBuf.Length - head.Length)
            {
                int _main = 0;
                int _sub = 0;
                try
                {
                    int Info = (int)m_RecBuf.Length;
                    // 讀取長度，讀過後就會把此 Data 拿掉
                    m_RecBuf.ReadData(head, 0, head.Length, true);
                    len = BitConverter.ToInt32(head, 0);
                    int Info2 = len;
                    _main = m_RecBuf.ReadByte();
                    _sub = m_RecBuf.ReadByte();

                    // The length counts main and sub, so the body is len − 2 bytes.
                    byte[] copybuff = new byte[len - 2];
                    m_RecBuf.ReadData(copybuff, 0, copybuff.Length, true);

                    ByteArrayBuffer buf = new ByteArrayBuffer();
                    buf.Clear();
                    buf.Write(copybuff);

                    AddDebugLogFmt("[SOCKET] ProtocolAnalyzer {0}_{1} ", _main, _sub);
                    if (PreUnPackProc((byte)_main, (byte)_sub, buf))
                    {
                        if (_main == 10 && _sub == 20)
                        {

                            AddDebugLogFmt("[SOCKET] PreUnPackProc ok {0}_{1} ", _main, _sub);
                            AddDebugLogFmt("[SOCKET] ReceiveCompleted {0}_{1}_{2} ", _main, _sub, debug_ReceiveCompleted);
                            AddDebugLogFmt("[SOCKET] Decryption {0}_{1}_{2} ", _main, _sub, SocketHandler.debug_Decryption);
                            AddDebugLogFmt("[SOCKET] debug_EndRead {0}_{1}_{2} ", _main, _sub, SocketHandler.debug_EndRead);
                            AddDebugLogFmt("[SOCKET] SocketHandler.debug_EndReceive {0}_{1}_{2} ", _main, _sub, SocketHandler.debug_EndReceive);
                            AddDebugLogFmt("[SOCKET] debug_EndReceive {0}_{1}_{2} ", _main, _sub, TCPClient.debug_EndReceive);
                            AddDebugLogFmt("[SOCKET] PreUnPackProc ok Info {0}_{1} ", Info, Info2);
                            AddDebugLogFmt("[SOCKET] PreUnPackProc ok Info {0}_{1} ", SocketHandler.debug_compree, SocketHandler.debug_datalen);
                        }

                        lock (m_synStatus)
                        {
                            // Ready is set before the handler runs, so a request the handler sends
                            // goes out at once instead of being queued.
                            if (NeedPreProc((byte)_main))
                            {
                                Status = NetStatus.Ready;
                            }
                        }
                        // A pair with no registered handler throws here. The catch below logs it,
                        // and the frame has already been removed, so it is not handled again.
                        m_NetMsgProcs[_main, _sub](buf);
                    }
                    else
                    {
                        AddDebugLogFmt("[SOCKET] PreUnPackProc fail {0}_{1} ", _main, _sub);
                        AddDebugLogFmt("[SOCKET] ReceiveCompleted {0}_{1}_{2} ", _main, _sub, debug_ReceiveCompleted);
                        AddDebugLogFmt("[SOCKET] Decryption {0}_{1}_{2} ", _main, _sub, SocketHandler.debug_Decryption);
                        AddDebugLogFmt("[SOCKET] debug_EndRead {0}_{1}_{2} ", _main, _sub, SocketHandler.debug_EndRead);
                        AddDebugLogFmt("[SOCKET] SocketHandler.debug_EndReceive {0}_{1}_{2} ", _main, _sub, SocketHandler.debug_EndReceive);
                        AddDebugLogFmt("[SOCKET] debug_EndReceive {0}_{1}_{2} ", _main, _sub, TCPClient.debug_EndReceive);
                        AddDebugLogFmt("[SOCKET] PreUnPackProc fail Info {0}_{1} ", Info, Info2);
                        AddDebugLogFmt("[SOCKET] PreUnPackProc fail Info {0}_{1} ", SocketHandler.debug_compree, SocketHandler.debug_datalen);

                    }
                }
                catch (Exception e)
                {
                    // Only the message is logged, and this call handles no more frames.
                    AddDebugLog(e.Message);
                }
            }
        }
    }

    #endregion

    #region 基礎通訊 連送 重送
    /// <summary>
    /// Public unforced send. The request waits in the queue while one is pending, while another
    /// request is queued, or while disconnected.
    /// </summary>
    public static void SendMessage(byte mainNo, byte subNo, ByteArrayBuffer snedmsg)
    {
        SendMessagePLus(mainNo, subNo, snedmsg, false);
    }
    #endregion
    #endregion
}
