/*
 * Runs the client side of a request/reply game protocol over one TCP connection. Each message has
 * a main number, a sub number and a body, and each reply goes to a handler from a 256×256 table.
 * SendMessagePLus either sends a request at once or queues it. Requests that need pre-processing
 * get the token and serial number added at the front, are kept as the single pending request, and
 * put Status into Wait_Rcv. Status changes under m_synStatus. A SendMsg_ usually stores a callback
 * and fills the shared _msg buffer; the matching RcvMsg_ reads a status byte (0 means success),
 * updates PlayerData and calls the callback.
 */
using System;
using System.Collections.Generic;
using System.Text;
using Ace.GameSocket;
using CGEngine.Memory;
using DataType;
using UnityEngine;
using Object = System.Object;

public partial class NetManage : TCPClient
{

    #region 命令宣言
    /// <summary>
    /// The one instance created by Init. The static helpers below dereference it, so Init must run
    /// before any logging, connecting or sending.
    /// </summary>
    static NetManage _Instance;
    /// <summary>
    /// Backs Account, PassWord, PlayerID, Token, ProtoSerial, IP, PORT and ServerTime; each of
    /// those properties reads and writes straight through this object.
    /// </summary>
    static IMobileNetInfo _NetInfo;
    /// <summary>
    /// While true, StartConnect(ipaddress, port) returns before touching the socket, so no
    /// connection attempt can start.
    /// </summary>
    static bool ServerDisconnect = false;

    /// <summary>
    /// Creates the instance only on the first call. Later calls return the existing instance and
    /// ignore the netinfo and debuglog they are given.
    /// </summary>
    public static NetManage Init(IMobileNetInfo netinfo, LogEvent debuglog)
    {
        if (_Instance == null)
        {
            _Instance = new NetManage(netinfo, debuglog);
        }
        return _Instance;
    }

    /// <summary>
    /// Forwards to the instance's Log method. It needs _Instance to be set, or the call throws a
    /// NullReferenceException.
    /// </summary>
    protected static void AddDebugLog(String text)
    {
        _Instance.Log(text);
    }

    /// <summary>
    /// Builds the text with String.Format before logging. A placeholder index with no matching
    /// argument throws FormatException inside the caller.
    /// </summary>
    protected static void AddDebugLogFmt(String format, params Object[] args)
    {
        AddDebugLog(String.Format(format, args));
    }

    /// <summary>
    /// Stores a reply handler at [Kind1, Kind2]. A second registration for the same pair replaces
    /// the first. Both kinds must be 0..255 because the table is 256 by 256; any other value throws
    /// IndexOutOfRangeException.
    /// </summary>
    public static void AddEvent(Int32 Kind1, Int32 Kind2, TNetMessageProc Evt)
    {
        m_NetMsgProcs[Kind1, Kind2] = Evt;
    }
    #endregion

    #region 属性
    /// <summary>
    /// Linear scan of _NonPreMainNo. Main numbers found in the list skip the token/serial prefix on
    /// send and the serial check on receive; every other main number goes through both.
    /// </summary>
    public static bool NeedPreProc(byte mainno)
    {
        foreach (byte no in _NonPreMainNo)
        {
            if (mainno == no)
                return false;
        }
        return true;
    }

    /// <summary>
    /// Checks a reply before its handler runs and returns false to drop it. For pre-processed main
    /// numbers the reply must match the pending request and carry the next serial number. The
    /// serial int is read from the front of buf, so the handler sees only the data after it.
    /// </summary>
    protected static bool PreUnPackProc(byte mainno, byte subno, ByteArrayBuffer buf)
    {
        if (NeedPreProc(mainno))
        {
            // Only one request can be pending. A reply whose main/sub pair differs from the
            // recorded one raises an error, which disconnects unless Status is Normal, and the
            // reply is dropped.
            if (_PreMainno != mainno || _PreSubno != subno)
            {
                DoError(_Instance, new PreUnPackProcErrorEventArgs() { MainNo = mainno, SubNo = subno });
                AddDebugLogFmt("[SOCKET] PreUnPackProc fail 1 {0}_{1} {2}_{3}", mainno, subno, _PreMainno, _PreSubno);
                return false;
            }
            // The pending record is cleared before the serial is checked. A reply that then fails
            // the serial test still releases the pending request, so CheckReSendMessage will not
            // replay it.
            _PreMsg.Clear();
            _PreMainno = 0;
            _PreSubno = 0;

            // The server puts the serial as the first int of the body. Reading it here moves the
            // buffer past it.
            Int32 Serial = buf.ReadInt();
            // Only the next number is accepted, and it becomes the new baseline. Example:
            // ProtoSerial 41, reply serial 42: accepted, ProtoSerial becomes 42.
            if (ProtoSerial + 1 == Serial)
            {
                ProtoSerial = Serial;
                return true;
            }
            else if (ProtoSerial == Serial)
            {
                return false;
            }
            // Any other gap, for example 44 when 42 was expected, raises ProtoSerialErrorEventArgs
            // through DoError, which disconnects unless Status is Normal.
            DoError(_Instance, new ProtoSerialErrorEventArgs() { MainNo = mainno, SubNo = subno });
            AddDebugLogFmt("[SOCKET] PreUnPackProc fail 2 {0}_{1} {2}_{3} {4}_{5}", mainno, subno, _PreMainno, _PreSubno, Serial, ProtoSerial);
            return false;
        }
        // Main numbers listed in _NonPreMainNo carry no serial, so nothing is read from buf for
        // them.
        return true;
    }

    /// <summary>
    /// Rewrites buf in place as token, current ProtoSerial, original body. Example: body [7, 9],
    /// ProtoSerial 41 gives token, 41, 7, 9. The reply is accepted only if it carries 42, because
    /// PreUnPackProc wants ProtoSerial + 1.
    /// </summary>
    protected static void PrePackProc(byte mainno, byte subno, ByteArrayBuffer buf)
    {
        if (NeedPreProc(mainno))
        {
            // The body is taken out and the buffer cleared so that the token and serial can be
            // written first and the body appended after them.
            byte[] tmp = buf.ReadAllData();
            buf.Clear();
            buf.WriteStringByByte(Token);
            buf.WriteInt(ProtoSerial);
            buf.WriteByteS(tmp);
        }
    }
    #endregion

    #region 服务器连接，断开
    /// <summary>
    /// False when Init has not run, so callers can test it before the instance exists.
    /// </summary>
    public static bool Connected { get { return _Instance != null ? _Instance.IsConnected : false; } }

    /// <summary>
    /// Reconnects using the IP and PORT stored in _NetInfo.
    /// </summary>
    public static void StartConnect()
    {
        StartConnect(IP, PORT);
    }

    /// <summary>
    /// Stores the new address in _NetInfo.IP, then reconnects with the stored PORT.
    /// </summary>
    public static void StartConnect(string ipaddress)
    {
        IP = ipaddress;
        StartConnect();
    }

    /// <summary>
    /// Starts an asynchronous connect. It does nothing when ServerDisconnect is set, when Init has
    /// not run, or when the address does not parse.
    /// </summary>
    public static void StartConnect(string ipaddress, int port)
    {
        if (ServerDisconnect) return;
        if (_Instance == null) return;
        // IP is saved before it is validated. An unparsable string therefore stays stored in
        // _NetInfo, even though no connect is attempted.
        IP = ipaddress;
        System.Net.IPAddress ip;
        // IPAddress.TryParse accepts only literal IPv4/IPv6 text. A host name makes the method
        // return silently.
        if (!System.Net.IPAddress.TryParse(IP, out ip)) return;
        AddDebugLogFmt("StartConnect {0}", IP);

        // An existing connection is dropped first, so each connect begins from a closed socket.
        if (_Instance.IsConnected)
        {
            _Instance.Disconnect();
        }
        _Instance.ConnectAsync(new System.Net.IPEndPoint(ip, port));

        // Conneting makes Update_ReAutoConnect show the connecting UI until ConnectCompleted moves
        // Status to Ready or back to Normal.
        lock (m_synStatus)
        {
            Status = NetStatus.Conneting;
        }
    }

    /// <summary>
    /// Asks the socket to close asynchronously. It is a no-op when there is no instance or no
    /// connection.
    /// </summary>
    public static void DisConnect()
    {
        if (_Instance == null) return;
        if ( !_Instance.IsConnected) return;
        _Instance.DisconnectAsync();
    }

    /// <summary>
    /// Disposes the socket instead of asking it to disconnect. RcvMsg_001_002 uses this on a failed
    /// token login.
    /// </summary>
    public static void CloseSocket()
    {
        if(  _Instance == null ) return;
        _Instance.Dispose();  // 要較積極強制清理
    }

    /// <summary>
    /// Socket callback after a connect attempt. On success it sets Status to Ready, marks a login
    /// in progress and sends 001/000 to open the session. On failure it returns Status to Normal,
    /// where Update_ReAutoConnect takes no action.
    /// </summary>
    public static void ConnectCompleted(object sender, SocketEventArgs e)
    {
        AddDebugLog("[ConnMgr] ConnectCompleted");

        if (Connected)
        {
            lock (m_synStatus)
            {
                Status = NetStatus.Ready;
            }

            // Logining makes Update_DetectSendQuene hold back queued requests. RcvMsg_001_001 or
            // RcvMsg_001_002 clears it again, so queued work goes out only after login.
            Logining = true;
            // Sleep(0) gives up the rest of the thread's time slice before the first send.
            System.Threading.Thread.Sleep(0);

            // 001/000 is sent forced. After a token reconnect the queue may still hold requests,
            // and an unforced send would wait behind them.
            _Instance.SendMsg_001_000();
        }
        else
        {
            lock (m_synStatus)
            {
                Status = NetStatus.Normal;
            }
            AddDebugLog("[ConnMgr] Connect Fail");
        }
    }

    /// <summary>
    /// Socket callback after a disconnect. It resets Status to Normal and empties both ring
    /// buffers.
    /// </summary>
    public static void DisconnectCompleted(object sender, SocketEventArgs e)
    {
        AddDebugLog("[ConnMgr] DisconnectCompleted");
        // With no sender, an empty action is queued on EventProcessor.
        if (sender == null)
        {
            EventProcessor.QueueEvent(() => { });
        }

        lock (m_synStatus)
        {
            Status = NetStatus.Normal;
        }

        // Emptying the ring buffers discards any partial frame from the old connection, so it
        // cannot be joined to bytes from the next one.
        m_SendBuf.Clear();
        m_RecBuf.Clear();

        // Token Kind Login 在此不  Clear
        if (!UseTokenLogin)
        {
            // These are cleared only when token login is off. With token login on, the queue and
            // the pending request survive, so RcvMsg_001_002 can call CheckReSendMessage after
            // reconnecting and replay the unanswered request.
            _SendQuene.Clear();
            _PreMsg.Clear();
            _PreMainno = 0;
            _PreSubno = 0;
        }
    }

    /// <summary>
    /// Socket callback for each received message. It adds a length-prefixed frame to m_RecBuf under
    /// m_synRec. Example: a 10-byte e.Data adds 4 length bytes holding 10 plus the 10 data bytes.
    /// Update_ProtocolAnalyzer later cuts the ring back into frames.
    /// </summary>
    public static void ReceiveCompleted(object sender, SocketEventArgs e)
    {
        lock (m_synRec)
        {
            // BitConverter uses the machine's byte order. Update_ProtocolAnalyzer reads the length
            // back with BitConverter on the same machine, so both sides agree.
            byte[] size = BitConverter.GetBytes(e.Data.Length);
            m_RecBuf.Write(size, 0, size.Length);
            m_RecBuf.Write(e.Data, 0, e.Data.Length);

            int index = 0;
            // Reads the first two bytes as main and sub only for debugging. e.Data must have at
            // least two bytes here, and at least six in the 10/20 branch.
            byte _main = e.Data[index]; index++;
            byte _sub = e.Data[index]; index++;
            if (_main == 10 && _sub == 20)
            {
                // Keeps the int after main 10, sub 20 so that Update_ProtocolAnalyzer can print it
                // in its 10/20 diagnostics.
                debug_ReceiveCompleted = BitConverter.ToInt32(e.Data, index);
            }
        }
    }

    /// <summary>
    /// Socket callback after a send. It does not override Wait_Rcv, so a request that expects a
    /// reply stays pending until the reply arrives.
    /// </summary>
    public static void SendCompleted(object sender, SocketEventArgs e)
    {
        lock (m_synStatus)
        {
            if ( Status != NetStatus.Wait_Rcv)
                Status = NetStatus.Ready;
        }
    }

    /// <summary>
    /// Shared error path for PreUnPackProc. It disconnects unless Status is already Normal, which
    /// avoids a disconnect request while no session is active.
    /// </summary>
    protected static void DoError(object sender, System.EventArgs e)
    {
        AddDebugLog("[ConnMgr] DoError");
        lock (m_synStatus)
        {
            if (  Status!= NetStatus.Normal)
                DisConnect();
        }
       
    }
    #endregion

    #region 基礎通訊 連送 重送
    /// <summary>
    /// Builds the wire frame main, sub, body (after PrePackProc has added the token and serial) and
    /// sends it asynchronously. No length prefix is written here.
    /// </summary>
    private static void SendMsg(byte mainNo, byte subNo, ByteArrayBuffer snedmsg)
    {
        // When the connection has dropped, the message is neither sent nor queued.
        if (!Connected) return;

        // m_synSend serializes senders because m_SendBuf is one shared ring buffer.
        lock (m_synSend)
        {
            // A null body becomes an empty buffer, so a bare main/sub request can still receive
            // the token/serial prefix.
            if (snedmsg == null)
            {
                snedmsg = new ByteArrayBuffer();
                snedmsg.Clear();
            }

            // Rewrites the caller's buffer in place. When the caller passed the shared _msg, _msg
            // holds the prefixed bytes afterwards.
            PrePackProc(mainNo, subNo, snedmsg);

            int len = 0;
            ByteArrayBuffer tempSendBuf = new ByteArrayBuffer();
            tempSendBuf.WriteByte(mainNo);
            tempSendBuf.WriteByte(subNo);

            // m_SendBuf is cleared before each frame, so only this message's bytes are copied out
            // below.
            m_SendBuf.Clear();
            len = tempSendBuf.Available;
            m_SendBuf.Write(tempSendBuf.ReadAllData(), 0, len);
            len = snedmsg.Available;
            m_SendBuf.Write(snedmsg.ReadAllData(), 0, len);

            // Copies the whole assembled frame out of the ring. For example, header [20, 3] and a
            // prefixed body of n bytes give an array of n + 2 bytes.
            byte[] buff = new byte[m_SendBuf.Length];
            m_SendBuf.Read(buff, 0, buff.Length);

            _Instance.SendAsync(buff);

            AddDebugLogFmt("[SOCKET] SendMessage {0}_{1} ", mainNo, subNo);
        }
    }

    /// <summary>
    /// Queues a request for later sending. CopyBuff takes a copy, so later reuse of the shared _msg
    /// cannot change the queued bytes. sendmsg must not be null here.
    /// </summary>
    private static void AddSendQuene(byte mainno, byte subno, ByteArrayBuffer sendmsg)
    {
        NETMSG _NetMsg;
        _NetMsg = new NETMSG();
        _NetMsg.MainNo = mainno;
        _NetMsg.SubNo = subno;
        _NetMsg.Command = new ByteArrayBuffer();
        _NetMsg.Command.Write(sendmsg.CopyBuff());
        _SendQuene.Enqueue(_NetMsg);
        AddDebugLogFmt("[SOCKET] AddSendQuene {0}_{1} ", mainno, subno);
        AddDebugLogFmt("[SOCKET] Connected = {0}", Connected);
        AddDebugLogFmt("[SOCKET] Status = {0}", Status);
    }

    /// <summary>
    /// Chooses between sending now and queuing, in this order: no connection, queue; force, send;
    /// non-empty queue, queue (so requests keep their order); Status not Ready, queue; otherwise
    /// send.
    /// </summary>
    private static void SendMessagePLus(byte mainno, byte subno, ByteArrayBuffer sendmsg, bool force = false)
    {
        // Token Kind Login
        if (!Connected)
        {
            AddSendQuene(mainno, subno, sendmsg);
        }
        else if (force)
        {
            SendMessagePLus2(mainno, subno, sendmsg);
        }
        else if (_SendQuene.Count != 0)
        {
            AddSendQuene(mainno, subno, sendmsg);
        }
        else if (Status != NetStatus.Ready)
        {
            AddSendQuene(mainno, subno, sendmsg);
        }
        else
        {
            SendMessagePLus2(mainno, subno, sendmsg);
        }
    }

    /// <summary>
    /// Records pre-processed requests as pending before sending, so an unanswered one can be
    /// replayed after a reconnect.
    /// </summary>
    private static void SendMessagePLus2(byte mainno, byte subno, ByteArrayBuffer sendmsg)
    {
        if(NeedPreProc(mainno))
        {
            _PreMsg.Clear();
            // The copy is made before SendMsg adds the token and serial. _PreMsg therefore holds
            // the bare body, and a replay gets a fresh token and serial.
            if (sendmsg != null) _PreMsg.Write(sendmsg.CopyBuff());
            _PreMainno = mainno;
            _PreSubno = subno;
            lock (m_synStatus)
            {
                // Wait_Rcv blocks further unforced sends. _Timeout marks the start from which
                // Update_ReAutoConnect measures the wait before it shows the connecting UI and
                // then resets the socket.
                Status = NetStatus.Wait_Rcv;
                _Timeout = DateTime.Now;
            }
        }
        SendMsg(mainno, subno, sendmsg);
    }
    #endregion
    #region SocketEvents
    /// <summary>
    /// Fills the reply handler table. The literals are decimal in C# (010 means ten, not eight), so
    /// each pair matches the numbers the SendMsg_ methods pass. A pair not listed here stays null;
    /// a reply for it throws inside Update_ProtocolAnalyzer, which catches the exception and logs
    /// it.
    /// </summary>
    protected void LinkRcvMsg()
    {
        AddEvent(001, 000, RcvMsg_001_000 );
        AddEvent(001, 001, RcvMsg_001_001 );
        AddEvent(001, 002, RcvMsg_001_002 );
        AddEvent(001, 025, RcvMsg_001_025 );
        AddEvent(001, 100, RcvMsg_001_100 );
        AddEvent(001, 101, RcvMsg_001_101 );
        AddEvent(001, 102, RcvMsg_001_102 );
        AddEvent(001, 103, RcvMsg_001_103 );
        AddEvent(001, 104, RcvMsg_001_104 );
        AddEvent(001, 105, RcvMsg_001_105 );
        AddEvent(001, 200, RcvMsg_001_200 );
        AddEvent(001, 201, RcvMsg_001_201 );
        AddEvent(001, 205, RcvMsg_001_205 );
        AddEvent(001, 220, RcvMsg_001_220 );
        AddEvent(002, 001, RcvMsg_002_001 );
        AddEvent(002, 006, RcvMsg_002_006 );
        AddEvent(002, 007, RcvMsg_002_007 );
        AddEvent(002, 010, RcvMsg_002_010 );
        AddEvent(002, 015, RcvMsg_002_015 );
        AddEvent(002, 020, RcvMsg_002_020 );
        AddEvent(002, 021, RcvMsg_002_021 );
        AddEvent(005, 001, RcvMsg_005_001 );
        AddEvent(005, 002, RcvMsg_005_002 );
        AddEvent(005, 003, RcvMsg_005_003 );
        AddEvent(005, 004, RcvMsg_005_004 );
        AddEvent(005, 005, RcvMsg_005_005 );
        AddEvent(010, 001, RcvMsg_010_001 );
        AddEvent(010, 002, RcvMsg_010_002 );
        AddEvent(010, 004, RcvMsg_010_004 );
        AddEvent(010, 005, RcvMsg_010_005 );
        AddEvent(010, 006, RcvMsg_010_006 );
        AddEvent(010, 010, RcvMsg_010_010 );
        AddEvent(010, 020, RcvMsg_010_020 );
        AddEvent(010, 021, RcvMsg_010_021 );
        AddEvent(010, 030, RcvMsg_010_030 );
        AddEvent(015, 010, RcvMsg_015_010 );
        AddEvent(015, 020, RcvMsg_015_020 );
        AddEvent(015, 030, RcvMsg_015_030 );
        AddEvent(015, 040, RcvMsg_015_040 );
        AddEvent(015, 050, RcvMsg_015_050 );
        AddEvent(015, 060, RcvMsg_015_060 );
        AddEvent(020, 001, RcvMsg_020_001 );
        AddEvent(020, 002, RcvMsg_020_002 );
        AddEvent(020, 003, RcvMsg_020_003 );
        AddEvent(020, 004, RcvMsg_020_004 );
        AddEvent(020, 005, RcvMsg_020_005 );
        AddEvent(020, 006, RcvMsg_020_006 );
        AddEvent(020, 007, RcvMsg_020_007 );
        AddEvent(020, 008, RcvMsg_020_008 );
        AddEvent(020, 009, RcvMsg_020_009 );
        AddEvent(020, 010, RcvMsg_020_010 );
        AddEvent(020, 011, RcvMsg_020_011 );
        AddEvent(020, 012, RcvMsg_020_012 );
        AddEvent(020, 013, RcvMsg_020_013 );
        AddEvent(020, 014, RcvMsg_020_014 );
        AddEvent(020, 015, RcvMsg_020_015 );
        AddEvent(020, 016, RcvMsg_020_016 );
        AddEvent(020, 017, RcvMsg_020_017 );
        AddEvent(020, 018, RcvMsg_020_018 );
        AddEvent(020, 019, RcvMsg_020_019 );
        AddEvent(020, 020, RcvMsg_020_020 );
        AddEvent(020, 021, RcvMsg_020_021 );
        AddEvent(020, 022, RcvMsg_020_022 );
        AddEvent(021, 005, RcvMsg_021_005 );
        AddEvent(025, 001, RcvMsg_025_001 );
        AddEvent(025, 002, RcvMsg_025_002 );
        AddEvent(025, 010, RcvMsg_025_010 );
        AddEvent(025, 011, RcvMsg_025_011 );
        AddEvent(025, 020, RcvMsg_025_020 );
        AddEvent(025, 030, RcvMsg_025_030 );
        AddEvent(025, 040, RcvMsg_025_040 );
        AddEvent(025, 050, RcvMsg_025_050 );
        AddEvent(025, 060, RcvMsg_025_060 );
        AddEvent(025, 070, RcvMsg_025_070 );
        AddEvent(030, 001, RcvMsg_030_001 );
        AddEvent(030, 002, RcvMsg_030_002 );
        AddEvent(030, 003, RcvMsg_030_003 );
        AddEvent(035, 010, RcvMsg_035_010 );
        AddEvent(035, 020, RcvMsg_035_020 );
        AddEvent(035, 030, RcvMsg_035_030 );
        AddEvent(035, 050, RcvMsg_035_050 );
        AddEvent(035, 060, RcvMsg_035_060 );
        AddEvent(040, 001, RcvMsg_040_001 );
        AddEvent(040, 002, RcvMsg_040_002 );
        AddEvent(040, 003, RcvMsg_040_003 );
        AddEvent(040, 004, RcvMsg_040_004 );
        AddEvent(040, 005, RcvMsg_040_005 );
        AddEvent(040, 006, RcvMsg_040_006 );
        AddEvent(040, 007, RcvMsg_040_007 );
        AddEvent(040, 008, RcvMsg_040_008 );
        AddEvent(045, 001, RcvMsg_045_001 );
        AddEvent(045, 002, RcvMsg_045_002 );
        AddEvent(045, 003, RcvMsg_045_003 );
        AddEvent(045, 004, RcvMsg_045_004 );
        AddEvent(050, 001, RcvMsg_050_001 );
        AddEvent(050, 002, RcvMsg_050_002 );
        AddEvent(050, 003, RcvMsg_050_003 );
        AddEvent(050, 004, RcvMsg_050_004 );
        AddEvent(055, 010, RcvMsg_055_010 );
        AddEvent(055, 020, RcvMsg_055_020 );
        AddEvent(055, 030, RcvMsg_055_030 );
        AddEvent(055, 040, RcvMsg_055_040 );
        AddEvent(055, 050, RcvMsg_055_050 );
        AddEvent(055, 060, RcvMsg_055_060 );
        AddEvent(055, 070, RcvMsg_055_070 );
        AddEvent(056, 010, RcvMsg_056_010 );
        AddEvent(056, 020, RcvMsg_056_020 );
        AddEvent(060, 010, RcvMsg_060_010 );
        AddEvent(060, 020, RcvMsg_060_020 );
        AddEvent(060, 030, RcvMsg_060_030 );
        AddEvent(065, 010, RcvMsg_065_010 );
        AddEvent(065, 020, RcvMsg_065_020 );
        AddEvent(065, 030, RcvMsg_065_030 );
        AddEvent(065, 040, RcvMsg_065_040 );
        AddEvent(065, 050, RcvMsg_065_050 );
        AddEvent(065, 060, RcvMsg_065_060 );
        AddEvent(065, 070, RcvMsg_065_070 );
        AddEvent(065, 080, RcvMsg_065_080 );
        AddEvent(065, 090, RcvMsg_065_090 );
        AddEvent(065, 100, RcvMsg_065_100 );
        AddEvent(065, 110, RcvMsg_065_110 );
        AddEvent(065, 120, RcvMsg_065_120 );
        AddEvent(065, 130, RcvMsg_065_130 );
        AddEvent(065, 140, RcvMsg_065_140 );
        AddEvent(065, 150, RcvMsg_065_150 );
        AddEvent(066, 010, RcvMsg_066_010 );
        AddEvent(066, 020, RcvMsg_066_020 );
        AddEvent(067, 010, RcvMsg_067_010 );
        AddEvent(067, 020, RcvMsg_067_020 );
        AddEvent(067, 030, RcvMsg_067_030 );
        AddEvent(067, 040, RcvMsg_067_040 );
        AddEvent(067, 050, RcvMsg_067_050 );
        AddEvent(070, 010, RcvMsg_070_010 );
        AddEvent(070, 020, RcvMsg_070_020 );
        AddEvent(070, 030, RcvMsg_070_030 );
        AddEvent(075, 010, RcvMsg_075_010 );
        AddEvent(075, 020, RcvMsg_075_020 );
        AddEvent(075, 030, RcvMsg_075_030 );
        AddEvent(075, 040, RcvMsg_075_040 );
        AddEvent(080, 010, RcvMsg_080_010 );
        AddEvent(080, 020, RcvMsg_080_020 );
        AddEvent(080, 030, RcvMsg_080_030 );
        AddEvent(080, 040, RcvMsg_080_040 );
        AddEvent(080, 050, RcvMsg_080_050 );
        AddEvent(100, 001, RcvMsg_100_001 );
        AddEvent(255, 001, RcvMsg_255_001 );
    }

