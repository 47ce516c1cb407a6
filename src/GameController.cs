/*
 * Runs one match from the intro to the end screen. It plays the intro timeline, starts spawning
 * and weapons, and pauses or resumes time and any playing timelines. It offers one revive through
 * an ad, then waits and shows the end panel and saves to the cloud. Other components report
 * pickups and kills into counters, which DarExperiencia and DarDinero turn into experience and
 * gold. Pausar and DesPausar share isPaused and pausedDirector, and popup and ad handlers are
 * added and removed in pairs along the revive path.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    public HPCanvasManager hPCanvasManager;
    public UltimateController ultimateController;
    public ModeController modeController;
    public PlayableDirector initialDirector;
    public PlayableDirector bossDirector;
    public GeneralPopUp generalPopUp;
    public EnemyController enemyController;
    public DropController dropController;
    public GameObject endPanelGO;
    public GameObject pauseGO;
    public AdvanceController areaController;
    public ScoreController scoreController;
    public StatsController statsController;
    public PlayerController playerController;
    public GameplayFXUpgrade gameplayFXUpgrade;
    /// <summary>
    /// Pools emptied by ActivarCambioDeCamara so no enemies or projectiles carry over a camera
    /// change.
    /// </summary>
    public ComplexObjectPool[] poolsToRemove;
    public GameAudio gameAudio;
    public AudioSource endAS;

    /// <summary>
    /// Measured in real time by WaitToEnd, so a frozen timeScale does not lengthen it.
    /// </summary>
    public float secondsUntilEnd = 2f;
    /// <summary>
    /// Gold per collected coin before the shop multiplier; see DarDinero.
    /// </summary>
    public int goldPerCoin = 20;
    //Multiplicadores de ganancias por tienda
    private float goldMultiplier = 1f;
    private float expMultiplier = 1f;

    //Estadisticas
    [HideInInspector]
    public List<int> enemigosMuertosTipo;
    [HideInInspector]
    public int goldCollected;
    [HideInInspector]
    public int expCapsuleCollected;
    [HideInInspector]
    public int experienceEarned;
    [HideInInspector]
    public int goldEarned;
    [HideInInspector]
    public int expForEnemyDeaths;
    /// <summary>
    /// IntentarAcabarJuego offers a revive only while this is below 1, so one revive is possible
    /// per run.
    /// </summary>
    private int reviveTimes;
    /// <summary>
    /// Directors frozen by Pausar; DesPausar resumes exactly these and then clears the list.
    /// </summary>
    private List<PlayableDirector> pausedDirector = new List<PlayableDirector>();
    /// <summary>
    /// Resources.FindObjectsOfTypeAll also returns inactive directors, so timelines enabled later
    /// in the scene are still covered by pausing.
    /// </summary>
    private PlayableDirector[] directores;
    private AdsManager adsManager;

    private bool vibrate = true;

    //Delegates
    public System.Action OnInitialAnimationEnd;
    public System.Action OnGameEnded;

    //Historia
    private int currentHistoryLevel;

    bool isPaused;

    private void Awake()
    {
        Application.targetFrameRate = 60;
    }
    private void Start()
    {
        adsManager = FindObjectOfType<AdsManager>();
        enemigosMuertosTipo = new List<int>();
        expForEnemyDeaths = 0;
        // The shop bonus is added to 1, so a moreMoney of 0.2 gives a multiplier of 1.2.
        goldMultiplier = 1 + statsController.moreMoney;
        expMultiplier = 1 + statsController.moreExperience;
        directores = Resources.FindObjectsOfTypeAll<PlayableDirector>();
        // Vibration is on when the option was never saved.
        vibrate = (PlayerPrefs.GetInt("VibrationOption", 1) == 1) ? true : false;
    }
    private void Update()
    {
        // Escape is also the Android back button, so it opens the pause panel.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Pausar(true);
        }
    }
    public void PonerLevelActual(int currentLevel)
    {
        this.currentHistoryLevel = currentLevel;
    }
    public int GetLevelActual()
    {
        return currentHistoryLevel;
    }
    public void EmpezarAnimacionJuego()
    {
        StartCoroutine(CheckToStart());
    }
    private void OnApplicationPause(bool pause)
    {
        // Going to the background pauses with the panel shown; nothing here resumes on return.
        if (pause)
        {
            Pausar(true);
        }
    }
    public void EmpezarJuego()
    {
        enemyController.SetSpawnEnemies(true);
        areaController.SetAdvance(true);
        playerController.ActivarArmas();
    }
    public void ActivarCambioDeCamara()
    {
        // CambioDeCamaraAcabado undoes both the ultimate lock and the weapon shutdown.
        ultimateController.SetCanUltimate(false);
        playerController.DesactivarArmas();
        foreach (var item in poolsToRemove)
        {
            //Despawneamos a todos los enemigos y sus projectiles.
            item.RemoveAll();
        }
    }
    public void CambioDeCamaraAcabado()
    {
        ultimateController.SetCanUltimate(true);
        playerController.ActivarArmas();
    }
    public void GoldCollected()
    {
        goldCollected++;
    }
    public void ExpCapsuleCollected()
    {
        expCapsuleCollected++;
    }
    public void DarExperienciaPorEnemigoMuerto(int exp)
    {
        expForEnemyDeaths += exp;
    }
    public void EnemigoMuerto(int tipo)
    {
        enemigosMuertosTipo.Add(tipo);
    }
    [ContextMenu("Intentar Acabar Juego")]
    public void IntentarAcabarJuego()
    {
        // The second death, after one revive, skips the popup and ends straight away.
        if (reviveTimes < 1)
        {
            // Freezes the game without the pause panel so the revive popup sits alone on top.
            Pausar(false);
            generalPopUp.OnSiButton += VerVideoResucitar;
            generalPopUp.OnNoButton += EmpezarAcabarJuego;
            generalPopUp.MostrarSiNoPopUp("Do you want to revive?", " You can revive if you watch and ad. Do you want to revive?", "Yes", "No", false);
        }
        else
        {
            StartCoroutine(WaitToEnd());
        }
    }

    public void VerVideoResucitar()
    {
        generalPopUp.OnSiButton -= VerVideoResucitar;
        generalPopUp.OnNoButton -= EmpezarAcabarJuego;
        // Exactly one of these outcomes is expected; each handler removes both subscriptions.
        adsManager.OnAdFinishedOk += ShowRevivePopUp;
        adsManager.OnAdKo += EmpezarAcabarJuego;
        adsManager.ShowReviveAd();
    }
    public void ShowRevivePopUp()
    {
        // Both ad handlers come off, so a later failed ad in this run cannot end it again.
        adsManager.OnAdFinishedOk -= ShowRevivePopUp;
        adsManager.OnAdKo -= EmpezarAcabarJuego;
        generalPopUp.OnOkButton += Revivir;
        generalPopUp.MostrarPopUp("Prepare to revive!", "Thank you very much for support this game, prepare to revive!", "Revive");
    }
    /// <summary>
    /// Undoes the pause from IntentarAcabarJuego and counts the revive, so the next death ends the
    /// run.
    /// </summary>
    public void Revivir()
    {
        generalPopUp.OnOkButton -= Revivir;
        DesPausar();
        hPCanvasManager.RestartHPCanvas();
        playerController.Revivir();
        reviveTimes++;
    }
    public void EmpezarAcabarJuego()
    {
        // Removing a handler that is not subscribed does nothing in C#, so this works whether the
        // No button or a failed ad called it.
        gameAudio.DesmutearTodo();
        adsManager.OnAdFinishedOk -= ShowRevivePopUp;
        adsManager.OnAdKo -= EmpezarAcabarJuego;
        generalPopUp.OnSiButton -= VerVideoResucitar;
        generalPopUp.OnNoButton -= EmpezarAcabarJuego;
        StartCoroutine(WaitToEnd());
    }
    public void AcabarJuego()
    {
        endAS.Play();
        if (OnGameEnded != null)
        {
            OnGameEnded();
        }
        gameplayFXUpgrade.QuitarEfectoUltiamteCargado();
        endPanelGO.SetActive(true);
        adsManager.CheckShowAd();
        // Writes the cloud save after the end panel is shown.
        LateAcabarJuego();
    }
    public void LateAcabarJuego()
    {
        CloudOnce.Cloud.Storage.Save();
    }
    public void DarExperiencia()
    {
        // Each capsule is worth 70. With 3 capsules and 40 enemy experience this gives 250. Story
        // mode raises it to 312 (the floor of 312.5), and a multiplier of 1.1 then gives 343.
        experienceEarned = (expCapsuleCollected * 70) + expForEnemyDeaths;
        //Ganancia por modo elegido
        if (modeController.modo == ModeController.MODO_HISTORIA)
        {
            experienceEarned = Mathf.FloorToInt(experienceEarned * 1.25f);
        }
        //Multiplicador por tienda
        experienceEarned = Mathf.FloorToInt(experienceEarned * expMultiplier);
        scoreController.RegistrarDatosDeExperiencia(experienceEarned);
        SEngine.Instance.AumentarExperiencia(experienceEarned);
        LeaderboardController.SetTotalUpgradePointScore();
    }
    public int GetTotalExp()
    {
        return experienceEarned;
    }
    public void DarDinero()
    {
        // Integer division drops the remainder: 5 coins at 20 each with 44 enemy experience gives
        // 100 + 8 = 108, and a multiplier of 1.5 gives 162.
        goldEarned = goldCollected * goldPerCoin + (expForEnemyDeaths / 5);
        goldEarned = Mathf.FloorToInt(goldEarned * goldMultiplier);
        SEngine.Instance.AumentarDinero(goldEarned);
    }
    /// <summary>
    /// Pays the amounts already computed a second time, so DarExperiencia and DarDinero must run
    /// first or nothing extra is paid.
    /// </summary>
    public void ActivateDoubleReward()
    {
        SEngine.Instance.AumentarExperiencia(experienceEarned);
        SEngine.Instance.AumentarDinero(goldEarned);
        LeaderboardController.SetTotalUpgradePointScore();
    }

    public void Pausar()
    {
        Pausar(true);
    }
    public void Pausar(bool ponerPausaUI)
    {
        // The guard makes repeated calls no-ops, so directors are not recorded twice and the pause
        // is never stacked.
        if (!isPaused)
        {
            gameAudio.MutearTodo();
            dropController.SetPause(true);
            areaController.SetAdvance(false);
            Time.timeScale = 0;
            isPaused = true;
            foreach (var item in directores)
            {
                // Only running timelines are frozen and recorded; stopped ones are left for later
                // play.
                if (item.state == PlayState.Playing)
                {
                    //pausar
                    item.playableGraph.GetRootPlayable(0).SetSpeed(0);
                    pausedDirector.Add(item);
                }
            }
            if (ponerPausaUI)
            {
                pauseGO.SetActive(true);
            }
        }
    }
    public void DesPausar()
    {
        // Time stays frozen when a timeline other than the intro was paused: the boss and special
        // attack timelines play with time frozen and restore it through PutTimeScaleTo1 at their end.
        bool restoreTimeScale = true;
        gameAudio.DesmutearTodo();
        foreach (var item in pausedDirector)
        {
            //Despausar
            item.playableGraph.GetRootPlayable(0).SetSpeed(1);
            if (item != initialDirector)
            {
                restoreTimeScale = false;
            }
        }
        dropController.SetPause(false);
        areaController.SetAdvance(true);
        // The player gets its own resume call here; Pausar has no matching player call.
        playerController.Despausar();
        if (restoreTimeScale)
        {
            Time.timeScale = 1;
        }
        // Clearing the list lets the next pause record afresh and keeps this resume from running
        // twice.
        pausedDirector.Clear();
        isPaused = false;
    }
    /// <summary>
    /// Timelines call this at their end; during a pause it leaves time frozen so the pause holds.
    /// </summary>
    public void PutTimeScaleTo1()
    {
        if (!isPaused)
        {
            Time.timeScale = 1;
        }
    }
    public void GoMenu()
    {
        // In the tutorial these navigation methods do nothing.
        if (modeController.modo != ModeController.MODO_TUTORIAL)
        {
            gameAudio.DesmutearTodo();
            // Time.timeScale is global and survives scene loads, so it is reset before leaving.
            Time.timeScale = 1;
            SceneManager.LoadScene("Menu");
        }
    }
    public void GoHangar()
    {
        if (modeController.modo != ModeController.MODO_TUTORIAL)
        {
            gameAudio.DesmutearTodo();
            Time.timeScale = 1;
            // Sets MenuManager.goToMenu to 0 before loading the same Menu scene; this is the only
            // difference from GoMenu.
            MenuManager.goToMenu = 0;
            SceneManager.LoadScene("Menu");
        }
    }
    public void NextHistoryLevel()
    {
        if (modeController.modo != ModeController.MODO_TUTORIAL)
        {
            // ModeController.Awake reads this key when Game reloads, which forces story mode for
            // the next level.
            PlayerPrefs.SetInt("CurrentModeSelected", ModeController.MODO_HISTORIA);
            PlayerPrefs.SetInt("CurrentLevelToPlay", currentHistoryLevel + 1);
            PlayerPrefs.Save();
            gameAudio.DesmutearTodo();
            Time.timeScale = 1;
            SceneManager.LoadScene("Game");
        }
    }
    public void PlayAgain()
    {
        if (modeController.modo != ModeController.MODO_TUTORIAL)
        {
            gameAudio.DesmutearTodo();
            Time.timeScale = 1;
            SceneManager.LoadScene("Game");
        }
    }
    //Co-rutinas
    IEnumerator CheckToStart()
    {
        initialDirector.Play();
        // WaitForSeconds uses scaled time, so a pause during the intro holds back
        // OnInitialAnimationEnd until the game resumes.
        yield return new WaitForSeconds((float)initialDirector.duration);
        if (OnInitialAnimationEnd != null)
        {
            OnInitialAnimationEnd();
        }
    }
    IEnumerator WaitToEnd()
    {
        if (vibrate)
        {
            // The player's saved vibration option, read in Start, decides whether the device
            // buzzes.
            Handheld.Vibrate();
        }
        // Time is set to 1 because the end can begin during a pause from the revive popup. The wait
        // runs in real time, so a boss intro or special attack that stops time cannot hold the end.
        Time.timeScale = 1;
        playerController.shipsCanMove = false;
        yield return new WaitForSecondsRealtime(secondsUntilEnd);
        AcabarJuego();
    }
}
