using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the game as the host does: its scene table, its frame loop, an optional server stand-in.</summary>
public abstract class GameTest : IDisposable
{
    protected GameServer.Server server;

    static GameTest()
    {
        var data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA", data);
        Host.RegisterScenes();
    }

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("GAME_SERVER", null);
        PlayerPrefs.DeleteAll();
    }

    protected void StartServer()
    {
        server = new GameServer.Server();
        Environment.SetEnvironmentVariable("GAME_SERVER", server.Url);
    }

    protected static void Load(string scene, float seconds = 1f)
    {
        SceneManager.LoadScene(scene);
        Engine.Run(seconds);
    }

    public void Dispose()
    {
        if (server != null) server.Dispose();
    }
}
