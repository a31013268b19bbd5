using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The scripts share static state (GameManager, Time, PlayerPrefs, the scene): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays levels through the example's own scene and commands, each test from a clean scene, with
/// no prefs and the log read back.
/// </summary>
public abstract class SceneTest
{
    protected static readonly string[] Tutorial =
    {
        "tap AccleratePress", "tap AcclerateRelease", "wait 6", "tap BrakePress", "tap BrakeRelease", "wait 6",
        "tap TurnRight", "wait 6", "tap TurnLeft", "wait 6", "tap Handbrake", "wait 6"
    };

    protected readonly StringWriter log = new StringWriter();
    protected LevelScene scene;

    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        Console.SetError(log);
    }

    protected string Play(int level, params string[] lines)
    {
        scene = new LevelScene(level);
        return Run(lines);
    }

    protected string Run(params string[] lines)
    {
        string status = scene.Status();
        foreach (string line in lines)
        {
            status = scene.Run(line);
        }
        return status;
    }

    protected static string Field(string status, string key)
    {
        return status.Split(' ').First(pair => pair.StartsWith(key + "=")).Substring(key.Length + 1);
    }

    protected int LogCount(string text)
    {
        return log.ToString().Split('\n').Count(line => line.Contains(text));
    }
}
