using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The stand-ins' state is static and shared, so the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts each test as the player starts: a fresh data folder, empty PlayerPrefs, English, the main menu.
/// </summary>
public abstract class PlayerTest
{
    protected PlayerTest()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH",
            Path.Combine(Path.GetTempPath(), "workout-timer-tests", Guid.NewGuid().ToString()));
        CultureInfo.CurrentUICulture = new CultureInfo("en-US");
        Console.SetOut(TextWriter.Null);
        SceneManager.pending = null;
        Input.pressed = null;
        Application.quitting = false;
        PlayerPrefs.Load();
        Player.Load("MainMenu");
    }

    protected static T Open<T>(string scene) where T : MonoBehaviour
    {
        Player.Load(scene);
        return (T)Player.script;
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
            Player.Command(command);
    }

    protected static CustomInterval Routine(string name, int rounds, bool repeat, int interval1, int interval2 = 0, int interval3 = 0, int interval4 = 0)
    {
        return new CustomInterval { Name = name, Rounds = rounds, RepeatAtTheEnd = repeat, Interval1 = interval1, Interval2 = interval2, Interval3 = interval3, Interval4 = interval4 };
    }

    protected static void SaveRoutines(params CustomInterval[] routines)
    {
        var collection = new CustomIntervalCollection();
        collection.AddRange(routines);
        collection.Save();
    }
}
