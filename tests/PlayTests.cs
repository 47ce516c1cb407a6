/*
 * Drives the main menu's play paths and checks where they lead: area mode, the story planet and
 * level select, back navigation, and the locks on planets and levels. Each test starts the menu,
 * issues scripted calls, key presses and frame waits through Run, then reads the active scene, the
 * shown panels and the PlayerPrefs keys written before the game loads (CurrentModeSelected,
 * CurrentLevelToPlay). OpenPlanetSelect is the shared route into the planet screen.
 */
using System.Linq;
using CloudOnce;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class PlayTests : MenuTest
{
    /// <summary>
    /// Goes from the main menu through the mode select to the planet select, waiting 90 frames at
    /// the end before the tests read the planet screen.
    /// </summary>
    static void OpenPlanetSelect()
    {
        StartMenu();
        Run("call NavigationManager.OpenGameModeSelect", "frames 5", "call NavigationManager.MainGoToPlanetSelect", "frames 90");
    }

    /// <summary>
    /// Finds a level button by the number it shows. First throws if no button shows that number.
    /// </summary>
    static LevelAdapter Level(int level) => Object.FindObjectsOfType<LevelAdapter>().First(l => l.levelTxt.text == level.ToString());

    [Fact]
    public void AreaModeStartsTheGameASecondLater()
    {
        StartMenu();
        // After 25 frames the mode is already saved as -1 but the scene is still Menu. It is Game
        // 10 frames later, so the switch comes between frames 26 and 35.
        Run("call NavigationManager.OpenGameModeSelect", "frames 5", "call MenuManager.PlayAreaMode", "frames 25");
        Assert.Equal(-1, PlayerPrefs.GetInt("CurrentModeSelected", 0));
        Assert.Equal("Menu", StandIn.ActiveScene);
        Run("frames 10");
        Assert.Equal("Game", StandIn.ActiveScene);
    }

    [Fact]
    public void FirstStoryLevelOfTheFirstPlanetStarts()
    {
        OpenPlanetSelect();
        Assert.Equal("Kora", TextOf("PlanetName"));
        Run("call PlanetSelectManager.SelectPlanet");
        Assert.True(Shown("LevelSelect"));
        Assert.Equal(Enumerable.Range(1, 10).Select(i => i.ToString()), Object.FindObjectsOfType<LevelAdapter>().Select(l => l.levelTxt.text));

        Run("call LevelAdapter.JugarNivel", "frames 35");
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentModeSelected", 0));
        Assert.Equal(1, PlayerPrefs.GetInt("CurrentLevelToPlay", 0));
        Assert.Equal("Game", StandIn.ActiveScene);
    }

    [Fact] // back from the planets lands on the mode select, and back again on a working main menu
    public void BackFromPlanetSelectReturnsThroughTheModeSelect()
    {
        OpenPlanetSelect();
        Run("key escape", "frames 90");
        Assert.True(Shown("GameModeSelect"));
        // The second escape goes back to the main menu. Opening the hangar from there must still
        // work, with the mode select hidden.
        Run("key escape", "frames 15", "call NavigationManager.MainGoToHangar", "frames 50");
        Assert.False(Shown("GameModeSelect"));
        Assert.True(Shown("HangarUI"));
    }

    [Fact] // planets unlock by area, levels one after the last completed
    public void LockedPlanetsAndLevelsDoNotStart()
    {
        CloudVariables.Area = 3;
        PlayerPrefs.SetInt("CloudOnce_LastLevelCompleted", 10);
        OpenPlanetSelect();
        // With area 3 and level 10 completed, two steps right is Nox, which needs area 5, so
        // selecting it only shows the toast. One step left then lists levels from 11: 11, the one
        // after the last completed, is open and 12 is locked.
        Run("call PlanetSelectManager.Derecha", "call PlanetSelectManager.Derecha", "frames 70", "call PlanetSelectManager.SelectPlanet");
        Assert.Equal("Nox", TextOf("PlanetName"));
        Assert.Equal("Explore area 5 to unlock this planet", TextOf("ToastText"));
        Assert.False(Shown("LevelSelect"));

        Run("call PlanetSelectManager.Izquierda", "frames 40", "call PlanetSelectManager.SelectPlanet");
        Assert.True(Shown("LevelSelect"));
        Assert.False(Level(11).bloqueadoImg.gameObject.activeSelf);
        Assert.True(Level(12).bloqueadoImg.gameObject.activeSelf);
        Level(12).JugarNivel();
        Run("frames 35");
        Assert.Equal("Menu", StandIn.ActiveScene);
        // -99 is only the default passed to GetInt, so this shows the locked level saved no mode
        // at all.
        Assert.Equal(-99, PlayerPrefs.GetInt("CurrentModeSelected", -99));
    }
}
