using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using System.Threading;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// The game as the host joins it (host/Screen: the scene's first objects, frames, show/click/type), in a load context of
// its own so that every test starts with the program's statics new, against the server stand-in in this process on free
// loopback ports. The client's classes are reached by name (they live in the other load context).
sealed class GameClient : IDisposable
{
    sealed class Context : AssemblyLoadContext
    {
        protected override Assembly Load(AssemblyName name)
        {
            string path = Path.Combine(AppContext.BaseDirectory, name.Name + ".dll");
            return name.Name == "Game" || name.Name == "UnityEngine" || name.Name == "host" ? LoadFromAssemblyPath(path) : null;
        }
    }

    public readonly GameServer.Server Server;
    public readonly string SaveDir;
    readonly Context _ctx = new Context();
    readonly Type _screen;
    readonly bool _serverUp;

    // server: another client's server stand-in (the same accounts), left running
    public GameClient(string wwwDir = null, bool serverUp = true, GameServer.Server server = null)
    {
        Server = server ?? new GameServer.Server(wwwDir);
        _serverUp = serverUp && server == null;
        if (_serverUp) Server.Start(0, 0);
        SaveDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(SaveDir);
        Type(Unity, "UnityEngine.Application").GetProperty("persistentDataPath").SetValue(null, SaveDir);
        var hosts = (System.Collections.IDictionary)Type(Unity, "UnityEngine.WWW").GetField("hostMap").GetValue(null);
        foreach (string h in new[] { "files.example", "update.example", "api.talderio.com.tw" })
            hosts[h] = "127.0.0.1:" + (serverUp ? Server.HttpPort : 1);
        _screen = Type(_ctx.LoadFromAssemblyName(new AssemblyName("host")), "Host.Screen");
    }

    Assembly Unity { get { return _ctx.LoadFromAssemblyName(new AssemblyName("UnityEngine")); } }
    Assembly Game { get { return _ctx.LoadFromAssemblyName(new AssemblyName("Game")); } }

    static Type Type(Assembly a, string name)
    {
        return a.GetType(name, true);
    }

    object Call(string method, params object[] args)
    {
        return _screen.GetMethod(method).Invoke(null, args);
    }

    /// <summary>Makes the scene as the host does and points the client's game port at the server stand-in.</summary>
    public void Start()
    {
        Call("Build");
        object player = Type(Game, "PlayerData").GetMethod("Init").Invoke(null, null);
        player.GetType().GetProperty("PORT").SetValue(player, Server.TcpPort);
    }

    /// <summary>A host command (show, click PATH, type PATH TEXT, wait S): "" or what it answers.</summary>
    public string Run(string command)
    {
        string r = (string)Call("Run", command);
        Call("Wait", 0.1f);
        return r;
    }

    public string Show()
    {
        return (string)Call("Show");
    }

    public void Wait(float seconds)
    {
        Call("Wait", seconds);
    }

    /// <summary>Runs frames until the screen shows the text; the screen then.</summary>
    public string WaitFor(string text, float seconds = 20)
    {
        Stopwatch w = Stopwatch.StartNew();
        string shown;
        while (!(shown = Show()).Contains(text))
        {
            if (w.Elapsed.TotalSeconds > seconds)
                throw new TimeoutException("not shown: " + text + "\n" + shown + "\n" + Log());
            Call("Wait", 0.1f);
        }
        return shown;
    }

    /// <summary>Clicks once the path is on the screen.</summary>
    public void Click(string path, float seconds = 20)
    {
        Stopwatch w = Stopwatch.StartNew();
        string r;
        while ((r = Run("click " + path)) != "")
        {
            if (w.Elapsed.TotalSeconds > seconds)
                throw new TimeoutException(r + "\n" + Show() + "\n" + Log());
        }
    }

    /// <summary>A static field or property of a client class, e.g. Get("PlayerData", "Nick"), or of the engine's
    /// (Get("UnityEngine.Application", "quitRequested")).</summary>
    public object Get(string type, string member)
    {
        Type t = Game.GetType(type) ?? Type(Unity, type);
        const BindingFlags all = BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;
        FieldInfo f = t.GetField(member, all);
        return f != null ? f.GetValue(null) : t.GetProperty(member, all).GetValue(null);
    }

    /// <summary>The game's log file (Debug.Log*).</summary>
    public string Log()
    {
        string path = Path.Combine(SaveDir, "log.txt");
        return File.Exists(path) ? File.ReadAllText(path) : "";
    }

    /// <summary>From the login screen to the main screen: the first server; a new account makes its role
    /// (occupation 0-2 chosen with the right arrow, then the nick).</summary>
    public void LogIn(string nick = "tester", int occupation = 0)
    {
        Start();
        Click("UI_INFO_01_button");
        if (!WaitFor("UI_Menu").Contains("mb_0131")) return;
        Click("mb_0131(Clone)/button_01");
        for (int i = 0; i < occupation; i++) Click("mb_0132(Clone)/LR/R_button");
        Click("mb_0132(Clone)/button_01");
        Run("type mb_0133(Clone)/INFO_01/Talk/Control - Simple Input Field " + nick);
        Click("mb_0133(Clone)/button_01");
        Click("mb_talk(Clone)/INFO_button_Y");
        Stopwatch w = Stopwatch.StartNew();
        while (Show().Contains("mb_0131") && w.Elapsed.TotalSeconds < 20) Wait(0.1f);
    }

    public void Dispose()
    {
        if (_serverUp) Server.Stop();
        Thread.Sleep(50);
    }
}
