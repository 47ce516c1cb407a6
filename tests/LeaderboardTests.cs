using CloudOnce;
using UnityEngine;
using Xunit;

public class LeaderboardTests : GameTest
{
    [Fact]
    public void KillTotalIsKeptHiddenInTheSaveAndAddsUpAcrossRuns()
    {
        LeaderboardController.AddTotalEnemeiesScore(12);
        LeaderboardController.AddTotalEnemeiesScore(30);

        Assert.Equal(42, Leaderboards.TotalEnemiesKilled.BestScore);
        Assert.Equal(Utils.Base64Encode("42"), PlayerPrefs.GetString("adsHangarRelevant", ""));
    }
}
