/*
 * Checks the end of a run through the GameRun harness. Each test starts a story or area run,
 * advances frames, presses buttons by name and reads back saved CloudVariables and PlayerPrefs
 * keys, end-panel texts, leaderboard bests, ad log lines and the active scene. PlayAndLose is the
 * shared way into the end panel. Most payout checks run 300 frames after the panel opens, which
 * gives the payout and saving time to finish before the values are read.
 */
using System;
using System.Linq;
using CloudOnce;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>The end of a run: payout into the save, end panel, leaderboards, ads, and leaving the run.</summary>
public class EndOfRunTests : GameRun
{
    /// <summary>Plays until a few kills, then loses the fleet and answers No to the revive: the end panel opens.</summary>
    static void PlayAndLose()
    {
        // Kills are counted as entries in enemigosMuertosTipo, so a run ends with at least three
        // of them unless the 3000 limit is reached first.
        RunUntil(() => Game.enemigosMuertosTipo.Count >= 3, 3000);
        LoseFleet();
        Press("NoButton");
        // The 130 frames cover the wait before the end panel opens.
        Run("frames 130");
        Assert.True(Game.endPanelGO.activeSelf);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void AnEndedRunPaysOnceShowsItAndADoubleRewardPaysItOnceMore(bool story)
    {
        if (story) StartStoryPlay(1); else StartAreaRun();
        PlayAndLose();
        var game = Game;
        // The score shown and submitted is kills plus collected gold plus collected capsules.
        int kills = game.enemigosMuertosTipo.Count, score = kills + game.goldCollected + game.expCapsuleCollected;
        // 70 a capsule plus 5 a kill, a quarter more in story mode, then 10% more with the first level of the
        // experience upgrade; gold: 20 a coin plus a fifth of the kills' experience, 10% more.
        int exp = game.expCapsuleCollected * 70 + 5 * kills;
        // Worked example: 2 capsules and 3 kills give 155, then floor(193.75) = 193 in story mode,
        // then floor(212.3) = 212. With 4 coins, gold is floor((80 + 3) * 1.1) = 91.
        if (story) exp = (int)MathF.Floor(exp * 1.25f);
        exp = (int)MathF.Floor(exp * 1.1f);
        int gold = (int)MathF.Floor((game.goldCollected * 20 + kills) * 1.1f);
        Run("frames 300");

        Assert.Equal(gold, CloudVariables.Dinero);
        Assert.Equal(gold, PlayerPrefs.GetInt("CloudOnce_Dinero", 0)); // saved
        // LevelAndExp is the level plus a fraction of the 625 that the level needs. The fraction
        // is truncated to whole percent by the integer division: 212 gives 21200 / 625 = 33, so
        // 1.33.
        Assert.Equal(1 + exp * 100 / 625 / 100f, CloudVariables.LevelAndExp, 4);
        Assert.Equal(exp.ToString(), TextOf("Experience"));
        Assert.Equal(gold + "$", TextOf("Gold"));
        Assert.Equal(kills.ToString(), TextOf("EnemiesKilled"));
        Assert.Equal(score.ToString(), TextOf("Score"));
        Assert.Equal(score, (story ? Leaderboards.MaxScoreHistory : Leaderboards.MaxScoreArea).BestScore);
        Assert.Equal(kills, Leaderboards.TotalEnemiesKilled.BestScore);
        Assert.Equal(gold, Leaderboards.TotalGoldEarned.BestScore);
        Assert.Equal(story ? 0 : 1, Leaderboards.MaxAreaReached.BestScore);
        Assert.Equal(0, SEngine.Instance.GetLastLevelCompleted()); // a lost level is not completed
        Assert.False(Get<GameAudio>().levelUpAS.isPlaying);
        // The next-level button only exists for story runs.
        Assert.Equal(story, Object.FindObjectsOfType<UnityEngine.UI.Button>().Any(b => b.name == "NextLevelButton"));

        Press("DoubleRewardButton");
        Run("frames 300");
        Assert.Equal(2 * gold, CloudVariables.Dinero);
        // The second payout doubles the truncated percent (33 becomes 66, so 1.66), not the exact
        // experience.
        Assert.Equal(1 + 2 * (exp * 100 / 625) / 100f, CloudVariables.LevelAndExp, 4);
        Assert.Equal(2 * gold + "$", TextOf("Gold"));
        Assert.Equal((2 * exp).ToString(), TextOf("Experience"));
        Assert.Equal("Double reward received!", Get<GeneralPopUp>().title.text);
        Assert.False(Get<GameAds>().doubleRewardAd.activeSelf);
    }

    [Fact]
    public void ExperiencePastTheLevelGivesAnUpgradePoint()
    {
        // 1.99 means level 1 with 99% of its 625, so any payout crosses into level 2.
        CloudVariables.LevelAndExp = 1.99f; // 618 of the 625 that level 1 needs
        StartAreaRun();
        PlayAndLose();

        Assert.Equal(2, SEngine.Instance.GetLevel());
        Assert.Equal(1, CloudVariables.UpgradePoints);
        Assert.Equal(1, PlayerPrefs.GetInt("CloudOnce_UpgradePoints", 0));
        Assert.Equal("2", TextOf("Level"));
        // The experience slider now uses level 2's requirement.
        Assert.Equal(650, Game.scoreController.experienciaSlider.maxValue);
        Assert.Equal(2, Leaderboards.TotalUpgradePoints.BestScore);
        Assert.True(Get<GameAudio>().levelUpAS.isPlaying);
    }

    [Fact] // the boss intro stops time during the end wait, and the revive popup's pause keeps it stopped
    public void ARunEndsWhenABossIntroStartsWhileItWaitsToEnd()
    {
        StartAreaRun();
        LoseFleet();
        Press("NoButton");
        Get<BossController>().msTimeWarningActive = 500;
        Run("call BossController.NuevoBoss", "frames 130");

        Assert.Equal(0, Time.timeScale);
        Assert.True(Game.endPanelGO.activeSelf);
        // A single submit shows that the run ended exactly once, even though the boss intro
        // started during the end wait.
        Assert.Equal(1, Printed("[Leaderboard MaxScoreArea] submit"));
    }

    [Fact]
    public void TheInterstitialShowsAtTheTenthRunsEndAndTheKillAndGoldTotalsAddUpAcrossRuns()
    {
        // The counter of runs ended without an ad goes from 8 to 9 at this run's end, with no
        // video. At the next end the video plays and the counter goes back to 0.
        PlayerPrefs.SetInt("VecesNotRewareded", 8);
        StartAreaRun();
        PlayAndLose();
        int kills = Game.enemigosMuertosTipo.Count;
        Assert.Equal(9, PlayerPrefs.GetInt("VecesNotRewareded", 0));
        Assert.Equal(0, Printed("[Ads] show video"));

        Press("PlayAgainButton");
        Run("frames 300");
        PlayAndLose();
        Assert.Equal(1, Printed("[Ads] show video -> Finished"));
        Assert.Equal(0, PlayerPrefs.GetInt("VecesNotRewareded", -1));
        Assert.Equal(kills + Game.enemigosMuertosTipo.Count, Leaderboards.TotalEnemiesKilled.BestScore);
        Assert.Equal(CloudVariables.Dinero, Leaderboards.TotalGoldEarned.BestScore);
    }

    [Fact] // the revive is offered once; the second loss ends the run
    public void AReviveThenASkippedDoubleRewardEndsAndPaysTheRunOnce()
    {
        StartAreaRun();
        LoseFleet();
        // Yes accepts the revive and Ok closes its popup, leaving one ship alive.
        Press("YesButton");
        Press("OkButton");
        Assert.Equal(1, Fleet.navesVivas);
        LoseFleet();
        // No revive popup appears for the second loss.
        Assert.Null(Get<GeneralPopUp>());
        Run("frames 130");
        Assert.True(Game.endPanelGO.activeSelf);
        int gold = CloudVariables.Dinero;
        float exp = CloudVariables.LevelAndExp;
        // Without a double reward, the saved money is exactly this run's goldEarned.
        Assert.Equal(Game.goldEarned, gold);

        Advertisement.NextResult = ShowResult.Skipped;
        Press("DoubleRewardButton");
        Run("frames 300");
        Assert.Equal(gold, CloudVariables.Dinero);
        Assert.Equal(exp, CloudVariables.LevelAndExp);
        Assert.Equal(gold + "$", TextOf("Gold"));
        // With a default of 5, this passes whether the key is absent or still 5, so a skipped ad
        // uses none of the day's double rewards.
        Assert.Equal(5, PlayerPrefs.GetInt("TimesWatchedDoubleRewardToday", 5));
        Assert.Equal(1, Printed("[Leaderboard MaxScoreArea] submit"));
        Assert.Equal(1, Printed("[Ads] show doubleReward -> Skipped"));
        Assert.Null(Get<GeneralPopUp>());
        Assert.True(Get<GameAds>().doubleRewardAd.activeSelf); // it can be tried again
    }

    [Theory] // five a day, counted again on a new day
    [InlineData(0, 1, 0)]
    [InlineData(-1, 0, 4)]
    public void DoubleRewardsAreLimitedToFiveADay(int lastDay, int left, int leftAfter)
    {
        // The date is stored in the current culture's short date format. The key holds how many
        // double rewards are left. For (0, 1, 0), the same day with 1 left drops to 0, and the
        // button is hidden at the next end. For (-1, 0, 4), yesterday's date resets the count to
        // five and one is used, leaving 4.
        PlayerPrefs.SetString("DoubleRewardLastDay", DateTime.Now.AddDays(lastDay).ToShortDateString());
        PlayerPrefs.SetInt("TimesWatchedDoubleRewardToday", left);
        StartAreaRun();
        PlayAndLose();
        Assert.True(Get<GameAds>().doubleRewardAd.activeSelf);
        Press("DoubleRewardButton");
        Assert.Equal(leftAfter, PlayerPrefs.GetInt("TimesWatchedDoubleRewardToday", -1));
        Assert.Contains("You can get double reward " + leftAfter + " times for today.", Get<GeneralPopUp>().description.text);

        Press("OkButton");
        Press("PlayAgainButton");
        Run("frames 300");
        PlayAndLose();
        Assert.Equal(leftAfter > 0, Get<GameAds>().doubleRewardAd.activeSelf);
    }

    [Theory] // from the pause menu
    [InlineData("PlayAgainButton", "Game")]
    [InlineData("MenuButton", "Menu")]
    [InlineData("HangarButton", "Menu")]
    public void LeavingTheRunLoadsTheSceneWithTimeRunning(string button, string scene)
    {
        StartAreaRun();
        // Escape opens the pause menu, which stops time before the button is pressed.
        Run("key escape");
        Press(button);
        Assert.Equal(scene, StandIn.ActiveScene);
        Assert.Equal(1, Time.timeScale);
        if (scene == "Game")
        {
            Run("frames 300");
            Assert.NotNull(Get<NewAreaManager>());
            // The new run has advanced, which shows that time runs again after the scene load.
            Assert.True(Get<AdvanceController>().GetCurrentAdvance() > 0);
        }
        else
        {
            Run("frames 2");
            // MenuButton shows the main menu, while HangarButton loads the same scene with the
            // main menu hidden.
            Assert.Equal(button == "MenuButton", Get<MenuManager>().mainMenuGO.activeSelf);
        }
    }

    [Fact]
    public void NextLevelPlaysTheFollowingStoryLevel()
    {
        StartStoryPlay(1);
        PlayAndLose();
        Press("NextLevelButton");
        Run("frames 40");
        Assert.Equal("Game", StandIn.ActiveScene);
        Assert.Equal(2, Get<HistoryManager>().GetCurrentHistoryLevel());
        Assert.Equal("Level 2", TextOf("AreaIndicator"));
    }

    [Fact]
    public void AnAreaRunEndsWhateverTheNumberFormat() // a phone in a language that writes decimals with a comma
    {
        var culture = System.Globalization.CultureInfo.CurrentCulture;
        // es-ES writes decimals with a comma. The finally block restores the culture so the tests
        // that follow keep the usual format.
        System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("es-ES");
        try
        {
            StartAreaRun();
            PlayAndLose();
            Assert.Equal(1, Leaderboards.MaxAreaReached.BestScore);
        }
        finally
        {
            System.Globalization.CultureInfo.CurrentCulture = culture;
        }
    }
}
