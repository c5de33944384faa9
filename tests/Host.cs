using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The host's part for the tests: a fresh stand-in with its own save folder, the logs it wrote,
/// and the farm scene as the example builds it.
/// </summary>
public static class Host
{
    public static readonly List<string> Logs = new List<string>();

    /// <summary>
    /// Resets the stand-in onto the given save folder, or a new one, and returns the folder.
    /// </summary>
    public static string Start(string save = null)
    {
        save = save ?? Path.Combine(Path.GetTempPath(), "farm-tests", Guid.NewGuid().ToString("N"));
        UnityHost.Reset(save);
        Logs.Clear();
        Application.logMessageReceived += (condition, stackTrace, type) => Logs.Add(condition);
        return save;
    }

    public static bool Logged(string part)
    {
        return Logs.Exists(l => l.Contains(part));
    }

    /// <summary>
    /// Starts the farm scene as example/ does and runs its first frame.
    /// </summary>
    public static string StartFarm(string save = null)
    {
        save = Start(save);
        LoadFarm();
        return save;
    }

    /// <summary>
    /// Loads the farm scene as example/ builds it, with what a test adds to the scene, and runs its first frame.
    /// </summary>
    public static void LoadFarm(Action addToScene = null)
    {
        UnityHost.RegisterScene(FarmScene.Name, () => { FarmScene.Build(); addToScene?.Invoke(); });
        UnityEngine.SceneManagement.SceneManager.LoadScene(FarmScene.Name);
        UnityHost.Step();
    }

    public static GameObject Find(string path)
    {
        var found = GameObject.Find(path);
        Assert.NotNull(found);
        return found;
    }

    public static void Click(string path)
    {
        Assert.True(UnityHost.Click(Find(path)), "click on " + path);
    }
}
