// Shared by the tests: a fresh run of the game as the example host starts it.
using System;
using System.IO;
using System.Runtime.CompilerServices;
using UnityEngine;
using Xunit;

// The engine, the game's singletons and the stand-ins are process-wide, as in a running game.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestHost
{
    public static readonly string Repo = Path.GetFullPath(Path.Combine(Here(), "..", ".."));

    static string Here([CallerFilePath] string path = "") { return path; }

    // A new phone: empty PlayerPrefs, a new server, the title scene loaded.
    public static void Boot()
    {
        EngineHost.Reset();
        GameDefine.TableFolder = Path.Combine(Repo, "data", "tables");
        Environment.SetEnvironmentVariable("GAME_TABLE_DIR", GameDefine.TableFolder);
        Environment.SetEnvironmentVariable("UNITY_RESOURCES_DIR", GameDefine.TableFolder);
        Environment.SetEnvironmentVariable("UNITY_WWW_OFFLINE_DIR", Path.Combine(Repo, "data", "www"));
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid() + ".json"));
        Services.GameServer.Local = new Services.GameServer();
        Restart();
    }

    // The same phone, the app started again: PlayerPrefs and the server are kept.
    public static void Restart()
    {
        TimeScaleManager.Instance.IsGamePause = false;
        EngineHost.Reset();
        PlayerInfo.ClearPlayerInfo();
        Scenes.Register();
        EngineHost.LoadScene(Scenes.Title);
        EngineHost.Frame();
    }

    // Title fades, the login UI, a guest login, the lobby loaded and logged in.
    public static void ToLobby()
    {
        EngineHost.Run(4f);
        Tap("LoginUI", "OnClickGuest");
        EngineHost.Run(3f);
    }

    public static void Tap(string objectName, string method, params string[] args)
    {
        Program.Tap(objectName, method, args);
        EngineHost.Frame();
    }

    // What `screen` prints.
    public static string Screen()
    {
        StringWriter w = new StringWriter();
        TextWriter old = Console.Out;
        Console.SetOut(w);
        try { Program.PrintScreen(); }
        finally { Console.SetOut(old); }
        return w.ToString();
    }
}
