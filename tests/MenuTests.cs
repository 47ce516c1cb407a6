/*
 * Gives menu tests a shared base and then checks the menu screens with it. The base's helpers seed
 * the tutorial stage and the accepted policy before loading the menu, open the hangar, find
 * objects by name and click buttons directly. The tests cover the saved stats shown, where the
 * tutorial stage sends a start, returning to the hangar after a game, the back key closing screens
 * and then asking to exit, nested popups, the guided menu tour, audio, and toast timing.
 */
using System.Linq;
using CloudOnce;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Timeline;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The menu driven as the player does: input lines of the start, 30 frames a second.</summary>
public abstract class MenuTest : GameTest
{
    /// <summary>A player past the tutorials, privacy policy accepted, opens the game.</summary>
    protected static void StartMenu(int tutorialEcho = 4)
    {
        // Stage 4 by default means all tutorials are done. Both keys are saved before the scene
        // loads, because the start reads them.
        PlayerPrefs.SetInt("tutorialEcho", tutorialEcho);
        PlayerPrefs.SetInt("PoliticaPrivacidadAceptada", 1);
        StandIn.LoadScene("Menu");
        // Five frames let the menu finish starting.
        StandIn.Frames(5);
    }

    protected static void OpenHangar()
    {
        StartMenu();
        Run("call NavigationManager.MainGoToHangar", "frames 50");
    }

    /// <summary>
    /// Matches any Transform of that name. FindObjectsOfType skips inactive objects, so a hidden
    /// screen counts as not shown.
    /// </summary>
    protected static bool Shown(string name) => Object.FindObjectsOfType<Transform>().Any(t => t.name == name);
    /// <summary>
    /// Calls the click handler directly, with no frames run before or after, unlike GameRun's
    /// Press.
    /// </summary>
    protected static void Press(Button button) => ((IPointerClickHandler)button).OnPointerClick(null);
}

public class MenuTests : MenuTest
{
    [Fact]
    public void MenuShowsTheSavedLevelAreaAndMoney()
    {
        // Level and experience share one float, so 7.5 shows as level 7.
        CloudVariables.LevelAndExp = 7.5f;
        CloudVariables.Area = 3;
        CloudVariables.Dinero = 1234;
        StartMenu();

        Assert.Equal("7", TextOf("LevelText"));
        Assert.Equal("AREA 3", TextOf("AreaText"));
        Assert.Equal("1234$", TextOf("MoneyText"));
    }

    [Theory] // 0 first run, 1 gameplay tutorial again, 3 and up the menu
    [InlineData(0, "InitialTutorial", -99)]
    [InlineData(1, "Game", 0)]
    [InlineData(3, "Menu", -99)]
    public void TutorialStageRoutesTheStart(int stage, string scene, int mode)
    {
        // Stage 0 leads to InitialTutorial, and stage 1 leads to Game with mode 0; the other
        // stages leave the mode unset, which reads as -99.
        StartMenu(stage);

        Assert.Equal(scene, StandIn.ActiveScene);
        Assert.Equal(mode, PlayerPrefs.GetInt("CurrentModeSelected", -99));
    }

    [Fact] // a game left for the hangar comes back to it, once
    public void ReturnFromAGameToTheHangarOpensIt()
    {
        // goToMenu 0 makes the next menu start open the hangar; it is reset to -1 once used.
        MenuManager.goToMenu = 0;
        StartMenu();

        Assert.True(Shown("HangarUI"));
        Assert.False(Shown("MainMenuUI"));
        Run("key escape", "frames 50");
        Assert.True(Shown("MainMenuUI"));
        Assert.Equal(-1, MenuManager.goToMenu);
    }

    [Theory]
    [InlineData("MainGoToHangar", "HangarUI")]
    [InlineData("MainGoToUpgrades", "UpgradesUI")]
    [InlineData("MainGoToOptions", "OptionsUI")]
    [InlineData("OpenGameModeSelect", "GameModeSelect")]
    public void BackKeyClosesTheScreenThenAsksToExit(string open, string screen)
    {
        StartMenu();
        Run("call NavigationManager." + open, "frames 50");
        Assert.True(Shown(screen));

        // The first escape closes the open screen, and 50 frames let the transition finish.
        Run("key escape", "frames 50");
        Assert.False(Shown(screen));
        Assert.True(Shown("MainMenuUI"));
        // A second escape on the main menu brings up the exit prompt.
        Run("key escape");
        Assert.Equal("Do you want to exit?", Get<GeneralPopUp>().title.text);
    }

