// Starts the player afresh for a test and drives it by typed commands and host calls.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Play
{
    public static readonly string Www = "file://" + Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../../stubs/www"));

    /// <summary>A new run of the player: saved values set by prefs, then Preload and SplashScene.</summary>
    public static void Start(Action prefs = null, bool online = true, bool toSplash = true)
    {
        Host.Reset();
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json"));
        Environment.SetEnvironmentVariable("WWW_BASE", online ? Www : null);
        prefs?.Invoke();
        Scenes.Register();
        if (!toSplash)
            return;
        SceneManager.LoadScene(0);
        Host.Run(1);
    }

    public static void Do(params string[] commands)
    {
        foreach (var command in commands)
            Program.Execute(command);
    }

    public static GameObject Find(string path) { return Host.Find(path); }

    public static T Get<T>(string path) { return Host.Find(path).GetComponent<T>(); }

    public static string Scene { get { return SceneManager.GetActiveScene().name; } }

    public static int Count(string text) { return Host.Log.Count(line => line.Contains(text)); }
}
