using System;
using System.IO;
using CloudOnce.Internal;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts a new player: its own save file, the scenes of the start, time running.</summary>
public abstract class GameTest : IDisposable
{
    readonly string prefsFile = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");

    protected GameTest()
    {
        PlayerPrefs.UseFile(prefsFile);
        DataManager.ClearCache();
        Scenes.RegisterAll();
        Time.timeScale = 1;
    }

    public void Dispose() => File.Delete(prefsFile);
}
