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

    public GameRun(string script)
    {
        Server = new GameServerStandIn(8080, script);
        Server.Log = null;
        Server.Start();
        Persistent = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Scene.Load(AppDomain.CurrentDomain.BaseDirectory, Persistent, "127.0.0.1");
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
        EngineHost.Quit();
        EngineHost.Reset();
        Server.Stop();
        try { Directory.Delete(Persistent, true); } catch (IOException) { }
    }
}
