// The game-server stand-in: one client connection: frames [int32 length][main][sub][payload], token and serial of main != 1.
using System;
using System.Buffers.Binary;
using System.IO;
using System.Net.Sockets;
using System.Threading.Tasks;
using CGEngine.Memory;

namespace GameServer
{
    public class Session
    {
        public readonly Server Server;
        public Account Account { get; private set; }
        readonly TcpClient _tcp;
        readonly NetworkStream _stream;
        bool _closed;

        public Session(Server server, TcpClient tcp)
        {
            Server = server;
            _tcp = tcp;
            _tcp.NoDelay = true;
            _stream = tcp.GetStream();
        }

        // The account this connection logged in to (001_001, 001_002); its pushes come here.
        public void Attach(Account account)
        {
            Account = account;
            account.Session = this;
        }

        public async Task Run()
        {
            try
            {
                byte[] head = new byte[4];
                while (await ReadFull(head))
                {
                    byte[] data = new byte[BinaryPrimitives.ReadInt32LittleEndian(head)];
                    if (!await ReadFull(data)) break;
                    Handle(data);
                }
            }
            catch (Exception e)
            {
                if (!_closed) Console.WriteLine("[GameServer] connection closed: " + e.Message);
            }
            Close();
        }

        async Task<bool> ReadFull(byte[] b)
        {
            for (int got = 0; got < b.Length; )
            {
                int n = await _stream.ReadAsync(b, got, b.Length - got);
                if (n == 0) return false;
                got += n;
            }
            return true;
        }

        // A request [main][sub][payload]: main != 1 carries [token][int serial] first and is answered with serial + 1.
        void Handle(byte[] data)
        {
            byte main = data[0], sub = data[1];
            ByteArrayBuffer req = new ByteArrayBuffer();
            req.Write(data, 2, data.Length - 2);
            ByteArrayBuffer reply = new ByteArrayBuffer();
            reply.WriteByte(main);
            reply.WriteByte(sub);
            lock (Server.Players)
            {
                if (main != 1)
                {
                    string token = req.ReadStringByByte();
                    int serial = req.ReadInt();
                    if (Account == null || token != Account.Token)
                        throw new InvalidDataException("request " + main + "_" + sub + " with a stale token");
                    reply.WriteInt(serial + 1);
                }
                Handler handler;
                if (!Handlers.Table.TryGetValue((main, sub), out handler))
                {
                    Console.WriteLine("[GameServer] no handler for " + main.ToString("000") + "_" + sub.ToString("000"));
                    return;
                }
                int head = reply.Available;
                handler(this, req, reply);
                if (reply.Available == head) return;
            }
            Send(reply.ReadAllData());
        }

        // Sends one frame: content is [main][sub][payload].
        public void Send(byte[] content)
        {
            byte[] frame = new byte[4 + content.Length];
            BinaryPrimitives.WriteInt32LittleEndian(frame, content.Length);
            Buffer.BlockCopy(content, 0, frame, 4, content.Length);
            lock (_stream)
                _stream.Write(frame, 0, frame.Length);
        }

        public void Close()
        {
            _closed = true;
            _tcp.Close();
            lock (Server.Players)
            {
                if (Account != null && Account.Session == this) Account.Session = null;
            }
            Server.Forget(this);
        }
    }
}
