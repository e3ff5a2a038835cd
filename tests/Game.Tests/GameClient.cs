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
    /// <summary>
    /// Only Game, UnityEngine and host are loaded anew, from the test folder, for each client.
    /// Returning null hands every other assembly to the default context, so server and CGEngine
    /// types are the same ones the tests use.
    /// </summary>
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
    /// <summary>
    /// A new context per client is what gives each client fresh statics. State in the default
    /// context (Handlers.Table, GAME_ACCOUNT) is shared by the process, hence the assembly
    /// attribute that turns off parallel tests.
    /// </summary>
    readonly Context _ctx = new Context();
    readonly Type _screen;
    readonly bool _serverUp;

    // server: another client's server stand-in (the same accounts), left running
    public GameClient(string wwwDir = null, bool serverUp = true, GameServer.Server server = null)
    {
        Server = server ?? new GameServer.Server(wwwDir);
        // Only a client that made and started its own server stops it on Dispose. A client given
        // another's server leaves it running.
        _serverUp = serverUp && server == null;
        // The ports are read after Start(0, 0), for the host map and for PORT in Start.
        if (_serverUp) Server.Start(0, 0);
        SaveDir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(SaveDir);
        // This is set before Build, so saves and log.txt go to this client's own folder.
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
        // PORT is set on the object Init returns, so this has to come after Init.
        player.GetType().GetProperty("PORT").SetValue(player, Server.TcpPort);
    }

    /// <summary>A host command (show, click PATH, type PATH TEXT, wait S): "" or what it answers.</summary>
    public string Run(string command)
    {
        string r = (string)Call("Run", command);
        // Every command is followed by 0.1 s of frames.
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
        return Until(s => s.Contains(text), "not shown: " + text, seconds);
    }

    /// <summary>Runs frames until the screen shows all these texts at once (a box and its texts); the screen then.</summary>
    public string WaitFor(string text, params string[] more)
    {
        return Until(s => s.Contains(text) && Array.TrueForAll(more, s.Contains), "not shown: " + text + " / " + string.Join(" / ", more));
    }

    /// <summary>Runs frames until the screen no longer shows the text; the screen then.</summary>
    public string WaitGone(string text)
    {
        return Until(s => !s.Contains(text), "still shown: " + text);
    }

    /// <summary>Runs frames until the condition holds of the screen (or of anything else: _ => ...); the screen then.
    /// Past the seconds it throws with what was waited for, the screen and the log.</summary>
    public string Until(Func<string, bool> holds, string what = "", float seconds = 20)
    {
        Stopwatch w = Stopwatch.StartNew();
        string shown;
        // The condition is checked before any frame runs, so one that already holds returns at
        // once. Each failed check runs 0.1 s of frames.
        while (!holds(shown = Show()))
        {
            if (w.Elapsed.TotalSeconds > seconds)
                throw new TimeoutException(what + "\n" + shown + "\n" + Log());
            Call("Wait", 0.1f);
        }
        return shown;
    }

    /// <summary>Clicks once the path is on the screen, a frame after it is found there (a box's Start, which wires its
    /// buttons, runs in the frame after the box is made).</summary>
    public void Click(string path, float seconds = 20)
    {
        object[] args = { path, null };
        MethodInfo find = _screen.GetMethod("Find", BindingFlags.Static | BindingFlags.NonPublic);
        // Short-circuit order: the frame (Wait 0, whose null return is void's) runs only once Find
        // has the path, and the click only after that frame. A non-empty answer from the host
        // retries the whole chain until the timeout.
        Until(_ => find.Invoke(null, args) != null && Call("Wait", 0f) == null && Run("click " + path) == "", "click " + path, seconds);
    }

    /// <summary>A static field or property of a client class, e.g. Get("PlayerData", "Nick"), or of the engine's
    /// (Get("UnityEngine.Application", "quitRequested")).</summary>
    public object Get(string type, string member)
    {
        // Assembly.GetType(name) gives null for an unknown name, so client classes come first;
        // UnityEngine is tried next and throws if the name is absent there too.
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
    /// (occupation 0-2 chosen with the right arrow, then the nick) and waits for the server's answer.</summary>
    public void LogIn(string nick = "tester", int occupation = 0)
    {
        Start();
        Click("UI_INFO_01_button");
        // WaitFor returns the screen. Without mb_0131 the account already has a role and nothing
        // more is done.
        if (!WaitFor("UI_Menu").Contains("mb_0131")) return;
        Click("mb_0131(Clone)/button_01");
        for (int i = 0; i < occupation; i++) Click("mb_0132(Clone)/LR/R_button");
        Click("mb_0132(Clone)/button_01");
        Run("type mb_0133(Clone)/INFO_01/Talk/Control - Simple Input Field " + nick);
        Click("mb_0133(Clone)/button_01");
        Click("mb_talk(Clone)/INFO_button_Y");
        // The trailing space keeps ids such as 2_60 from matching.
        Until(_ => Log().Contains("ProtocolAnalyzer 2_6 "), "the answer to the new role (002_006)");
    }

    public void Dispose()
    {
        if (_serverUp) Server.Stop();
        Thread.Sleep(50);
    }
}
