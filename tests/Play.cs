using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The scene and the engine's clock are one per process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A stage loaded as the example loads it, with what the game printed.
/// </summary>
public abstract class Play : IDisposable
{
    readonly TextWriter console = Console.Out;
    protected readonly StringWriter printed = new StringWriter();
    protected StageScene scene;

    protected Play()
    {
        PlayerPrefs.DeleteAll();
        Screen.SetResolution(750, 1334, true);
        Console.SetOut(printed);
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }

    protected GameManager Load(int stage)
    {
        scene = new StageScene(stage);
        scene.Do("wait 2");
        return scene.manager;
    }

    protected bool Shown(string path)
    {
        return scene.Find(path).activeSelf;
    }

    protected bool ColliderOn(string path)
    {
        return scene.Find(path).GetComponent<Collider>().enabled;
    }

    /// <summary>
    /// Checks that the game printed the first line before the other.
    /// </summary>
    protected void PrintedBefore(string first, string then)
    {
        string lines = printed.ToString();
        Assert.InRange(lines.IndexOf(first), 0, lines.IndexOf(then));
    }

    protected static string Times(int count, string command)
    {
        return string.Concat(Enumerable.Repeat("\n" + command, count)) + "\n";
    }

    /// <summary>
    /// Plays the stage to its end, then checks the save and the post of its clear.
    /// </summary>
    protected void Clears(int stage, string script, string next)
    {
        ClearServer server = new ClearServer(Act.ActData.GetString("server_url"));
        try
        {
            Load(stage);
            scene.Play(script);
            Assert.Equal(next, SceneManager.loaded);
            Assert.Equal(stage, PlayerPrefs.GetInt("clear_stage", 0));
            Assert.True(SpinWait.SpinUntil(() =>
            {
                lock (server.received)
                {
                    return server.received.Contains("stage=" + stage);
                }
            }, 5000));
        }
        finally
        {
            server.Stop();
        }
    }
}
