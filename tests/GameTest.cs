using System;
using System.IO;
using System.Linq;
using CloudOnce;
using CloudOnce.Internal;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Object = UnityEngine.Object;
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
        NewStart();
    }

    public void Dispose() => File.Delete(prefsFile);

    /// <summary>What a new start of the game has fresh, though it outlives a test here: the scripts' and stand-ins'
    /// static state, and the values the data assets work out from the save (costs, locks), here a new player's.</summary>
    static void NewStart()
    {
        MenuManager.goToMenu = -1;
        UpgradeEngine.Instance.SetTutorial(false);
        UpgradeEngine.Instance.FullCheckUpgradeLocked();
        foreach (var ship in DataContainer.Instance.ships) ship.CalcularCostes();
        foreach (var upgrade in DataContainer.Instance.hangarUpgrades) upgrade.Refrescar();
        foreach (var attack in DataContainer.Instance.specialAttacks) attack.CalcularCostes();
        SEngine.Instance.CalcularMaximoExperiencia();
        DataManager.ClearCache(); // a test's save is read when first used
        StandIn.QuitRequested = false;
        Advertisement.NextResult = null;
        foreach (var placement in new[] { "extraMoney", "extraUpgrade", "revive", "doubleReward", "video", "rewardedVideo" })
            Advertisement.SetReady(placement, true);
        Cloud.SignInFails = false;
        SignOut();
    }

    /// <summary>The player's input lines, as the start reads them.</summary>
    protected static void Run(params string[] lines)
    {
        foreach (var line in lines) Program.Run(line);
    }

    protected static T Get<T>() where T : Object => Object.FindObjectOfType<T>();
    protected static string TextOf(string name) => Object.FindObjectsOfType<Text>().FirstOrDefault(t => t.name == name)?.text;

    /// <summary>Forgets the last sign-in, as quitting the game does.</summary>
    protected static void SignOut() => typeof(Cloud).GetProperty(nameof(Cloud.IsSignedIn)).SetValue(null, false);
}
