// Stand-in for UnityEngine.WWW and WWWForm: HTTP GET/POST and local files on a background task; hosts mapped by GAME_HOSTS.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public sealed class WWW
    {
        /// <summary>
        /// Stand-in only: host name -> "127.0.0.1:port" a request goes to instead; filled from the environment variable
        /// GAME_HOSTS ("files.example=127.0.0.1:8080,update.example=127.0.0.1:8080"), tests may change it.
        /// A host neither mapped nor loopback is not requested (the answer is an error).
        /// </summary>
        public static readonly Dictionary<string, string> hostMap = HostsFromEnvironment();

        static readonly HttpClient s_Http = new HttpClient(new SocketsHttpHandler { UseProxy = false });

        readonly Task m_Task;
        byte[] m_Bytes = new byte[0];
        string m_Error;
        AssetBundle m_Bundle;

        public WWW(string url) : this(url, null) { }
        public WWW(string url, WWWForm form)
        {
            Uri uri;
            if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || uri.IsFile)
            {
                string file = uri != null ? uri.LocalPath : url;
                m_Task = Task.Run(() => Run(() => { m_Bytes = File.ReadAllBytes(file); return Task.CompletedTask; }));
                return;
            }
            string to;
            if (hostMap.TryGetValue(uri.Host, out to))
            {
                UriBuilder b = new UriBuilder(uri);
                b.Scheme = Uri.UriSchemeHttp;   // the stand-in servers on this machine speak plain HTTP
                int colon = to.LastIndexOf(':');
                b.Host = colon < 0 ? to : to.Substring(0, colon);
                if (colon >= 0) b.Port = int.Parse(to.Substring(colon + 1));
                uri = b.Uri;
            }
            if (!uri.IsLoopback) { m_Error = "host not mapped to this machine (GAME_HOSTS): " + uri.Host; m_Task = Task.CompletedTask; return; }
            m_Task = Task.Run(() => Run(async () =>
            {
                HttpResponseMessage r = form == null ? await s_Http.GetAsync(uri) : await s_Http.PostAsync(uri, new FormUrlEncodedContent(form.m_Fields));
                m_Bytes = await r.Content.ReadAsByteArrayAsync();
                if (!r.IsSuccessStatusCode) m_Error = (int)r.StatusCode + " " + r.ReasonPhrase;
            }));
        }

        async Task Run(Func<Task> fetch)
        {
            try { await fetch(); }
            catch (Exception e) { m_Error = e.Message; }
        }

        static Dictionary<string, string> HostsFromEnvironment()
        {
            var map = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (string pair in (Environment.GetEnvironmentVariable("GAME_HOSTS") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries))
            {
                string[] kv = pair.Split('=');
                if (kv.Length == 2) map[kv[0].Trim()] = kv[1].Trim();
            }
            return map;
        }

        /// <summary>No cache here: the same as new WWW(url).</summary>
        public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

        public bool isDone { get { return m_Task.IsCompleted; } }
        /// <summary>
        /// Progress here is 0 until the background task completes and then 1, unlike Unity, where
        /// it rises between 0 and 1 as the download proceeds.
        /// </summary>
        public float progress { get { return isDone ? 1f : 0f; } }
        public string error { get { return isDone ? m_Error : null; } }
        public byte[] bytes { get { return isDone ? m_Bytes : new byte[0]; } }
        public string text { get { return TextAsset.Text(bytes); } }

        public AssetBundle assetBundle
        {
            get
            {
                if (m_Bundle == null && isDone && m_Error == null)
                {
                    try { m_Bundle = AssetBundle.CreateFromMemoryImmediate(m_Bytes); }
                    catch (InvalidDataException e) { Debug.LogError("not an asset bundle: " + e.Message); }
                }
                return m_Bundle;
            }
        }

        public Texture2D texture
        {
            get { Texture2D t = new Texture2D(8, 8); t.LoadImage(bytes); return t; }
        }
    }

    public sealed class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> m_Fields = new List<KeyValuePair<string, string>>();
        public void AddField(string fieldName, string value) { m_Fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
    }
}
