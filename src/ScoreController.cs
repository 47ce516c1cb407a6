/*
 * Settles a finished run and shows it: PonerPuntuaciones grants experience and money through
 * GameController, reports the kills to the leaderboard, then fills the end panel's counts and
 * earnings. The experience shown is the value RegistrarDatosDeExperiencia stored, and the stars
 * depend on SetGameWinned's flag. ActivateDoubleReward only redraws the earnings text doubled;
 * nothing here grants the extra amount.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pays the run through GameController and fills the end panel.
/// </summary>
public class ScoreController : MonoBehaviour
{
    public GameController gameController;

    public GameObject newAreaScoreGO;
    public GameObject historyScoreGO;
    public GameObject[] estrellasGO;

    public Text puntuacionTxt;
    public Text enemigosMuertosTxt;
    // Index = enemy type; kills of type -1 only count in the total.
    public Text[] enemigosMuertosTipoTxt;
    public Text monedasTxt;
    public Text capsulasTxt;
    public Text experienciaTxt;
    public Text dineroTxt;
    public Text nivelTxt;
    public Slider experienciaSlider;
    public AudioSource levelUpAS;

    private int experienciaGanada;
    private bool gameWinned;

    public void PonerPuntuacionesNewArea()
    {
        PonerPuntuaciones();
    }

    /// <summary>
    /// Stars light from the left: with 2 stars, estrellasGO[0] and [1] are on.
    /// </summary>
    public void PonerPuntuacionesHistoryLevel()
    {
        PonerPuntuaciones();
        int estrellas = GetHistoryStarsReceived();
        for (int i = 0; i < estrellasGO.Length; i++)
        {
            estrellasGO[i].SetActive(i < estrellas);
        }
    }

    private void PonerPuntuaciones()
    {
        // The level is read before and after the grant, so the sound plays only when this grant
        // crosses into a new level.
        int nivelAnterior = SEngine.Instance.GetLevel();
        gameController.DarExperiencia();
        if (SEngine.Instance.GetLevel() > nivelAnterior)
        {
            levelUpAS.Play();
        }
        gameController.DarDinero();
        // enemigosMuertosTipo holds one entry per kill, that enemy's type, so Count is the total
        // number of kills.
        LeaderboardController.AddTotalEnemeiesScore(gameController.enemigosMuertosTipo.Count);

        puntuacionTxt.text = GetTotalScore().ToString();
        enemigosMuertosTxt.text = gameController.enemigosMuertosTipo.Count.ToString();
        for (int i = 0; i < enemigosMuertosTipoTxt.Length; i++)
        {
            // Counts the kills whose type equals this row's index: with types [0, 2, 0], row 0
            // shows 2 and row 1 shows 0.
            enemigosMuertosTipoTxt[i].text = gameController.enemigosMuertosTipo.FindAll(tipo => tipo == i).Count.ToString();
        }
        monedasTxt.text = gameController.goldCollected.ToString();
        capsulasTxt.text = gameController.expCapsuleCollected.ToString();
        // A multiplier of 1 shows the earnings as they were granted.
        PonerGanancias(1);
    }

    private void PonerGanancias(int multiplicador)
    {
        experienciaTxt.text = (experienciaGanada * multiplicador).ToString();
        dineroTxt.text = (gameController.goldEarned * multiplicador) + "$";
        nivelTxt.text = SEngine.Instance.GetLevel().ToString();
        // The slider shows progress within the current level after the grant.
        experienciaSlider.maxValue = SEngine.Instance.GetExpParaSiguienteNivel();
        experienciaSlider.value = SEngine.Instance.GetExperiencia();
    }

    public void ShowNewAreaScoreGO()
    {
        newAreaScoreGO.SetActive(true);
    }

    public void ShowHistoryScoreGO()
    {
        historyScoreGO.SetActive(true);
    }

    public void RegistrarDatosDeExperiencia(int experiencia)
    {
        experienciaGanada = experiencia;
    }

    /// <summary>
    /// One point per enemy killed, per coin and per capsule collected.
    /// </summary>
    public float GetTotalScore()
    {
        // For example, 10 kills, 5 coins and 2 capsules give 17.
        return gameController.enemigosMuertosTipo.Count + gameController.goldCollected + gameController.expCapsuleCollected;
    }

    public void SetGameWinned(bool winned)
    {
        gameWinned = winned;
    }

    /// <summary>
    /// A loss gives 0; a win gives 1, plus 1 if any coin and 1 if any capsule was collected.
    /// </summary>
    public int GetHistoryStarsReceived()
    {
        if (!gameWinned)
        {
            return 0;
        }
        // Counts items collected, not goldEarned, so a single coin pickup earns that star.
        return 1 + (gameController.goldCollected > 0 ? 1 : 0) + (gameController.expCapsuleCollected > 0 ? 1 : 0);
    }

    public void ActivateDoubleReward()
    {
        PonerGanancias(2);
    }
}
