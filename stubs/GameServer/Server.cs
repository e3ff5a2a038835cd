// The game-server stand-in: HTTP serves the files under www/ by URL path, and the packed bundles by file name.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace GameServer
{
    public class Server
    {
        public readonly string WwwDir;
        public int HttpPort { get; private set; }
        HttpListener _http;

        // wwwDir: the web files; null means www/ beside the program.
        public Server(string wwwDir = null)
        {
            WwwDir = wwwDir ?? Path.Combine(AppContext.BaseDirectory, "www");
        }

        // httpPort 0 takes a free loopback port.
        public void Start(int httpPort)
        {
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
