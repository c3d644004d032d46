using System;
using System.IO;
using GameServer;
using PlayerHost;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One run of the program as the player stand-in starts it, against the game-server stand-in
/// answering from the test's reply script (HTTP on the global.xml port, TCP 9899).
/// </summary>
public sealed class GameRun : IDisposable
{
    public readonly GameServerStandIn Server;
    public readonly string Persistent;

    /// <summary>
    /// Replies that log a user in (LoginSTOC 4 with one server, 127.0.0.1:8080) and enter the game
    /// (EnterGameSTOC 106: role 20001 "Player1", gold 1000, diamonds 100, leaves 50, level 1, signed in
    /// today, no guide running), plus the lobby's own requests.
    /// </summary>
    public const string LoginScript = @"
3 4 i:1 i:1 s:127.0.0.1 s:Local i:1 i:8080 i:9899 b:0 i:1 i:1 i:1 l:10001 s:pwdkey-10001
101 106 l:20001 s:Player1 i:1 b:1 l:1000 i:100 i:50 l:1700000000000 i:30 i:0 i:0 i:1 l:0 h:0 z:true s:zhuce#mainAnim#ladderAnim#shangchuan#Id:3#Id:5#Id:6#Id:7#Id:8# b:3 b:0 i:0 i:0 i:0 s:127.0.0.1 s:8080 s:127.0.0.1 s:2121 s:ftpuser s:ftppass
121 122
133 134 h:0
811 812 z:false z:false b:-1 z:false z:false
1909 1910 i:0
2001 2002 z:false i:0
";

    /// <summary>Logs in through the login window and enters the lobby (GameStartWnd).</summary>
    public static GameRun InLobby(string script, Action<string> beforeStart = null)
    {
        GameRun run = new GameRun(LoginScript + script, beforeStart);
        run.Click("LoginButton");
        run.Type("LoginID", "player1");
        run.Type("LoginPWD", "secret1");
        run.Click("LoginBtns");
        run.Click("ServerID_01");
        run.Wait(0.6f);
        Assert.True(Window<GameStartWnd>.Exist);
        return run;
    }

    /// <summary>beforeStart gets the persistent data folder before the program starts (files a device already holds).</summary>
    public GameRun(string script, Action<string> beforeStart = null)
    {
        Server = new GameServerStandIn(8080, script);
        Server.Log = null;
        Server.Start();
        // The program starts once per process; each run here is a new start, so the static state of
        // the program's own classes (player, settings, socket, managers, the once-only product map, pending
        // delayed calls, work queued for the main thread, the point shop's looked-at pack, a quick buy under way) begins again
        // from its initial values.
        foreach (Type type in new[] { typeof(Player), typeof(User), typeof(Global), typeof(GlobalRecharge), typeof(DelayDo), typeof(SocketMessage), typeof(ThreadQueueManager), typeof(GlobalPointShopManager), typeof(QuickBuyWnd), typeof(Player).Assembly.GetType("SingletonStore") })
        {
            foreach (System.Reflection.FieldInfo field in type.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic))
            {
                if (!field.IsLiteral)
                {
                    field.SetValue(null, null);
                }
            }
            type.TypeInitializer.Invoke(null, null);
        }
        Persistent = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        if (beforeStart != null)
        {
            Directory.CreateDirectory(Persistent);
            beforeStart(Persistent);
        }
        Scene.Load(AppDomain.CurrentDomain.BaseDirectory, Persistent, "127.0.0.1");
        // XMLDataUtil takes the persistent folder once per process; each run here has its own.
        typeof(XMLDataUtil).TypeInitializer.Invoke(null, null);
        Wait(0.2f);
    }

    public void Wait(float seconds)
    {
        Scene.Wait(seconds);
    }

    /// <summary>Clicks and lets a few frames run.</summary>
    public void Click(string path)
    {
        Assert.True(Scene.Click(path), "no active object " + path);
        Wait(0.1f);
    }

    public void Type(string path, string text)
    {
        Assert.True(Scene.Type(path, text), "no active input " + path);
    }

    public bool Active(string path)
    {
        return Scene.Find(path) != null;
    }

    public string Label(string path)
    {
        GameObject go = Scene.Find(path);
        Assert.True(go != null, "no active object " + path);
        return go.GetComponent<UILabel>().text;
    }

    public void Dispose()
    {
        // Replies to this run's background requests land here, not in the next run.
        Scene.Wait(0.3f, true);
        // Windows left open would carry their state (and views of this scene) into the next run.
        WindowsManager.CloseWindows();
        EngineHost.Quit();
        EngineHost.Reset();
        Server.Stop();
        try { Directory.Delete(Persistent, true); } catch (IOException) { }
    }
}
