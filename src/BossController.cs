/*
 * Runs the boss encounter: once a boss is due, it shows a timed warning, then picks a boss type,
 * builds it from a prefab plus a ship model, scales its health and plays a frozen-time intro. Area
 * changes clear the readiness state. Damage and death events drive the health slider and the
 * before, after and death callbacks. Two flags let other code take over the automatic spawn and
 * the death broadcast, and the chosen type is kept in bossInUse between spawns.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using Cinemachine;
using UnityEngine.Playables;

public class BossController : MonoBehaviour
{
    /// <summary>
    /// Sentinel shared with BossType.BOSS_RANDOM; the other enum members are the indices 0 to 4
    /// that SpawnearBoss switches on.
    /// </summary>
    public const int BOSS_RANDOM = -1;
    public enum BossType
    {
        BOSS_RANDOM = -1,
        BIG_BOSS,
        EXECUTIONER,
        REAPER,
        COWBOY,
        DESTROYER,
    }

    public UnlockController unlockController;
    public DifficultyController difficultyController;
    public ModeController modeController;
    public UpgradeController upgradeController;
    public PlayerController playerController;
    public GameController gameController;
    public EnemyController enemyController;
    public AdvanceController areaController;
    public SpecialAttackController specialAttackController;

    public GameObject warningGO;
    public GameObject firstBossPrefab;
    public GameObject secondBossPrefab;
    public GameObject reaperPrefab;
    public GameObject cowboyPrefab;
    public GameObject destroyerPrefab;

    public PlayableDirector bossDirector;
    public CinemachineVirtualCamera bossCamera;

    public Text bossNameTxt;
    public TextMeshProUGUI bossNameProTxt;

    public AudioSource bossAlertAS;
    public Slider bossHpSlider;

    /// <summary>
    /// Warning length in milliseconds; NuevoBoss divides by 1000, so 3000 keeps the warning up for
    /// 3 seconds of level time.
    /// </summary>
    public float msTimeWarningActive = 3000;

    public Action<Boss> OnBossSpawned;
    public Action OnBeforeBoss;
    public Action OnAfterBoss;
    public Action OnBossDeath;

    private bool isWarningActive;
    /// <summary>
    /// Set once per area by PrepararLanzamientoNuevoBoss so the two controllers are told only once;
    /// NuevaArea clears it.
    /// </summary>
    private bool bossIsGoingToBeReleased;
    private bool bossReleaseAutomatico = true;
    private bool activarBossMuertoBroadcastAutomatico = true;

    private float nextTimeDesactivateWarning;
    /// <summary>
    /// Counts OnBossReadyToSpawn signals in the current area; outside the tutorial two are needed
    /// before a boss is launched.
    /// </summary>
    private int contToSpawnBoss;
    /// <summary>
    /// Keeps the chosen index after a spawn, so later warnings reuse that type unless SetBoss is
    /// called again.
    /// </summary>
    private int bossInUse = BOSS_RANDOM;
    private Boss activeBoss;
    private GameObject bossDeadFX;

    private void Awake()
    {
        // Subscriptions are made in Awake, so these three controller references must be assigned
        // before this component wakes.
        areaController.OnNewArea += NuevaArea;
        enemyController.OnBossReadyToSpawn += IntentarLanzarNuevoBoss;
        specialAttackController.OnBossReadyToSpawn += IntentarLanzarNuevoBoss;
    }

    void Start()
    {
        bossDeadFX = upgradeController.GetBossFxDeathEffect();
    }

    void Update()
    {
        // Polls the deadline set by NuevoBoss on the same level clock; when it passes, the warning
        // is torn down and the boss spawns in the same frame.
        if (isWarningActive && Time.timeSinceLevelLoad >= nextTimeDesactivateWarning)
        {
            warningGO.SetActive(false);
            bossAlertAS.Stop();
            isWarningActive = false;
            // A random pick happens only while no type is set, which is before the first spawn
            // unless SetBoss was called.
            if (bossInUse == BOSS_RANDOM)
            {
                SetBoss(BossType.BOSS_RANDOM);
            }
            SpawnearBoss();
        }
    }

    public void SetBossSpawnAutomatic(bool _isAutomatic)
    {
        bossReleaseAutomatico = _isAutomatic;
    }

    public void SetBossBroadcastAutomatic(bool _isAutomatic)
    {
        activarBossMuertoBroadcastAutomatico = _isAutomatic;
    }

    private void NuevaArea()
    {
        bossIsGoingToBeReleased = false;
        contToSpawnBoss = 0;
    }

    public void BossMuerto()
    {
        bossHpSlider.gameObject.SetActive(false);
        // With this flag off, OnBossDeath is left to a direct call of ActivarBroadcastBossMuerto,
        // while OnAfterBoss is still raised here.
        if(activarBossMuertoBroadcastAutomatico)
        {
            ActivarBroadcastBossMuerto();
        }

        if(OnAfterBoss != null)
        {
            OnAfterBoss();
        }
    }

    public void ActivarBroadcastBossMuerto()
    {
        if (OnBossDeath != null)
        {
            OnBossDeath();
        }
    }

    public Boss GetActiveBoss()
    {
        return activeBoss;
    }

    public void PrepararLanzamientoNuevoBoss()
    {
        // Guarded so that repeated calls within one area notify both controllers only once.
        if (!bossIsGoingToBeReleased)
        {
            enemyController.SiguienteSpawnBoss();
            specialAttackController.SiguienteSpawnBoss();
            bossIsGoingToBeReleased = true;
        }
    }

    public void SetBoss(int bossIndex)
    {
        if(bossIndex == BOSS_RANDOM)
        {
            // Integer Range excludes the upper bound, giving 0 to 4, one value per concrete
            // BossType.
            bossInUse = UnityEngine.Random.Range(0, 5);
            // A Destroyer roll while it is locked re-rolls by recursion until another type comes
            // up.
            if (!unlockController.IsDestroyerBossUnlocked() && bossInUse == (int)BossType.DESTROYER)
            {
                SetBoss(BOSS_RANDOM);
            }
        }
        else
        {
            bossInUse = bossIndex;
        }

    }

    public void SetBoss(BossType type)
    {
        SetBoss((int)type);
    }

    public void IntentarLanzarNuevoBoss()
    {
        contToSpawnBoss++;
        // Both enemyController and specialAttackController raise OnBossReadyToSpawn, so the second
        // signal in an area passes this test, and in the tutorial the first does. The counter is
        // not reset here, so further signals in the same area pass as well.
        if (contToSpawnBoss >= 2 || modeController.modo == ModeController.MODO_TUTORIAL)
        {
            // OnBeforeBoss fires whether or not release is automatic; with it off, no warning is
            // started here.
            if(bossReleaseAutomatico)
            {
                NuevoBoss();
            }

            if(OnBeforeBoss != null)
            {
                OnBeforeBoss();
            }
        }
    }

    public void NuevoBoss()
    {
        bossAlertAS.Play();
        warningGO.SetActive(true);
        isWarningActive = true;
        // Example: timeSinceLevelLoad 42 with the default 3000 ms gives a deadline of 45.
        nextTimeDesactivateWarning = Time.timeSinceLevelLoad + msTimeWarningActive / 1000;
    }

    [ContextMenu("Test boss")]
    public void SpawnearBoss()
    {
        Boss bossComponent = null;
        // bossInUse must hold one of the five indices here, because every line after the switch
        // dereferences bossComponent.
        switch (bossInUse)
        {
            case (int)BossType.BIG_BOSS:
                // The ship model is instantiated as a child of the spawned clone, so the prefab
                // keeps no model between spawns.
                GameObject bossShip = upgradeController.GetBigBosstShip();

                bossComponent = Instantiate(firstBossPrefab,
                    new Vector3(0, 0, 50), firstBossPrefab.transform.rotation)
                .GetComponent<Boss>();
                Instantiate(bossShip, bossComponent.transform);
                // The cast needs this prefab's Boss component to be a BigBoss, and the projectile
                // it gets, like the Cowboy's, must be a StalkerProjectile.
                BigBoss bigBoss = (BigBoss)bossComponent;
                bigBoss.projectil = (StalkerProjectile)enemyController.enemyProjectileFx;
                break;

            case (int)BossType.EXECUTIONER:
                GameObject bossShip2 = upgradeController.GetExecutionerShip();

                bossComponent = Instantiate(secondBossPrefab,
                    new Vector3(0, 0, 50), secondBossPrefab.transform.rotation)
                    .GetComponent<Boss>();
                Instantiate(bossShip2, bossComponent.transform);
                break;
            case (int)BossType.REAPER:
                GameObject bossShip3 = upgradeController.GetReaperShip();

                bossComponent = Instantiate(reaperPrefab,
                    new Vector3(0, 0, 50), reaperPrefab.transform.rotation)
                    .GetComponent<Boss>();
                Instantiate(bossShip3, bossComponent.transform);
                break;
            case (int)BossType.COWBOY:
                GameObject bossShip4 = upgradeController.GetCowBoyShip();

                bossComponent = Instantiate(cowboyPrefab,
                    new Vector3(0, 0, 50), cowboyPrefab.transform.rotation)
                    .GetComponent<Boss>();
                Instantiate(bossShip4, bossComponent.transform);

                Cowboy cowboy = (Cowboy)bossComponent;
                cowboy.projectil = (StalkerProjectile)enemyController.enemyProjectileFx;

                break;
            case (int)BossType.DESTROYER:
                GameObject bossShip5 = upgradeController.GetDestroyerShip();

                bossComponent = Instantiate(destroyerPrefab,
                    new Vector3(0, 0, 50), destroyerPrefab.transform.rotation)
                    .GetComponent<Boss>();
                Instantiate(bossShip5, bossComponent.transform);
                break;
        }
        bossComponent.OnDamageTakenWithDamage += BossDamageTaken;
        bossComponent.SetEnemyLevel(enemyController.GetEnemeyLevel());

        // Computed before the AumentarHp calls: each extra living ship adds one scaled starting
        // health, e.g. 3 ships, 1000 health and multiplier 0.6 give 2 × 1000 × 0.6 = 1200.
        float porcentajeAdicionalVida = (playerController.navesVivas - 1) * bossComponent.startingHealth * difficultyController.GetStartEasyMultipler();
        bossComponent.AumentarHp(difficultyController.GetBossHpDifficultBalance());
        // startingHealth is read when this line runs, after the difficulty increase. While the
        // multiplier is below 1 the amount is negative and trims health, e.g. 1000 × 0.6 − 1000 =
        // −400.
        bossComponent.AumentarHp(bossComponent.startingHealth*difficultyController.GetStartEasyMultipler() - bossComponent.startingHealth);
        // The tutorial skips the extra-ship bonus but keeps the other two adjustments.
        if (modeController.modo != ModeController.MODO_TUTORIAL)
        {
            bossComponent.AumentarHp(porcentajeAdicionalVida);
        }

        Debug.Log("Total " + bossComponent.startingHealth);

        // BossDamageTaken subtracts from this slider, so its range must be set from the health
        // after all increases.
        bossHpSlider.maxValue = bossComponent.startingHealth;
        bossHpSlider.value = bossComponent.startingHealth;

        bossComponent.gameController = gameController;
        bossNameTxt.text = bossComponent.nombre;
        bossNameProTxt.text = bossComponent.nombre;

        bossComponent.deadFX = bossDeadFX;

        bossCamera.LookAt = bossComponent.transform;

        // Subscribers run before activeBoss is updated, so GetActiveBoss still returns the
        // previous boss inside this callback.
        if(OnBossSpawned != null)
        {
            OnBossSpawned(bossComponent);
        }
        activeBoss = bossComponent;
        StartCoroutine(SpawnBossAnimation());
    }

    public void BossDamageTaken(float damageReceived)
    {
        bossHpSlider.value -= damageReceived;
    }

    private IEnumerator SpawnBossAnimation()
    {
        // Time is frozen for the intro, but the loop still advances each frame because yield
        // return null does not depend on timeScale.
        Time.timeScale = 0;
        bossDirector.Play();
        gameController.ActivarCambioDeCamara();
        bool salir = false;
        while(salir == false)
        {
            // The loop ends only when the director's graph is no longer valid, which is taken here
            // as the end of the timeline.
            if(!bossDirector.playableGraph.IsValid())
            {
                salir = true;
            }
            yield return null;
        } 

        // Time, camera and health bar are restored only after the intro, so the slider stays
        // hidden while it plays.
        gameController.PutTimeScaleTo1();
        gameController.CambioDeCamaraAcabado();
        bossHpSlider.gameObject.SetActive(true);
    }
}
