using UnityEngine;

/// <summary>
/// Sends scores to the CloudOnce leaderboards. Running totals are kept in PlayerPrefs as Base64
/// text.
/// </summary>
public class LeaderboardController : MonoBehaviour
{
    /// <summary>
    /// Public function to send the Total score to the leaderboard
    /// </summary>
    /// <param name="score">player total score</param>
    public static void SendTotalAdvanceLeaderboard(long score)
    {
        CloudOnce.Leaderboards.TotalAdvance.SubmitScore(score);
    }
    /// <summary>
    /// Function to send the Total score of HISTORIA MODE
    /// </summary>
    /// <param name="score"></param>
    public static void SendMaxScoreInStoryMode(long score)
    {
        CloudOnce.Leaderboards.MaxScoreHistory.SubmitScore(score);
    }
    /// <summary>
    /// Function to send the Total score of AREAS MODE
    /// </summary>
    /// <param name="score"></param>
    public static void SendMaxScoreInAreaMode(long score)
    {
        CloudOnce.Leaderboards.MaxScoreArea.SubmitScore(score);
    }
    /// <summary>
    /// Function to add and Send the score of TOTAL ENEMIES KILLED
    /// </summary>
    /// <param name="enemiesKilled"></param>
    public static void AddTotalEnemeiesScore(long enemiesKilled)
    {
        // Any exception from decoding or from the submit is ignored, so leaderboard failures never
        // break the game.
        try
        {
            long score;
            string encoded = PlayerPrefs.GetString("adsHangarRelevant", Utils.Base64Encode("0"));

            // A failed parse leaves score at 0, so a corrupt stored value starts the total over
            // from kills alone.
            long.TryParse(Utils.Base64Decode(encoded), out score);
            score += enemiesKilled;

            PlayerPrefs.SetString("adsHangarRelevant", Utils.Base64Encode(score.ToString()));
            PlayerPrefs.Save();

            CloudOnce.Leaderboards.TotalEnemiesKilled.SubmitScore(score);
        }
        catch
        {
        }

    }
    /// <summary>
    /// Function to add and Send the score of TOTAL GOLD EARNED
    /// </summary>
    /// <param name="score"></param>
    public static void AddTotalGoldEarnedScore(long score)
    {
        try
        {
            long currentScore;
            var encoded = PlayerPrefs.GetString("interalCacheForImages", Utils.Base64Encode("0"));
            long.TryParse(Utils.Base64Decode(encoded), out currentScore);
            currentScore += score;
            PlayerPrefs.SetString("interalCacheForImages", Utils.Base64Encode(currentScore.ToString()));
            PlayerPrefs.Save();
            // The leaderboard gets the stored sum, as the enemies-killed total does.
            CloudOnce.Leaderboards.TotalGoldEarned.SubmitScore(currentScore);
        }
        catch
        {
        }
    }
    /// <summary>
    /// Function to set the Max level reached in HISTORIA MODE
    /// </summary>
    /// <param name="score"></param>
    public static void SetMaxStoryLevelReached(long score)
    {
        CloudOnce.Leaderboards.MaxHistoryLevelReached.SubmitScore(score);
    }
    /// <summary>
    /// Function to set the Max Area reached in AREAS MODE
    /// </summary>
    /// <param name="score"></param>
    public static void SetMaxAreaReached(long score)
    {
        CloudOnce.Leaderboards.MaxAreaReached.SubmitScore(score);
    }
    /// <summary>
    /// Function to add and Send the score of TOTAL UPGRADE POINTS
    /// </summary>
    public static void SetTotalUpgradePointScore()
    {
        // Upgrade points are reported as the current engine level.
        CloudOnce.Leaderboards.TotalUpgradePoints.SubmitScore(SEngine.Instance.GetLevel());
    }
}