    // 登入成功 start
        public void SendMsg_001_000()
        {
            // First message of a session. It reports the build target, market and client version
            // from GlobalFunction, then sends 001/000 forced so it goes out ahead of any requests
            // left in the queue.
            RNet_Connect d = new RNet_Connect();

            d.OS = GlobalFunction.GetNowBuildTarget();
            d.Market = GlobalFunction.GetMarket();
            d.Version = GlobalFunction.GetClientVer();

            _msg.Clear();
            d.Serialize(_msg);

            SendMessagePLus(001, 000, _msg, true);
        }

        /// <summary>
        /// Session open reply. Status 0 is followed by a ushort stored as PlayerData.DB_id. A login
        /// that succeeded before resumes with the saved token; otherwise the SDK component starts a
        /// fresh account registration.
        /// </summary>
        public void RcvMsg_001_000(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                PlayerData.DB_id = msg.ReadUShort();
                
                // Token resume sends the stored account, PlayerID and Token as 001/002 without
                // asking for the password again.
                if (UseTokenLogin)
                {
                    SendMsg_001_002(SystemFile.Account, PlayerID, Token);
                }
                else
                {
                    // 玩家剛過來的，沒有SDK Login的Code
                    sdk_final._inst.register_server_account(null, null);
                }
            }
            else
            {
                // A non-zero status ends the session through the inherited instance Disconnect,
                // not the static DisConnect wrapper.
                AddDebugLogFmt("Create Connect Fial - {0}", success);
                Disconnect();
            }
        }

        /// <summary>
        /// Account login: a login kind byte, the account and the password, followed by a newly
        /// built RNet_CheckFileS. It is sent forced because login must go ahead of queued work.
        /// </summary>
        public void SendMsg_001_001(byte loginType, string account, string password)
        {
            RNet_AccountLogin d = new RNet_AccountLogin();
            d.Kind = loginType;
            d.Account = account;
            d.Password = password;

            RNet_CheckFileS file = new RNet_CheckFileS();

            _msg.Clear();
            d.Serialize(_msg);   
            file.Serialize(_msg);

            SendMessagePLus(1, 001, _msg, true);
        }

        /// <summary>
        /// Account login reply. Logining is cleared whatever the status. On success the session
        /// values come from the server, player data is requested, and token mode is switched on for
        /// later reconnects.
        /// </summary>
        public void RcvMsg_001_001(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            Logining = false;
            if (success == 0)
            {
                RNet_AccountLoginResult d = new RNet_AccountLoginResult();
                d.Deserialize(msg);

                // The server's ProtoSerial becomes the new baseline. This reply was checked
                // against the old value; every later reply must carry the value assigned here plus
                // one.
                PlayerID = d.GUID;
                Token = d.Token;
                ProtoSerial = d.Protoserial;
                ServerTime = d.GameServerTime;
                AddDebugLogFmt("{0}-{1}-{2}", PlayerID, ProtoSerial, ServerTime);

                AddDebugLog("Login ok!!!");
                // Player data is requested before UseTokenLogin is set. If the connection has
                // dropped, SendMessagePLus queues the request.
                SendMsg_002_001();

                SystemFile.SavePlayerPrefab();
                UseTokenLogin = true;
            }
            else
            {
                // On failure the session state is reset in full (status, pending request, queue,
                // token mode) before the SDK is told, so a new attempt starts clean.
                AddDebugLogFmt("login Fial - {0}", success);
                Disconnect();
                Status = NetStatus.Normal;
                _PreMainno = 0;
                _PreSubno = 0;
                Logining = false;
                _SendQuene.Clear();
                UseTokenLogin = false;
                sdk_final._inst.login_fail();
            }
        }

        /// <summary>
        /// Token resume request: account and token as byte-length strings around the player id. It
        /// is forced, like the other login steps.
        /// </summary>
        public void SendMsg_001_002(string account, int playerid, string token)
        {
            _msg.Clear();
            _msg.WriteStringByByte(account);
            _msg.WriteInt(playerid);
            _msg.WriteStringByByte(token);

            SendMessagePLus(1, 002, _msg, true);

        }

        /// <summary>
        /// Token resume reply. The token and server time are refreshed, and the unanswered request
        /// is replayed, only when the echoed player id equals PlayerID; a different id does nothing
        /// more.
        /// </summary>
        private void RcvMsg_001_002(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            Logining = false;
            if (success == 0)
            {
                int playerid = msg.ReadInt();

                if (PlayerID == playerid)
                {
                    Token = msg.ReadStringByByte();
                    ServerTime = msg.ReadDateTime();
                    AddDebugLog(string.Format("[GameInfo]RcvMsg_001_002 playerid={0} ServerTime={1}", PlayerID, ServerTime));
                    // Now that the session is valid again, the request that was pending when the
                    // connection dropped is sent again with a new token and serial.
                    CheckReSendMessage();
                }
            }
            else
            { 
                // A rejected token turns token mode off, closes the socket and clears the queue,
                // so the SDK login failure path starts over with a full login.
                UseTokenLogin = false;
                CloseSocket();
                _PreMainno = 0;
                _SendQuene.Clear();

                sdk_final._inst.login_fail();
            }
        }

        /// <summary>
        /// Sends purchase data serialized from the given object. It registers no callback and goes
        /// through the normal queueing path.
        /// </summary>
        public void SendMsg_001_021(RNet_taldeRioPurchase purchase)
        {
            _msg.Clear();
            purchase.Serialize(_msg);

            SendMessage(1, 021, _msg);
        }

        /// <summary>
        /// Server-initiated battle. The server sends a header, an id, a kind byte and fight data;
        /// the client runs the battle with battle_service and replies on 001/025. An exception
        /// anywhere drops the request without a reply.
        /// </summary>
        private void RcvMsg_001_025(ByteArrayBuffer msg)
        {
            try
            {
                RNet_SockAuth head = new RNet_SockAuth();
                head.Deserialize(msg);
                int id = msg.ReadInt();
                byte kind = msg.ReadByte();
                string json = string.Empty;
                byte battleKind = 0;
                int brigadePve_BossOriginHp = 0;
                // Kind 0 carries an NPC fight and kind 1 a player fight. Any other kind returns
                // before anything is sent.
                switch (kind)
                {
                    case 0:
                        RNet_FightNpc d = new RNet_FightNpc();
                        d.Deserialize(msg);
                        json = battle_service.RunBattle_Kind(d);
                        battleKind = d.Kind;
                        // For battle kind 6 the boss HP from the request is kept so that the reply
                        // can report the difference.
                        if(battleKind == 6)
                        {
                            brigadePve_BossOriginHp = d.BrigadePve_BossHP;
                        }
                        break;
                    case 1:
                        RNet_FightPlayer e = new RNet_FightPlayer();
                        e.Deserialize(msg);
                        json = battle_service.RunBattle_Kind(e);
                        battleKind = e.Kind;
                        break;
                    default: return;
                }

                // Reply layout: echoed header, id, battle kind, winner flag, round count,
                // compressed length, compressed bytes, and for kind 6 one more int.
                _msg.Clear();
                head.Serialize(_msg);
                _msg.WriteInt(id);
                _msg.WriteByte(battleKind);
                _msg.WriteBool(battle_service.is_winner);
                _msg.WriteInt(battle_service.get_round);

                // The JSON is encoded as UTF-8 and compressed, and its byte count is written first
                // so the server knows how many bytes to read.
                byte[] jsondata = Encoding.UTF8.GetBytes(json);
                byte[] compress = EngineTools.CompressBytes(jsondata);
                _msg.WriteInt(compress.Length);
                _msg.WriteByteS(compress);

                if(battleKind == 6)
                {
                    // Worked example: boss HP 1000 in the request and get_right_hp 250 after the
                    // battle give 750.
                    _msg.WriteInt(brigadePve_BossOriginHp - battle_service.get_right_hp); // 扣血
                    
                }

                // Forced, so the result goes out even when other requests are queued or one is
                // pending.
                SendMessagePLus(001, 025, _msg, true);
            }
            catch (Exception)
            {
                // Any failure in decoding or in the battle run ends here. No reply is sent for
                // that request.
                System.Threading.Thread.Sleep(0);
            }

        }

        /// <summary>
        /// The whole body is handed to PlayerData, which does its own parsing.
        /// </summary>
        public void RcvMsg_001_100(ByteArrayBuffer msg)
        {
            PlayerData.RcvMsg_001_100(msg);
        }

        /// <summary>
        /// The status byte is read, but the flag is set to 1 whatever value it had.
        /// </summary>
        public void RcvMsg_001_101(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            _code_001_101 = 1;
        }

        /// <summary>
        /// Same pattern as 001/101: the status byte is read and the flag set to 1 regardless.
        /// </summary>
        public void RcvMsg_001_102(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            _code_001_102 = 1;
        }

        /// <summary>
        /// Both flags start at 0 and become 1 once the matching message arrives.
        /// </summary>
        public static byte _code_001_101 = 0;
        public static byte _code_001_102 = 0;

        /// <summary>
        /// Holds the latest server list pushed on 001/103. Each message replaces the previous
        /// array.
        /// </summary>
        public RNet_ServerActive[] _001_103_d = null;
        public void RcvMsg_001_103(ByteArrayBuffer msg)
        {
            // One count byte, so at most 255 records follow, each read in order by Deserialize.
            byte count = msg.ReadByte();
            RNet_ServerActive[] d = new RNet_ServerActive[count];
            for (int i = 0; i < d.Length; i++)
            {
                d[i] = new RNet_ServerActive();
                d[i].Deserialize(msg);
            }

            _001_103_d = d;
        }

        /// <summary>
        /// Callback for 001/104. No SendMsg here sets it, so it is assigned from outside this
        /// class.
        /// </summary>
        public on_message _001_104;
        /// <summary>
        /// Receipt verification result. The status, kind and receipt string are all read even on
        /// failure. On success the kind byte picks one of three Cashflow_Main receipt parsers, and
        /// the parsed Func value decides what is shown.
        /// </summary>
        public void RcvMsg_001_104(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            byte cfkind = msg.ReadByte();
            string receipt = msg.ReadStringByByte();

            if (success == 0)
            {
                Cashflow_Main.RData data = null;

                switch (cfkind)
                {
                    case 0: data = Cashflow_Main.Google(receipt); break;
                    case 1: data = Cashflow_Main.MyCard(receipt); break;
                    case 2: data = Cashflow_Main.Apple(receipt); break;
                }

                byte func = data.Func;

                // Func 0 refreshes the cash display; Func 1 shows UI string "418" as a message.
                // Other values show nothing.
                switch (func)
                {
                    case 0:  // 增加月卡天數
                        PlayerData.Record_Cash.showCash();
                        break;
                    case 1: // 追加周卡資格
                        string text = game_global._string.UiString("418");
                        game_global.fast_log(text, 0, 1, 0);
                        break;
                }
            }
            else
            {
                Debug.Log("RcvMsg_001_104 fail!!!!!");
            }
            // The callback runs for success and failure alike, with the status and no payload.
            if (_001_104 != null)
            {
                _001_104.Invoke(success, null);
            }
        }

        /// <summary>
        /// Hands the body to PlayerData and then refreshes the experience display.
        /// </summary>
        public void RcvMsg_001_105(ByteArrayBuffer msg)
        {
            PlayerData.RcvMsg_001_105(msg);
            PlayerData.Record_Exp.showExp();
        }

        public on_message _on_001_200;
        /// <summary>
        /// Requests the chat history with an empty body. The stored callback runs when 001/200
        /// arrives.
        /// </summary>
        public void SendMsg_001_200(on_message cb)
        {
            _on_001_200 = cb;
            _msg.Clear();
            SendMessage(1, 200, _msg);
        }

        /// <summary>
        /// Chat history reply. On success PlayerData.TalkMsg is cleared and refilled, so it holds
        /// exactly the server's list.
        /// </summary>
        public void RcvMsg_001_200(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                RNet_TalkS d = new RNet_TalkS();
                d.Deserialize(msg);
                PlayerData.TalkMsg.Clear();

                for (int i = 0; i < d.Data.Length; i++)
                {
                    PlayerData.TalkMsg.Add(d.Data[i]);
                }
            }
            else
            {
                Debug.Log("RcvMsg_001_200 fail!!!!!");
            }
            if (_on_001_200 != null)
            {
                _on_001_200.Invoke(success, null);
            }
        }

        public on_message _on_001_201;
        /// <summary>
        /// Posts one chat line as a byte-length string.
        /// </summary>
        public void SendMsg_001_201(on_message cb, string msg)
        {
            _on_001_201 = cb;

            _msg.Clear();
            _msg.WriteStringByByte(msg);
            SendMessage(1, 201, _msg);
        }

        /// <summary>
        /// This reply has no status byte. The body is an RNet_TalkS list that is added after the
        /// existing chat lines, and the callback always gets 0.
        /// </summary>
        public void RcvMsg_001_201(ByteArrayBuffer msg)
        {
            RNet_TalkS d = new RNet_TalkS();
            d.Deserialize(msg);
            for (int i = 0; i < d.Data.Length; i++)
            {
                PlayerData.TalkMsg.Add(d.Data[i]);
            }

            if (_on_001_201 != null)
            {
                _on_001_201.Invoke(0, null);
            }
        }

        /// <summary>
        /// Push with no status byte: the brigade info is replaced by an empty record, BrigadeID set
        /// to 0, and the rejoin limit time read from the body.
        /// </summary>
        public void RcvMsg_001_205(ByteArrayBuffer msg)
        {
            PlayerData.BrigadeInfo = new RNet_BrigadeInfoB();
            PlayerData.BrigadeID = 0;
            PlayerData.JoinBrigadeLimitTime = msg.ReadDateTime();
        }

        /// <summary>
        /// One callback slot per ranking kind. Kind must be 0..7 to fit this array, both when
        /// sending and when the reply is handled.
        /// </summary>
        public on_message[] _on_001_220 = new on_message[8];
        /// <summary>
        /// Requests one ranking. The callback is stored in the slot for that kind, so requests for
        /// different kinds can be outstanding at the same time.
        /// </summary>
        public void SendMsg_001_220(on_message cb, byte kind)
        {
            _on_001_220[kind] = cb;

            _msg.Clear();
            _msg.WriteByte(kind);
            SendMessage(1, 220, _msg);
        }

        /// <summary>
        /// Ranking reply. Kinds 0..3 share the power ranking format; 4 to 7 each have their own. On
        /// failure kind stays 0, so slot 0's callback gets the failure.
        /// </summary>
        public void RcvMsg_001_220(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();

            RNet_PowerRankS _d_power = null;
            RNet_ExpRankS _d_exp = null;
            RNet_ChallengeRankS _d_descrate = null;
            RNet_SpecPveRankS _d_particular = null;
            RNet_BrigadeRankS _d_brigade = null;
            byte kind = 0;
            if (success == 0)
            {
                kind = msg.ReadByte();

                switch (kind)
                {
                    case 0:
                    case 1:
                    case 2:
                    case 3:
                        _d_power = new RNet_PowerRankS();
                        _d_power.Deserialize(msg);
                        break;
                    case 4:
                        _d_exp = new RNet_ExpRankS();
                        _d_exp.Deserialize(msg);
                        break;
                    case 5:
                        _d_descrate = new RNet_ChallengeRankS();
                        _d_descrate.Deserialize(msg);
                        break;
                    case 6:
                        _d_particular = new RNet_SpecPveRankS();
                        _d_particular.Deserialize(msg);
                        break;
                    case 7:
                        _d_brigade = new RNet_BrigadeRankS();
                        _d_brigade.Deserialize(msg);
                        break;
                }
                
            }
            else
            {
                Debug.Log("RcvMsg_001_220 fail!!!!!");
            }
            if (_on_001_220[kind] != null)
            {
                // Payload layout: [kind, power, exp, challenge, special PVE, brigade]. At most one
                // of the ranking slots is non-null, chosen by kind.
                object[] o = new object[] { kind, _d_power, _d_exp, _d_descrate, _d_particular, _d_brigade };
                _on_001_220[kind].Invoke(success, o);
            }
        }

        /// <summary>
        /// Set to 1 once player data has loaded. Nothing in this class sets it back to 0.
        /// </summary>
        public int _startLoader;
        /// <summary>
        /// Requests the full player data. RcvMsg_001_001 sends this right after a successful
        /// account login.
        /// </summary>
        public void SendMsg_002_001()
        {
            _msg.Clear();
            SendMessage(2, 1, _msg);
        }

        /// <summary>
        /// On success PlayerData parses the body. A player with a non-zero BrigadeID then also has
        /// brigade data requested, with no callback.
        /// </summary>
        public void RcvMsg_002_001(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                PlayerData.RcvMsg_002_001(msg);
                if (PlayerData.BrigadeID != 0)
                {
                    this.SendMsg_065_060(null);
                }
                _startLoader = 1;
            }
            else
            {
                Debug.Log("RcvMsg_002_001 fail!!!!!");
            }
        }

        public on_message _on_002_006;
        /// <summary>
        /// Sets nickname and occupation: a byte-length string, then one byte.
        /// </summary>
        public void SendMsg_002_006(on_message cb, string nick, byte occupation)
        {
            _on_002_006 = cb;

            _msg.Clear();
            _msg.WriteStringByByte(nick);
            _msg.WriteByte(occupation);
            SendMessage(2, 6, _msg);
        }

        /// <summary>
        /// The server echoes the accepted nickname and occupation, and they are stored locally only
        /// on success.
        /// </summary>
        public void RcvMsg_002_006(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                PlayerData.Nick = msg.ReadStringByByte();
                PlayerData.Occupation = msg.ReadByte();
            }
            else
            {
                Debug.Log("RcvMsg_002_006 fail!!!!!");
            }
            if (_on_002_006 != null)
            {
                _on_002_006.Invoke(success, null);
            }
        }

        public on_message _on_002_007;
        /// <summary>
        /// Sends a nickname as a byte-length string. The reply has only a status.
        /// </summary>
        public void SendMsg_002_007(on_message cb, string nick)
        {
            _on_002_007 = cb;

            _msg.Clear();
            _msg.WriteStringByByte(nick);
            SendMessage(2, 7, _msg);
        }

        public void RcvMsg_002_007(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {

            }
            else
            {
                Debug.Log("RcvMsg_002_007 fail!!!!!");
            }
            if (_on_002_007 != null)
            {
                _on_002_007.Invoke(success, null);
            }
        }

        public on_message _on_002_010;
        /// <summary>
        /// Both strings are written with WriteStringByUShort, not the WriteStringByByte used
        /// elsewhere in this file.
        /// </summary>
        public void SendMsg_002_010(on_message cb, string signature, string originalJson)
        {
            _on_002_010 = cb;

            _msg.Clear();
            _msg.WriteStringByUShort(signature);
            _msg.WriteStringByUShort(originalJson);
            SendMessage(2, 10, _msg);
        }

        /// <summary>
        /// Success only refreshes the cash display. The new amount itself comes from PlayerData,
        /// not from this body.
        /// </summary>
        public void RcvMsg_002_010(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                PlayerData.Record_Cash.showCash();
            }
            else
            {
                Debug.Log("RcvMsg_002_010 fail!!!!!");
            }
            if (_on_002_010 != null)
            {
                _on_002_010.Invoke(success, null);
            }
        }

        public on_message _on_002_015;
        /// <summary>
        /// Sends a code string. The reply status picks the message shown to the player.
        /// </summary>
        public void SendMsg_002_015(on_message cb, string cdkey)
        {
            _on_002_015 = cb;

            _msg.Clear();
            _msg.WriteStringByByte(cdkey);
            SendMessage(2, 15, _msg);
        }

        /// <summary>
        /// Status 0 shows message "093". Statuses 1 and 4 get their own messages. Any other
        /// non-zero status leaves str empty, so only the debug log line is written.
        /// </summary>
        public void RcvMsg_002_015(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();

            string str = string.Empty;
            if (success == 0)
            {
                str = game_global._string.Flog("093");
                game_global.fast_log(str, 0, 1, 0);
            }
            else
            {
                if (success == 1) // 此令牌无对应礼包
                {
                    str = game_global._string.Flog("095");
                }
                if (success == 4) // 此礼包已被兑换
                {
                    str = game_global._string.Flog("096");
                }
                if (str != string.Empty)
                    game_global.fast_log(str, 1, 0, 0);

                Debug.Log("RcvMsg_002_015 fail!!!!!");
            }
            if (_on_002_015 != null)
            {
                _on_002_015.Invoke(success, null);
            }
        }

        /// <summary>
        /// Time.time of the last 002/020 request that went out. It is used to space requests at
        /// least 2 seconds apart.
        /// </summary>
        float _t_002_020 = 0;
        public on_message _on_002_020;
        /// <summary>
        /// Drops calls made within 2 seconds of the last one, and a dropped call does not replace
        /// the stored callback. Example: sent at 10.0, a call at 11.5 is ignored, one at 12.0 is
        /// sent.
        /// </summary>
        public void SendMsg_002_020(on_message cb, int pid)
        {
            if ((Time.time - _t_002_020) < 2)
            {
                return;
            }
            _t_002_020 = Time.time;

            _on_002_020 = cb;

            _msg.Clear();
            _msg.WriteInt(pid);
            SendMessage(2, 20, _msg);
        }

        /// <summary>
        /// The callback always gets an RNet_PlayerBaseInfo. On failure it is the empty instance
        /// created above.
        /// </summary>
        public void RcvMsg_002_020(ByteArrayBuffer msg)
        {
            RNet_PlayerBaseInfo d = new RNet_PlayerBaseInfo();
            byte success = msg.ReadByte();
            if (success == 0)
            {
                d.Deserialize(msg);
            }
            else
            {
                Debug.Log("RcvMsg_002_020 fail!!!!!");
            }
            if (_on_002_020 != null)
            {
                _on_002_020.Invoke(success, d);
            }
        }

        public on_message _on_002_021;
        /// <summary>
        /// The bytes are written as they are with WriteByteS. This code adds no count in front,
        /// unlike the list requests that start with a count byte.
        /// </summary>
        public void SendMsg_002_021(on_message cb, byte[] newhand_data)
        {
            _on_002_021 = cb;

            _msg.Clear();
            _msg.WriteByteS(newhand_data);
            SendMessage(2, 21, _msg);
        }

        public void RcvMsg_002_021(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {

            }
            else
            {
                Debug.Log("RcvMsg_002_021 fail!!!!!");
            }
            if (_on_002_021 != null)
            {
                _on_002_021.Invoke(success, null);
            }
        }

        public on_message _on_005_001;
        /// <summary>
        /// Sends one kind byte. Success refreshes the cash and gold displays.
        /// </summary>
        public void SendMsg_005_001(on_message cb, byte kind)
        {
            _on_005_001 = cb;

            _msg.Clear();
            _msg.WriteByte(kind);
            SendMessage(5, 1, _msg);
        }

        public void RcvMsg_005_001(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                PlayerData.Record_Cash.showCash();
                PlayerData.Record_Resources.showGameGold();
            }
            else
            {
                Debug.Log("RcvMsg_005_001 fail!!!!!");
            }
            if (_on_005_001 != null)
            {
                _on_005_001.Invoke(success, null);
            }
        }

        public on_message _on_005_002;
        /// <summary>
        /// Writes a count byte and then one int per id. The length is cast to byte, so at most 255
        /// ids fit; 256 would write a count of 0 followed by 256 ints.
        /// </summary>
        public void SendMsg_005_002(on_message cb, int[] daily_id)
        {
            _on_005_002 = cb;

            _msg.Clear();
            _msg.WriteByte((byte)daily_id.Length);
            for (int i = 0; i < daily_id.Length; i++)
            {
                _msg.WriteInt(daily_id[i]);
            }
            SendMessage(5, 2, _msg);
        }

        /// <summary>
        /// Success refreshes every display a reward can change, since the body does not say which
        /// rewards were given.
        /// </summary>
        public void RcvMsg_005_002(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                PlayerData.Record_Cash.showCash();
                PlayerData.Record_Resources.showGameGold();
                PlayerData.Record_Resources.showHonor();
                PlayerData.Record_Resources.showMaterial();
                PlayerData.Record_Resources.showReputation();
                PlayerData.Record_ItemBox.showAdd();
                PlayerData.Record_Exp.showExp();
                PlayerData.Record_SpiExp.showSpi();
            }
            else
            {
                Debug.Log("RcvMsg_005_002 fail!!!!!");
            }
            if (_on_005_002 != null)
            {
                _on_005_002.Invoke(success, null);
            }
        }

        public on_message _on_005_003;
        /// <summary>
        /// Sends one achievement id. The reply has only a status; success refreshes the displays
        /// listed below.
        /// </summary>
        public void SendMsg_005_003(on_message cb, int achieve_id)
        {
            _on_005_003 = cb;

            _msg.Clear();
            _msg.WriteInt(achieve_id);
            SendMessage(5, 3, _msg);
        }

        public void RcvMsg_005_003(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                PlayerData.Record_Cash.showCash();
                PlayerData.Record_Resources.showGameGold();
                PlayerData.Record_Resources.showHonor();
                PlayerData.Record_Resources.showMaterial();
                PlayerData.Record_Resources.showReputation();
                PlayerData.Record_ItemBox.showAdd();
                PlayerData.Record_EquipBox.showAdd(game_global._string.UiString("417"));
                PlayerData.Record_Exp.showExp();
                PlayerData.Record_SpiExp.showSpi();
            }
            else
            {
                Debug.Log("RcvMsg_005_003 fail!!!!!");
            }
            if (_on_005_003 != null)
            {
                _on_005_003.Invoke(success, null);
            }
        }

        public on_message _on_005_004;
        /// <summary>
        /// Sends one int id. Success refreshes gold, cash, equipment and items.
        /// </summary>
        public void SendMsg_005_004(on_message cb, int teach_id)
        {
            _on_005_004 = cb;

            _msg.Clear();
            _msg.WriteInt(teach_id);
            SendMessage(5, 4, _msg);
        }

        public void RcvMsg_005_004(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                PlayerData.Record_Resources.showGameGold();
                PlayerData.Record_Cash.showCash();
                PlayerData.Record_EquipBox.showAdd(game_global._string.UiString("417"));
                PlayerData.Record_ItemBox.showAdd();
            }
            else
            {
                Debug.Log("RcvMsg_005_004 fail!!!!!");
            }
            if (_on_005_004 != null)
            {
                _on_005_004.Invoke(success, null);
            }
        }

        public on_message _on_005_005;
        /// <summary>
        /// Sends one flag id. The reply has only a status.
        /// </summary>
        public void SendMsg_005_005(on_message cb, int flag_id)
        {
            _on_005_005 = cb;

            _msg.Clear();
            _msg.WriteInt(flag_id);
            SendMessage(5, 5, _msg);
        }

        public void RcvMsg_005_005(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {

            }
            else
            {
                Debug.Log("RcvMsg_005_005 fail!!!!!");
            }
            if (_on_005_005 != null)
            {
                _on_005_005.Invoke(success, null);
            }
        }

        public on_message _on_010_001;
        /// <summary>
        /// Mode 1 of 010/001: a single mode byte and nothing else.
        /// </summary>
        public void SendMsg_010_001(on_message cb)
        {
            _on_010_001 = cb;

            _msg.Clear();
            _msg.WriteByte(1);
            SendMessage(10, 1, _msg);
        }

        /// <summary>
        /// Mode 2 of 010/001: mode byte 2, then area and mission bytes.
        /// </summary>
        public void SendMsg_010_001(on_message cb, byte area, byte mission)
        {
            _on_010_001 = cb;

            _msg.Clear();
            _msg.WriteByte(2);
            _msg.WriteByte(area);
            _msg.WriteByte(mission);
            SendMessage(10, 1, _msg);
        }

        /// <summary>
        /// Stage sent by the most recent mode 3 request. It stays until a win reply compares it
        /// with the player's progress, or until a failed 010/001 clears it.
        /// </summary>
        ushort _tmp_Confidential_LastStage = 0;
        /// <summary>
        /// Mode 3 of 010/001: mode byte 3, a cash flag and a ushort stage id. The stage is kept so
        /// the fight result can advance progress.
        /// </summary>
        public void SendMsg_010_001(on_message cb, bool useCash, ushort stage_id)
        {
            _on_010_001 = cb;

            _tmp_Confidential_LastStage = stage_id;
            _msg.Clear();
            _msg.WriteByte(3);
            _msg.WriteBool(useCash);
            _msg.WriteUShort(stage_id);
            SendMessage(10, 1, _msg);
        }

        /// <summary>
        /// Fight start reply. On success the fight kind and enemy are stored. RcvMsg_010_002 uses
        /// FightKind to choose its follow-up.
        /// </summary>
        public void RcvMsg_010_001(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();

            if (success == 0)
            {
                byte kind = msg.ReadByte();
                RNet_FightNpc d = new RNet_FightNpc();
                d.Deserialize(msg);
                PlayerData.Enemy = d.Enemy;
                PlayerData.FightKind = kind;
            }
            else
            {
                // A failed start clears the remembered stage, so a later win cannot credit a stage
                // that never started.
                _tmp_Confidential_LastStage = 0;
                Debug.Log("RcvMsg_010_001 fail!!!!!");
            }
            if (_on_010_001 != null)
            {
                _on_010_001.Invoke(success, null);
            }
        }

        public on_message _on_010_002;
        /// <summary>
        /// Reports the fight result as a bool. The reply updates timers and, depending on
        /// FightKind, progress.
        /// </summary>
        public void SendMsg_010_002(on_message cb, bool win)
        {
            _on_010_002 = cb;

            _msg.Clear();
            _msg.WriteBool(win);
            SendMessage(10, 2, _msg);
        }

        /// <summary>
        /// Fight end reply. Fight kind 2 requests an offline report; kind 3 may advance stage
        /// progress. FightKind is then reset to 0, so the follow-up runs only once per fight.
        /// </summary>
        public void RcvMsg_010_002(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            RNet_OverFight d = new RNet_OverFight();
            if (success == 0)
            {
                d.Deserialize(msg);
                PlayerData.NextFightTime = d.NextTime;

                if (PlayerData.FightKind == 2)
                {
                    SendMsg_010_004(null);
                }
                else if (PlayerData.FightKind == 3)
                {
                    if (d.Win && _tmp_Confidential_LastStage != 0)
                    {
                        Confidential_Main.RData data1 = Confidential_Main.Data(_tmp_Confidential_LastStage);
                        Confidential_Main.RData data2 = Confidential_Main.Data(PlayerData.Confidential_LastStage);
                        // Stages are compared by the ID of their Confidential_Main record, so
                        // progress only moves forward. Example: pending record ID 12 over current
                        // 10 advances; 8 over 10 leaves it.
                        if (data1.ID > data2.ID)
                        {
                            PlayerData.Confidential_LastStage = _tmp_Confidential_LastStage;
                        }

                        _tmp_Confidential_LastStage = 0;
                    }
                    PlayerData.ConfidentialTime = d.ConfidentialTime;
                }
                PlayerData.FightKind = 0;
            }
            else
            {
                Debug.Log("RcvMsg_010_002 fail!!!!!");
            }
            if (_on_010_002 != null)
            {
                _on_010_002.Invoke(success, d);
            }
        }

        public on_message _on_010_004;
        /// <summary>
        /// Empty request for the offline report. RcvMsg_010_002 also sends it with no callback.
        /// </summary>
        public void SendMsg_010_004(on_message cb)
        {
            _on_010_004 = cb;

            _msg.Clear();
            SendMessage(10, 4, _msg);
        }

        /// <summary>
        /// The offline result dialog opens only when the reply's Time is non-zero. The callback
        /// gets the report either way.
        /// </summary>
        public void RcvMsg_010_004(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            RNet_OfflineFt d = new RNet_OfflineFt();
            if (success == 0)
            {
                d.Deserialize(msg);

                if (d.Time != 0)
                {
                    UI_Msgbox.MsgBox_Outline(null, d);
                }
            }
            else
            {
                Debug.Log("RcvMsg_010_004 fail!!!!!");
            }
            if (_on_010_004 != null)
            {
                _on_010_004.Invoke(success, d);
            }
        }

        public on_message _on_010_005;
        /// <summary>
        /// Same report format as 010/004, but the reply opens no dialog, only the callback.
        /// </summary>
        public void SendMsg_010_005(on_message cb)
        {
            _on_010_005 = cb;

            _msg.Clear();
            SendMessage(10, 5, _msg);
        }

        public void RcvMsg_010_005(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            RNet_OfflineFt d = new RNet_OfflineFt();
            if (success == 0)
            {
                d.Deserialize(msg);
            }
            else
            {
                Debug.Log("RcvMsg_010_005 fail!!!!!");
            }
            if (_on_010_005 != null)
            {
                _on_010_005.Invoke(success, d);
            }
        }

        public on_message _on_010_006;
        /// <summary>
        /// Empty request for the stage list.
        /// </summary>
        public void SendMsg_010_006(on_message cb)
        {
            _on_010_006 = cb;

            _msg.Clear();
            SendMessage(10, 6, _msg);
        }

        /// <summary>
        /// On success the stages are sorted by Stage_ID in ascending order, so the callback sees
        /// them in id order whatever order the server used.
        /// </summary>
        public void RcvMsg_010_006(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            RNet_Confidential d = new RNet_Confidential();
            
            if (success == 0)
            {
                d.Deserialize(msg);

                Array.Sort(d.Stage, delegate(RNet_Confidential_Stage a, RNet_Confidential_Stage b)
                {
                    return a.Stage_ID.CompareTo(b.Stage_ID);
                });
            }
            else
            {
                Debug.Log("RcvMsg_010_006 fail!!!!!");
            }
            if (_on_010_006 != null)
            {
                _on_010_006.Invoke(success, d);
            }
        }

        /// <summary>
        /// Sends the fight options object. It registers no callback.
        /// </summary>
        public void SendMsg_010_010(RNet_FightOption fo)
        {
            _msg.Clear();
            fo.Serialize(_msg);
            SendMessage(10, 10, _msg);
        }

        /// <summary>
        /// Of the returned options, only AutoSellEQ is copied into PlayerData.
        /// </summary>
        public void RcvMsg_010_010(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                RNet_FightOption d = new RNet_FightOption();
                d.Deserialize(msg);

                PlayerData.AutoSellEQ = d.AutoSellEQ;
            }
            else
            {
                Debug.Log("RcvMsg_010_010 fail!!!!!");
            }
        }

        /// <summary>
        /// One callback shared by the seven 010/020 variants. Each send replaces it, so only the
        /// latest variant's callback runs.
        /// </summary>
        public on_message _on_010_020;
        /// <summary>
        /// Variant 1: only the mode byte.
        /// </summary>
        public void SendMsg_010_020_1(on_message cb)
        {
            _on_010_020 = cb;

            _msg.Clear();
            _msg.WriteByte(1);
            SendMessage(10, 20, _msg);
        }

        /// <summary>
        /// Variant 2: mode 2, then area and mission bytes.
        /// </summary>
        public void SendMsg_010_020_2(on_message cb, byte area, byte mission)
        {
            _on_010_020 = cb;

            _msg.Clear();
            _msg.WriteByte(2);
            _msg.WriteByte(area);
            _msg.WriteByte(mission);
            SendMessage(10, 20, _msg);
        }

        /// <summary>
        /// Variant 3: mode 3, cash flag and ushort stage. It also sets _tmp_Confidential_LastStage,
        /// which RcvMsg_010_021 reads.
        /// </summary>
        public void SendMsg_010_020_3(on_message cb, bool useCash, ushort stage_id)
        {
            _on_010_020 = cb;

            _tmp_Confidential_LastStage = stage_id;
            _msg.Clear();
            _msg.WriteByte(3);
            _msg.WriteBool(useCash);
            _msg.WriteUShort(stage_id);
            SendMessage(10, 20, _msg);
        }

        /// <summary>
        /// Variant 4: mode 4 followed by a player id int.
        /// </summary>
        public void SendMsg_010_020_4(on_message cb, int pid)
        {
            _on_010_020 = cb;

            _msg.Clear();
            _msg.WriteByte(4);
            _msg.WriteInt(pid);
            SendMessage(10, 20, _msg);
        }

        /// <summary>
        /// Variant 5: mode 5 followed by one index byte.
        /// </summary>
        public void SendMsg_010_020_5(on_message cb, byte ind)
        {
            _on_010_020 = cb;

            _msg.Clear();
            _msg.WriteByte(5);
            _msg.WriteByte(ind);
            SendMessage(10, 20, _msg);
        }

        /// <summary>
        /// Variant 6: mode 6 followed by a cash flag.
        /// </summary>
        public void SendMsg_010_020_6(on_message cb, bool useCash)
        {
            _on_010_020 = cb;

            _msg.Clear();
            _msg.WriteByte(6);
            _msg.WriteBool(useCash);
            SendMessage(10, 20, _msg);
        }
        /// <summary>
        /// Variant 7: mode 7 alone.
        /// </summary>
        public void SendMsg_010_020_7(on_message cb)
        {
            _on_010_020 = cb;

            _msg.Clear();
            _msg.WriteByte(7);
            SendMessage(10, 20, _msg);
        }

        /// <summary>
        /// Battle reply layout: status, kind, compress flag, byte count, compressed bytes. The
        /// bytes are decompressed and decoded as UTF-8 JSON. The callback gets that JSON as o[0],
        /// or an empty string on failure.
        /// </summary>
        public void RcvMsg_010_020(ByteArrayBuffer msg)
        {
            string json = string.Empty;
            byte success = msg.ReadByte();
            if (success == 0)
            {
                byte kind = msg.ReadByte();
                // The flag is read to move past it; DeCompressBytes runs on the data whatever its
                // value.
                bool compress = msg.ReadBool();
                int compcount = msg.ReadInt();
                byte[] compdata = msg.ReadByteS(compcount);
                byte[] decompress = EngineTools.DeCompressBytes(compdata);
                json = Encoding.UTF8.GetString(decompress);

                switch (kind)
                {
                    case 1:
                    case 2:
                    case 4:
                    case 6:
                        {
                            break;
                        }
                    // Kind 3 refreshes the item display. Kind 5 also reads a challenge list after
                    // the JSON, but the decoded list is not kept.
                    case 3:
                        {
                            PlayerData.Record_ItemBox.showAdd();
                            break;
                        }
                    case 5:
                        {
                            RNet_ChallengeRoleS d = new RNet_ChallengeRoleS();
                            d.Deserialize(msg);
                            break;
                        }
                }
            }
            else
            {
                Debug.Log("RcvMsg_010_020 fail!!!!!");
            }

            object[] o = new object[1];
            o[0] = json;
            if (_on_010_020 != null)
            {
                _on_010_020.Invoke(success, o);
            }
        }

        public on_message _on_010_021;

        /// <summary>
        /// Empty request for the result of the fight just run.
        /// </summary>
        public void SendMsg_010_021(on_message cb)
        {
            _on_010_021 = cb;

            _msg.Clear();
            SendMessage(10, 21, _msg);
        }

        /// <summary>
        /// Result of the last 010/021 for kinds 1..3. Each successful reply first sets it to null,
        /// so kinds 4 and 5 leave it null.
        /// </summary>
        public RNet_OverFight _010_021_d = null;

        /// <summary>
        /// Fight result reply: status, kind, next fight time, then for kinds 1..3 an
        /// RNet_OverFight. Kind 3 applies the same stage progress rule as RcvMsg_010_002, using the
        /// stage kept by the mode 3 sends.
        /// </summary>
        public void RcvMsg_010_021(ByteArrayBuffer msg)
        {
            RNet_OverFight d = new RNet_OverFight();
            byte success = msg.ReadByte();
            if (success == 0)
            {
                _010_021_d = null;

                byte kind = msg.ReadByte();
                PlayerData.NextFightTime = msg.ReadDateTime();
                
                switch (kind)
                {
                    case 1:
                    case 2:
                    case 3:
                        {
                            d.Deserialize(msg);
                            _010_021_d = d;

                            if (kind == 3)
                            {
                                if (d.Win && _tmp_Confidential_LastStage != 0)
                                {
                                    Confidential_Main.RData data1 = Confidential_Main.Data(_tmp_Confidential_LastStage);
                                    Confidential_Main.RData data2 = Confidential_Main.Data(PlayerData.Confidential_LastStage);
                                    if (data1.ID > data2.ID)
                                    {
                                        PlayerData.Confidential_LastStage = _tmp_Confidential_LastStage;
                                    }
                                        
                                    _tmp_Confidential_LastStage = 0;
                                }
                                PlayerData.ConfidentialTime = d.ConfidentialTime;
                            }
                            break;
                        }
                    case 4:
                    case 5:
                        {
                            break;
                        }
                }
            }
            else
            {
                Debug.Log("RcvMsg_010_021 fail!!!!!");
            }
            if (_on_010_021 != null)
            {
                _on_010_021.Invoke(success, d);
            }
        }

        public on_message _on_010_030;
        /// <summary>
        /// Sends area and mission bytes. The reply is an RNet_OverFight passed on to the callback.
        /// </summary>
        public void SendMsg_010_030(on_message cb, byte area, byte mission)
        {
            _on_010_030 = cb;

            _msg.Clear();
            _msg.WriteByte(area);
            _msg.WriteByte(mission);
            SendMessage(10, 30, _msg);
        }

        public void RcvMsg_010_030(ByteArrayBuffer msg)
        {
            RNet_OverFight d = new RNet_OverFight();

            byte success = msg.ReadByte();
            if (success == 0)
            {
                d.Deserialize(msg);
            }
            else
            {
                Debug.Log("RcvMsg_010_030 fail!!!!!");
            }
            if (_on_010_030 != null)
            {
                _on_010_030.Invoke(success, d);
            }
        }

        public on_message _on_015_010;
        /// <summary>
        /// Requests the friend list. The reply replaces PlayerData.FriendInfo.
        /// </summary>
        public void SendMsg_015_010(on_message cb)
        {
            _on_015_010 = cb;

            _msg.Clear();
            SendMessage(15, 10, _msg);
        }

        public void RcvMsg_015_010(ByteArrayBuffer msg)
        {
            RNet_FriendS d = new RNet_FriendS();
            byte success = msg.ReadByte();
            if (success == 0)
            {
                d.Deserialize(msg);
                PlayerData.FriendInfo = d;
            }
            else
            {
                Debug.Log("RcvMsg_015_010 fail!!!!!");
            }
            if (_on_015_010 != null)
            {
                _on_015_010.Invoke(success, d);
            }
        }

        public on_message _on_015_020;
        public void SendMsg_015_020(on_message cb, byte ind)
        {
            _on_015_020 = cb;

            _msg.Clear();
            _msg.WriteByte(ind);
            SendMessage(15, 20, _msg);
        }

        /// <summary>
        /// Removes the friend whose Ind matches the echoed index by rebuilding the array.
        /// FriendInfo must already be loaded by 015/010. Example: Ind 1, 2, 3 with 2 echoed leaves
        /// 1, 3.
        /// </summary>
        public void RcvMsg_015_020(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                byte ind = msg.ReadByte();

                List<RNet_Friend> d = new List<RNet_Friend>();
                for(int i=0; i < PlayerData.FriendInfo.DataS.Length; i++)
                {
                    if (PlayerData.FriendInfo.DataS[i].Ind != ind)
                    {
                        d.Add(PlayerData.FriendInfo.DataS[i]);
                    }
                }

                PlayerData.FriendInfo.DataS = d.ToArray();
            }
            else
            {
                Debug.Log("RcvMsg_015_020 fail!!!!!");
            }
            if (_on_015_020 != null)
            {
                _on_015_020.Invoke(success, null);
            }
        }

        public on_message _on_015_030;
        /// <summary>
        /// Sends a kind byte and an index byte. Only the echoed index is used in the reply.
        /// </summary>
        public void SendMsg_015_030(on_message cb, byte kind, byte ind)
        {
            _on_015_030 = cb;

            _msg.Clear();
            _msg.WriteByte(kind);
            _msg.WriteByte(ind);
            SendMessage(15, 30, _msg);
        }

        /// <summary>
        /// Same local removal as 015/020. The kind sent does not change which entry is removed.
        /// </summary>
        public void RcvMsg_015_030(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                byte ind = msg.ReadByte();

                List<RNet_Friend> d = new List<RNet_Friend>();
                for (int i = 0; i < PlayerData.FriendInfo.DataS.Length; i++)
                {
                    if (PlayerData.FriendInfo.DataS[i].Ind != ind)
                    {
                        d.Add(PlayerData.FriendInfo.DataS[i]);
                    }
                }

                PlayerData.FriendInfo.DataS = d.ToArray();
            }
            else
            {
                Debug.Log("RcvMsg_015_030 fail!!!!!");
            }
            if (_on_015_030 != null)
            {
                _on_015_030.Invoke(success, null);
            }
        }

        public on_message _on_015_040;
        /// <summary>
        /// Sends a player id. The reply has only a status.
        /// </summary>
        public void SendMsg_015_040(on_message cb, int pid)
        {
            _on_015_040 = cb;

            _msg.Clear();
            _msg.WriteInt(pid);
            SendMessage(15, 40, _msg);
        }

        public void RcvMsg_015_040(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {

            }
            else
            {
                Debug.Log("RcvMsg_015_040 fail!!!!!");
            }
            if (_on_015_040 != null)
            {
                _on_015_040.Invoke(success, null);
            }
        }

        public on_message _on_015_050;
        /// <summary>
        /// Searches by nickname. The reply gives the player id and base info.
        /// </summary>
        public void SendMsg_015_050(on_message cb, string nick)
        {
            _on_015_050 = cb;

            _msg.Clear();
            _msg.WriteStringByByte(nick);
            SendMessage(15, 50, _msg);
        }

        /// <summary>
        /// Payload is [info, pid]. On failure o[1] stays null and o[0] is an empty info object.
        /// </summary>
        public void RcvMsg_015_050(ByteArrayBuffer msg)
        {
            object[] o = new object[2];
            RNet_PlayerBaseInfo d = new RNet_PlayerBaseInfo();
            o[0] = d;

            byte success = msg.ReadByte();
            if (success == 0)
            {
                int pid = msg.ReadInt();
                o[1] = pid;

                d.Deserialize(msg);
            }
            else
            {
                Debug.Log("RcvMsg_015_050 fail!!!!!");
            }
            if (_on_015_050 != null)
            {
                _on_015_050.Invoke(success, o);
            }
        }

        public on_message _on_015_060;
        public void SendMsg_015_060(on_message cb, int pid)
        {
            _on_015_060 = cb;

            _msg.Clear();
            _msg.WriteInt(pid);
            SendMessage(15, 60, _msg);
        }

        /// <summary>
        /// The leading player id is read to move past it and then discarded. The callback gets only
        /// the base info.
        /// </summary>
        public void RcvMsg_015_060(ByteArrayBuffer msg)
        {
            RNet_PlayerBaseInfo d = new RNet_PlayerBaseInfo();
            byte success = msg.ReadByte();
            if (success == 0)
            {
                int pid = msg.ReadInt();

                d.Deserialize(msg);
            }
            else
            {
                Debug.Log("_on_015_060 fail!!!!!");
            }
            if (_on_015_060 != null)
            {
                _on_015_060.Invoke(success, d);
            }
        }

        public on_message _on_020_001;
        /// <summary>
        /// Layout: a ushort count, the ushort indices, then the showmsg flag. The server echoes the
        /// flag, so the reply handler knows whether to show a message.
        /// </summary>
        public void SendMsg_020_001(on_message cb, UInt16[] ind, bool showmsg = true)
        {
            _on_020_001 = cb;

            _msg.Clear();
            _msg.WriteUShort((UInt16)ind.Length);
            for (int i = 0; i < ind.Length; i++)
            {
                _msg.WriteUShort(ind[i]);
            }
            _msg.WriteBool(showmsg);
            SendMessage(20, 1, _msg);
        }

        /// <summary>
        /// The returned gold is added to the local GameGold, not assigned. Message "001" has %1
        /// replaced by the box index and %2 by the gold received.
        /// </summary>
        public void RcvMsg_020_001(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                UInt16 boxitemind = msg.ReadUShort();
                int goldgot = msg.ReadInt();
                bool showmsg = msg.ReadBool();
                PlayerData.GameGold += goldgot;

                if (showmsg)
                {
                    string text = game_global._string.Flog("001");
                    text = text.Replace("%1", boxitemind.ToString());
                    text = text.Replace("%2", goldgot.ToString());
                    game_global.fast_log(text, 0, 1, 0);
                }

                PlayerData.Record_ItemBox.showAdd();
            }
            else
            {
                Debug.Log("RcvMsg_020_001 fail!!!!!");
            }
            if (_on_020_001 != null)
            {
                _on_020_001.Invoke(success, null);
            }
        }

        public on_message _on_020_002;
        /// <summary>
        /// Sends a ushort equipment box index.
        /// </summary>
        public void SendMsg_020_002(on_message cb, ushort iEqBoxInd)
        {
            _on_020_002 = cb;

            _msg.Clear();
            _msg.WriteUShort(iEqBoxInd);
            SendMessage(20, 2, _msg);
        }

        /// <summary>
        /// The box slot and the worn slot are swapped by reference, so both arrays change.
        /// Afterwards the box slot holds the piece that was worn before, and that is what the
        /// callback gets.
        /// </summary>
        public void RcvMsg_020_002(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            REquip d = new REquip();
            if (success == 0)
            {
                ushort ind = msg.ReadUShort();
                byte weapEqInd = msg.ReadByte();
                RNet_FightAttr d1 = new RNet_FightAttr();
                d1.Deserialize(msg);

                // Fight stats from the reply are applied before the equipment arrays change.
                PlayerData.swap_fight(d1.Fight);
                PlayerData.SwapEquip(
                    ref PlayerData.ItemData.EquipBox[ind],
                    ref PlayerData.EquipS.EQ[weapEqInd]);
                d = PlayerData.ItemData.EquipBox[ind];
            }
            else
            {
                // A failure also shows an on-screen message with the status code.
                game_global.fast_log("RcvMsg_020_002 fail!, errCode = " + success.ToString(), 1, 0, 0);
                Debug.Log("RcvMsg_020_002 fail!!!!!");
            }
            if (_on_020_002 != null)
            {
                _on_020_002.Invoke(success, d);
            }
        }

        public on_message _on_020_003;
        /// <summary>
        /// Sends the worn slot index.
        /// </summary>
        public void SendMsg_020_003(on_message cb, byte iEqInd)
        {
            _on_020_003 = cb;

            _msg.Clear();
            _msg.WriteByte(iEqInd);
            SendMessage(20, 3, _msg);
        }

        public void RcvMsg_020_003(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                // The reply order is worn slot, then box slot, the reverse of the 020/002 reply.
                byte eqind = msg.ReadByte();
                ushort boxind = msg.ReadUShort();
                RNet_FightAttr d1 = new RNet_FightAttr();
                d1.Deserialize(msg);

                PlayerData.swap_fight(d1.Fight);
                PlayerData.SwapEquip(
                    ref PlayerData.ItemData.EquipBox[boxind],
                    ref PlayerData.EquipS.EQ[eqind]);
            }
            else
            {
                Debug.Log("RcvMsg_020_003 fail!, errCode = " + success.ToString());
            }
            if (_on_020_003 != null)
            {
                _on_020_003.Invoke(success, null);
            }
        }

        public on_message _on_020_004;
        /// <summary>
        /// Sends a location kind and an index. The reply is a full RNet_Enchent.
        /// </summary>
        public void SendMsg_020_004(on_message cb, byte iKind, ushort iInd)
        {
            _on_020_004 = cb;

            _msg.Clear();
            _msg.WriteByte(iKind);
            _msg.WriteUShort(iInd);
            SendMessage(20, 4, _msg);
        }

        private void RcvMsg_020_004(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            RNet_Enchent d = new RNet_Enchent();
            if (success == 0)
            {
                d.Deserialize(msg);
                // Gold is set to the server's total rather than adjusted by a difference, so it
                // cannot drift from the server's value.
                PlayerData.GameGold = d.NowGameGold;

                // Location kinds: 0 is the player's worn set, 1 the box, 2..7 the worn set of
                // Mercenary[kind − 2]. For example kind 4 means Mercenary[2].
                switch (d.Kind)
                {
                    case 0: PlayerData.EquipS.EQ[d.EQ.Ind] = d.EQ; break;
                    case 1: PlayerData.ItemData.EquipBox[d.EQ.Ind] = d.EQ; break;
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7: PlayerData.MercenaryS.Mercenary[d.Kind - 2].EquipS.EQ[d.EQ.Ind] = d.EQ; break;
                }

            }
            else
            {
                Debug.Log("RcvMsg_020_004 fail, errCode = " + success.ToString());
            }

            // The sound plays whether or not the request succeeded.
            game_global.SoundPlayOneXml("equip_super");

            if (_on_020_004 != null)
            {
                _on_020_004.Invoke(success, d);
            }
        }

        public on_message _on_020_005;
        /// <summary>
        /// Sends a location kind and an index. The reply is an RNet_EquipInfo.
        /// </summary>
        public void SendMsg_020_005(on_message cb, byte iKind, ushort iInd)
        {
            _on_020_005 = cb;

            _msg.Clear();
            _msg.WriteByte(iKind);
            _msg.WriteUShort(iInd);
            SendMessage(20, 5, _msg);
        }

        /// <summary>
        /// A kind outside 0..7 returns early, skipping the gold refresh and the callback.
        /// </summary>
        private void RcvMsg_020_005(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            RNet_EquipInfo d = new RNet_EquipInfo();
            if (success == 0)
            {
                d.Deserialize(msg);

                switch (d.Kind)
                {
                    case 0: PlayerData.EquipS.EQ[d.EQ.Ind] = d.EQ; break;
                    case 1: PlayerData.ItemData.EquipBox[d.EQ.Ind] = d.EQ; break;
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7: PlayerData.MercenaryS.Mercenary[d.Kind - 2].EquipS.EQ[d.EQ.Ind] = d.EQ; break;
                    default: return;
                }
                
                PlayerData.Record_Resources.showGameGold();

            }
            else
            {
                Debug.Log("RcvMsg_020_005 fail!, errCode = " + success.ToString());
            }
            if (_on_020_005 != null)
            {
                _on_020_005.Invoke(success, d);
            }
        }

        /// <summary>
        /// Sub-parameter index sent with the last 020/006, used to compare the old and new values
        /// in the reply.
        /// </summary>
        byte _020_006_lockind;
        on_message _on_020_006;
        /// <summary>
        /// Sends location, index and the sub-parameter index to lock. The index is also kept for
        /// the reply.
        /// </summary>
        public void SendMsg_020_006(on_message cb, byte iKind, ushort iInd, byte lockind)
        {
            _on_020_006 = cb;
            _020_006_lockind = lockind;

            _msg.Clear();
            _msg.WriteByte(iKind);
            _msg.WriteUShort(iInd);
            _msg.WriteByte(lockind);
            SendMessage(20, 6, _msg);
        }

        /// <summary>
        /// The old item is captured before being replaced. Comparing Sub_Para at the saved index
        /// then picks a message. Example: old 30, new 45 shows "1000"; new 30 or lower shows
        /// "1001".
        /// </summary>
        private void RcvMsg_020_006(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            RNet_EquipInfo d = new RNet_EquipInfo();
            if (success == 0)
            {
                d.Deserialize(msg);
                REquip d1 = d.EQ;
                REquip d2 = null;
                switch (d.Kind)
                {
                    case 0:
                        d2 = PlayerData.EquipS.EQ[d.EQ.Ind];
                        PlayerData.EquipS.EQ[d.EQ.Ind] = d.EQ; break;
                    case 1:
                        d2 = PlayerData.ItemData.EquipBox[d.EQ.Ind];
                        PlayerData.ItemData.EquipBox[d.EQ.Ind] = d.EQ; break;
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                        d2 = PlayerData.MercenaryS.Mercenary[d.Kind - 2].EquipS.EQ[d.EQ.Ind];
                        PlayerData.MercenaryS.Mercenary[d.Kind - 2].EquipS.EQ[d.EQ.Ind] = d.EQ; break;
                }

                if (d2.Sub_Para[_020_006_lockind] < d1.Sub_Para[_020_006_lockind])
                {
                    game_global.fast_log(game_global._string.Flog("1000"), 0, 1, 0);
                }
                else
                {
                    game_global.fast_log(game_global._string.Flog("1001"), 0, 1, 0);
                }
            }
            else
            {
                Debug.Log("RcvMsg_020_006 fail!!!!!");
            }
            if (_on_020_006 != null)
            {
                _on_020_006.Invoke(success, d);
            }
        }

        public on_message _on_020_007;
        /// <summary>
        /// A count byte, then ushort box indices. At most 255 fit, since the count is cast to byte.
        /// </summary>
        public void SendMsg_020_007(on_message cb, UInt16[] eqIndS)
        {
            _on_020_007 = cb;

            _msg.Clear();
            _msg.WriteByte((byte)eqIndS.Length);
            for (int i = 0; i < eqIndS.Length; i++)
            {
                _msg.WriteUShort(eqIndS[i]);
            }
            SendMessage(20, 7, _msg);
        }

        private void RcvMsg_020_007(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            RNet_Destruct d = new RNet_Destruct();
            if (success == 0)
            {
                d.Deserialize(msg);
                
            }
            else
            {
                Debug.Log("RcvMsg_020_007 fail!!!!!");
            }
            if (_on_020_007 != null)
            {
                _on_020_007.Invoke(success, d);
            }
        }

        public on_message _on_020_008;
        /// <summary>
        /// Sends one kind byte.
        /// </summary>
        public void SendMsg_020_008(on_message cb, byte kind)
        {
            _on_020_008 = cb;

            _msg.Clear();
            _msg.WriteByte(kind);
            SendMessage(20, 8, _msg);
        }

        private void RcvMsg_020_008(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                RNet_DropItem d = new RNet_DropItem();
                // The drop record is decoded to move past it. Only the material display is
                // refreshed.
                d.Deserialize(msg);

                PlayerData.Record_Resources.showMaterial();
            }
            else
            {
                Debug.Log("RcvMsg_020_008 fail!!!!!");
            }
            if (_on_020_008 != null)
            {
                _on_020_008.Invoke(success, null);
            }
        }

        public on_message _on_020_009;
        /// <summary>
        /// Sends one kind byte. The reply has only a status.
        /// </summary>
        public void SendMsg_020_009(on_message cb, byte kind)
        {
            _on_020_009 = cb;

            _msg.Clear();
            _msg.WriteByte(kind);
            SendMessage(20, 9, _msg);
        }

        private void RcvMsg_020_009(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {

            }
            else
            {
                Debug.Log("RcvMsg_020_009 fail!!!!!");
            }
            if (_on_020_009 != null)
            {
                _on_020_009.Invoke(success, null);
            }
        }

        public on_message _on_020_010;
        /// <summary>
        /// Sends kind and index bytes.
        /// </summary>
        public void SendMsg_020_010(on_message cb, byte kind, byte ind)
        {
            _on_020_010 = cb;

            _msg.Clear();
            _msg.WriteByte(kind);
            _msg.WriteByte(ind);
            SendMessage(20, 10, _msg);
        }

        /// <summary>
        /// Callback payload is [drop record, new equipment], both null on failure. The new
        /// equipment is the first entry of Record_EquipBox.NewAddList.
        /// </summary>
        private void RcvMsg_020_010(ByteArrayBuffer msg)
        {
            object[] o = new object[2];
            byte success = msg.ReadByte();
            RNet_DropItem d = new RNet_DropItem();
            if (success == 0)
            {
                d = new RNet_DropItem();
                d.Deserialize(msg);

                REquip newEquip = PlayerData.Record_EquipBox.NewAddList[0];

                o[0] = d;
                o[1] = newEquip;

                Equip_Main.RData eqMain = Equip_Main.Data(newEquip.Item_ID);
                Equip_para.RData eqPara = Equip_para.Data(newEquip.Item_ID);
                string EqTex = string.Empty;

                // Elit kinds 2 and 3 pick different message templates. Any other kind leaves EqTex
                // empty, and an empty message is passed to fast_log.
                switch (newEquip.Elit_Kind)
                {
                    case 2: EqTex = string.Format(game_global._string.UiString("363"), eqPara.LV, eqMain.Name); break;
                    case 3: EqTex = string.Format(game_global._string.UiString("364"), eqPara.LV, eqMain.Name); break;
                }
                game_global.fast_log(EqTex, 0, 1, 0);

                PlayerData.Record_Resources.showMaterial();
                PlayerData.Record_Resources.showReputation();
            }
            else
            {
                Debug.Log("RcvMsg_020_010 fail!!!!!");
            }
            if (_on_020_010 != null)
            {
                _on_020_010.Invoke(success, o);
            }
        }

        public on_message _on_020_011;
        /// <summary>
        /// Sends location kind, a ushort index and the lock value byte.
        /// </summary>
        public void SendMsg_020_011(on_message cb, byte kind, ushort ind, byte _lock)
        {
            _on_020_011 = cb;

            _msg.Clear();
            _msg.WriteByte(kind);
            _msg.WriteUShort(ind);
            _msg.WriteByte(_lock);
            SendMessage(20, 11, _msg);
        }

        /// <summary>
        /// The server echoes location, index and lock value, and the lock is set on the local item.
        /// The callback gets that item, or null on failure or an unknown kind.
        /// </summary>
        private void RcvMsg_020_011(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            REquip d2 = null;
            if (success == 0)
            {
                byte kind = msg.ReadByte();
                ushort eqind = msg.ReadUShort();
                byte _lock = msg.ReadByte();

                switch (kind)
                {
                    case 0:
                        PlayerData.EquipS.EQ[eqind].Lock = _lock;
                        d2 = PlayerData.EquipS.EQ[eqind];
                        break;
                    case 1:
                        PlayerData.ItemData.EquipBox[eqind].Lock = _lock;
                        d2 = PlayerData.ItemData.EquipBox[eqind];
                        break;
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7:
                        PlayerData.MercenaryS.Mercenary[kind - 2].EquipS.EQ[eqind].Lock = _lock;
                        d2 = PlayerData.MercenaryS.Mercenary[kind - 2].EquipS.EQ[eqind];
                        break;
                }
            }
            else
            {
                Debug.Log("RcvMsg_020_011 fail!!!!!");
            }
            if (_on_020_011 != null)
            {
                _on_020_011.Invoke(success, d2);
            }
        }

        public on_message _on_020_012;
        /// <summary>
        /// Sends source and destination, each as a location kind byte and a ushort index.
        /// </summary>
        public void SendMsg_020_012(on_message cb, byte srckind, ushort srcind, byte destkind, ushort destind)
        {
            _on_020_012 = cb;

            _msg.Clear();
            _msg.WriteByte(srckind);
            _msg.WriteUShort(srcind);
            _msg.WriteByte(destkind);
            _msg.WriteUShort(destind);
            SendMessage(20, 12, _msg);
        }

        /// <summary>
        /// ChangeElit is called on the source item with the destination item as its argument. Both
        /// are live entries in PlayerData, so the change happens in place. An unknown kind returns
        /// before the callback.
        /// </summary>
        private void RcvMsg_020_012(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            REquip d2 = new REquip();
            if (success == 0)
            {
                byte kind1 = msg.ReadByte();
                ushort eqind1 = msg.ReadUShort();
                byte kind2 = msg.ReadByte();
                ushort eqind2 = msg.ReadUShort();

                REquip d1;
                switch (kind1)
                {
                    case 0: d1 = PlayerData.EquipS.EQ[eqind1]; break;
                    case 1: d1 = PlayerData.ItemData.EquipBox[eqind1]; break;
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7: d1 = PlayerData.MercenaryS.Mercenary[kind1 - 2].EquipS.EQ[eqind1]; break;
                    default: return;
                }

                REquip d2_2;
                switch (kind2)
                {
                    case 0: d2_2 = PlayerData.EquipS.EQ[eqind2]; break;
                    case 1: d2_2 = PlayerData.ItemData.EquipBox[eqind2]; break;
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7: d2_2 = PlayerData.MercenaryS.Mercenary[kind2 - 2].EquipS.EQ[eqind2]; break;
                    default: return;
                }
                d1.ChangeElit(d2_2);

                d2 = d1;
                PlayerData.Record_Resources.showGameGold();
            }
            else
            {
                Debug.Log("RcvMsg_020_012 fail!!!!!");
            }
            if (_on_020_012 != null)
            {
                _on_020_012.Invoke(success, d2);
            }
        }

        public on_message _on_020_013;
        /// <summary>
        /// Sends source location and index, then a count byte and the ushort box indices of the
        /// items to consume.
        /// </summary>
        public void SendMsg_020_013(on_message cb, byte srckind, ushort srcind, ushort[] destind)
        {
            _on_020_013 = cb;

            _msg.Clear();
            _msg.WriteByte(srckind);
            _msg.WriteUShort(srcind);
            _msg.WriteByte((byte)destind.Length);
            for (int i = 0; i < destind.Length; i++)
            {
                _msg.WriteUShort(destind[i]);
            }
            SendMessage(20, 13, _msg);
        }

        private void RcvMsg_020_013(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            REquip d2 = new REquip();
            if (success == 0)
            {
                byte kind1 = msg.ReadByte();
                ushort eqind1 = msg.ReadUShort();
                byte count = msg.ReadByte();
                ushort[] eqindS = new ushort[count];
                for (int i = 0; i < eqindS.Length; i++)
                {
                    eqindS[i] = msg.ReadUShort();
                }

                REquip d1;
                switch (kind1)
                {
                    case 0: d1 = PlayerData.EquipS.EQ[eqind1]; break;
                    case 1: d1 = PlayerData.ItemData.EquipBox[eqind1]; break;
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7: d1 = PlayerData.MercenaryS.Mercenary[kind1 - 2].EquipS.EQ[eqind1]; break;
                    default: return;
                }


                // Each consumed box slot with a non-zero Item_ID adds its ElitStarToExp plus
                // Elit_Exp to the source and is replaced by an empty REquip that keeps its Ind.
                // Example: 100 + 20 and 50 + 0 add 170. Elit_Exp is a ushort, so totals wrap above
                // 65535.
                for (int i = 0; i < eqindS.Length; i++)
                {
                    REquip d2_1 = PlayerData.ItemData.EquipBox[eqindS[i]];
                    if (d2_1.Item_ID != 0)
                    {
                        d1.Elit_Exp += (ushort)(d2_1.ElitStarToExp() + d2_1.Elit_Exp);
                        d2_1.ClearElit();

                        ushort ind = d2_1.Ind;
                        PlayerData.ItemData.EquipBox[eqindS[i]] = new REquip();
                        PlayerData.ItemData.EquipBox[eqindS[i]].Ind = ind;
                    }
                }
                
                // The star level is updated once, after all experience has been added.
                d1.ElitStarUp();

                d2 = d1;
                PlayerData.Record_Resources.showGameGold();
                PlayerData.Record_ItemBox.showAdd();
            }
            else
            {
                Debug.Log("RcvMsg_020_013 fail!!!!!");
            }
            if (_on_020_013 != null)
            {
                _on_020_013.Invoke(success, d2);
            }
        }

        public on_message _on_020_014;
        /// <summary>
        /// Sends location, index and slot index.
        /// </summary>
        public void SendMsg_020_014(on_message cb, byte srckind, ushort srcind, byte slotind)
        {
            _on_020_014 = cb;

            _msg.Clear();
            _msg.WriteByte(srckind);
            _msg.WriteUShort(srcind);
            _msg.WriteByte(slotind);
            SendMessage(20, 14, _msg);
        }

        private void RcvMsg_020_014(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            RNet_EquipInfo d = new RNet_EquipInfo();
            if (success == 0)
            {
                // This kind byte picks how the slot was paid for and is separate from d.Kind, the
                // location. Payment 0 refreshes gold; 1..3 each remove one of three item ids from
                // the local items.
                byte kind = msg.ReadByte();
                d.Deserialize(msg);
                switch (d.Kind)
                {
                    case 0: PlayerData.EquipS.EQ[d.EQ.Ind] = d.EQ; break;
                    case 1: PlayerData.ItemData.EquipBox[d.EQ.Ind] = d.EQ; break;
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7: PlayerData.MercenaryS.Mercenary[d.Kind - 2].EquipS.EQ[d.EQ.Ind] = d.EQ; break;
                    default: return;
                }


                switch (kind)
                {
                    case 0: PlayerData.Record_Resources.showGameGold(); break;
                    case 1: PlayerData.ItemData.UseItem(2010003); break;
                    case 2: PlayerData.ItemData.UseItem(2010004); break;
                    case 3: PlayerData.ItemData.UseItem(2010005); break;
                }
            }
            else
            {
                Debug.Log("RcvMsg_020_014 fail!!!!!");
            }
            if (_on_020_014 != null)
            {
                _on_020_014.Invoke(success, d);
            }
        }

        public on_message _on_020_015;
        /// <summary>
        /// Sends location, index, slot index and the id of the item to insert. The server echoes
        /// the item id back.
        /// </summary>
        public void SendMsg_020_015(on_message cb, byte kind, ushort ind, byte slotind, int slotitemid)
        {
            _on_020_015 = cb;

            _msg.Clear();
            _msg.WriteByte(kind);
            _msg.WriteUShort(ind);
            _msg.WriteByte(slotind);
            _msg.WriteInt(slotitemid);
            SendMessage(20, 15, _msg);
        }

        private void RcvMsg_020_015(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            RNet_EquipInfo d = new RNet_EquipInfo();
            if (success == 0)
            {
                int slotitemid = msg.ReadInt();
                d.Deserialize(msg);
                switch (d.Kind)
                {
                    case 0: PlayerData.EquipS.EQ[d.EQ.Ind] = d.EQ; break;
                    case 1: PlayerData.ItemData.EquipBox[d.EQ.Ind] = d.EQ; break;
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7: PlayerData.MercenaryS.Mercenary[d.Kind - 2].EquipS.EQ[d.EQ.Ind] = d.EQ; break;
                    default: return;
                }

                // The echoed item id is used up locally. The sound below plays on failure too.
                PlayerData.ItemData.UseItem(slotitemid);
            }
            else
            {
                Debug.Log("RcvMsg_020_015 fail!!!!!");
            }
            game_global.SoundPlayOneXml("control_install");
            if (_on_020_015 != null)
            {
                _on_020_015.Invoke(success, d);
            }
        }

        public on_message _on_020_016;
        /// <summary>
        /// Sends location and index. The reply replaces the item with the server's copy.
        /// </summary>
        public void SendMsg_020_016(on_message cb, byte kind, ushort ind)
        {
            _on_020_016 = cb;

            _msg.Clear();
            _msg.WriteByte(kind);
            _msg.WriteUShort(ind);
            SendMessage(20, 16, _msg);
        }

        private void RcvMsg_020_016(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            RNet_EquipInfo d = new RNet_EquipInfo();
            if (success == 0)
            {
                d.Deserialize(msg);
                switch (d.Kind)
                {
                    case 0: PlayerData.EquipS.EQ[d.EQ.Ind] = d.EQ; break;
                    case 1: PlayerData.ItemData.EquipBox[d.EQ.Ind] = d.EQ; break;
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7: PlayerData.MercenaryS.Mercenary[d.Kind - 2].EquipS.EQ[d.EQ.Ind] = d.EQ; break;
                    default: return;
                }

            }
            else
            {
                Debug.Log("RcvMsg_020_016 fail!!!!!");
            }
            if (_on_020_016 != null)
            {
                _on_020_016.Invoke(success, d);
            }
        }

        public on_message _on_020_017;
        /// <summary>
        /// Sends a ushort index. Success refreshes gold.
        /// </summary>
        public void SendMsg_020_017(on_message cb, ushort ind)
        {
            _on_020_017 = cb;

            _msg.Clear();
            _msg.WriteUShort(ind);
            SendMessage(20, 17, _msg);
        }

        private void RcvMsg_020_017(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                PlayerData.Record_Resources.showGameGold();
            }
            else
            {
                Debug.Log("RcvMsg_020_017 fail!!!!!");
            }
            if (_on_020_017 != null)
            {
                _on_020_017.Invoke(success, null);
            }
        }

        public on_message _on_020_018;
        /// <summary>
        /// Sends location, index, attribute byte and level byte. The reply replaces the item and
        /// gold is refreshed.
        /// </summary>
        public void SendMsg_020_018(on_message cb, byte kind, ushort ind, byte attr, byte lv)
        {
            _on_020_018 = cb;

            _msg.Clear();
            _msg.WriteByte(kind);
            _msg.WriteUShort(ind);
            _msg.WriteByte(attr);
            _msg.WriteByte(lv);
            SendMessage(20, 18, _msg);
        }

        private void RcvMsg_020_018(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            RNet_EquipInfo d = new RNet_EquipInfo();
            if (success == 0)
            {
                d.Deserialize(msg);
                switch (d.Kind)
                {
                    case 0: PlayerData.EquipS.EQ[d.EQ.Ind] = d.EQ; break;
                    case 1: PlayerData.ItemData.EquipBox[d.EQ.Ind] = d.EQ; break;
                    case 2:
                    case 3:
                    case 4:
                    case 5:
                    case 6:
                    case 7: PlayerData.MercenaryS.Mercenary[d.Kind - 2].EquipS.EQ[d.EQ.Ind] = d.EQ; break;
                    default: return;
                }
                PlayerData.Record_Resources.showGameGold();
            }
            else
            {
                Debug.Log("RcvMsg_020_018 fail!!!!!");
            }
            if (_on_020_018 != null)
            {
                _on_020_018.Invoke(success, d);
            }
        }

        public on_message _on_020_019;
        /// <summary>
        /// Sends a ushort index and a count byte. The reply has only a status.
        /// </summary>
        public void SendMsg_020_019(on_message cb, ushort ind, byte num)
        {
            _on_020_019 = cb;

            _msg.Clear();
            _msg.WriteUShort(ind);
            _msg.WriteByte(num);
            SendMessage(20, 19, _msg);
        }

        private void RcvMsg_020_019(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
            }
            else
            {
                Debug.Log("RcvMsg_020_019 fail!!!!!");
            }
            if (_on_020_019 != null)
            {
                _on_020_019.Invoke(success, null);
            }
        }

        public on_message _on_020_020;
        /// <summary>
        /// Sends a ushort index. The reply has only a status.
        /// </summary>
        public void SendMsg_020_020(on_message cb, ushort ind)
        {
            _on_020_020 = cb;

            _msg.Clear();
            _msg.WriteUShort(ind);
            SendMessage(20, 20, _msg);
        }

        private void RcvMsg_020_020(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
            }
            else
            {
                Debug.Log("RcvMsg_020_020 fail!!!!!");
            }
            if (_on_020_020 != null)
            {
                _on_020_020.Invoke(success, null);
            }
        }

        public on_message _on_020_021;
        /// <summary>
        /// Sends the index of the item to use. The item id in the reply picks the follow-up.
        /// </summary>
        public void SendMsg_020_021(on_message cb, ushort ind)
        {
            _on_020_021 = cb;

            _msg.Clear();
            _msg.WriteUShort(ind);
            SendMessage(20, 21, _msg);
        }

        private void RcvMsg_020_021(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                int iItemID = msg.ReadInt();
                // Three item ids have a follow-up: a message, an equipment display, or an offline
                // report stored in PlayerData.tmpOfflineFt. Other ids do nothing more.
                switch (iItemID)
                {
                    case 2010002:
                        game_global.fast_log(game_global._string.UiString("414"), 0, 1, 0);
                        break;
                    case 2010007:
                        PlayerData.Record_EquipBox.showAdd(game_global._string.UiString("416"));
                        break;
                    case 2030007:
                        PlayerData.tmpOfflineFt = new RNet_OfflineFt();
                        PlayerData.tmpOfflineFt.Deserialize(msg);


                        break;
                }

            }
            else
            {
                Debug.Log("RcvMsg_020_021 fail!!!!!");
            }
            if (_on_020_021 != null)
            {
                _on_020_021.Invoke(success, null);
            }
        }

        public on_message _on_020_022;
        /// <summary>
        /// Sends a ushort index. Success refreshes both the removed and the added item displays.
        /// </summary>
        public void SendMsg_020_022(on_message cb, ushort ind)
        {
            _on_020_022 = cb;

            _msg.Clear();
            _msg.WriteUShort(ind);
            SendMessage(20, 22, _msg);
        }

        private void RcvMsg_020_022(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                PlayerData.Record_ItemBox.showDel();
                PlayerData.Record_ItemBox.showAdd();
            }
            else
            {
                Debug.Log("RcvMsg_020_022 fail!!!!!");
            }
            if (_on_020_022 != null)
            {
                _on_020_022.Invoke(success, null);
            }
        }

        /// <summary>
        /// Requests a map by area and mission. It registers no callback; the reply goes only to
        /// PlayerData.SetMap.
        /// </summary>
        public void SendMsg_021_005(byte area, byte mission)
        {
            _msg.Clear();
            _msg.WriteByte(area);
            _msg.WriteByte(mission);
            SendMessage(21, 5, _msg);
        }

        private void RcvMsg_021_005(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                RNet_Map d = new RNet_Map();
                d.Deserialize(msg);
                PlayerData.SetMap(d);
            }
            else
            {
                Debug.Log("RcvMsg_021_005 fail!!!!!");
            }
        }

        public on_message _on_025_001;
        /// <summary>
        /// Empty request. The reply has only a status.
        /// </summary>
        public void SendMsg_025_001(on_message cb)
        {
            _on_025_001 = cb;

            _msg.Clear();
            SendMessage(25, 1, _msg);
        }

        private void RcvMsg_025_001(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
            }
            else
            {
                Debug.Log("RcvMsg_025_001 fail!!!!!");
            }
            if (_on_025_001 != null)
            {
                _on_025_001.Invoke(success, null);
            }
        }

        public on_message _on_025_002;
        /// <summary>
        /// A count byte, then one byte per shop slot. At most 255 slots fit.
        /// </summary>
        public void SendMsg_025_002(on_message cb, byte[] ind)
        {
            _on_025_002 = cb;

            _msg.Clear();
            _msg.WriteByte((byte)ind.Length);
            for (int i = 0; i < ind.Length; i++)
            {
                _msg.WriteByte(ind[i]);
            }
            SendMessage(25, 2, _msg);
        }

        /// <summary>
        /// Each slot index in the reply clears that entry in Shop_Store.ItemS, so bought items drop
        /// out of the local shop list.
        /// </summary>
        private void RcvMsg_025_002(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                byte count = msg.ReadByte();
                for (int i = 0; i < count; i++)
                {
                    byte slotind = msg.ReadByte();
                    PlayerData.Shop_Store.ItemS[ slotind] = null;
                }

                PlayerData.Record_Resources.showGameGold();
                PlayerData.Record_Cash.showCash();
                PlayerData.Record_ItemBox.showAdd(game_global._string.UiString("337"));
                PlayerData.Record_EquipBox.showAdd(game_global._string.UiString("337"));
            }
            else
            {
                Debug.Log("RcvMsg_025_002 fail!!!!!");
            }
            if (_on_025_002 != null)
            {
                _on_025_002.Invoke(success, null);
            }
        }

        public on_message _on_025_010;
        /// <summary>
        /// Requests the honor shop. The reply replaces PlayerData.Shop_Honor.
        /// </summary>
        public void SendMsg_025_010(on_message cb)
        {
            _on_025_010 = cb;

            _msg.Clear();
            SendMessage(25, 10, _msg);
        }

        private void RcvMsg_025_010(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            RShop_Honor d = new RShop_Honor();
            if (success == 0)
            {
                d.Deserialize(msg);
                PlayerData.Shop_Honor = d;
                PlayerData.Record_Resources.showHonor();
            }
            else
            {
                Debug.Log("RcvMsg_025_010 fail!!!!!");
            }
            if (_on_025_010 != null)
            {
                _on_025_010.Invoke(success, null);
            }
        }

        public on_message _on_025_011;
        /// <summary>
        /// A count byte, then slot bytes, like 025/002.
        /// </summary>
        public void SendMsg_025_011(on_message cb, byte[] ind)
        {
            _on_025_011 = cb;

            _msg.Clear();
            _msg.WriteByte((byte)ind.Length);
            for (int i = 0; i < ind.Length; i++)
            {
                _msg.WriteByte(ind[i]);
            }
            SendMessage(25, 11, _msg);
        }

        /// <summary>
        /// The echoed slot indices are read to move past them. A full honor shop follows and
        /// replaces the local copy.
        /// </summary>
        private void RcvMsg_025_011(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            RShop_Honor d = new RShop_Honor();
            if (success == 0)
            {
                byte count = msg.ReadByte();
                for (int i = 0; i < count; i++)
                {
                    byte slotind = msg.ReadByte();
                }

                d.Deserialize(msg);
                PlayerData.Shop_Honor = d;
                PlayerData.Record_Resources.showHonor();
            }
            else
            {
                Debug.Log("RcvMsg_025_011 fail!!!!!");
            }
            if (_on_025_011 != null)
            {
                _on_025_011.Invoke(success, null);
            }
        }

        public on_message _on_025_020;
        /// <summary>
        /// Sends a level byte. The returned amount byte is read but not used.
        /// </summary>
        public void SendMsg_025_020(on_message cb, byte vip_lv)
        {
            _on_025_020 = cb;

            _msg.Clear();
            _msg.WriteByte(vip_lv);
            SendMessage(25, 20, _msg);
        }

        private void RcvMsg_025_020(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                byte cashgot = msg.ReadByte();
            }
            else
            {
                Debug.Log("RcvMsg_025_020 fail!!!!!");
            }
            if (_on_025_020 != null)
            {
                _on_025_020.Invoke(success, null);
            }
        }

        public on_message _on_025_030;
        /// <summary>
        /// Empty request. Success refreshes every reward display.
        /// </summary>
        public void SendMsg_025_030(on_message cb)
        {
            _on_025_030 = cb;

            _msg.Clear();
            SendMessage(25, 30, _msg);
        }

        private void RcvMsg_025_030(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                PlayerData.Record_Cash.showCash();
                PlayerData.Record_Resources.showGameGold();
                PlayerData.Record_Resources.showHonor();
                PlayerData.Record_Resources.showMaterial();
                PlayerData.Record_Resources.showReputation();
                PlayerData.Record_ItemBox.showAdd();
                PlayerData.Record_EquipBox.showAdd(game_global._string.UiString("417"));
                PlayerData.Record_Exp.showExp();
                PlayerData.Record_SpiExp.showSpi();
            }
            else
            {
                Debug.Log("RcvMsg_025_030 fail!!!!!");
            }
            if (_on_025_030 != null)
            {
                _on_025_030.Invoke(success, null);
            }
        }

        public on_message _on_025_040;
        /// <summary>
        /// Sends a reward id byte. Success refreshes the item and equipment displays.
        /// </summary>
        public void SendMsg_025_040(on_message cb, byte reward_id)
        {
            _on_025_040 = cb;

            _msg.Clear();
            _msg.WriteByte(reward_id);
            SendMessage(25, 40, _msg);
        }

        private void RcvMsg_025_040(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                PlayerData.Record_ItemBox.showAdd();
                PlayerData.Record_EquipBox.showAdd(game_global._string.UiString("417"));
            }
            else
            {
                Debug.Log("RcvMsg_025_040 fail!!!!!");
            }
            if (_on_025_040 != null)
            {
                _on_025_040.Invoke(success, null);
            }
        }

        public on_message _on_025_050;
        /// <summary>
        /// Sends a weekly shop id byte.
        /// </summary>
        public void SendMsg_025_050(on_message cb, byte shop_week_id)
        {
            _on_025_050 = cb;

            _msg.Clear();
            _msg.WriteByte(shop_week_id);
            SendMessage(25, 50, _msg);
        }

        private void RcvMsg_025_050(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                PlayerData.Record_ItemBox.showAdd();
                PlayerData.Record_Cash.showCash();
                PlayerData.Record_Resources.showGameGold();
                PlayerData.Record_Resources.showFash();
            }
            else
            {
                Debug.Log("RcvMsg_025_050 fail!!!!!");
            }
            if (_on_025_050 != null)
            {
                _on_025_050.Invoke(success, null);
            }
        }

        public on_message _on_025_060;
        /// <summary>
        /// Sends a daily shop index byte.
        /// </summary>
        public void SendMsg_025_060(on_message cb, byte shop_daily_ind)
        {
            _on_025_060 = cb;

            _msg.Clear();
            _msg.WriteByte(shop_daily_ind);
            SendMessage(25, 60, _msg);
        }

        private void RcvMsg_025_060(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                PlayerData.Record_ItemBox.showAdd();
                PlayerData.Record_Cash.showCash();
                PlayerData.Record_Resources.showFash();
            }
            else
            {
                Debug.Log("RcvMsg_025_060 fail!!!!!");
            }
            if (_on_025_060 != null)
            {
                _on_025_060.Invoke(success, null);
            }
        }

        public on_message _on_025_070;
        /// <summary>
        /// Sends one id byte. Success refreshes cash.
        /// </summary>
        public void SendMsg_025_070(on_message cb, byte goodactive_id)
        {
            _on_025_070 = cb;

            _msg.Clear();
            _msg.WriteByte(goodactive_id);
            SendMessage(25, 70, _msg);
        }

        private void RcvMsg_025_070(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                PlayerData.Record_Cash.showCash();
            }
            else
            {
                Debug.Log("RcvMsg_025_070 fail!!!!!");
            }
            if (_on_025_070 != null)
            {
                _on_025_070.Invoke(success, null);
            }
        }

        public on_message _on_030_001;
        /// <summary>
        /// Sends a kind byte followed by the serialized skill set.
        /// </summary>
        public void SendMsg_030_001(on_message cb, byte kind, REqSkillS data)
        {
            _on_030_001 = cb;

            _msg.Clear();
            _msg.WriteByte(kind);
            data.Serialize(_msg);
            SendMessage(30, 1, _msg);
        }

        private void RcvMsg_030_001(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            REqSkillS d = new REqSkillS();
            if (success == 0)
            {
                // The index in the reply picks the slot of PlayerData.EqSkillS that receives the
                // skill set.
                byte ind = msg.ReadByte();
                d.Deserialize(msg);
                PlayerData.EqSkillS[ind] = d;
            }
            else
            {
                Debug.Log("RcvMsg_030_001 fail!!!!!");
            }
            if (_on_030_001 != null)
            {
                _on_030_001.Invoke(success, null);
            }
        }

        public on_message _on_030_002;
        /// <summary>
        /// A count byte, then each item serialized in order. At most 255 items fit.
        /// </summary>
        public void SendMsg_030_002(on_message cb, RNet_BoxItem[] items)
        {
            _on_030_002 = cb;

            _msg.Clear();
            _msg.WriteByte((byte)items.Length);
            for (int i = 0; i < items.Length; i++)
            {
                items[i].Serialize(_msg);
            }
            SendMessage(30, 2, _msg);
        }

        private void RcvMsg_030_002(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            RNet_BoxItem d = new RNet_BoxItem();
            if (success == 0)
            {
                // The gold flag picks the message template: UI string "104" when true, "328" when
                // false. Both are filled with the equipment name and the capacity and shown under
                // title "105".
                bool iGoldErr = msg.ReadBool();
                d.Deserialize(msg);

                Equip_Main.RData eq = Equip_Main.Data(d.ID);
                string str;
                if (iGoldErr)
                {
                    // 金錢不夠時提示充值購買
                    str = game_global._string.UiString("104");
                    str = string.Format(str, eq.Name, d.Capacity);
                    UI_Msgbox.MsgBox_Text(null, game_global._string.UiString("105"), str, null);
                }
                else
                {
                    // 金錢足夠時提示購買
                    str = game_global._string.UiString("328");
                    str = string.Format(str, eq.Name, d.Capacity);
                    UI_Msgbox.MsgBox_Text(null, game_global._string.UiString("105"), str, null);
                }
            }
            else
            {
                Debug.Log("RcvMsg_030_002 fail!!!!!");
            }
            if (_on_030_002 != null)
            {
                _on_030_002.Invoke(success, d);
            }
        }

        public on_message _on_030_003;
        /// <summary>
        /// Sends an item id. The callback gets the returned int boxed, or 0 on failure.
        /// </summary>
        public void SendMsg_030_003(on_message cb, int itemid)
        {
            _on_030_003 = cb;

            _msg.Clear();
            _msg.WriteInt(itemid);
            SendMessage(30, 3, _msg);
        }

        private void RcvMsg_030_003(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            int data = 0;
            if (success == 0)
            {
                data = msg.ReadInt();
            }
            else
            {
                Debug.Log("RcvMsg_030_003 fail!!!!!");
            }
            if (_on_030_003 != null)
            {
                _on_030_003.Invoke(success, data);
            }
        }

        public on_message _on_035_010;
        /// <summary>
        /// Requests the challenge list. The reply is passed on without being stored.
        /// </summary>
        public void SendMsg_035_010(on_message cb)
        {
            _on_035_010 = cb;

            _msg.Clear();
            SendMessage(35, 10, _msg);
        }

        private void RcvMsg_035_010(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            RNet_ChallengeRoleS d = new RNet_ChallengeRoleS();
            if (success == 0)
            {
                d.Deserialize(msg);
            }
            else
            {
                Debug.Log("RcvMsg_035_010 fail!!!!!");
            }
            if (_on_035_010 != null)
            {
                _on_035_010.Invoke(success, d);
            }
        }

        public on_message _on_035_020;
        /// <summary>
        /// Sends a target index byte.
        /// </summary>
        public void SendMsg_035_020(on_message cb, byte ind)
        {
            _on_035_020 = cb;

            _msg.Clear();
            _msg.WriteByte(ind);
            SendMessage(35, 20, _msg);
        }

        /// <summary>
        /// Reply layout: result byte, revenge flag, old rank, player info only when the flag is
        /// false, then a limit time. The callback gets these five values in that order, with
        /// defaults on failure.
        /// </summary>
        private void RcvMsg_035_020(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            RNet_PlayerBaseInfo d = new RNet_PlayerBaseInfo();
            byte result = 0;
            bool revengeSucc = false;
            int oldRank = 0;
            DateTime revengeLimit = DateTime.MinValue;
            if (success == 0)
            {
                result = msg.ReadByte();
                revengeSucc = msg.ReadBool();
                oldRank = msg.ReadInt();
                if (!revengeSucc)
                {
                    d.Deserialize(msg);
                }
                revengeLimit = msg.ReadDateTime();
            }
            else
            {
                Debug.Log("RcvMsg_035_020 fail!!!!!");
            }
            if (_on_035_020 != null)
            {
                object[] o = new object[5] { d, result, revengeSucc, oldRank, revengeLimit };
                _on_035_020.Invoke(success, o);
            }
        }

        public on_message _on_035_030;
        /// <summary>
        /// Sends the fight result. The leading flag in the reply is read and discarded; the rest is
        /// the updated challenge list.
        /// </summary>
        public void SendMsg_035_030(on_message cb, bool win)
        {
            _on_035_030 = cb;

            _msg.Clear();
            _msg.WriteBool(win);
            SendMessage(35, 30, _msg);
        }

        private void RcvMsg_035_030(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            RNet_ChallengeRoleS d = new RNet_ChallengeRoleS();
            if (success == 0)
            {
                bool isTop = msg.ReadBool();
                d.Deserialize(msg);
            }
            else
            {
                Debug.Log("RcvMsg_035_030 fail!!!!!");
            }
            if (_on_035_030 != null)
            {
                _on_035_030.Invoke(success, d);
            }
        }

        public on_message _on_035_050;
        /// <summary>
        /// Empty request. The reply is a challenge list passed to the callback.
        /// </summary>
        public void SendMsg_035_050(on_message cb)
        {
            _on_035_050 = cb;

            _msg.Clear();
            SendMessage(35, 50, _msg);
        }

        private void RcvMsg_035_050(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            RNet_ChallengeRoleS d = new RNet_ChallengeRoleS();
            if (success == 0)
            {
                d.Deserialize(msg);
            }
            else
            {
                Debug.Log("RcvMsg_035_050 fail!!!!!");
            }
            if (_on_035_050 != null)
            {
                _on_035_050.Invoke(success, d);
            }
        }

        public on_message _on_035_060;
        /// <summary>
        /// Sends a score int. Success refreshes several resource displays.
        /// </summary>
        public void SendMsg_035_060(on_message cb, int score)
        {
            _on_035_060 = cb;

            _msg.Clear();
            _msg.WriteInt(score);
            SendMessage(35, 60, _msg);
        }

        private void RcvMsg_035_060(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                PlayerData.Record_Resources.showGameGold();
                PlayerData.Record_Resources.showHonor();
                PlayerData.Record_Resources.showReputation();
                PlayerData.Record_Cash.showCash();
                PlayerData.Record_ItemBox.showAdd();
            }
            else
            {
                Debug.Log("RcvMsg_035_060 fail!!!!!");
            }
            if (_on_035_060 != null)
            {
                _on_035_060.Invoke(success, null);
            }
        }

        public on_message _on_040_001;
        /// <summary>
        /// Sends a mercenary index byte and a ushort box index. The reply has only a status.
        /// </summary>
        public void SendMsg_040_001(on_message cb, byte iMercInd, ushort iEqBoxInd)
        {
            _on_040_001 = cb;

            _msg.Clear();
            _msg.WriteByte(iMercInd);
            _msg.WriteUShort(iEqBoxInd);
            SendMessage(40, 1, _msg);
        }

        private void RcvMsg_040_001(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
            }
            else
            {
                Debug.Log("RcvMsg_040_001 fail!!!!!");
            }
            if (_on_040_001 != null)
            {
                _on_040_001.Invoke(success, null);
            }
        }

        public on_message _on_040_002;
        /// <summary>
        /// Sends a mercenary index, a count byte and the locked indices.
        /// </summary>
        public void SendMsg_040_002(on_message cb, byte mercInd, byte[] lockInd)
        {
            _on_040_002 = cb;

            _msg.Clear();
            _msg.WriteByte(mercInd);
            _msg.WriteByte((byte)lockInd.Length);
            for(int i = 0; i < lockInd.Length; i++)
            {
                _msg.WriteByte(lockInd[i]);
            }
            SendMessage(40, 2, _msg);
        }

        private void RcvMsg_040_002(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
            }
            else
            {
                Debug.Log("RcvMsg_040_002 fail!!!!!");
            }
            if (_on_040_002 != null)
            {
                _on_040_002.Invoke(success, null);
            }
        }

        /// <summary>
        /// Kind from the last 040/003, kept so the reply can refresh gold for kind 0 and cash for
        /// any other kind.
        /// </summary>
        public byte _040_003_kins;
        public on_message _on_040_003;
        public void SendMsg_040_003(on_message cb, byte mercInd, byte kind)
        {
            _on_040_003 = cb;
            _040_003_kins = kind;

            _msg.Clear();
            _msg.WriteByte(mercInd);
            _msg.WriteByte(kind);
            SendMessage(40, 3, _msg);
        }

        /// <summary>
        /// The echoed mercenary index picks where the new temporary attributes are stored.
        /// </summary>
        private void RcvMsg_040_003(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                byte mercInd = msg.ReadByte();
                RMercenary_TmpAttr d = new RMercenary_TmpAttr();
                d.Deserialize(msg);

                PlayerData.MercenaryS.Mercenary[mercInd].TmpAttr = d;

                if (_040_003_kins == 0)
                {
                    PlayerData.Record_Resources.showGameGold();
                }
                else
                {
                    PlayerData.Record_Cash.showCash();
                }
                
            }
            else
            {
                Debug.Log("RcvMsg_040_003 fail!!!!!");
            }
            if (_on_040_003 != null)
            {
                _on_040_003.Invoke(success, null);
            }
        }

        public on_message _on_040_004;
        /// <summary>
        /// Sends a mercenary index. The echoed index in the reply is read and not used.
        /// </summary>
        public void SendMsg_040_004(on_message cb, byte mercInd)
        {
            _on_040_004 = cb;

            _msg.Clear();
            _msg.WriteByte(mercInd);
            SendMessage(40, 4, _msg);
        }

        private void RcvMsg_040_004(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                byte mercInd = msg.ReadByte();
            }
            else
            {
                Debug.Log("RcvMsg_040_004 fail!!!!!");
            }
            if (_on_040_004 != null)
            {
                _on_040_004.Invoke(success, null);
            }
        }

        /// <summary>
        /// True when the last 040/005 sent at least one lock index. Example: two locks give true,
        /// so the reply refreshes cash as well as gold.
        /// </summary>
        bool _on_040_005_UseCash;
        public on_message _on_040_005;
        public void SendMsg_040_005(on_message cb, byte mercInd, byte[] lockInd)
        {
            _on_040_005 = cb;
            _on_040_005_UseCash = lockInd.Length > 0;

            _msg.Clear();
            _msg.WriteByte(mercInd);
            _msg.WriteByte((byte)lockInd.Length);
            for (int i = 0; i < lockInd.Length; i++)
            {
                _msg.WriteByte(lockInd[i]);
            }
            SendMessage(40, 5, _msg);
        }

        /// <summary>
        /// Stores the new temporary attributes for the echoed mercenary and always refreshes gold;
        /// cash is refreshed only when locks were sent.
        /// </summary>
        private void RcvMsg_040_005(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                byte mercInd = msg.ReadByte();
                RMercenary_TmpAttr d = new RMercenary_TmpAttr();
                d.Deserialize(msg);

                PlayerData.MercenaryS.Mercenary[mercInd].TmpAttr = d;

                PlayerData.Record_Resources.showGameGold();
                if (_on_040_005_UseCash)
                {
                    PlayerData.Record_Cash.showCash();
                }
            }
            else
            {
                Debug.Log("RcvMsg_040_005 fail!!!!!");
            }
            if (_on_040_005 != null)
            {
                _on_040_005.Invoke(success, null);
            }
        }

        public on_message _on_040_006;
        /// <summary>
        /// Sends a mercenary index. The echoed index in the reply is read and not used.
        /// </summary>
        public void SendMsg_040_006(on_message cb, byte mercInd)
        {
            _on_040_006 = cb;

            _msg.Clear();
            _msg.WriteByte(mercInd);
            SendMessage(40, 6, _msg);
        }

        private void RcvMsg_040_006(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                byte mercInd = msg.ReadByte();
            }
            else
            {
                Debug.Log("RcvMsg_040_006 fail!!!!!");
            }
            if (_on_040_006 != null)
            {
                _on_040_006.Invoke(success, null);
            }
        }

        public on_message _on_040_007;
        /// <summary>
        /// Sends a mercenary index and a participation flag. The server echoes both, and they are
        /// applied locally.
        /// </summary>
        public void SendMsg_040_007(on_message cb, byte mercInd, bool Participat)
        {
            _on_040_007 = cb;

            _msg.Clear();
            _msg.WriteByte(mercInd);
            _msg.WriteBool(Participat);
            SendMessage(40, 7, _msg);
        }

        private void RcvMsg_040_007(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                byte mercInd = msg.ReadByte();
                bool participat = msg.ReadBool();
                PlayerData.MercenaryS.Mercenary[(int)mercInd].Participat = participat;
                
            }
            else
            {
                Debug.Log("RcvMsg_040_007 fail!!!!!");
            }

            // The sound plays whether or not the request succeeded.
            game_global.SoundPlayOneXml("soldier_fight");

            if (_on_040_007 != null)
            {
                _on_040_007.Invoke(success, null);
            }
        }

        public on_message _on_040_008;
        /// <summary>
        /// Sends mercenary and equipment index bytes. The reply has only a status.
        /// </summary>
        public void SendMsg_040_008(on_message cb, byte mercInd, byte eqInd)
        {
            _on_040_008 = cb;

            _msg.Clear();
            _msg.WriteByte(mercInd);
            _msg.WriteByte(eqInd);
            SendMessage(40, 8, _msg);
        }

        private void RcvMsg_040_008(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
            }
            else
            {
                Debug.Log("RcvMsg_040_008 fail!!!!!");
            }
            if (_on_040_008 != null)
            {
                _on_040_008.Invoke(success, null);
            }
        }

        public on_message _on_045_001;
        /// <summary>
        /// Requests the mail list. The reply rebuilds PlayerData.MailS.
        /// </summary>
        public void SendMsg_045_001(on_message cb)
        {
            _on_045_001 = cb;

            _msg.Clear();
            SendMessage(45, 1, _msg);
        }

        private void RcvMsg_045_001(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                RNet_SystemMailS d = new RNet_SystemMailS();
                d.Deserialize(msg);
                PlayerData.MailS.Clear();
                for (int i = 0; i < d.MailS.Length; i++)
                {
                    // Mails of kind 3 carry battle reports. Both teams' members are sorted by
                    // kills, then points, then ID, all descending. Example: same kills, 20 points
                    // sorts before 10 points.
                    if (d.MailS[i].Kind == 3)
                    {
                        for (int j = 0; j < d.MailS[i].Report.Battle.ReportS.Length; j++)
                        {
                            RMail_BattleReport report = d.MailS[i].Report.Battle.ReportS[j];
                            Array.Sort(report.ATeam.Member, delegate(RMail_BRMember a, RMail_BRMember b)
                            {
                                int good = b.KillCount.CompareTo(a.KillCount);
                                if (good == 0) { good = b.Point.CompareTo(a.Point); }
                                if (good == 0) { good = b.ID.CompareTo(a.ID); }
                                return good;
                            });
                            Array.Sort(report.BTeam.Member, delegate(RMail_BRMember a, RMail_BRMember b)
                            {
                                int good = b.KillCount.CompareTo(a.KillCount);
                                if (good == 0) { good = b.Point.CompareTo(a.Point); }
                                if (good == 0) { good = b.ID.CompareTo(a.ID); }
                                return good;
                            });
                        }
                    }
                    PlayerData.MailS.Add(d.MailS[i]);
                }

                
            }
            else
            {
                Debug.Log("RcvMsg_045_001 fail!!!!!");
            }
            if (_on_045_001 != null)
            {
                _on_045_001.Invoke(success, null);
            }
        }

        public on_message _on_045_002;
        /// <summary>
        /// Sends a recipient id, then title and text as byte-length strings.
        /// </summary>
        public void SendMsg_045_002(on_message cb, int rcvid, string title, string text)
        {
            _on_045_002 = cb;

            _msg.Clear();
            _msg.WriteInt(rcvid);
            _msg.WriteStringByByte(title);
            _msg.WriteStringByByte(text);
            SendMessage(45, 2, _msg);
        }

        private void RcvMsg_045_002(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
            }
            else
            {
                Debug.Log("RcvMsg_045_002 fail!!!!!");
            }
            if (_on_045_002 != null)
            {
                _on_045_002.Invoke(success, null);
            }
        }

        public on_message _on_045_003;
        /// <summary>
        /// Sends a row id and a time, which together identify one mail.
        /// </summary>
        public void SendMsg_045_003(on_message cb, int rowid, DateTime rectime)
        {
            _on_045_003 = cb;

            _msg.Clear();
            _msg.WriteInt(rowid);
            _msg.WriteDateTime(rectime);
            SendMessage(45, 3, _msg);
        }

        private void RcvMsg_045_003(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                int rowid = msg.ReadInt();
                DateTime rectime = msg.ReadDateTime();

                // Removes only the first mail matching both row id and time. Every display is then
                // refreshed, since the body does not say which rewards were received.
                for (int i = 0; i < PlayerData.MailS.Count; i++)
                {
                    if (PlayerData.MailS[i].ROWID == rowid &&
                        PlayerData.MailS[i].Time == rectime)
                    {
                        PlayerData.MailS.RemoveAt(i);
                        break;
                    }
                }

                PlayerData.Record_Resources.showGameGold();
                PlayerData.Record_Resources.showHonor();
                PlayerData.Record_Resources.showReputation();
                PlayerData.Record_ItemBox.showAdd();
                PlayerData.Record_Cash.showCash();
                PlayerData.Record_EquipBox.showAdd(game_global._string.UiString("417"));
                PlayerData.Record_Exp.showExp();
                PlayerData.Record_SpiExp.showSpi();
                PlayerData.Record_Resources.showMaterial();
                PlayerData.Record_Resources.showContribution();
            }
            else
            {
                Debug.Log("RcvMsg_045_003 fail!!!!!");
            }
            if (_on_045_003 != null)
            {
                _on_045_003.Invoke(success, null);
            }
        }

        public on_message _on_045_004;
        /// <summary>
        /// Sends a row id and a time. On success the matching mail is removed without refreshing
        /// any display.
        /// </summary>
        public void SendMsg_045_004(on_message cb, int rowid, DateTime rectime)
        {
            _on_045_004 = cb;

            _msg.Clear();
            _msg.WriteInt(rowid);
            _msg.WriteDateTime(rectime);
            SendMessage(45, 4, _msg);
        }

        private void RcvMsg_045_004(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                int rowid = msg.ReadInt();
                DateTime rectime = msg.ReadDateTime();

                for (int i = 0; i < PlayerData.MailS.Count; i++)
                {
                    if (PlayerData.MailS[i].ROWID == rowid &&
                        PlayerData.MailS[i].Time == rectime)
                    {
                        PlayerData.MailS.RemoveAt(i);
                        break;
                    }
                }
            }
            else
            {
                Debug.Log("RcvMsg_045_004 fail!!!!!");
            }
            if (_on_045_004 != null)
            {
                _on_045_004.Invoke(success, null);
            }
        }

        public on_message _on_050_001;
        /// <summary>
        /// Sends a kind byte. The echoed kind is read and only gold is refreshed.
        /// </summary>
        public void SendMsg_050_001(on_message cb, byte spiritKind)
        {
            _on_050_001 = cb;

            _msg.Clear();
            _msg.WriteByte(spiritKind);
            SendMessage(50, 1, _msg);
        }

        private void RcvMsg_050_001(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                byte spiritKind = msg.ReadByte();
                PlayerData.Record_Resources.showGameGold();
            }
            else
            {
                Debug.Log("RcvMsg_050_001 fail!!!!!");
            }
            if (_on_050_001 != null)
            {
                _on_050_001.Invoke(success, null);
            }
        }

        public on_message _on_050_002;
        /// <summary>
        /// Empty request. The count and index in the reply are read but not used.
        /// </summary>
        public void SendMsg_050_002(on_message cb)
        {
            _on_050_002 = cb;

            _msg.Clear();
            SendMessage(50, 2, _msg);
        }

        private void RcvMsg_050_002(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                byte count = msg.ReadByte();
                int index = msg.ReadInt();
            }
            else
            {
                Debug.Log("RcvMsg_050_002 fail!!!!!");
            }
            if (_on_050_002 != null)
            {
                _on_050_002.Invoke(success, null);
            }
        }

        public on_message _on_050_003;
        /// <summary>
        /// Empty request. Four ints follow in the reply; they are read into a local array that is
        /// not kept.
        /// </summary>
        public void SendMsg_050_003(on_message cb)
        {
            _on_050_003 = cb;

            _msg.Clear();
            SendMessage(50, 3, _msg);
        }

        private void RcvMsg_050_003(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                int[] kindCountS = new int[4];
                for (int i = 0; i < kindCountS.Length; i++)
                {
                    kindCountS[i] = msg.ReadInt();
                }
            }
            else
            {
                Debug.Log("RcvMsg_050_003 fail!!!!!");
            }
            if (_on_050_003 != null)
            {
                _on_050_003.Invoke(success, null);
            }
        }

        public on_message _on_050_004;
        /// <summary>
        /// Sends two kind bytes. Four fields follow in the reply and are read but not used.
        /// </summary>
        public void SendMsg_050_004(on_message cb, byte kind1, byte kind2)
        {
            _on_050_004 = cb;

            _msg.Clear();
            _msg.WriteByte(kind1);
            _msg.WriteByte(kind2);
            SendMessage(50, 4, _msg);
        }

        private void RcvMsg_050_004(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                byte spiritcount = msg.ReadByte();
                int pid = msg.ReadInt();
                byte spirit_kind = msg.ReadByte();
                int spi_exp = msg.ReadInt();
            }
            else
            {
                Debug.Log("RcvMsg_050_004 fail!!!!!");
            }
            if (_on_050_004 != null)
            {
                _on_050_004.Invoke(success, null);
            }
        }

        public on_message _on_055_010;
        /// <summary>
        /// Empty request. This and several other 055 replies each carry the full RNet_MultiPvpInfo,
        /// which replaces PlayerData.MultiPvpInfo.
        /// </summary>
        public void SendMsg_055_010(on_message cb)
        {
            _on_055_010 = cb;

            _msg.Clear();
            SendMessage(55, 10, _msg);
        }

        private void RcvMsg_055_010(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            RNet_MultiPvpInfo d = new RNet_MultiPvpInfo();
            if (success == 0)
            {
                d.Deserialize(msg);
                PlayerData.MultiPvpInfo = d;
            }
            else
            {
                Debug.Log("RcvMsg_055_010 fail!!!!!");
            }
            if (_on_055_010 != null)
            {
                _on_055_010.Invoke(success, d);
            }
        }

        public on_message _on_055_020;
        /// <summary>
        /// Empty request. The reply replaces the local multi-PVP info.
        /// </summary>
        public void SendMsg_055_020(on_message cb)
        {
            _on_055_020 = cb;

            _msg.Clear();
            SendMessage(55, 20, _msg);
        }

        private void RcvMsg_055_020(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            RNet_MultiPvpInfo d = new RNet_MultiPvpInfo();
            if (success == 0)
            {
                d.Deserialize(msg);
                PlayerData.MultiPvpInfo = d;
            }
            else
            {
                Debug.Log("RcvMsg_055_020 fail!!!!!");
            }
            if (_on_055_020 != null)
            {
                _on_055_020.Invoke(success, d);
            }
        }

        public on_message _on_055_030;
        /// <summary>
        /// Sends an index byte. The reply replaces the local multi-PVP info.
        /// </summary>
        public void SendMsg_055_030(on_message cb, byte ind)
        {
            _on_055_030 = cb;

            _msg.Clear();
            _msg.WriteByte(ind);
            SendMessage(55, 30, _msg);
        }

        private void RcvMsg_055_030(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            RNet_MultiPvpInfo d = new RNet_MultiPvpInfo();
            if (success == 0)
            {
                d.Deserialize(msg);
                PlayerData.MultiPvpInfo = d;
            }
            else
            {
                Debug.Log("RcvMsg_055_030 fail!!!!!");
            }
            if (_on_055_030 != null)
            {
                _on_055_030.Invoke(success, d);
            }
        }

        public on_message _on_055_040;
        /// <summary>
        /// Empty request. The reply replaces the local multi-PVP info.
        /// </summary>
        public void SendMsg_055_040(on_message cb)
        {
            _on_055_040 = cb;

            _msg.Clear();
            SendMessage(55, 40, _msg);
        }

        private void RcvMsg_055_040(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            RNet_MultiPvpInfo d = new RNet_MultiPvpInfo();
            if (success == 0)
            {
                d.Deserialize(msg);
                PlayerData.MultiPvpInfo = d;
            }
            else
            {
                Debug.Log("RcvMsg_055_040 fail!!!!!");
            }
            if (_on_055_040 != null)
            {
                _on_055_040.Invoke(success, d);
            }
        }

        public on_message _on_055_050;
        /// <summary>
        /// Empty request. The reply replaces the local multi-PVP info.
        /// </summary>
        public void SendMsg_055_050(on_message cb)
        {
            _on_055_050 = cb;

            _msg.Clear();
            SendMessage(55, 50, _msg);
        }

        private void RcvMsg_055_050(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            RNet_MultiPvpInfo d = new RNet_MultiPvpInfo();
            if (success == 0)
            {
                d.Deserialize(msg);
                PlayerData.MultiPvpInfo = d;
            }
            else
            {
                Debug.Log("RcvMsg_055_050 fail!!!!!");
            }
            if (_on_055_050 != null)
            {
                _on_055_050.Invoke(success, d);
            }
        }

        public on_message _on_055_060;
        /// <summary>
        /// Sends an index byte. Unlike the other 055 replies, this one returns a player id
        /// (discarded) and base info.
        /// </summary>
        public void SendMsg_055_060(on_message cb, byte ind)
        {
            _on_055_060 = cb;

            _msg.Clear();
            _msg.WriteByte(ind);
            SendMessage(55, 60, _msg);
        }

        private void RcvMsg_055_060(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            RNet_PlayerBaseInfo d = new RNet_PlayerBaseInfo();
            if (success == 0)
            {
                int pid = msg.ReadInt();
                d.Deserialize(msg);
            }
            else
            {
                Debug.Log("RcvMsg_055_060 fail!!!!!");
            }
            if (_on_055_060 != null)
            {
                _on_055_060.Invoke(success, d);
            }
        }

        public on_message _on_055_070;
        /// <summary>
        /// Empty request. The reply replaces the local multi-PVP info.
        /// </summary>
        public void SendMsg_055_070(on_message cb)
        {
            _on_055_070 = cb;

            _msg.Clear();
            SendMessage(55, 70, _msg);
        }

        private void RcvMsg_055_070(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            RNet_MultiPvpInfo d = new RNet_MultiPvpInfo();
            if (success == 0)
            {
                d.Deserialize(msg);
                PlayerData.MultiPvpInfo = d;
            }
            else
            {
                Debug.Log("RcvMsg_055_070 fail!!!!!");
            }
            if (_on_055_070 != null)
            {
                _on_055_070.Invoke(success, d);
            }
        }

        public on_message _on_056_010;
        /// <summary>
        /// Empty request. The reply is passed to the callback and not stored.
        /// </summary>
        public void SendMsg_056_010(on_message cb)
        {
            _on_056_010 = cb;

            _msg.Clear();
            SendMessage(56, 10, _msg);
        }

        private void RcvMsg_056_010(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            RNet_SpecPveInfo d = new RNet_SpecPveInfo();
            if (success == 0)
            {
                d.Deserialize(msg);
            }
            else
            {
                Debug.Log("RcvMsg_056_010 fail!!!!!");
            }
            if (_on_056_010 != null)
            {
                _on_056_010.Invoke(success, d);
            }
        }

        public on_message _on_056_020;
        /// <summary>
        /// Empty request. The reply format is the same as for 056/010.
        /// </summary>
        public void SendMsg_056_020(on_message cb)
        {
            _on_056_020 = cb;

            _msg.Clear();
            SendMessage(56, 20, _msg);
        }

        private void RcvMsg_056_020(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            RNet_SpecPveInfo d = new RNet_SpecPveInfo();
            if (success == 0)
            {
                d.Deserialize(msg);
            }
            else
            {
                Debug.Log("RcvMsg_056_020 fail!!!!!");
            }
            if (_on_056_020 != null)
            {
                _on_056_020.Invoke(success, d);
            }
        }

        public on_message _on_060_010;
        /// <summary>
        /// Sends a nickname. Success refreshes cash.
        /// </summary>
        public void SendMsg_060_010(on_message cb, string nick)
        {
            _on_060_010 = cb;

            _msg.Clear();
            _msg.WriteStringByByte(nick);
            SendMessage(60, 10, _msg);
        }

        private void RcvMsg_060_010(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                PlayerData.Record_Cash.showCash();
            }
            else
            {
                Debug.Log("RcvMsg_060_010 fail!!!!!");
            }
            if (_on_060_010 != null)
            {
                _on_060_010.Invoke(success, null);
            }
        }

        public on_message _on_060_020;
        /// <summary>
        /// Sends a title byte. The reply has only a status.
        /// </summary>
        public void SendMsg_060_020(on_message cb, byte title)
        {
            _on_060_020 = cb;

            _msg.Clear();
            _msg.WriteByte(title);
            SendMessage(60, 20, _msg);
        }

        private void RcvMsg_060_020(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {

            }
            else
            {
                Debug.Log("RcvMsg_060_020 fail!!!!!");
            }
            if (_on_060_020 != null)
            {
                _on_060_020.Invoke(success, null);
            }
        }

        public on_message _on_060_030;
        /// <summary>
        /// Sends a signature string. The reply has only a status.
        /// </summary>
        public void SendMsg_060_030(on_message cb, string signature)
        {
            _on_060_030 = cb;

            _msg.Clear();
            _msg.WriteStringByByte(signature);
            SendMessage(60, 30, _msg);
        }

        private void RcvMsg_060_030(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                
            }
            else
            {
                Debug.Log("RcvMsg_060_030 fail!!!!!");
            }
            if (_on_060_030 != null)
            {
                _on_060_030.Invoke(success, null);
            }
        }

        public on_message _on_065_010;
        /// <summary>
        /// Sends a brigade name. On success the returned info becomes PlayerData.BrigadeInfo.
        /// </summary>
        public void SendMsg_065_010(on_message cb, string brigade_name)
        {
            _on_065_010 = cb;

            _msg.Clear();
            _msg.WriteStringByByte(brigade_name);
            SendMessage(65, 10, _msg);
        }

        private void RcvMsg_065_010(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                RNet_BrigadeInfoB d = new RNet_BrigadeInfoB();
                d.Deserialize(msg);

                PlayerData.BrigadeInfo = d;
            }
            else
            {
                Debug.Log("RcvMsg_065_010 fail!!!!!");
            }
            if (_on_065_010 != null)
            {
                _on_065_010.Invoke(success, null);
            }
        }

        public on_message _on_065_020;
        /// <summary>
        /// Sends a brigade id. On success the returned info becomes PlayerData.BrigadeInfo.
        /// </summary>
        public void SendMsg_065_020(on_message cb, int brigade_id)
        {
            _on_065_020 = cb;

            _msg.Clear();
            _msg.WriteInt(brigade_id);
            SendMessage(65, 20, _msg);
        }

        private void RcvMsg_065_020(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                RNet_BrigadeInfoB d = new RNet_BrigadeInfoB();
                d.Deserialize(msg);
                PlayerData.BrigadeInfo = d;
            }
            else
            {
                Debug.Log("RcvMsg_065_020 fail!!!!!");
            }
            if (_on_065_020 != null)
            {
                _on_065_020.Invoke(success, null);
            }
        }

        public on_message _on_065_030;
        /// <summary>
        /// Empty request. On success BrigadeInfo becomes null and the rejoin limit time is read
        /// from the body.
        /// </summary>
        public void SendMsg_065_030(on_message cb)
        {
            _on_065_030 = cb;

            _msg.Clear();
            SendMessage(65, 30, _msg);
        }

        private void RcvMsg_065_030(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                PlayerData.JoinBrigadeLimitTime = msg.ReadDateTime();
                PlayerData.BrigadeInfo = null;
            }
            else
            {
                Debug.Log("RcvMsg_065_030 fail!!!!!");
            }
            if (_on_065_030 != null)
            {
                _on_065_030.Invoke(success, null);
            }
        }

        public on_message _on_065_040;
        /// <summary>
        /// Sends a brigade id. The callback gets the list, or null on failure.
        /// </summary>
        public void SendMsg_065_040(on_message cb, int brigade_id)
        {
            _on_065_040 = cb;

            _msg.Clear();
            _msg.WriteInt(brigade_id);
            SendMessage(65, 40, _msg);
        }

        private void RcvMsg_065_040(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            RNet_BrigadeList d = null;
            if (success == 0)
            {
                d = new RNet_BrigadeList();
                d.Deserialize(msg);
            }
            else
            {
                Debug.Log("RcvMsg_065_040 fail!!!!!");
            }
            if (_on_065_040 != null)
            {
                _on_065_040.Invoke(success, d);
            }
        }

        public on_message _on_065_050;
        /// <summary>
        /// Empty request. The reply's brigade info is compared with the local copy to show how much
        /// experience was gained.
        /// </summary>
        public void SendMsg_065_050(on_message cb)
        {
            _on_065_050 = cb;

            _msg.Clear();
            SendMessage(65, 50, _msg);
        }

        private void RcvMsg_065_050(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                RNet_BrigadeInfoB d = new RNet_BrigadeInfoB();
                d.Deserialize(msg);

                RNet_BrigadeInfoB d_old = PlayerData.BrigadeInfo;
                int exp_add = 0;
                // Same level gives the difference in Exp. A level change gives what was missing at
                // the old level plus the new Exp. Example: level 3 at 800 of 1000, now level 4 at
                // 150, gives 200 + 150 = 350.
                if (d_old.Lv == d.Lv)
                {
                    exp_add = d.Exp - d_old.Exp;
                }
                else
                {
                    exp_add = Brigade_Main.Data((byte)d_old.Lv).Exp - d_old.Exp;
                    exp_add += d.Exp;
                }

                // The gain message appears only when the computed gain is positive.
                if (exp_add > 0)
                {
                    game_global.fast_log(string.Format(game_global._string.UiString("373"), exp_add), 0, 1, 0);
                }


                PlayerData.BrigadeInfo = d;
                PlayerData.Record_Resources.showContribution();
                PlayerData.Record_Resources.showGameGold();
            }
            else
            {
                Debug.Log("RcvMsg_065_050 fail!!!!!");
            }
            if (_on_065_050 != null)
            {
                _on_065_050.Invoke(success, null);
            }
        }

        public on_message _on_065_060;
        /// <summary>
        /// Empty request. RcvMsg_002_001 also sends it, with no callback, for players in a brigade.
        /// </summary>
        public void SendMsg_065_060(on_message cb)
        {
            _on_065_060 = cb;

            _msg.Clear();
            SendMessage(65, 60, _msg);
        }

        /// <summary>
        /// BrigadeInfo is cleared first. Kind 0 returns a list of brigades; kind 1 returns the
        /// player's brigade, which becomes BrigadeInfo. The callback gets the list if one came,
        /// otherwise the info or null.
        /// </summary>
        private void RcvMsg_065_060(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            RNet_BrigadeList d_s = null;
            RNet_BrigadeInfoB d = null;
            if (success == 0)
            {
                PlayerData.BrigadeInfo = null;
                byte kind = msg.ReadByte();
                switch (kind)
                {
                    case 0:
                        d_s = new RNet_BrigadeList();
                        d_s.Deserialize(msg);
                        break;
                    case 1:
                        d = new RNet_BrigadeInfoB();
                        d.Deserialize(msg);
                        PlayerData.BrigadeInfo = d;
                        break;
                }
            }
            else
            {
                Debug.Log("RcvMsg_065_060 fail!!!!!");
            }
            if (_on_065_060 != null)
            {
                if (d_s != null) _on_065_060.Invoke(success, d_s);
                else _on_065_060.Invoke(success, d);
            }
        }

        public on_message _on_065_070;
        /// <summary>
        /// Sends a bulletin string and a power limit int.
        /// </summary>
        public void SendMsg_065_070(on_message cb, string bulletin, int limit_power)
        {
            _on_065_070 = cb;

            _msg.Clear();
            _msg.WriteStringByByte(bulletin);
            _msg.WriteInt(limit_power);
            SendMessage(65, 70, _msg);
        }

        private void RcvMsg_065_070(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                RNet_BrigadeInfoB d = new RNet_BrigadeInfoB();
                d.Deserialize(msg);

                PlayerData.BrigadeInfo = d;
            }
            else
            {
                Debug.Log("RcvMsg_065_070 fail!!!!!");
            }
            if (_on_065_070 != null)
            {
                _on_065_070.Invoke(success, null);
            }
        }

        public on_message _on_065_080;
        /// <summary>
        /// Sends an index byte. The reply is the updated brigade info.
        /// </summary>
        public void SendMsg_065_080(on_message cb, byte ind)
        {
            _on_065_080 = cb;

            _msg.Clear();
            _msg.WriteByte(ind);
            SendMessage(65, 80, _msg);
        }

        private void RcvMsg_065_080(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                RNet_BrigadeInfoB d = new RNet_BrigadeInfoB();
                d.Deserialize(msg);

                PlayerData.BrigadeInfo = d;
            }
            else
            {
                Debug.Log("RcvMsg_065_080 fail!!!!!");
            }
            if (_on_065_080 != null)
            {
                _on_065_080.Invoke(success, null);
            }
        }

        public on_message _on_065_090;
        /// <summary>
        /// Sends an index byte and a rank byte. The reply is the updated brigade info.
        /// </summary>
        public void SendMsg_065_090(on_message cb, byte ind, byte rank)
        {
            _on_065_090 = cb;

            _msg.Clear();
            _msg.WriteByte(ind);
            _msg.WriteByte(rank);
            SendMessage(65, 90, _msg);
        }

        private void RcvMsg_065_090(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                RNet_BrigadeInfoB d = new RNet_BrigadeInfoB();
                d.Deserialize(msg);

                PlayerData.BrigadeInfo = d;
            }
            else
            {
                Debug.Log("RcvMsg_065_090 fail!!!!!");
            }
            if (_on_065_090 != null)
            {
                _on_065_090.Invoke(success, null);
            }
        }

        public on_message _on_065_100;
        /// <summary>
        /// Empty request. On success the brigade id becomes 0 and the info an empty record, not
        /// null.
        /// </summary>
        public void SendMsg_065_100(on_message cb)
        {
            _on_065_100 = cb;

            _msg.Clear();
            SendMessage(65, 100, _msg);
        }

        private void RcvMsg_065_100(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                PlayerData.JoinBrigadeLimitTime = msg.ReadDateTime();
                PlayerData.BrigadeID = 0;
                PlayerData.BrigadeInfo = new RNet_BrigadeInfoB();
            }
            else
            {
                Debug.Log("RcvMsg_065_100 fail!!!!!");
            }
            if (_on_065_100 != null)
            {
                _on_065_100.Invoke(success, null);
            }
        }

        public on_message _on_065_110;
        /// <summary>
        /// Sends an index byte and an order byte. The reply is the updated brigade info.
        /// </summary>
        public void SendMsg_065_110(on_message cb, byte ind, byte order)
        {
            _on_065_110 = cb;

            _msg.Clear();
            _msg.WriteByte(ind);
            _msg.WriteByte(order);
            SendMessage(65, 110, _msg);
        }

        private void RcvMsg_065_110(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                RNet_BrigadeInfoB d = new RNet_BrigadeInfoB();
                d.Deserialize(msg);

                PlayerData.BrigadeInfo = d;
            }
            else
            {
                Debug.Log("RcvMsg_065_110 fail!!!!!");
            }
            if (_on_065_110 != null)
            {
                _on_065_110.Invoke(success, null);
            }
        }

        public on_message _on_065_120;
        /// <summary>
        /// Sends a shop index byte.
        /// </summary>
        public void SendMsg_065_120(on_message cb, byte ind)
        {
            _on_065_120 = cb;

            _msg.Clear();
            _msg.WriteByte(ind);
            SendMessage(65, 120, _msg);
        }

        private void RcvMsg_065_120(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                byte item_ind = msg.ReadByte();
                int buy_count = msg.ReadInt();

                // The new buy count is stored only if brigade info is loaded. Item and
                // contribution displays are refreshed either way.
                if (PlayerData.BrigadeInfo != null)
                {
                    PlayerData.BrigadeInfo.Shop.ItemS[item_ind].BuyCount = buy_count;
                }
                PlayerData.Record_ItemBox.showAdd();
                PlayerData.Record_Resources.showContribution();
            }
            else
            {
                Debug.Log("RcvMsg_065_120 fail!!!!!");
            }
            if (_on_065_120 != null)
            {
                _on_065_120.Invoke(success, null);
            }
        }

        public on_message _on_065_130;
        /// <summary>
        /// Sends an index byte. The reply is the updated brigade info.
        /// </summary>
        public void SendMsg_065_130(on_message cb, byte ind)
        {
            _on_065_130 = cb;

            _msg.Clear();
            _msg.WriteByte(ind);
            SendMessage(65, 130, _msg);
        }

        private void RcvMsg_065_130(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                RNet_BrigadeInfoB d = new RNet_BrigadeInfoB();
                d.Deserialize(msg);

                PlayerData.BrigadeInfo = d;
            }
            else
            {
                Debug.Log("RcvMsg_065_130 fail!!!!!");
            }
            if (_on_065_130 != null)
            {
                _on_065_130.Invoke(success, null);
            }
        }

        public on_message _on_065_140;
        /// <summary>
        /// Sends a kind byte. Success refreshes reputation and contribution.
        /// </summary>
        public void SendMsg_065_140(on_message cb, byte kind)
        {
            _on_065_140 = cb;

            _msg.Clear();
            _msg.WriteByte(kind);
            SendMessage(65, 140, _msg);
        }

        private void RcvMsg_065_140(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                RNet_BrigadeInfoB d = new RNet_BrigadeInfoB();
                d.Deserialize(msg);

                PlayerData.BrigadeInfo = d;
                PlayerData.Record_Resources.showReputation();
                PlayerData.Record_Resources.showContribution();
            }
            else
            {
                Debug.Log("RcvMsg_065_140 fail!!!!!");
            }
            if (_on_065_140 != null)
            {
                _on_065_140.Invoke(success, null);
            }
        }

        public on_message _on_065_150;
        /// <summary>
        /// Sends a skill id. Success refreshes gold and contribution.
        /// </summary>
        public void SendMsg_065_150(on_message cb, int skill_id)
        {
            _on_065_150 = cb;

            _msg.Clear();
            _msg.WriteInt(skill_id);
            SendMessage(65, 150, _msg);
        }

        private void RcvMsg_065_150(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                RNet_BrigadeInfoB d = new RNet_BrigadeInfoB();
                d.Deserialize(msg);

                PlayerData.BrigadeInfo = d;
                PlayerData.Record_Resources.showGameGold();
                PlayerData.Record_Resources.showContribution();
            }
            else
            {
                Debug.Log("RcvMsg_065_150 fail!!!!!");
            }
            if (_on_065_150 != null)
            {
                _on_065_150.Invoke(success, null);
            }
        }

        public on_message _on_066_010;
        /// <summary>
        /// Empty request. The reply is passed to the callback only.
        /// </summary>
        public void SendMsg_066_010(on_message cb)
        {
            _on_066_010 = cb;

            _msg.Clear();
            SendMessage(66, 10, _msg);
        }

        private void RcvMsg_066_010(ByteArrayBuffer msg)
        {
            RNet_BrigadePVE d = new RNet_BrigadePVE();
            byte success = msg.ReadByte();
            if (success == 0)
            {
                d.Deserialize(msg);

            }
            else
            {
                Debug.Log("RcvMsg_066_010 fail!!!!!");
            }
            if (_on_066_010 != null)
            {
                _on_066_010.Invoke(success, d);
            }
        }

        public on_message _on_066_020;
        /// <summary>
        /// Empty request. The reply is the sorted data for the same feature, passed to the callback
        /// only.
        /// </summary>
        public void SendMsg_066_020(on_message cb)
        {
            _on_066_020 = cb;

            _msg.Clear();
            SendMessage(66, 20, _msg);
        }

        private void RcvMsg_066_020(ByteArrayBuffer msg)
        {
            RNet_BrigadePVE_Sort d = new RNet_BrigadePVE_Sort();
            byte success = msg.ReadByte();
            if (success == 0)
            {
                d.Deserialize(msg);

            }
            else
            {
                Debug.Log("RcvMsg_066_020 fail!!!!!");
            }
            if (_on_066_020 != null)
            {
                _on_066_020.Invoke(success, d);
            }
        }

        public on_message _on_067_010;
        /// <summary>
        /// Empty request. This message and the next two each reply with an RNet_BrigadePVP passed
        /// to the callback.
        /// </summary>
        public void SendMsg_067_010(on_message cb)
        {
            _on_067_010 = cb;

            _msg.Clear();
            SendMessage(67, 10, _msg);
        }

        private void RcvMsg_067_010(ByteArrayBuffer msg)
        {
            RNet_BrigadePVP d = new RNet_BrigadePVP();
            byte success = msg.ReadByte();
            if (success == 0)
            {
                d.Deserialize(msg);
            }
            else
            {
                Debug.Log("SendMsg_067_010 fail!!!!!");
            }
            if (_on_067_010 != null)
            {
                _on_067_010.Invoke(success, d);
            }
        }

        public on_message _on_067_020;
        /// <summary>
        /// Empty request. The reply format is the same as for 067/010.
        /// </summary>
        public void SendMsg_067_020(on_message cb)
        {
            _on_067_020 = cb;

            _msg.Clear();
            SendMessage(67, 20, _msg);
        }

        private void RcvMsg_067_020(ByteArrayBuffer msg)
        {
            RNet_BrigadePVP d = new RNet_BrigadePVP();
            byte success = msg.ReadByte();
            if (success == 0)
            {
                d.Deserialize(msg);
            }
            else
            {
                Debug.Log("SendMsg_067_020 fail!!!!!");
            }
            if (_on_067_020 != null)
            {
                _on_067_020.Invoke(success, d);
            }
        }

        public on_message _on_067_030;
        /// <summary>
        /// Empty request. The reply format is the same as for 067/010.
        /// </summary>
        public void SendMsg_067_030(on_message cb)
        {
            _on_067_030 = cb;

            _msg.Clear();
            SendMessage(67, 30, _msg);
        }

        private void RcvMsg_067_030(ByteArrayBuffer msg)
        {
            RNet_BrigadePVP d = new RNet_BrigadePVP();
            byte success = msg.ReadByte();
            if (success == 0)
            {
                d.Deserialize(msg);
            }
            else
            {
                Debug.Log("SendMsg_067_030 fail!!!!!");
            }
            if (_on_067_030 != null)
            {
                _on_067_030.Invoke(success, d);
            }
        }

        public on_message _on_067_040;
        /// <summary>
        /// Empty request. The reply holds two index bytes.
        /// </summary>
        public void SendMsg_067_040(on_message cb)
        {
            _on_067_040 = cb;

            _msg.Clear();
            SendMessage(67, 40, _msg);
        }

        private void RcvMsg_067_040(ByteArrayBuffer msg)
        {
            byte ind1 = 0, ind2 = 0;
            byte success = msg.ReadByte();
            if (success == 0)
            {
                ind1 = msg.ReadByte();
                ind2 = msg.ReadByte();
            }
            else
            {
                Debug.Log("SendMsg_067_040 fail!!!!!");
            }
            // Both indices are passed as an int[2], and they stay 0 on failure.
            int[] o = new int[2] { ind1, ind2 };
            if (_on_067_040 != null)
            {
                _on_067_040.Invoke(success, o);
            }
        }

        public on_message _on_067_050;
        /// <summary>
        /// Sends a kind byte. The reply is a report list.
        /// </summary>
        public void SendMsg_067_050(on_message cb, byte kind)
        {
            _on_067_050 = cb;

            _msg.Clear();
            _msg.WriteByte(kind);
            SendMessage(67, 50, _msg);
        }

        private void RcvMsg_067_050(ByteArrayBuffer msg)
        {
            RBrigadePvpReportS d = new RBrigadePvpReportS();
            byte success = msg.ReadByte();
            if (success == 0)
            {
                d.Deserialize(msg);
            }
            else
            {
                Debug.Log("SendMsg_067_050 fail!!!!!");
            }
            if (_on_067_050 != null)
            {
                _on_067_050.Invoke(success, d);
            }
        }

        public on_message _on_070_010;
        /// <summary>
        /// Empty request. The reply has only a status.
        /// </summary>
        public void SendMsg_070_010(on_message cb)
        {
            _on_070_010 = cb;

            _msg.Clear();
            SendMessage(70, 10, _msg);
        }

        private void RcvMsg_070_010(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
            }
            else
            {
                Debug.Log("RcvMsg_070_010 fail!!!!!");
            }
            if (_on_070_010 != null)
            {
                _on_070_010.Invoke(success, null);
            }
        }

        public on_message _on_070_020;
        /// <summary>
        /// Sends an id byte. The reply has only a status.
        /// </summary>
        public void SendMsg_070_020(on_message cb, byte id)
        {
            _on_070_020 = cb;

            _msg.Clear();
            _msg.WriteByte(id);
            SendMessage(70, 20, _msg);
        }

        private void RcvMsg_070_020(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
            }
            else
            {
                Debug.Log("RcvMsg_070_020 fail!!!!!");
            }
            if (_on_070_020 != null)
            {
                _on_070_020.Invoke(success, null);
            }
        }

        public on_message _on_070_030;
        /// <summary>
        /// Sends an id byte.
        /// </summary>
        public void SendMsg_070_030(on_message cb, byte id)
        {
            _on_070_030 = cb;

            _msg.Clear();
            _msg.WriteByte(id);
            SendMessage(70, 30, _msg);
        }

        /// <summary>
        /// The callback gets [index, equipment id] boxed. Both stay null on failure.
        /// </summary>
        private void RcvMsg_070_030(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            object[] o = new object[2];
            if (success == 0)
            {
                byte ind = msg.ReadByte();
                int eqid = msg.ReadInt();
                o[0] = ind;
                o[1] = eqid;
            }
            else
            {
                Debug.Log("RcvMsg_070_030 fail!!!!!");
            }
            if (_on_070_030 != null)
            {
                _on_070_030.Invoke(success, o);
            }
        }

        public on_message _on_075_010;
        /// <summary>
        /// Sends an id byte. Success refreshes the fashion display.
        /// </summary>
        public void SendMsg_075_010(on_message cb, byte id)
        {
            _on_075_010 = cb;

            _msg.Clear();
            _msg.WriteByte(id);
            SendMessage(75, 10, _msg);
        }

        private void RcvMsg_075_010(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                PlayerData.Record_Resources.showFash();
            }
            else
            {
                Debug.Log("RcvMsg_075_010 fail!!!!!");
            }
            if (_on_075_010 != null)
            {
                _on_075_010.Invoke(success, null);
            }
        }

        public on_message _on_075_020;
        /// <summary>
        /// Sends an id byte and a target kind byte.
        /// </summary>
        public void SendMsg_075_020(on_message cb, byte id, byte tarKind)
        {
            _on_075_020 = cb;

            _msg.Clear();
            _msg.WriteByte(id);
            _msg.WriteByte(tarKind);
            SendMessage(75, 20, _msg);
        }

        /// <summary>
        /// The current wearer of the id is found: 0 for the player, i + 2 for Mercenary[i], 1 for
        /// nobody. That wearer is cleared, then the id goes to the echoed target kind (1 assigns to
        /// nobody). Example: id 7 on Mercenary[1] with kind 0 clears it there and puts it on the
        /// player.
        /// </summary>
        private void RcvMsg_075_020(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                byte id = msg.ReadByte();
                byte oldKind = msg.ReadByte();
                RMercenary[] mercS = PlayerData.MercenaryS.Mercenary;
                byte mercid = 1;

                if (PlayerData.FashionEQ == id) mercid = 0;
                else
                {
                    for (int i = 0; i < mercS.Length; i++)
                    {
                        if (mercS[i].FashionEQ == id)
                        {
                            mercid = (byte)(i + 2);
                            break;
                        }
                    }
                }

                if (mercid == 0) PlayerData.FashionEQ = 0;
                else if (mercid >= 2) mercS[mercid - 2].FashionEQ = 0;

                if (oldKind == 0) PlayerData.FashionEQ = id;
                else if (oldKind >= 2) mercS[oldKind - 2].FashionEQ = id;
                
            }
            else
            {
                Debug.Log("RcvMsg_075_020 fail!!!!!");
            }
            if (_on_075_020 != null)
            {
                _on_075_020.Invoke(success, null);
            }
        }

        public on_message _on_075_030;
        /// <summary>
        /// Sends a kind byte. Success refreshes the fashion display.
        /// </summary>
        public void SendMsg_075_030(on_message cb, byte kind)
        {
            _on_075_030 = cb;
            _msg.Clear();
            _msg.WriteByte(kind);
            SendMessage(75, 30, _msg);
        }

        private void RcvMsg_075_030(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                PlayerData.Record_Resources.showFash();
            }
            else
            {
                Debug.Log("RcvMsg_075_030 fail!!!!!");
            }
            if (_on_075_030 != null)
            {
                _on_075_030.Invoke(success, null);
            }
        }

        public on_message _on_075_040;
        /// <summary>
        /// Sends kind and color bytes. Success refreshes the fashion display.
        /// </summary>
        public void SendMsg_075_040(on_message cb, byte kind, byte color)
        {
            _on_075_040 = cb;

            _msg.Clear();
            _msg.WriteByte(kind);
            _msg.WriteByte(color);
            SendMessage(75, 40, _msg);
        }

        private void RcvMsg_075_040(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
                PlayerData.Record_Resources.showFash();
            }
            else
            {
                Debug.Log("RcvMsg_075_040 fail!!!!!");
            }
            if (_on_075_040 != null)
            {
                _on_075_040.Invoke(success, null);
            }
        }

        public on_message _on_080_010;
        /// <summary>
        /// Sends an id byte. The reply has only a status.
        /// </summary>
        public void SendMsg_080_010(on_message cb, byte id)
        {
            _on_080_010 = cb;
            _msg.Clear();
            _msg.WriteByte(id);
            SendMessage(80, 10, _msg);
        }

        private void RcvMsg_080_010(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
            }
            else
            {
                Debug.Log("SendMsg_080_010 fail!!!!!");
            }
            if (_on_080_010 != null)
            {
                _on_080_010.Invoke(success, null);
            }
        }

        public on_message _on_080_020;
        /// <summary>
        /// Sends an id byte. The reply has only a status.
        /// </summary>
        public void SendMsg_080_020(on_message cb, byte id)
        {
            _on_080_020 = cb;
            _msg.Clear();
            _msg.WriteByte(id);
            SendMessage(80, 20, _msg);
        }

        private void RcvMsg_080_020(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
            }
            else
            {
                Debug.Log("SendMsg_080_020 fail!!!!!");
            }
            if (_on_080_020 != null)
            {
                _on_080_020.Invoke(success, null);
            }
        }

        public on_message _on_080_030;
        /// <summary>
        /// Sends an id byte and a cash flag. The reply has only a status.
        /// </summary>
        public void SendMsg_080_030(on_message cb, byte id, bool useCash)
        {
            _on_080_030 = cb;
            _msg.Clear();
            _msg.WriteByte(id);
            _msg.WriteBool(useCash);
            SendMessage(80, 30, _msg);
        }

        private void RcvMsg_080_030(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            if (success == 0)
            {
            }
            else
            {
                Debug.Log("SendMsg_080_030 fail!!!!!");
            }
            if (_on_080_030 != null)
            {
                _on_080_030.Invoke(success, null);
            }
        }

        public on_message _on_080_040;
        /// <summary>
        /// Sends an auto-fight flag. The reply is an RNet_CrossServerBattle.
        /// </summary>
        public void SendMsg_080_040(on_message cb, bool autoFight)
        {
            _on_080_040 = cb;

            _msg.Clear();
            _msg.WriteBool(autoFight);
            SendMessage(80, 40, _msg);
        }

        private void RcvMsg_080_040(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            RNet_CrossServerBattle d = new RNet_CrossServerBattle();
            if (success == 0)
            {
                d.Deserialize(msg);
            }
            else
            {
                Debug.Log("SendMsg_080_040 fail!!!!!");
            }
            if (_on_080_040 != null)
            {
                _on_080_040.Invoke(success, d);
            }
        }

        public on_message _on_080_050;
        /// <summary>
        /// Empty request. The reply is an RNet_CrossServerBattle.
        /// </summary>
        public void SendMsg_080_050(on_message cb)
        {
            _on_080_050 = cb;

            _msg.Clear();
            SendMessage(80, 50, _msg);
        }

        private void RcvMsg_080_050(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            RNet_CrossServerBattle d = new RNet_CrossServerBattle();
            if (success == 0)
            {
                d.Deserialize(msg);
            }
            else
            {
                Debug.Log("SendMsg_080_050 fail!!!!!");
            }
            if (_on_080_050 != null)
            {
                _on_080_050.Invoke(success, d);
            }
        }

        public on_message _on_100_001;
        /// <summary>
        /// Sends a ushort kind. The echoed kind decides what the rest of the reply holds.
        /// </summary>
        public void SendMsg_100_001(on_message cb, UInt16 kind)
        {
            _on_100_001 = cb;

            _msg.Clear();
            _msg.WriteUShort(kind);
            SendMessage(100, 1, _msg);
        }

        private void RcvMsg_100_001(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            int[] d = null;
            if (success == 0)
            {
                ushort kind = msg.ReadUShort();
                // Kind 3 returns one int and kind 4 ten ints, both as an int array for the
                // callback. Kind 13 reads a gold amount and refreshes gold. Kind 18 and any other
                // kind read nothing more, so d stays null.
                switch (kind)
                {
                    case 3:
                        {
                            int random = msg.ReadInt();
                            d = new int[1] { random };
                            break;
                        }
                    case 4:
                        {
                            int[] random = new int[10];
                            for (int i = 0; i < random.Length; i++)
                            {
                                random[i] = msg.ReadInt();
                            }
                            d = random;
                            break;
                        }
                    case 13:
                        {
                            int addgold = msg.ReadInt();
                            PlayerData.Record_Resources.showGameGold();
                            break;
                        }
                    case 18:
                        {
                            break;
                        }
                }
            }
            else
            {
                Debug.Log("RcvMsg_100_001 fail!!!!!");
            }
            if (_on_100_001 != null)
            {
                _on_100_001.Invoke(success, d);
            }
        }

        public on_message _on_255_001;
        /// <summary>
        /// Empty request. The callback gets the status and null.
        /// </summary>
        public void SendMsg_255_001(on_message cb)
        {
            _on_255_001 = cb;

            _msg.Clear();
            SendMessage(255, 1, _msg);
        }

        private void RcvMsg_255_001(ByteArrayBuffer msg)
        {
            byte success = msg.ReadByte();
            int[] d = null;
            if (success == 0)
            {
            }
            else
            {
                Debug.Log("RcvMsg_255_001 fail!!!!!");
            }
            if (_on_255_001 != null)
            {
                _on_255_001.Invoke(success, d);
            }
        }


    #endregion
        /// <summary>
        /// res is the reply's status byte, widened to int. The type of o depends on the message: a
        /// decoded record, an object array, an int array, a boxed value or null.
        /// </summary>
        public delegate void on_message(int res, object o);
}
