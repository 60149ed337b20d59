// What every test shares: a new server stand-in on free loopback ports (its HTTP side reached
// through the default proxy, its HTTPS root trusted), a temporary persistentDataPath, the start's
// scene table, and short ways to drive the player as a user would.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Http;
using UnityEngine;
using Xunit;

[CollectionDefinition("player", DisableParallelization = true)]
public class PlayerCollection { }

[Collection("player")]
public abstract class Play : IDisposable
{
    protected readonly GameServer.Server server;
    static bool registered;

    protected Play()
    {
        FreshStatics();
        Environment.SetEnvironmentVariable("GAME_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N")));
        server = new GameServer.Server(0, 0);
        server.Start();
        HttpClient.DefaultProxy = new WebProxy("http://127.0.0.1:" + server.HttpPort);
        Environment.SetEnvironmentVariable("WWW_TRUSTED_ROOT", server.CertFile);
        if (!registered) { Scenes.Register(); registered = true; }
    }

    public void Dispose()
    {
        EnginePlayer.Quit();
        server.Stop();
    }

    /// <summary>Runs frames until the condition holds; fails after the timeout.</summary>
    protected static void Until(Func<bool> condition, float seconds = 20)
    {
        Assert.True(EnginePlayer.RunUntil(condition, seconds), "timed out");
    }

    protected static void Wait(float seconds) { EnginePlayer.Run(seconds); }

    protected static string Scene { get { return UnityEngine.SceneManagement.SceneManager.GetActiveScene().name; } }

    protected static bool Shown(string path)
    {
        GameObject go = EnginePlayer.FindPath(path);
        return go != null && go.activeInHierarchy;
    }

    protected static string Text(string path)
    {
        GameObject go = EnginePlayer.FindPath(path);
        return go == null ? null : go.GetComponent<UILabel>().text;
    }

    protected static void Click(string path)
    {
        Assert.Equal("clicked " + path, EnginePlayer.Click(path));
    }

    protected static void Type(string path, string text) { EnginePlayer.Type(path, text); }

    /// <summary>The start screen, then the login screen.</summary>
    protected void StartGame()
    {
        EnginePlayer.Start("StartScene");
        Until(() => Scene == "LoginScene" && NetClient.Instance.IsConnected);
    }

    /// <summary>Started, logged in as the guest: the lobby shows.</summary>
    protected void Lobby()
    {
        StartGame();
        Click("UI Root/LoginPanel/Login_Guest");
        Until(() => Scene == "MainScene" && Text("UI Root/HallPanel_New/UserInfo/UserName") != "");
        Wait(1);
    }

    /// <summary>In the lobby, then seated at a Classic table with the hand begun.</summary>
    protected void Table()
    {
        Lobby();
        Click("UI Root/HallPanel_New/Scroll View/Grid/ClassicButton");
        Until(() => Scene == "GameScene" && PlayerData.Instance.PlayerInfoInRoom.Count >= 3);
    }

    /// <summary>What is printed (standard output and the log, the server's included) while the action runs.</summary>
    protected static string Printed(Action action)
    {
        TextWriter o = Console.Out, e = Console.Error;
        StringWriter w = new StringWriter();
        Console.SetOut(TextWriter.Synchronized(w));
        Console.SetError(Console.Out);
        try { action(); }
        finally { Console.SetOut(o); Console.SetError(e); }
        return w.ToString();
    }

    /// <summary>The program's static fields back to their first values, as in a new process.</summary>
    static void FreshStatics()
    {
        foreach (KeyValuePair<System.Reflection.FieldInfo, object> f in firstStatics) f.Key.SetValue(null, f.Value);
    }

    static readonly Dictionary<System.Reflection.FieldInfo, object> firstStatics = typeof(Common).Assembly.GetTypes()
        .Where(t => !t.ContainsGenericParameters)
        .SelectMany(t => { System.Runtime.CompilerServices.RuntimeHelpers.RunClassConstructor(t.TypeHandle); return t.GetFields(System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.NonPublic); })
        .Where(f => !f.IsLiteral && !f.IsInitOnly).ToDictionary(f => f, f => f.GetValue(null));
}

/// <summary>A second player: the first commit's NetBase on its own socket, keeping what arrives.</summary>
public class Peer : NetBase
{
    public readonly List<KeyValuePair<string, SpObject>> Got = new List<KeyValuePair<string, SpObject>>();

    public Peer(int port) : base("127.0.0.1", port) { }

    public override void OnResponseHandle(string sProName, SpObject args) { Got.Add(new KeyValuePair<string, SpObject>(sProName, args)); }
    public override void OnRequestHandle(string sProName, SpObject args) { Got.Add(new KeyValuePair<string, SpObject>(sProName, args)); }

    /// <summary>Handles what has arrived until a message of that name is in; returns it.</summary>
    public SpObject Expect(string name, float seconds = 10)
    {
        DateTime end = DateTime.Now.AddSeconds(seconds);
        while (DateTime.Now < end)
        {
            Update();
            KeyValuePair<string, SpObject> m = Got.FirstOrDefault(p => p.Key == name);
            if (m.Key != null) { Got.Remove(m); return m.Value; }
            EnginePlayer.Run(0.05f);
        }
        throw new Exception("no " + name);
    }
}
