using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using GameServerStandIn;
using UnityEngine;

/// <summary>
/// A fresh player for a test: the engine reset onto a copy of the built Assets (its ServerHost.json
/// pointed at an in-process server stand-in on a free loopback port) and a persistent folder of its own,
/// with the start's scenes registered.
/// </summary>
public sealed class GameHost : IDisposable
{
    public readonly StandInServer Server;
    readonly string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));

    public GameHost(bool withServer = true)
    {
        Engine.Reset();
        // the game's events are static: the last player's destroyed windows would still hear them
        NotifyManager.clearAllEvent();
        CopyDirectory(Path.Combine(AppContext.BaseDirectory, "Assets"), Path.Combine(dir, "Assets"));
        if (withServer)
        {
            Server = new StandInServer(Path.Combine(AppContext.BaseDirectory, "replies"));
            string hosts = Path.Combine(dir, "Assets", "StreamingAssets", "ServerHost.json");
            File.WriteAllText(hosts, File.ReadAllText(hosts).Replace("127.0.0.1:18080", "127.0.0.1:" + Server.HttpPort));
        }
        Engine.AssetsPath = Path.Combine(dir, "Assets");
        Engine.PersistentPath = Path.Combine(dir, "Persistent");
        PlayerPrefs.Reload();
        Start.Scenes.Register();
    }

    static void CopyDirectory(string from, string to)
    {
        Directory.CreateDirectory(to);
        foreach (string f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
        foreach (string d in Directory.GetDirectories(from)) CopyDirectory(d, Path.Combine(to, Path.GetFileName(d)));
    }

    /// <summary>
    /// Runs frames until the condition holds, or until both the seconds of real time and as many seconds of game
    /// time have run out, so that a slow machine's fewer frames do not end the wait early.
    /// </summary>
    public static bool RunUntil(Func<bool> condition, double seconds = 10)
    {
        Stopwatch clock = Stopwatch.StartNew();
        double played = 0;
        while (!condition())
        {
            if (clock.Elapsed.TotalSeconds > seconds && played > seconds) return false;
            Engine.Frame(0.05f);
            played += 0.05;
            Thread.Sleep(2);
        }
        return true;
    }

    /// <summary>Registers a new account, enters the world map as the start does (see <see cref="GuidesFinished"/>), and waits for it.</summary>
    public static void EnterWorldMap(string account = "alice")
    {
        Login(account);
        GuidesFinished();
        if (!RunUntil(() => Text("PlayerInformation/labelName") == account, 30)) throw new TimeoutException("no world map");
        Settle(1);
    }

    /// <summary>
    /// Once the login has named the player, before the loading scene: the player has seen the intro (guide 999) and
    /// finished the guides, as this device keeps them (GuideManager.FinishKeyGuide's "identity:guide_data"). The
    /// loading scene's finished-guide list (cmd 1007) hands them to the server itself (cmd 1008).
    /// </summary>
    public static void GuidesFinished()
    {
        if (!RunUntil(() => Singleton<DataManager>.Instance.accountPlayerData != null, 30)) throw new TimeoutException("no player");
        string done = ",999";
        GuideDataStore guides = Singleton<DataManager>.Instance.getDataStore<GuideDataStore>();
        for (int i = 0; i < guides.count; i++) done += "," + guides.getMetadataWithIndex(i).guideID;
        PlayerPrefs.SetString(Singleton<DataManager>.Instance.getIdentityKey() + ":guide_data", done);
    }

    /// <summary>Registers a new account, closes the announcements and starts the game with it, as a new player does.</summary>
    public static void Login(string account)
    {
        Engine.LoadScene("loginScene");
        if (!RunUntil(() => Find("registerPanel/nameInput") != null)) throw new TimeoutException("no login scene");
        Settle(1);
        Type("registerPanel/nameInput", account);
        Type("registerPanel/passInput", "secret");
        Type("registerPanel/repassInput", "secret");
        Find("LoginScene").SendMessage("RegisterEvent");
        if (!RunUntil(() => (Text("currentServer/nameLabel") ?? "").Contains("Stand-in"))) throw new TimeoutException("no server list");
        // the announcements show with the list (function 61): the player closes them
        if (!RunUntil(() => Find("AnnouncePanel(Clone)") != null)) throw new TimeoutException("no announcements");
        Find("AnnouncePanel(Clone)").SendMessage("OnCloseButton");
        Find("LoginScene").SendMessage("StartGame");
    }

    /// <summary>
    /// From the world map, the hero list (function 0) and the hero on that card, as a player opens it; a card of
    /// the NextPage is swiped to first.
    /// </summary>
    public static void OpenHero(string card)
    {
        EnterWorldMap();
        Find("WorldUI").SendMessage("openFunctionID", 0);
        if (card.StartsWith("NextPage")) FingerGestures.RaiseSwipe(Vector2.zero, FingerGestures.SwipeDirection.Left, 1000f);
        Find(card).SendMessage("OnClickEvent");
    }

    /// <summary>The text of the tip dialog, or null.</summary>
    public static string Tip() { return Text("DlgTipNormal(Clone)/tipContentLabel"); }

    /// <summary>The stage map keeps its page in statics across opens, as a running game does; a fresh game starts unsaved.</summary>
    public static void FreshMapPages()
    {
        typeof(UIStageMap).GetField("normalPageIndex", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, -1);
        typeof(UIStageMap).GetField("isElite", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static).SetValue(null, false);
    }

    /// <summary>Runs the frames a reply takes to come back and be handled.</summary>
    public static void Settle(double seconds = 0.5)
    {
        Stopwatch clock = Stopwatch.StartNew();
        while (clock.Elapsed.TotalSeconds < seconds) { Engine.Frame(0.05f); Thread.Sleep(5); }
    }

    public static GameObject Find(string path) { return Start.Program.Find(path, TextWriter.Null); }

    /// <summary>The text of the active label at this path, or null.</summary>
    public static string Text(string path)
    {
        GameObject go = Find(path);
        UILabel[] labels = go == null ? new UILabel[0] : go.GetComponents<UILabel>();
        return labels.Length > 0 ? labels[0].text : null;
    }

    public static void Type(string path, string text) { Find(path).GetComponents<UIInput>()[0].value = text; }

    /// <summary>A UI root as a scene has it, for windows opened outside the start's scenes.</summary>
    public static void UIRoot()
    {
        Engine.BuildScene(() => new GameObject("UI Root").tag = "UIParent");
    }

    public void Dispose()
    {
        Engine.Reset();
        if (Server != null) Server.Dispose();
        try { Directory.Delete(dir, true); } catch (IOException) { }
    }
}
