using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Runs the game as the host does: its scene table, its frame loop, an optional server stand-in.</summary>
public abstract class GameTest : IDisposable
{
    protected GameServer.Server server;
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;

    static GameTest()
    {
        var data = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA", data);
        Host.RegisterScenes();
    }

    /// <summary>A fresh start: no objects but the ones the server and install checks keep for themselves, no saved values, offline.</summary>
    protected GameTest()
    {
        // ToList takes a snapshot before any DestroyNow call, so destroying objects does not
        // change the sequence being walked.
        foreach (var go in GameObject.all.Where(g => g.transform.parent == null && g.name != "ServerExamination" && g.name != "InstallCheck").ToList()) go.DestroyNow();
        foreach (var setting in new[] { "GAME_SERVER", "GAME_AD_FAIL", "GAME_DPI", "GAME_LANGUAGE" }) Environment.SetEnvironmentVariable(setting, null);
        PlayerPrefs.DeleteAll();
        Host.sets.Clear();
        AdInterstitial.IsExclusion = false;
        // Nulls every non-public static field of AdDataUtility whose type is in the AdData
        // namespace, dropping ad data left by an earlier test.
        foreach (var f in typeof(AdDataUtility).GetFields(BindingFlags.Static | BindingFlags.NonPublic).Where(f => f.FieldType.Namespace == "AdData")) f.SetValue(null, null);
        typeof(Act.Extensions.ActDataUtility).GetField("assetdata", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
        Input.target = null;
        Console.SetOut(TextWriter.Synchronized(output));
    }

    /// <summary>Starts the server stand-in on a copy of its data, with settings.txt lines replaced ("key=value").</summary>
    protected string StartServer(params string[] settings)
    {
        var data = Path.Combine(Path.GetTempPath(), "game-server-" + Guid.NewGuid().ToString("N"));
        foreach (var file in Directory.GetFiles(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"), "*", SearchOption.AllDirectories))
        {
            // Keeps the path below the data folder, so data/x/y.txt is copied to the new folder's
            // x/y.txt.
            var copy = data + file.Substring(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data").Length);
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.Copy(file, copy);
        }
        var lines = File.ReadAllLines(Path.Combine(data, "settings.txt")).ToList();
        foreach (var setting in settings)
        {
            // For "port=80", any line starting "port=" is removed and the setting is appended, so
            // an absent key is simply added.
            lines.RemoveAll(l => l.StartsWith(setting.Split('=')[0] + "="));
            lines.Add(setting);
        }
        File.WriteAllLines(Path.Combine(data, "settings.txt"), lines);
        server = new GameServer.Server(0, data);
        // The constructor cleared GAME_SERVER, so tests that never call StartServer run offline.
        Environment.SetEnvironmentVariable("GAME_SERVER", server.Url);
        return data;
    }

    protected static void Load(string scene, float seconds = 1f)
    {
        SceneManager.LoadScene(scene);
        Engine.Run(seconds);
    }

    /// <summary>Host commands, one a line, as a user types them.</summary>
    protected static void Run(params string[] commands)
    {
        foreach (var c in commands) Host.Command(c);
    }

    protected static T Find<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }

    protected static string Active { get { return SceneManager.GetActiveScene().name; } }

    /// <summary>What the run printed so far.</summary>
    protected IEnumerable<string> Printed { get { return output.ToString().TrimEnd('\n').Split('\n').Select(l => l.TrimEnd('\r')); } }

    public void Dispose()
    {
        Console.SetOut(console);
        if (server != null) server.Dispose();
    }
}
