/*
 * Gives each test a fresh program state. The constructor points PlayerPrefs at a new temporary
 * file and resets the static state of the platform, translator and game. Dispose resets the engine
 * and deletes that file.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>A fresh start of the program with its own PlayerPrefs file.</summary>
public class TestHost : IDisposable
{
    readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");

    public TestHost()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefs);
        PlayerPrefs.Reload();
        GooglePlayGames.PlayGamesPlatform.Reset();
        Translator.Reinit();
        GameBehaviour.customLevel = null;
        GameBehaviour.gameLevelMode = GameBehaviour.GameLevelMode.NotInitialized;
        // Drops all log output; a test that needs log lines replaces this delegate after
        // construction.
        Debug.output = _ => { };
    }

    public void Start(string scene) => Host.Start(scene);
    public void Play(int chapter, int level) { Host.Play(new[] { chapter.ToString(), level.ToString() }); Engine.RunSeconds(0.1f); }
    public static string Text(string name) => GameObject.Find(name).GetComponent<Text>().text;

    public void Dispose()
    {
        Engine.Reset();
        if (File.Exists(prefs)) File.Delete(prefs);
    }
}
