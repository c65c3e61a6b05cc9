using System;
using System.IO;
using UnityEngine;
using UnityEngine.StandIn;
using UnityEngine.UI;
using Xunit;

// The engine's state is shared: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the player afresh, with its own PlayerPrefs file, and plays the start's own scenes.
/// </summary>
public abstract class GameTest : IDisposable
{
    static bool registered;
    readonly string prefs = Path.GetTempFileName();

    protected GameTest()
    {
        if (!registered)
        {
            Program.RegisterScenes();
            registered = true;
        }
        Environment.SetEnvironmentVariable("UNITY_PLAYERPREFS", prefs);
        Engine.Reset();
    }

    public void Dispose()
    {
        File.Delete(prefs);
    }

    /// <summary>The component on the scene object of that name (an active one first).</summary>
    protected static T Find<T>(string name)
    {
        GameObject go = Engine.Find(name);
        Assert.True(go != null, "no object " + name);
        return go.GetComponent<T>();
    }

    protected static string TextOf(string name)
    {
        return Find<Text>(name).text;
    }

    protected static bool Active(string name)
    {
        GameObject go = Engine.Find(name);
        return go != null && go.activeInHierarchy;
    }

    protected static bool Logged(string text)
    {
        return Engine.Log.Exists(line => line.Contains(text));
    }

    /// <summary>From the loading scene to the main menu, as the game starts.</summary>
    protected static void StartGame()
    {
        Engine.Play();
        Engine.Run(4);
        Assert.Equal("MainMenu", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
    }

    /// <summary>Chooses the level in the main menu and waits for the gameplay scene.</summary>
    protected static void PlayLevel(int level)
    {
        StartGame();
        Find<LevelHandler>("LevelsScreen").SelectedLevel(level);
        Find<LevelHandler>("LevelsScreen").LoadLevel();
        Engine.Run(1);
    }
}
