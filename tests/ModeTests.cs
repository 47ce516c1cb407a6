using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>Story mode's dialogue and win, and the gameplay tutorial.</summary>
public class ModeTests : GameRun
{
    /// <summary>Runs until the condition, reading each story line and tapping it away once its 1 s guard is over.</summary>
    static List<string> ReadLinesUntil(System.Func<bool> condition, int max)
    {
        var lines = new List<string>();
        for (int frames = 0; frames < max && !condition(); frames += 30)
        {
            var teller = Get<StoryTeller>();
            if (teller == null) { Run("frames 30"); continue; }
            lines.Add(teller.texto.text);
            Run("frames 70", "call StoryTeller.ListenerClick", "frames 1");
        }
        Assert.True(condition());
        return lines;
    }

    [Fact]
    public void AStoryLevelTellsItsLinesAndItsWinSavesTheStarsAndTheLevel()
    {
        SaveFleet("0|2|3|4"); // no Beamer: its beam is slow to run here
        StartStoryRun(1);
        Run("call StoryTeller.ListenerClick"); // too soon: a line shows for a second at least
        Assert.Equal("Planet Kora.", Get<StoryTeller>().texto.text);
        var lines = ReadLinesUntil(() => Game.endPanelGO.activeSelf, 12000);

        Assert.Equal(new[] { "Planet Kora.", "Enemy ships ahead. Take them down.", "Here they come.", "You will not pass.", "Boss down. Well done." }, lines);
        var score = Game.scoreController;
        int stars = score.GetHistoryStarsReceived();
        Assert.InRange(stars, 1, 3);
        Assert.True(score.historyScoreGO.activeSelf);
        Assert.Equal(stars, System.Array.FindAll(score.estrellasGO, s => s.activeSelf).Length);
        Assert.Equal(stars, PlayerPrefs.GetInt("CloudOnce_LevelStartQuantity1", 0));
        Assert.Equal(1, SEngine.Instance.GetLastLevelCompleted());
        Assert.Equal(1, CloudOnce.Leaderboards.MaxHistoryLevelReached.BestScore);
    }

    [Fact]
    public void TheTutorialTeachesAFightAndABossThenSendsThePlayerToTheMenuTour()
    {
        SaveFleet("0|1|2");
        PlayerPrefs.SetInt("tutorialEcho", 1);
        StandIn.LoadScene("Menu");
        Run("frames 2");
        Assert.Equal("Game", StandIn.ActiveScene);
        Assert.Single(Fleet.playerShips); // the tutorial's own fleet
        var enemies = Get<EnemyController>();
        var lines = ReadLinesUntil(() => Get<BossController>().warningGO.activeSelf, 4000);
        Assert.Equal(10, enemies.GetEnemeiesSpawned()); // the one round of invaders

        lines.AddRange(ReadLinesUntil(() => StandIn.ActiveScene == "Menu", 4000));
        Assert.Equal(new[]
        {
            "Tap where you want your fleet to go. Your ships shoot by themselves.", "Enemies ahead! Destroy them all.",
            "Well done! Their boss is coming, get ready.", "The boss is down! Back to the base, we have a lot to upgrade."
        }, lines);
        Assert.Equal(2, PlayerPrefs.GetInt("tutorialEcho", 0));
        Assert.Equal("0|-1|-1|-1|-1", PlayerPrefs.GetString("CloudOnce_PosicionNaves", ""));
    }

    [Fact] // a tutorial left halfway goes on from its last step
    public void ATutorialLeftHalfwayGoesOnFromItsLastStep()
    {
        PlayerPrefs.SetInt("tutorialEcho", 1);
        PlayerPrefs.SetInt("PasoTutorialReal", 3);
        StandIn.LoadScene("Menu");
        Run("frames 200");
        Assert.Equal("Well done! Their boss is coming, get ready.", Get<StoryTeller>().texto.text);
        Assert.Equal(0, Get<EnemyController>().GetEnemeiesSpawned());
    }

    [Fact] // nothing leaves the tutorial before its end
    public void ThePauseMenuCannotLeaveTheTutorial()
    {
        PlayerPrefs.SetInt("tutorialEcho", 1);
        StandIn.LoadScene("Menu");
        Run("frames 200", "key escape");
        Press("MenuButton");
        Press("HangarButton");
        Press("PlayAgainButton");
        Assert.Equal("Game", StandIn.ActiveScene);
        Assert.Equal(0, Time.timeScale);
    }
}
