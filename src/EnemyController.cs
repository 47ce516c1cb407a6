/*
 * Spawns and tracks enemy rounds, special-attack bursts and the handoff to the boss. Update starts
 * a round when the wave timer expires or when the previous round has fully spawned and every
 * tracked enemy is gone. SpawnWaveChooser then picks a weighted random round type and runs a
 * spawner coroutine. Each spawner ends by calling PrepararSiguienteRonda and RondaGenerada, which
 * re-arm Update. Every enemy goes through InstantiateEnemy, which registers it in
 * listaEnemigosActivos and hooks its death and disappear events. That shared list decides when
 * rounds end, which enemy is closest and when CheckBossSpawn raises OnBossReadyToSpawn.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemyController : MonoBehaviour {

    public GameObject marker;
    public GameAudio gameAudio;
    public PathMaker[] paths;
    public UnlockController unlockController;
    public DifficultyController difficultyController;
    public PlayerController playerController;
    public ModeController modeController;
    public UpgradeController upgradeController;
    public AdvanceController areaController;
    public GameObject spaceVIgilPrefab;
    public GameObject suicidePrefab;
    public GameObject disruptorPrefab;
    public GameObject patrolPrefab;
    public GameObject asteroidPrefab;
    public GameObject stalkerPrefab;
    public GameObject launcherMiniBossPrefab;
    public GameController gameController;
    public AudioSource enemyDeathFXAS;

    /// <summary>
    /// Timing fields are in milliseconds and are divided by 1000 before being passed to
    /// WaitForSeconds or compared with Time.timeSinceLevelLoad.
    /// </summary>
    public float msBetweenWaves =2000;
    public float msBetweenInWavesEnemies = 750;

    public float msBetweenInvadersEnemies = 500;
    public float msBetweenAsteroidEnemies = 400;
    public float msBetweenAsteroidsAndNextRound = 8000;
    public int totaEnemiesInWave = 8;
    public int totalInvaders=12;
    public int totalAsteroids=50;
    /// <summary>
    /// The sa-prefixed values are read only by SpawnearSpecialAttacksEnemies; saTotalEnemiesInWave
    /// is not read in this class.
    /// </summary>
    public float saMsBetweenInvader=200;
    public float saMsBetweenAsteroiuds=100;
    public int saTotalEnemiesInWave = 16;
    public int saTotalInnvaders = 24;
    public int saTotalAsteroids = 80;

    public BossController bossController;
    public Action OnBossReadyToSpawn;
    /// <summary>
    /// Compared with Time.timeSinceLevelLoad; starting at 0 with generarRonda at 1 lets the first
    /// round start as soon as spawning is enabled.
    /// </summary>
    private float nextTimeWaveSpawn;
    private List<GenericEnemy> listaEnemigosActivos=new List<GenericEnemy>();
    private Boss bossActive;

    private DropController dropController;
    private UltimateController ultimateController;

    [HideInInspector]
    public bool spawnRoundsOfEnemies = false;
    [HideInInspector]
    public bool bossReadyToSpawn = false;
    private bool rondaGenerada = false; //quiere decir que ya se han spawneado todos los enemigos en ronda, si el listado esta vacio es que todos los de la ronda han sido asesinados
    private bool rondaTutorialGenerada = false;
    /// <summary>
    /// Acts as a 1/0 flag: PrepararSiguienteRonda sets it to 1 and Update clears it when a round
    /// starts, so the timer fires only once per round.
    /// </summary>
    private int generarRonda = 1;
    private int enemyLevel = 1;
    private int spawnLevel = 1;
    private bool isInSpecialAttack;

    private int powerUpsRecogidos = 0;

    private GameObject currentDeadFX;
    private GameObject currentBulletImpactFX;

    /// <summary>
    /// Starts at -2 so the first chosen index never counts as a repeat.
    /// </summary>
    int lasRoundIndex = -2;
    /// <summary>
    /// Counts consecutive repeats of the same round type; asteroid and mini-boss rounds add an
    /// extra increment in SpawnWaveChooser.
    /// </summary>
    int contVeces = 0;
    /// <summary>
    /// Disruptor counter for SpawnInvaderEnemy; a disruptor is forced once it reaches 7.
    /// </summary>
    int contDisruptor = 0;

    [HideInInspector]
    public BaseProjectile enemyProjectileFx;
    /// <summary>
    /// Read from DifficultyController; scales enemy counts up and spawn delays down, so values
    /// below 1 give fewer, slower spawns.
    /// </summary>
    private float startEasyMultiplier = 1;

    /// <summary>
    /// Only asteroid, mini-boss and invader rounds store their coroutine here; patrol rounds are
    /// started without it.
    /// </summary>
    private Coroutine lastCourutineSpawner;

    bool firtTimeEnemyAppearAtLevel11 = true;

    private Coroutine specialAttackCourutine;
    private Coroutine specialAttackCourutineNested;
    /// <summary>
    /// Set while a boss check is waiting, so StopSpecialAttackSpawnEnenemies can restart
    /// CheckBossSpawn after StopAllCoroutines.
    /// </summary>
    private bool bossCheckPendiente = false;

    private int contEnemiesSpawned = 0;

    /// <summary>
    /// The event subscriptions and the upgraded models and projectiles have to be in place before
    /// any enemy spawns, because InstantiateEnemy copies the templates and reads these cached
    /// effects.
    /// </summary>
    void Start () {
        enemyLevel = difficultyController.GetDifficultyLevel();
        this.startEasyMultiplier = difficultyController.GetStartEasyMultipler();
        areaController.OnNewArea += NuevaArea;
        bossController.OnBossSpawned += OnBossSpawned;
        listaEnemigosActivos = new List<GenericEnemy>();
        dropController = FindObjectOfType<DropController>();
        ultimateController = FindObjectOfType<UltimateController>();
        currentDeadFX = upgradeController.GetEnemyFxDeathEffect();
        enemyProjectileFx = upgradeController.GetEnemyProjectile();
        this.currentBulletImpactFX= upgradeController.GetEnemyFxShotImpact();

        PonerModelosUpgrades();
        PonerProjectilesUpgrades();
        this.contEnemiesSpawned = 0;
    }
    private void Update()
    {
        if (spawnRoundsOfEnemies && !bossReadyToSpawn && !isInSpecialAttack)
        {
            // A round starts either on the timer or as soon as a fully spawned round has been
            // cleared. SpawnWaveChooser resets rondaGenerada, and generarRonda is zeroed, so
            // neither condition fires again on the next frame.
            if ((Time.timeSinceLevelLoad > nextTimeWaveSpawn && generarRonda == 1) || ((listaEnemigosActivos.Count == 0 && rondaGenerada)))
            {
                generarRonda = 0;
                // On an early clear, the running spawner may still be waiting (a mini-boss round
                // waits 20 s after RondaGenerada). Stopping it keeps its late
                // PrepararSiguienteRonda from re-arming the timer during the new round.
                if (listaEnemigosActivos.Count == 0 && rondaGenerada && this.lastCourutineSpawner!=null)
                {
                    StopCoroutine(this.lastCourutineSpawner);
                    this.lastCourutineSpawner = null;
                }
                SpawnWaveChooser();
            }
        }
    }

    public int GetEnemeiesSpawned()
    {
        return this.contEnemiesSpawned;
    }

    public void SetSpawnEnemies(bool willSpawn) {
        spawnRoundsOfEnemies = willSpawn;
    }

    public int GetEnemeyLevel()
    {
        return this.enemyLevel;
    }

    void PonerProjectilesUpgrades()
    {
        // Changes the shared stalker template, so every stalker spawned later inherits this audio
        // controller and projectile.
        Stalker sk = stalkerPrefab.GetComponent<Stalker>();

        sk.SetGameAudioController(this.gameAudio);
        
        // The cast throws if the upgrade projectile is not a StalkerProjectile. This same
        // projectile object is also handed to disruptors, patrols and the mini-boss, so its
        // impactFX is shared by all of them.
        sk.projectile = (StalkerProjectile)this.enemyProjectileFx;
        sk.projectile.impactFX = this.currentBulletImpactFX;
    }
    /// <summary>
    /// Each upgraded model is instantiated as a child of the matching enemy template, so copies
    /// made by InstantiateEnemy include it. Patrol models are not set here; SpawnearPatrol picks
    /// one per wave.
    /// </summary>
    void PonerModelosUpgrades()
    {
        //Space Vigil
        GameObject svObjectUpgraded = upgradeController.GetSpaceVigiltShip();
        Instantiate(svObjectUpgraded, spaceVIgilPrefab.transform);
        //Disruptor
        GameObject disruptorObjectUpgraded = upgradeController.GetDisruptorShip();
        Instantiate(disruptorObjectUpgraded, disruptorPrefab.transform);
        //Asteroid
        GameObject asteroideObjectUpgraded = upgradeController.GetAsteroideGamePlay();
        Instantiate(asteroideObjectUpgraded, asteroidPrefab.transform);
        //Stalker
        GameObject stalkerObjectUpgraded = upgradeController.GetStalkerShip();
        Instantiate(stalkerObjectUpgraded, stalkerPrefab.transform);
        //Suicide
        GameObject suicideObjectUpgraded = upgradeController.GetSuicideShip();
        Instantiate(suicideObjectUpgraded, suicidePrefab.transform);
        //LanzaMisilesMiniBoss
        GameObject lanzaMisilesObjectUpgraded = upgradeController.GetMiniBossLauncherShip();
        Instantiate(lanzaMisilesObjectUpgraded, launcherMiniBossPrefab.transform);

    }


    #region Funciones de generacion de rondas predecidas y SpawnEnemy
    /// <summary>
    /// Entering an area raises every later enemy's level by 5 and resumes rounds, which also clears
    /// any pending boss state in Update's gate.
    /// </summary>
    public void NuevaArea()
    {
        this.enemyLevel += 5;
        this.spawnRoundsOfEnemies = true;
        this.bossReadyToSpawn = false;
    }
    /// <summary>
    /// spawnLevel rises by 1 per pickup, but enemyLevel rises faster as pickups add up: pickups 1–9
    /// add 1, pickups 10–14 add 2, and pickup 15 onward adds 3.
    /// </summary>
    public void PowerUpRecogido()
    {
        enemyLevel++;
        spawnLevel++;
        powerUpsRecogidos++;
        if (powerUpsRecogidos >= 10)
        {
            enemyLevel++;
        }
        if (powerUpsRecogidos >= 15)
        {
            enemyLevel++;
        }
    }

    /// <summary>
    /// Returns a snapshot array, so callers can iterate while enemies are removed from the live
    /// list.
    /// </summary>
    public GenericEnemy[] GetAllEnemies()
    {
        return listaEnemigosActivos.ToArray();
    }

    public bool IsTutorialRoundGeneratedAndEnemiesDead() {
        if (listaEnemigosActivos.Count == 0 && rondaTutorialGenerada)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Does a linear scan starting from 99999, so it returns null when there are no enemies and no
    /// boss. The boss is checked last and wins only when it is strictly closer than the nearest
    /// listed enemy.
    /// </summary>
    public GenericEnemy GetCloserEnemy(Vector3 posicion)
    {
        GenericEnemy[] totalEnemies = GetAllEnemies();
        
        float distance = 99999;
        GenericEnemy closest = null;
      
        foreach (GenericEnemy e in totalEnemies) {            
            float enemyDistance = Vector3.Distance(e.transform.position, posicion);

            if (enemyDistance < distance)
            {
                distance = enemyDistance;
                closest = e;
            }
        }
        if (this.bossActive != null) {
            float bossDistance= Vector3.Distance(this.bossActive.transform.position, posicion);
            if (bossDistance < distance)
            {
                distance = bossDistance;
                closest = this.bossActive;
            }
        }


        return closest;
    }
    #endregion

    #region ToBOSSFunctions
    /// <summary>
    /// Raises the boss event at once, without waiting for enemies to be cleared.
    /// </summary>
    public void TutorialLlamarBoss()
    {
        if (OnBossReadyToSpawn != null)
            OnBossReadyToSpawn();
    }
    /// <summary>
    /// Stops new rounds, but a spawner that is already running keeps going. CheckBossSpawn waits
    /// until that round has called RondaGenerada and every tracked enemy is gone.
    /// </summary>
    public void SiguienteSpawnBoss()
    {
        spawnRoundsOfEnemies = false;
        bossReadyToSpawn = true;
        bossCheckPendiente = true;
        StartCoroutine(CheckBossSpawn());
    }
    #endregion

    #region Funciones de Generacion de Rondas
    /// <summary>
    /// Draws an integer from 0 to 100 inclusive, which gives 101 outcomes: 90–100 (11) gives
    /// asteroids (2), 70–89 (20) gives mini-boss (3), 40–69 (30) gives patrols (0), and 0–39 (40)
    /// gives invaders (1). A locked asteroid roll is redrawn recursively. The level-11 override
    /// runs after that check, and only on its first call.
    /// </summary>
    int GetWaveIndex()
    {
        int waveIndex = -1;
        int chosedLevelIndex = UnityEngine.Random.Range(0,101);
        if(chosedLevelIndex >= 90)
        {
            waveIndex=2;
        }else if(chosedLevelIndex >= 70)
        {
            waveIndex = 3;
        }
        else if (chosedLevelIndex >= 40)
        {
            waveIndex = 0;
        }
        else
        {
            waveIndex= 1;
        }
        bool unlockAsteroids = unlockController.IsAsteroidsUnlocked();
        if (unlockAsteroids==false && waveIndex == 2)
        {
            return this.GetWaveIndex();
        }

        if (gameController.GetLevelActual() == 11 && firtTimeEnemyAppearAtLevel11) {
            waveIndex = 2;
            firtTimeEnemyAppearAtLevel11 = false;
        }

        return waveIndex;

    }
    /// <summary>
    /// Example: an invader round with contVeces at 0, followed by invaders again, sets contVeces to
    /// 1 and runs. A third pick of invaders reaches 2 and forces redraws until a different type
    /// comes up. Asteroid and mini-boss rounds add 1 themselves, so a single repeat already reaches
    /// 2, and those rounds never run twice in a row.
    /// </summary>
    public void SpawnWaveChooser()
    {
        this.rondaGenerada = false;
        int waveIndex = GetWaveIndex();
        if (waveIndex == this.lasRoundIndex) {            
            this.contVeces++;
            if (this.contVeces >= 2) {                
                bool exitChooser = false;
                while (exitChooser == false)
                {
                    waveIndex = this.GetWaveIndex();
                    if (waveIndex != this.lasRoundIndex)
                    {
                        exitChooser = true;                        
                        this.contVeces = 0;
                    }
                }
            }
        } else {
            this.contVeces = 0;
        }
        this.lasRoundIndex = waveIndex;

        switch (waveIndex)
        {
            case 0:
                StartCoroutine(SpawnearWavePatrols());
                break;
            case 1:
                SpawnearInvaders();
                break;
            case 2:
                this.contVeces++;
                SpawnearAsteroides();
                break;
            case 3:
                this.contVeces++;
                SpawnearMiniBoss();
                break;
        }
    }
    #endregion

    #region SpecialAttack
    /// <summary>
    /// isInSpecialAttack blocks Update's round spawning until DesactivarSpecialAttack clears it.
    /// </summary>
    public void ActivarSpecialAttack()
    {
        this.isInSpecialAttack = true;
        this.specialAttackCourutine=StartCoroutine(SpawnearSpecialAttacksEnemies());
    }
    /// <summary>
    /// Only the most recent nested patrol coroutine is held in specialAttackCourutineNested;
    /// earlier ones are stopped by StopAllCoroutines.
    /// </summary>
    public void StopSpecialAttackSpawnEnenemies()
    {
        if (this.specialAttackCourutine != null) { 
            StopCoroutine(this.specialAttackCourutine);
        }
        if (this.specialAttackCourutineNested != null)
        {
            StopCoroutine(this.specialAttackCourutineNested);
        }
     
        // StopAllCoroutines also stops every other coroutine on this component, including
        // regular-round spawners, the patrol marker blinker and CheckBossSpawn; a pending boss
        // check is started again, with the stopped round counted as spawned.
        StopAllCoroutines();
        if (bossCheckPendiente)
        {
            RondaGenerada();
            StartCoroutine(CheckBossSpawn());
        }
    }
    /// <summary>
    /// Schedules the next regular round msBetweenWaves later (2000 ms gives 2 s). It hides the
    /// marker because a stopped EncenderMarcador can leave it visible.
    /// </summary>
    public void DesactivarSpecialAttack()
    {
        this.isInSpecialAttack = false;
        PrepararSiguienteRonda();
        marker.SetActive(false);
    }
    /// <summary>
    /// Loops until the coroutine is stopped. The inner loop always draws at least once, since both
    /// indices start at -1. It rejects the previous type, and it rejects a mini-boss once one has
    /// spawned.
    /// </summary>
    IEnumerator SpawnearSpecialAttacksEnemies()
    {
        bool salir = false;
        int lastRoundIndex = -1;
        int roundIndex = -1;
        int minibossSpawned = 0;
        while (salir == false) {
        
            while (roundIndex == lastRoundIndex || (minibossSpawned >= 1 && roundIndex == 3))
            {
                roundIndex = this.GetWaveIndex();

            }

            switch (roundIndex)
            {
                case 0:
                    // The patrol coroutine runs alongside this one; only a 3 s pause separates it
                    // from the next burst.
                    int indexPath = UnityEngine.Random.Range(0, paths.Length);
                    specialAttackCourutineNested=StartCoroutine(SpawnearPatrol(indexPath));
                    yield return new WaitForSeconds(3);
                    break;
                case 1:
                    // Example: 200 ms with multiplier 1 gives 0.2 s, so 24 invaders take about 4.8
                    // s; 80 asteroids at 0.1 s take about 8 s.
                    float realSaMsBetweenInvader = (saMsBetweenInvader/1000)/this.startEasyMultiplier;
                    for (int i = 0; i < this.saTotalInnvaders; i++)
                    {
                        SpawnInvaderEnemy();
                        yield return new WaitForSeconds(realSaMsBetweenInvader);
                    }

                    break;
                case 2:
                    float realSaMsBetweenAsteroid = (saMsBetweenAsteroiuds / 1000) / this.startEasyMultiplier;
                    for (int i = 0; i < this.saTotalAsteroids; i++)
                    {
                        SpawnAsteroid();
                        yield return new WaitForSeconds(realSaMsBetweenAsteroid);
                    }
                    break;
                case 3:
                    this.SpawnMiniBoss();
                    minibossSpawned++;
                    break;
            }          
            lastRoundIndex = roundIndex;
            yield return new WaitForSeconds(1);
        }
    }
    #endregion

    #region Spawners
    /// <summary>
    /// Starts the asteroid coroutine and records it in lastCourutineSpawner, the same as
    /// SpawnearAsteroides.
    /// </summary>
    public void SpawnearRawWavePatrols() {
        this.lastCourutineSpawner= StartCoroutine(SpawnearAsteroidsCourutine());
    }
    public void SpawnearAsteroides()
    {
        this.lastCourutineSpawner= StartCoroutine(SpawnearAsteroidsCourutine());
    }
    public void SpawnearMiniBoss()
    {
        this.lastCourutineSpawner = StartCoroutine(SpawnearMiniBossCourutine());
    }
    public void SpawnearInvaders()
    {
        // Cleared before spawning, so IsTutorialRoundGeneratedAndEnemiesDead returns false while
        // the invaders are still coming in.
        this.rondaTutorialGenerada = false;
        this.lastCourutineSpawner =StartCoroutine(SpawnearInvadersCourutine());
    }

    /// <summary>
    /// ContextMenu exposes this in the Unity inspector's component menu; the stalker always spawns
    /// at (0, 0, 40).
    /// </summary>
    [ContextMenu("TestStalker")]
    public void SpawnearStalker()
    {
        Vector3 pos = new Vector3(0, 0, 40);
        GameObject enemyObj= InstantiateEnemy(stalkerPrefab, pos);
        Stalker enemy = enemyObj.GetComponent<Stalker>();
        enemy.SetGameAudioController(this.gameAudio);

    }
    /// <summary>
    /// Not stored and never calls RondaGenerada, so it does not affect round completion.
    /// </summary>
    public void SpawnSimplePatrol()
    {
        int indexPath = UnityEngine.Random.Range(0, paths.Length);
        StartCoroutine(SpawnearPatrol(indexPath));
    }
    public void SpawnAsteroid()
    {
        // The integer Random.Range overload excludes the upper bound, so x is a whole number from
        // -15 to 14.
        Vector3 pos = new Vector3(UnityEngine.Random.Range(-15, 15), 0f, 35.5f);
        
        InstantiateEnemy(asteroidPrefab, pos, UnityEngine.Random.rotation);
    }

    [ContextMenu("TestMiniBoss")] 
    public void SpawnMiniBoss()
    {
        Vector3 pos = new Vector3(0, 0, 38);
        GameObject enemyObj= InstantiateEnemy(launcherMiniBossPrefab,pos);
        Launcher enemy=enemyObj.GetComponent<Launcher>();
        // Adds one starting health per extra live ship: with navesVivas 3 and startingHealth 100,
        // AumentarHp gets 200; with one ship it gets 0.
        float startHealth = ((playerController.navesVivas - 1) * enemy.startingHealth);
        enemy.AumentarHp(startHealth);
        enemy.enemyController = this;
        enemy.spaceVigilPrefab = this.spaceVIgilPrefab;
        enemy.projectile = (StalkerProjectile)this.enemyProjectileFx;
    }

    public void SpawnInvaderEnemy()
    {
        Vector3 pos = new Vector3(UnityEngine.Random.Range(-15, 15), 0f, 40f);
        // Integer range, so only 0 (space vigil) or 1 (suicide) is drawn; disruptors come only
        // from the counter.
        int indexEnemy = UnityEngine.Random.Range(0,2);
        // After a forced disruptor the counter resets to 0 and is incremented to 1. It reaches 7
        // again after six more spawns, which gives one disruptor every seventh spawn.
        if (this.contDisruptor >= 7) {
            indexEnemy = 2;
            this.contDisruptor = 0;

        }
        switch (indexEnemy) {
            case 0:

                InstantiateEnemy(spaceVIgilPrefab, pos);
                break;
            case 1:
                GameObject suicideGO=InstantiateEnemy(suicidePrefab, pos);
                Suicide suicideEnemy = suicideGO.GetComponent<Suicide>();
                suicideEnemy.SetPlayerController(this.playerController);
                break;
            case 2:
                GameObject disruptorGO = InstantiateEnemy(disruptorPrefab, pos);
                Disruptor disruptor= disruptorGO.GetComponent<Disruptor>();
                disruptor.SetGameAudioController(this.gameAudio);
                disruptor.projectile = (StalkerProjectile)this.enemyProjectileFx;
                disruptor.projectile.impactFX = this.currentBulletImpactFX;
                break;
        }
        this.contDisruptor++;
       
    }

    public void SpawnearRandomSpaceVigil()
    {
        Vector3 pos = new Vector3(UnityEngine.Random.Range(-15, 15), 0f, 40f);
        this.SpawnearSingleSpaceVigil(pos);
    }

    public void SpawnearSingleSpaceVigil(Vector3 position)
    {
        InstantiateEnemy(spaceVIgilPrefab, position);
    }

    /// <summary>
    /// Places 15 asteroids 2.3 apart along z 33.5, from x -16 to x 16.2 (-16 + 14 × 2.3).
    /// </summary>
    public void SpawnearLineaAsteroides()
    {  
        Vector3 posInicio = new Vector3(-16, 0f, 33.5f);
        for (int i = 0; i < 15; i++)
        {              
            InstantiateEnemy(asteroidPrefab, posInicio,UnityEngine.Random.rotation);
            posInicio.x = posInicio.x + 2.3f;
        }
    }
    
  
    #endregion

    #region ListenersSpawnedObjects
    void OnBossSpawned(Boss boss)
    {
        this.bossActive = boss;
    }

    /// <summary>
    /// The prefab must carry an Enemy component. Every spawn path goes through here, which keeps
    /// listaEnemigosActivos and contEnemiesSpawned in step with the death and disappear handlers
    /// that remove entries.
    /// </summary>
    public GameObject InstantiateEnemy(GameObject prefab, Vector3 position, Quaternion rotacion)
    {
        GameObject instantiate = Instantiate(prefab, position, rotacion);
        Enemy enemy = instantiate.GetComponent<Enemy>();

        enemy.SetEasyMode(this.startEasyMultiplier);
        enemy.deadFX = this.currentDeadFX;
        enemy.SetEnemyLevel(this.enemyLevel);
        enemy.gameController = this.gameController;
        enemy.OnDeath += OnEnemyDeath;
        enemy.OnDissapear += OnEnemyDissapear;
        listaEnemigosActivos.Add(enemy);
        this.contEnemiesSpawned++;

        return instantiate;
    }
    public GameObject InstantiateEnemy(GameObject prefab, Vector3 position)
    {
        return InstantiateEnemy(prefab, position, prefab.transform.rotation);
    }


    public void OnEnemyDissapear(Enemy dissapeared) {
        OnEnemyRemove(dissapeared);
    }
    /// <summary>
    /// Pitch is randomised between 0.75 and 1.25 for each kill. The enemy leaves the active list
    /// before the drop check, and the drop uses the dead enemy's position.
    /// </summary>
    public void OnEnemyDeath(GameObject enemigoMuerto)
    {
        //Sonido de muerte del enemigo
        this.enemyDeathFXAS.pitch = UnityEngine.Random.Range(0.75f, 1.25f);
        this.enemyDeathFXAS.Play();

        //aumento de la ultimates
        ultimateController.AumentarUltimate(10);
        OnEnemyRemove(enemigoMuerto.GetComponent<Enemy>());

        dropController.CheckAndSpawnDrop(enemigoMuerto.transform.position);
    }
    public void OnEnemyRemove(Enemy enemigo)
    {
        listaEnemigosActivos.Remove(enemigo);
    }
    #endregion

    #region CourutinesAndAuxFunction
    /// <summary>
    /// Polls once per frame until the round has fully spawned and the list is empty, then clears
    /// bossCheckPendiente and raises the event once.
    /// </summary>
    IEnumerator CheckBossSpawn()
    {
        bool acabado = false;
        while (acabado == false)
        {
            if (listaEnemigosActivos.Count == 0 && rondaGenerada == true)
            {
                acabado = true;
                bossCheckPendiente = false;
                if (OnBossReadyToSpawn != null)
                    OnBossReadyToSpawn();
            }
            yield return null;
        }

    }

    /// <summary>
    /// Arms Update's timer msBetweenWaves later. When RondaGenerada is set at the same time, Update
    /// can also start earlier if the list is already empty.
    /// </summary>
    private void PrepararSiguienteRonda() {
        nextTimeWaveSpawn = Time.timeSinceLevelLoad + (msBetweenWaves / 1000);
        generarRonda = 1;
    }
    private void RondaGenerada() { rondaGenerada = true; }


    /// <summary>
    /// Activates the marker, then toggles it five times at 0.65 s intervals (about 3.25 s in all):
    /// off, on, off, on, off. It ends hidden when it runs to completion.
    /// </summary>
    IEnumerator EncenderMarcador(Vector3 posicion) {
        marker.transform.position = posicion;
        marker.SetActive(true);
        for (int i = 0; i < 5; i++)
        {
            marker.SetActive(!marker.activeInHierarchy);
            yield return new WaitForSeconds(0.65f);
        }
    }
    /// <summary>
    /// Marks the round as generated right after spawning, so clearing the mini-boss early lets
    /// Update start the next round and stop this wait.
    /// </summary>
    IEnumerator SpawnearMiniBossCourutine() {

        SpawnMiniBoss();
        RondaGenerada();
        yield return new WaitForSeconds(20);
        this.PrepararSiguienteRonda();
    }
    /// <summary>
    /// With the defaults, 50 asteroids 0.4 s apart take 20 s, followed by an 8 s pause. Unlike the
    /// special-attack version, these delays ignore startEasyMultiplier.
    /// </summary>
    IEnumerator SpawnearAsteroidsCourutine() {
        for (int i = 0; i < totalAsteroids; i++)
        {
            SpawnAsteroid();
            yield return new WaitForSeconds(msBetweenAsteroidEnemies / 1000);
        }
       
        yield return new WaitForSeconds(msBetweenAsteroidsAndNextRound / 1000);
       
        PrepararSiguienteRonda();
        RondaGenerada();
    }
    IEnumerator SpawnearInvadersCourutine(){
       
        // Starting at 5 puts the first disruptor early: with multiplier 1, spawns at counts 5 and
        // 6 raise it to 7, so the third spawn is a disruptor.
        contDisruptor = 5;
        float realTimeBetweenEnemeies = msBetweenInvadersEnemies / 1000;
        // Example: spawnLevel 3 gives 12 + 3 = 15; with multiplier 0.8 that rounds to 12 invaders,
        // spaced 0.5 / 0.8 = 0.625 s apart.
        int totalEnemigosASpawnear = totalInvaders + (this.spawnLevel);
        totalEnemigosASpawnear = Mathf.RoundToInt(totalEnemigosASpawnear*this.startEasyMultiplier);

        realTimeBetweenEnemeies = realTimeBetweenEnemeies/startEasyMultiplier;
        this.contDisruptor = Mathf.RoundToInt(this.contDisruptor*startEasyMultiplier);

        // In tutorial mode, exactly 10 invaders spawn. Starting at -550, the counter only reaches
        // -540, so it never hits 7 and no disruptor appears.
        if (modeController.modo == ModeController.MODO_TUTORIAL) {
            contDisruptor = -550;
            totalEnemigosASpawnear = 10;
        }
 
        for (int i = 0; i < totalEnemigosASpawnear; i++)
        {
            SpawnInvaderEnemy();
            yield return new WaitForSeconds(realTimeBetweenEnemeies);
        }
        
        PrepararSiguienteRonda();
        RondaGenerada();
        // Set after RondaGenerada so IsTutorialRoundGeneratedAndEnemiesDead can only be true
        // once every tutorial invader has spawned.
        rondaTutorialGenerada = true;
    }
    IEnumerator SpawnearPatrol(int indexPath)
    {
        // Example: multiplier 1 and spawnLevel 7 give 8 + 7 / 3 = 10 ships (integer division),
        // spaced 0.75 s apart. One random index among them is chosen to shoot.
        int totalEnemigosEnEstaWave=Mathf.RoundToInt(totaEnemiesInWave * this.startEasyMultiplier);
        int totalEnemeies = totalEnemigosEnEstaWave + (spawnLevel / 3);
        float timeBetweenEnemiesInThisWave = msBetweenInWavesEnemies / (this.startEasyMultiplier * 1000);
        int indexModel = UnityEngine.Random.Range(0,5);
        GameObject modeloPatrol = this.upgradeController.GetPatrolShip(indexModel);

        Vector3 offset = new Vector3(45, 0, 45);
        int shootIndex = UnityEngine.Random.Range(0, totalEnemeies);

        // The marker starts blinking at the path's marker position one second before the first
        // ship appears.
        StartCoroutine(EncenderMarcador(paths[indexPath].posicionMarcador));
        yield return new WaitForSeconds(1);
        

        for (int i = 0; i < totalEnemeies; i++)
        {
            // Each ship is created at the fixed offset (45, 0, 45) and gets the wave's chosen
            // model as a child; SetCollider receives the same model index.
            GameObject objeto = InstantiateEnemy(patrolPrefab, offset);            
            Instantiate(modeloPatrol, objeto.transform);

            PatrolEnemy enemy = objeto.GetComponent<PatrolEnemy>();
            enemy.SetCollider(indexModel);
            if (shootIndex == i) {
                enemy.projectile = (StalkerProjectile)this.enemyProjectileFx;
                enemy.projectile.impactFX = this.currentBulletImpactFX;
                enemy.gameAudio = this.gameAudio;
                enemy.PrepareToShoot();
            }
            enemy.pathMaker = paths[indexPath];
            enemy.pathMakerIndex = indexPath;
            enemy.enemyController = this;
            yield return new WaitForSeconds(timeBetweenEnemiesInThisWave);
        }
       
    }
    IEnumerator SpawnearWavePatrols()
    {
        // Picks 3–5 patrol slots and 1–3 stalker slots, plus one stalker slot for every 8
        // spawnLevel. Each pass of the outer loop redraws a type until that type still has slots
        // left.
        int numPatrol = UnityEngine.Random.Range(3, 6);
        int numBigEnemies = UnityEngine.Random.Range(1, 4) + (this.spawnLevel / 8);

        int totalEnemigos = numBigEnemies + numPatrol;
        for (int i = 0; i < totalEnemigos; i++)
        {            
            bool oleadaLanzada = false;
            while (oleadaLanzada==false)
            {
                int indexTipo = UnityEngine.Random.Range(0, 2);
            
                switch (indexTipo)
                {
                    case 0: //PatrolEnemy
                        if (numPatrol >= 1)
                        {
                            numPatrol--;
                            int indexPath = UnityEngine.Random.Range(0, paths.Length);
                            // Waits for the whole patrol to spawn. It then waits until the path's
                            // msToNextWave elapses, or until every tracked enemy is gone,
                            // whichever comes first.
                            yield return StartCoroutine(SpawnearPatrol(indexPath));
                            float nexttimeToSpawn = Time.timeSinceLevelLoad + (paths[indexPath].msToNextWave / 1000);
                            bool salir = false;
                            while (salir == false)
                            {
                                if ((Time.timeSinceLevelLoad >= nexttimeToSpawn) || (listaEnemigosActivos.Count == 0))
                                {
                                    salir = true;
                                }
                                yield return null;
                            }
                            oleadaLanzada = true;
                        }
                        break;
                    
                    case 1: //Stalker
                        if(numBigEnemies >= 1)
                        {
                            numBigEnemies--;
                            SpawnearStalker();
                            yield return new WaitForSeconds(3);
                            oleadaLanzada = true;
                        }                        
                        break;                    
                }
            }
        }
        // This coroutine is not stored in lastCourutineSpawner, so Update's early-clear stop does
        // not reach it. It schedules the next round only after its last slot.
        PrepararSiguienteRonda();
        RondaGenerada();
    }
    
    #endregion
}
