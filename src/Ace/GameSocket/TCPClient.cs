/*
 * Keeps one TCP connection at a time and turns its byte stream into length-prefixed packets.
 * ConnectAsync installs a fresh Connection and closes the old one. Run connects, then loops
 * reading a 4-byte length and that many bytes, raising OnReceiveCompleted for each packet.
 * SendAsync queues payloads and starts Pump only when no send is running, so frames go out one at
 * a time in queue order. Each Connection keeps its own flags under m_Lock, and its socket tasks
 * check Closed before raising events, so a replaced connection does not report into the new one.
 */
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace Ace.GameSocket
{
    /// <summary>
    /// 非同步 TCP 連線.
    /// 線上格式 (收送相同): [int 長度, little-endian][長度個位元組], 內容是 [main][sub][data];
    /// 長度不含自己的 4 個位元組. SendAsync 只給內容, 這裡補長度頭;
    /// 收到時去掉長度頭, 每個完整封包發一次 OnReceiveCompleted (Data = 內容).
    /// 事件都在 socket 執行緒上發出.
    /// 自己關閉 (Disconnect / DisconnectAsync) 才發 OnDisconnectCompleted;
    /// 伺服器斷線或出錯時只把 IsConnected 設為 false, 由 NetManage.Update 自己重連.
    /// Dispose 關閉連線但不發事件, 之後可以再 ConnectAsync.
    /// </summary>
    public class TCPClient : IDisposable
    {
        /// <summary>
        /// Per-connection state: a task still running for an old socket touches only its own flags
        /// and queue, and Connected, Closed, Sending and SendQueue change under m_Lock.
        /// </summary>
        class Connection
        {
            public Socket Sock;
            public bool Connected;
            public bool Closed;     // 自己關的: 之後不再發事件
            public bool Sending;
            public Queue<byte[]> SendQueue = new Queue<byte[]>();
        }

        /// <summary>
        /// Counts every completed ReceiveAsync call in Read, including partial reads and the final
        /// zero-byte one, so it can exceed SocketHandler's per-header count.
        /// </summary>
        public static int debug_EndReceive;   // socket 收到資料的次數

        public event EventHandler<SocketEventArgs> OnConnectCompleted;
        public event EventHandler<SocketEventArgs> OnDisconnectCompleted;
        public event EventHandler<SocketEventArgs> OnReceiveCompleted;
        public event EventHandler<SocketEventArgs> OnSendCompleted;

        readonly object m_Lock = new object();
        readonly LogEvent m_Log;
        Connection m_Conn;

        public TCPClient(LogEvent log)
        {
            m_Log = log;
        }

        public bool IsConnected
        {
            get
            {
                // m_Conn is read once into a local, so a concurrent Swap cannot make it null
                // between the null check and the Connected read.
                Connection c = m_Conn;
                return c != null && c.Connected;
            }
        }

        public void Log(string text)
        {
            if (m_Log != null) m_Log(text);
        }

        public void ConnectAsync(IPEndPoint endPoint)
        {
            Connection c = new Connection();
            c.Sock = new Socket(endPoint.AddressFamily, SocketType.Stream, ProtocolType.Tcp);
            c.Sock.NoDelay = true;
            // The new connection is installed before the old one is closed, so IsConnected and
            // SendAsync already see the new, not yet connected one.
            Close(Swap(c));
            Task.Run(() => Run(c, endPoint));
        }

        public void SendAsync(byte[] data)
        {
            Connection c = m_Conn;
            if (c == null) return;
            // Connected is checked under the lock that Close and Lost use to clear it; Sending
            // lets only the first caller start a pump while later callers just enqueue.
            lock (m_Lock)
            {
                if (!c.Connected) return;
                c.SendQueue.Enqueue(data);
                if (c.Sending) return;
                c.Sending = true;
            }
            // 在 socket 執行緒上送, 送完的事件也不會在呼叫者 (握著 NetManage 的鎖) 的執行緒上發出
            Task.Run(() => Pump(c));
        }

        public void Disconnect()
        {
            // Swap(null) detaches the connection first, so a second Disconnect or a Dispose finds
            // null and raises nothing.
            Connection c = Swap(null);
            if (c == null) return;
            Close(c);
            Raise(OnDisconnectCompleted, null);
        }

        public void DisconnectAsync()
        {
            Connection c = Swap(null);
            if (c == null) return;
            // Closing and the event run on a pool thread, so the handler never runs on the
            // caller's thread.
            Task.Run(() =>
            {
                Close(c);
                Raise(OnDisconnectCompleted, null);
            });
        }

        public void Dispose()
        {
            Close(Swap(null));
        }

        Connection Swap(Connection c)
        {
            lock (m_Lock)
            {
                Connection old = m_Conn;
                m_Conn = c;
                return old;
            }
        }

        async Task Run(Connection c, IPEndPoint endPoint)
        {
            try
            {
                await c.Sock.ConnectAsync(endPoint);
                lock (m_Lock)
                {
                    // Disconnect or a newer ConnectAsync may have closed this socket while it was
                    // connecting; in that case nothing is raised.
                    if (c.Closed) return;
                    c.Connected = true;
                }
            }
            catch (Exception e)
            {
                if (c.Closed) return;
                Log("[TCPClient] connect fail: " + e.Message);
                Lost(c, null);
            }
            // Raised after a failure too, with Connected false, so listeners check IsConnected to
            // tell success from failure.
            Raise(OnConnectCompleted, null);
            if (!c.Connected) return;

            // 收包: 先讀 4 個位元組的長度, 再讀內容
            SocketHandlerState st = new SocketHandlerState();
            try
            {
                while (true)
                {
                    st.IsHead = true;
                    if (!await Read(c, st, 4)) break;
                    SocketHandler.debug_EndReceive++;
                    // Example: the bytes 05 00 00 00 give len 5, so the next Read takes 5 bytes of
                    // [main][sub][data].
                    int len = BinaryPrimitives.ReadInt32LittleEndian(st.Data);
                    // A payload under 2 bytes cannot hold main and sub; this also stops zero or
                    // negative lengths before new byte[count] is reached.
                    if (len < 2)
                    {
                        Lost(c, "bad frame length " + len);
                        return;
                    }
                    st.IsHead = false;
                    if (!await Read(c, st, len)) break;
                    SocketHandler.debug_EndRead++;
                    SocketHandler.debug_datalen = len;
                    // A Close during the read drops the packet.
                    if (c.Closed) return;
                    Raise(OnReceiveCompleted, st.Data);
                }
                // Reaching here means ReceiveAsync returned 0, which signals that the peer closed
                // the stream.
                Lost(c, "closed by the server");
            }
            catch (Exception e)
            {
                Lost(c, e.Message);
            }
        }

        async Task<bool> Read(Connection c, SocketHandlerState st, int count)
        {
            // A new array is made on each call, so the array handed to OnReceiveCompleted is never
            // overwritten by the next read.
            st.Data = new byte[count];
            st.DataLength = 0;
            while (st.DataLength < count)
            {
                // ReceiveAsync may return fewer bytes than asked, so the loop keeps filling from
                // DataLength until count bytes have arrived.
                int n = await c.Sock.ReceiveAsync(st.Data.AsMemory(st.DataLength), SocketFlags.None);
                debug_EndReceive++;
                if (n == 0) return false;
                st.DataLength += n;
            }
            return true;
        }

        async Task Pump(Connection c)
        {
            while (true)
            {
                byte[] data;
                lock (m_Lock)
                {
                    // Sending is cleared inside the same lock SendAsync takes, so a payload
                    // enqueued after this check sees Sending false and starts a new pump.
                    if (c.SendQueue.Count == 0 || !c.Connected)
                    {
                        c.Sending = false;
                        return;
                    }
                    data = c.SendQueue.Dequeue();
                }
                // Example: a 6-byte payload becomes a 10-byte frame, 06 00 00 00 followed by the
                // payload.
                byte[] frame = new byte[4 + data.Length];
                BinaryPrimitives.WriteInt32LittleEndian(frame, data.Length);
                Buffer.BlockCopy(data, 0, frame, 4, data.Length);
                try
                {
                    for (int sent = 0; sent < frame.Length; )
                        sent += await c.Sock.SendAsync(frame.AsMemory(sent), SocketFlags.None);
                }
                catch (Exception e)
                {
                    // Lost clears Connected, so continue reaches the check above, which stops the
                    // pump and leaves queued payloads unsent.
                    Lost(c, e.Message);
                    continue;
                }
                if (!c.Closed) Raise(OnSendCompleted, data);
            }
        }

        // 自己關閉
        void Close(Connection c)
        {
            if (c == null) return;
            lock (m_Lock)
            {
                // Closed is set before the socket is shut, so tasks woken by the resulting socket
                // errors skip Lost and events.
                c.Closed = true;
                c.Connected = false;
            }
            try
            {
                // Shutdown throws on a socket that never connected or is already closed; those
                // errors are ignored so Close still runs.
                c.Sock.Shutdown(SocketShutdown.Both);
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
            c.Sock.Close();
        }

        // 伺服器斷線或出錯
        void Lost(Connection c, string why)
        {
            lock (m_Lock)
            {
                // A socket closed on purpose is not reported as lost.
                if (c.Closed) return;
                c.Connected = false;
            }
            if (why != null) Log("[TCPClient] disconnected: " + why);
            c.Sock.Close();
        }

        void Raise(EventHandler<SocketEventArgs> handler, byte[] data)
        {
            // A handler that throws is logged and not rethrown, so one bad listener does not end
            // the receive loop or the pump.
            if (handler == null) return;
            try
            {
                handler(this, new SocketEventArgs(data));
            }
            catch (Exception e)
            {
                Log("[TCPClient] event error: " + e);
            }
        }
    }
}
