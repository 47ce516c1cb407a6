/*
 * Runs area mode by wiring events on the scene's controllers: Awake picks a random boss and
 * subscribes, Start begins the intro animation, the end of the intro starts play, and each boss
 * death advances to the next area. When the game ends it shows the area scores and sends the
 * reached area, the total advance and the total score to the leaderboards.
 */
using UnityEngine;

public class NewAreaManager : MonoBehaviour
{
    private GameController gameController;
    private ScoreController scoreController;
    private AdvanceController advanceController;
    private BossController bossController;

    private void Awake()
    {
        this.gameController = FindObjectOfType<GameController>();
        this.scoreController = FindObjectOfType<ScoreController>();
        this.advanceController = FindObjectOfType<AdvanceController>();
        this.bossController = FindObjectOfType<BossController>();
        // Handlers are attached in Awake, before this object's Start begins the intro; all four
        // controllers must exist in the scene.
        this.gameController.OnInitialAnimationEnd += this.AnimacionInicialAcabada;
        this.gameController.OnGameEnded += this.AcabarJuego;
        this.bossController.OnBossDeath += this.BossMuerto;

        this.bossController.SetBoss(BossController.BOSS_RANDOM);
    }

    private void Start()
    {
        this.gameController.EmpezarAnimacionJuego();
    }

    //Al morir el boss, pasamos al siguiente area
    void BossMuerto()
    {
        advanceController.GoNextArea();
    }

    private void AnimacionInicialAcabada()
    {
        gameController.EmpezarJuego();
    }

    private void AcabarJuego()
    {
        scoreController.PonerPuntuacionesNewArea();
        scoreController.ShowNewAreaScoreGO();
        float score = this.scoreController.GetTotalScore();
        float advanceTotal = this.advanceController.GetTotalAdvancedWithFormat() * 100;

        // The advance is scaled by 100 and rounded to a whole number: 0.1234 becomes 12.34 and is
        // sent as 12.
        long advanceTotalLong = System.Convert.ToInt64(advanceTotal);
        // advanceTotalText and advanceTotalDigits are computed but never sent. The format is
        // culture-free, so the "." always matches.
        string advanceTotalText = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.0000}", advanceTotal);
        long advanceTotalDigits = long.Parse(advanceTotalText.Replace(".", string.Empty));


        LeaderboardController.SetMaxAreaReached(CloudOnce.CloudVariables.Area);
        LeaderboardController.SendTotalAdvanceLeaderboard(advanceTotalLong);
        LeaderboardController.SendMaxScoreInAreaMode((long)score);
    }
}