    [Fact]
    public void ExitPromptQuitsOnlyOnYes()
    {
        StartMenu();
        Run("key escape", "frames 5");
        var popUp = Get<GeneralPopUp>();
        // Pressing No closes the prompt without asking to quit.
        Press(popUp.noButton);
        Assert.False(Shown("GeneralPopUp"));
        Assert.False(StandIn.QuitRequested);

        // 15 frames pass before escape reopens the prompt, and Yes on it requests quitting.
        Run("frames 15", "key escape", "frames 5");
        Press(popUp.siButton);
        Assert.True(StandIn.QuitRequested);
    }

    [Fact] // an ad's popup over the slot offer, one depth more, still closes
    public void AdPopUpOverTheSlotOfferCloses()
    {
        OpenHangar();
        // Slot 2 is locked, so its buy popup opens first, and the ad's popup opens over it.
        Run("call NavigationManager.OpenShipSelector", "call HangarShipsManager.SetShipPosition 2",
            "call AdsManager.ShowExtraMoneyrdedAd", "frames 5");
        Press(Get<GeneralPopUp>().okButton);
        Assert.False(Shown("GeneralPopUp"));
    }

    [Fact]
    public void MenuTourHighlightsTheButtonsThenEnds()
    {
        // Stage 2 starts the guided menu tour.
        StartMenu(tutorialEcho: 2);
        Assert.StartsWith("Welcome", TextOf("Texto"));
        Assert.True(Shown("Listener")); // the bubble takes the taps
        var buttons = new[] { "UpgradesButton", "HangarButton", "PlayButton" }
            .Select(name => Object.FindObjectsOfType<Transform>().First(t => t.name == name)).ToArray();

        // After two taps, the first button is moved under Canvas and a highlight shows.
        Run("call StoryTeller.ListenerClick", "call StoryTeller.ListenerClick");
        Assert.True(Shown("Highlight"));
        Assert.Equal("Canvas", buttons[0].parent.name);
        // Three more taps end the tour: stage 3 is saved, the buttons return to their Buttons
        // parent, and sign-in is done.
        Run("call StoryTeller.ListenerClick", "call StoryTeller.ListenerClick", "call StoryTeller.ListenerClick");

        Assert.Equal(3, PlayerPrefs.GetInt("tutorialEcho", 0));
        Assert.False(Shown("StoryTeller"));
        Assert.False(Shown("Highlight"));
        Assert.All(buttons, b => Assert.Equal("Buttons", b.parent.name));
        Assert.True(Cloud.IsSignedIn);
    }

    [Fact]
    public void MusicFadesInAndSoundsUseTheChosenClips()
    {
        StartMenu();
        var audio = Get<MenuAudioManager>();
        Assert.True(audio.musicAS.isPlaying);
        Assert.Equal("Music1", audio.musicAS.clip.name);
        // The music starts quiet and reaches full volume within 150 frames.
        Assert.True(audio.musicAS.volume < 0.5f);
        Run("frames 150");
        Assert.Equal(1f, audio.musicAS.volume);

        Run("call MenuAudioManager.PlayMenuClick1");
        Assert.True(audio.menuClick1.isPlaying);
        // The hangar transition's timeline holds a single track with a single audio clip.
        var transition = (TimelineAsset)Get<NavigationManager>().mainToHangarDirector.playableAsset;
        var clip = (AudioPlayableAsset)transition.GetOutputTracks().Single().GetClips().Single().asset;
        Assert.Equal("Transition1", clip.clip.name);
    }

    [Fact] // A locked ship does not join the fleet
    public void ToastShowsTheLatestMessageThenFades()
    {
        OpenHangar();
        // A refused buy gives a first toast; 300 frames later, the locked Beamer's toast replaces
        // it.
        Run("call HangarShipsManager.AumentarMejora1", "frames 300");
        Run("call HangarShipsManager.Derecha", "call NavigationManager.OpenShipSelector");
        Assert.Equal("This ship is locked until you reach area 2", TextOf("ToastText"));
        Assert.False(Shown("ShipSlotsPopUp"));

        Run("frames 400"); // the first toast's fade would have ended by now
        Assert.True(Shown("Toast"));
        // The newer toast fades within 120 more frames.
        Run("frames 120");
        Assert.False(Shown("Toast"));
    }
}
