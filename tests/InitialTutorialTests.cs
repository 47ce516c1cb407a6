/*
 * Drives a new player's first start from the menu scene into the initial tutorial. The privacy
 * dialog holds the intro timeline paused until it is accepted, and the story bubble follows the
 * intro. The tests then check where loading the tutorial or skipping all tutorials leads, and what
 * happens when the policy was already accepted.
 */
using UnityEngine;
using UnityEngine.Playables;
using Xunit;

public class InitialTutorialTests : MenuTest
{
    /// <summary>A new player's first start, up to the story bubble closed by a tap.</summary>
    static void FirstStartUpToTheStory()
    {
        // With no tutorialEcho saved, loading the menu routes to the InitialTutorial scene.
        StandIn.LoadScene("Menu");
        Run("frames 120");
        Assert.Equal("InitialTutorial", StandIn.ActiveScene);
        Assert.True(Shown("DialogGDPR"));
        var intro = Get<InitialTutorial>().initialTimeline;
        Assert.Equal(PlayState.Paused, intro.state);

        Run("call DialogGDPR.AceptarPoliticaPrivacidad");
        Assert.Equal(1, PlayerPrefs.GetInt("PoliticaPrivacidadAceptada", 0));
        Assert.False(Shown("DialogGDPR"));
        Assert.Equal(PlayState.Playing, intro.state);
        // 230 frames are not enough for the bubble to show; 20 more are.
        Run("frames 230");
        Assert.False(Shown("StoryTeller")); // the bubble waits for the end of the intro
        Run("frames 20");
        Assert.StartsWith("Yeah! That is much better!", TextOf("Texto"));
        Run("call StoryTeller.ListenerClick");
        Assert.False(Shown("StoryTeller"));
    }

    [Fact]
    public void FirstRunEndsInTheGameplayTutorial()
    {
        FirstStartUpToTheStory();
        // Loading the tutorial saves stage 1, mode 0 and a fleet of only ship 0; the Game scene
        // follows on the next frame.
        Run("call InitialTutorial.CargarTutorial");
        Assert.Equal(1, PlayerPrefs.GetInt("tutorialEcho", 0));
        Assert.Equal(0, PlayerPrefs.GetInt("CurrentModeSelected", -99));
        Assert.Equal("0|-1|-1|-1|-1", PlayerPrefs.GetString("CloudOnce_PosicionNaves", ""));
        Run("frames 1");
        Assert.Equal("Game", StandIn.ActiveScene);
    }

    [Fact]
    public void SkippingAllTutorialsLeadsToTheMenuForGood()
    {
        FirstStartUpToTheStory();
        // Skipping saves stage 4, and the start goes to the menu.
        Run("call InitialTutorial.SaltarTodosTutorialeS", "frames 5");
        Assert.Equal(4, PlayerPrefs.GetInt("tutorialEcho", 0));
        Assert.Equal("Menu", StandIn.ActiveScene);
    }

    [Fact] // a player who already accepted is not asked again
    public void AcceptedPrivacyPolicyStartsTheIntroAtOnce()
    {
        PlayerPrefs.SetInt("PoliticaPrivacidadAceptada", 1);
        StandIn.LoadScene("Menu");
        // Two frames are enough here, because the intro plays at once.
        Run("frames 2");

        Assert.Equal("InitialTutorial", StandIn.ActiveScene);
        Assert.False(Shown("DialogGDPR"));
        Assert.Equal(PlayState.Playing, Get<InitialTutorial>().initialTimeline.state);
    }
}
