// The game-server stand-in: TCP speaks the game protocol (Session, Handlers, PlayerStore); HTTP serves www/ and the packed bundles.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace GameServer
{
    public class Server
    {
        public readonly string WwwDir;
        public readonly PlayerStore Players;
        public int HttpPort { get; private set; }
        public int TcpPort { get; private set; }
        HttpListener _http;
        TcpListener _tcp;
        readonly List<Session> _sessions = new List<Session>();

        // wwwDir: the web files; null means www/ beside the program. The players start from player.txt beside the program.
        public Server(string wwwDir = null)
        {
            WwwDir = wwwDir ?? Path.Combine(AppContext.BaseDirectory, "www");
            Players = new PlayerStore(Path.Combine(AppContext.BaseDirectory, "player.txt"));
        }

        // A port 0 takes a free loopback port (HttpPort, TcpPort tell which).
        public void Start(int httpPort, int tcpPort)
        {
            _tcp = new TcpListener(IPAddress.Loopback, tcpPort);
            _tcp.Start();
            TcpPort = ((IPEndPoint)_tcp.LocalEndpoint).Port;
            Task.Run(Accept);

            if (httpPort == 0)
            {
                TcpListener free = new TcpListener(IPAddress.Loopback, 0);
                free.Start();
                httpPort = ((IPEndPoint)free.LocalEndpoint).Port;
                free.Stop();
            }
            HttpPort = httpPort;
            _http = new HttpListener();
            _http.Prefixes.Add("http://127.0.0.1:" + httpPort + "/");
            _http.Start();
            Task.Run(Serve);
        }

        public void Stop()
        {
            _http.Close();
            _tcp.Stop();
            Session[] open;
            lock (_sessions) open = _sessions.ToArray();
            foreach (Session s in open) s.Close();
        }

        // Sends a message the client did not ask for (main 1: no token, no serial) to the account's connection.
        // False when the account has no connection.
        public bool Push(int guid, byte main, byte sub, byte[] payload)
        {
            Session s;
            lock (Players)
            {
                Account a = Players.Find(guid);
                s = a == null ? null : a.Session;
            }
            if (s == null) return false;
            byte[] content = new byte[2 + payload.Length];
            content[0] = main;
            content[1] = sub;
            Buffer.BlockCopy(payload, 0, content, 2, payload.Length);
            try { s.Send(content); }
            catch (Exception) { return false; }
            return true;
        }

        async Task Accept()
        {
            while (true)
            {
                TcpClient c;
                try { c = await _tcp.AcceptTcpClientAsync(); }
                catch (Exception) { return; }
                Session s = new Session(this, c);
                lock (_sessions) _sessions.Add(s);
                _ = Task.Run(s.Run);
            }
        }

        internal void Forget(Session s)
        {
            lock (_sessions) _sessions.Remove(s);
        }

        async Task Serve()
        {
            while (_http.IsListening)
            {
                HttpListenerContext ctx;
                try { ctx = await _http.GetContextAsync(); }
                catch (Exception) { return; }
                string path = Path.Combine(WwwDir, ctx.Request.Url.LocalPath.TrimStart('/'));
                if (!File.Exists(path) && path.EndsWith(".assetbundle"))
                    path = Path.Combine(AppContext.BaseDirectory, "StreamingAssets", "Android", Path.GetFileName(path));
                if (File.Exists(path))
                {
                    byte[] b = File.ReadAllBytes(path);
                    ctx.Response.ContentLength64 = b.Length;
                    ctx.Response.OutputStream.Write(b, 0, b.Length);
                }
                else
                    ctx.Response.StatusCode = 404;
                ctx.Response.Close();
            }
        }
    }
}
