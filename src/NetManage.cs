/*
 * Shared static state for NetManage: the send queue, the pending-request record, the two ring
 * buffers with their locks, and the reply handler table that LinkRcvMsg fills.
 */
using System.Collections.Generic;
using CGEngine.Memory;
using UnityEngine;
using Ace.GameSocket;

public partial class NetManage
{
    #region 队列
    protected static Queue<NETMSG> _SendQuene = new Queue<NETMSG>();
    static ByteArrayBuffer _msg = new ByteArrayBuffer();
    static ByteArrayBuffer _PreMsg = new ByteArrayBuffer();
    protected static byte _PreMainno = 0;
    protected static byte _PreSubno = 0;
    protected static bool Logining = false;
    protected static bool UseTokenLogin = false;
    /// <summary>
    /// Main numbers listed here skip the token/serial prefix and the serial check. It starts empty,
    /// so every main number is pre-processed until entries are added.
    /// </summary>
    private static List<byte> _NonPreMainNo = new List<byte>();
    #endregion

    #region receive相关
    static RingMemoryStream m_RecBuf = new RingMemoryStream();
    #endregion
    #region send相关
    static RingMemoryStream m_SendBuf = new RingMemoryStream();
    static object m_synRec = new object();
    static object m_synSend = new object();
    static object m_synStatus = new object();
    #endregion
    #region 事件存储与響應
    //事件存储

    private static TNetMessageProc[,] m_NetMsgProcs = new TNetMessageProc[256, 256];


    public static int debug_ReceiveCompleted = 0;

    #endregion
}
