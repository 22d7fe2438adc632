using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test loads the start's scene afresh, with its saved settings in a temporary file.</summary>
public abstract class SceneTest : IDisposable
{
    protected readonly string itsPrefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");

    protected SceneTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", itsPrefs);
        UnityEngine.Random.InitState(7);
        Scene.Load();
    }

    public void Dispose() => File.Delete(itsPrefs);

    /// <summary>Runs the start's commands, one a line.</summary>
    protected static void Run(params string[] commands)
    {
        foreach (var theCommand in commands) Program.Execute(theCommand);
    }

    /// <summary>Ends this run (settings are written) and starts the program again.</summary>
    protected static void Restart()
    {
        World.End();
        Scene.Load();
    }

    protected static GameObject Find(string name) => GameObject.Find(name);

    protected static T[] All<T>() where T : UnityEngine.Object => UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray();

    /// <summary>What the last frame drew whose text starts so, or null.</summary>
    protected static GUIDrawing Drawn(string text) => GUI.LastFrame.FirstOrDefault(d => d.content.StartsWith(text));

    protected static float Alpha(string name) => Find(name).GetComponent<Renderer>().material.color.a;

    /// <summary>Runs frames until the condition holds, at most the given seconds; false when it never did.</summary>
    protected static bool RunUntil(Func<bool> condition, float seconds)
    {
        for (var i = 0; i < seconds * 60; i++)
        {
            if (condition()) return true;
            World.Step();
        }
        return condition();
    }
}
