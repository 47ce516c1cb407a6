// The "Game" scene's prefabs, built in code: inactive templates under SceneKit.Prefabs() that the scripts
// instantiate. A list picked by an upgrade's selected level holds one template per level (up to the
// upgrade's maxLevel); the art is blank, so models and effects are plain objects.
using UnityEngine;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// Builds every template object that the Game scene's controllers copy at run time, and exposes the
/// templates as fields that GameScene.Build hands on to those controllers. The constructor first
/// stores the holder transform, which the instance helpers use as parent. It then fills the fields
/// in a fixed order: effects, backgrounds, ships, projectiles and models, then enemies, bosses,
/// drops, special attacks and modes. The order matters because later pieces point at earlier ones:
/// enemy shots take the first enemy impact effect, every Laser shares laserHitFx, and the Reaper
/// takes the first enemy shot. Arrays made through Levels hold level v at index v - 1.
/// </summary>
public class GamePrefabs
{
    /// <summary>The layer of enemies and bosses: what the player's lasers (Laser, SALaser) raycast for.</summary>
    public const int EnemyLayer = 8;

    /// <summary>
    /// The parent of every template the instance helpers create. It is read by Fx, Models,
    /// Projectile, Ship, Shield, Enemy and Drop, so it must be set before any of them runs.
    /// </summary>
    readonly Transform holder;

    // UpgradeController
    public GameObject[] falcot, beamer, bigShoots, energy, foxter, moonSide, shields;
    public GameObject[] spaceVigilModels, suicideModels, stalkerModels, disruptorModels, launcherModels, laserDroneModels;
    public GameObject[] patrol1Models, patrol2Models, patrol3Models, patrol4Models, patrol5Models, asteroidModels;
    public GameObject[] bigBossModels, executionerModels, reaperModels, cowboyModels, destroyerModels;
    /// <summary>
    /// enemyShots is typed as BaseProjectile but filled with StalkerProjectile components, which is
    /// what lets the Reaper cast its first entry.
    /// </summary>
    public BaseProjectile[] falcotShots, enemyShots;
    public GameObject[] foxterMissiles;
    public MoonShoot[] moonShots;
    public GameObject[] coinModels, specialAttackModels, powerUpModels, expModels;
    public Material[] backgrounds;
    public GameObject[] deathFx, allyShotImpactFx, allyMissileImpactFx, enemyShotImpactFx;
    public GameObject[] coinPickUpFx, expPickUpFx, powerPickUpFx, saPickUpFx, shieldHitFx, allyDeathFx, backgroundFx, hyperSpeedFx;
    // Laser (upgrade 12): the hit effects of every beam, player's and enemies'.
    GameObject[] laserHitFx;

    // EnemyController and BossController
    public GameObject spaceVigil, suicide, disruptor, patrol, asteroid, stalker, launcher;
    public GameObject bigBoss, executioner, reaper, cowboy, destroyer;

    // DropController
    public Drop coinDrop, specialAttackDrop, powerUpDrop, expCapsuleDrop;

    // SAGraphicUpgrade and the special attacks
    public GameObject[] bombModels, bombShipModels, bombExplosions, saShieldFx, saLaserHitFx, gunShipModels, gunShipImpactFx, julkModels;
    public BaseProjectile[] gunShipShots;
    /// <summary>
    /// Three empty slots, passed unchanged to SAGraphicUpgrade.laserMats by GameScene.
    /// </summary>
    public Material[] saLaserMats = new Material[3];
    public Bomb bomb;
    public GameObject bombTutorial, laserTutorial, gunShipTutorial, julkTutorial;

    // ModeController and HistoryManager
    public GameObject newAreasMode, historyMode, tutorialMode, storyTeller;

    public GamePrefabs(Transform holder)
    {
        // Must come first: every Fx and Models call below parents its object to this transform.
        this.holder = holder;

        // Effects first: the lasers and enemy shots below point at some of them.
        deathFx = Fxs("DeathFX", 3);
        allyShotImpactFx = Fxs("AllyShotImpactFX", 3);
        allyMissileImpactFx = Fxs("AllyMissileImpactFX", 3);
        // Built before the projectile loop, which gives each enemy shot the first of these
        // effects.
        enemyShotImpactFx = Fxs("EnemyShotImpactFX", 3);
        coinPickUpFx = Fxs("CoinPickUpFX", 3);
        expPickUpFx = Fxs("ExpPickUpFX", 3);
        powerPickUpFx = Fxs("PowerUpPickUpFX", 3);
        saPickUpFx = Fxs("SpecialAttackPickUpFX", 3);
        allyDeathFx = Fxs("AllyDeathFX", 3);
        hyperSpeedFx = Fxs("HyperSpeedFX", 3);
        // Four entries where most effect lists have three. The single array object is handed to
        // every Laser built later, so all beams share it.
        laserHitFx = Fxs("LaserHitFX", 4);
        // Built by hand rather than through Fxs because each level also needs a ShieldScale
        // component; the names still run ShieldHitFX1 to ShieldHitFX3.
        shieldHitFx = new GameObject[3];
        for (int i = 0; i < 3; i++)
        {
            // Shrinks and hides itself after each hit; PlayerShield toggles it to replay it.
            shieldHitFx[i] = Fx("ShieldHitFX" + (i + 1));
            shieldHitFx[i].AddComponent<ShieldScale>();
        }
        // Upgrade 35 is clamped to 4 entries; from level 5 BackgroundController tints their particles.
        backgroundFx = new GameObject[4];
        for (int i = 0; i < 4; i++)
        {
            // The ParticleSystem sits on a child named "Particles", not on the SpaceDustFX object
            // itself.
            backgroundFx[i] = Fx("SpaceDustFX" + (i + 1));
            Obj("Particles", backgroundFx[i].transform).AddComponent<ParticleSystem>();
        }
        backgrounds = Materials("Background", 8);

        // Ships (upgrade 0) and the shield (upgrade 16).
        falcot = Levels(3, v => Falcot("Falcot" + v));
        beamer = Levels(3, v => Beamer("Beamer" + v));
        bigShoots = Levels(3, v => BigShoots("BigShoots" + v));
        energy = Levels(3, v => Energy("Energy" + v));
        foxter = Levels(3, v => Foxter("Foxter" + v));
        moonSide = Levels(3, v => MoonSide("MoonSide" + v));
        shields = Levels(3, v => Shield("PlayerShield" + v));

        // Projectiles (upgrades 1 and 29).
        falcotShots = new BaseProjectile[3];
        enemyShots = new BaseProjectile[3];
        foxterMissiles = new GameObject[3];
        moonShots = new MoonShoot[3];
        // Each pass builds one of every projectile kind, so index i of all four arrays belongs to
        // level i + 1.
        for (int i = 0; i < 3; i++)
        {
            falcotShots[i] = Projectile<BaseProjectile>("FalcotShot" + (i + 1), 0.5f);
            falcotShots[i].timeToDestroy = 3f;
            var missile = Projectile<MissileProjectile>("FoxterMissile" + (i + 1), 0.5f);
            missile.timeToStart = 0.3f;
            // Only the GameObject is kept, unlike the other projectile arrays, because
            // UpgradeController's field for Foxter missiles takes GameObjects.
            foxterMissiles[i] = missile.gameObject;
            moonShots[i] = Projectile<MoonShoot>("MoonShot" + (i + 1), 0.5f);
            var enemyShot = Projectile<StalkerProjectile>("EnemyShot" + (i + 1), 0.5f);
            enemyShot.speed = 10f;
            enemyShot.timeToDestroy = 6f;
            // Every level of enemy shot uses the first impact effect, whatever the level of the
            // shot.
            enemyShot.impactFX = enemyShotImpactFx[0];
            enemyShots[i] = enemyShot;
        }

        // Enemy and boss models (upgrades 2, 5 and 11), placed under the enemy templates at run start.
        spaceVigilModels = Models("SpaceVigilModel", 3, true);
        suicideModels = Models("SuicideModel", 3);
        stalkerModels = Models("StalkerModel", 3);
        disruptorModels = Models("DisruptorModel", 3);
        launcherModels = Models("LauncherModel", 3);
        laserDroneModels = Models("LaserDroneModel", 3);
        patrol1Models = Models("Patrol1Model", 3);
        patrol2Models = Models("Patrol2Model", 3);
        patrol3Models = Models("Patrol3Model", 3);
        patrol4Models = Models("Patrol4Model", 3);
        patrol5Models = Models("Patrol5Model", 3);
        asteroidModels = Models("AsteroidModel", 3, true);
        bigBossModels = Models("BigBossModel", 3);
        executionerModels = Models("ExecutionerModel", 3);
        reaperModels = Models("ReaperModel", 3);
        cowboyModels = Models("CowboyModel", 3);
        destroyerModels = Models("DestroyerModel", 3);

        // These must follow the projectiles and effects: BuildBosses casts enemyShots[0] and
        // builds Lasers that take laserHitFx.
        BuildEnemies();
        BuildBosses();
        BuildDrops();
        BuildSpecialAttacks();
        // Runs last; the story teller it builds first is what the history mode is handed.
        BuildModes();
    }

    // ---- helpers ----

    static GameObject[] Levels(int count, System.Func<int, GameObject> make)
    {
        // For count 3, make receives 1, 2 and 3 and fills indexes 0, 1 and 2; a count of 0 gives
        // an empty array.
        var list = new GameObject[count];
        for (int i = 0; i < count; i++) list[i] = make(i + 1);
        return list;
    }

    /// <summary>
    /// Effects are plain empty objects under the holder; callers add components when a level needs
    /// one.
    /// </summary>
    GameObject Fx(string name) => Obj(name, holder);

    GameObject[] Fxs(string name, int count) => Levels(count, v => Fx(name + v));

    // A model with a renderer: Asteroid tints the material of the first MeshRenderer under it.
    GameObject[] Models(string name, int count, bool withRenderer = false)
        => Levels(count, v =>
        {
            var model = Obj(name + v, holder);
            // The material takes the model's name, so level 2 of "AsteroidModel" is AsteroidModel2
            // with a material also named AsteroidModel2.
            if (withRenderer) model.AddComponent<MeshRenderer>().material = new Material { name = name + v };
            return model;
        });

    /// <summary>
    /// The collider is added before the projectile component, so the component finds it already
    /// present. The method returns the component, and callers that need the object take its
    /// gameObject.
    /// </summary>
    T Projectile<T>(string name, float radius) where T : BaseProjectile
    {
        var go = Obj(name, holder);
        go.AddComponent<SphereCollider>().radius = radius;
        return go.AddComponent<T>();
    }

    /// <summary>
    /// Static, because the parent is passed in rather than read from holder; used for shot, missile
    /// and spawn starting points.
    /// </summary>
    static Transform Point(string name, Transform parent, Vector3 localPosition)
    {
        var t = Obj(name, parent).transform;
        t.localPosition = localPosition;
        return t;
    }

    // ---- ships ----

    T Ship<T>(string name) where T : PlayerShip
    {
        // Shared by the five ship kinds: tagged "Player", collider radius 1, an Animator and an
        // "Engines" child whose ShipEngine gets four engine objects.
        var go = Obj(name, holder);
        go.tag = "Player";
        go.AddComponent<SphereCollider>().radius = 1f;
        go.AddComponent<Animator>();
        var engines = Obj("Engines", go.transform);
        var engine = engines.AddComponent<ShipEngine>();
        engine.engine1 = Obj("Engine1", engines.transform);
        engine.engine2 = Obj("Engine2", engines.transform);
        engine.engine3 = Obj("Engine3", engines.transform);
        engine.engine4 = Obj("Engine4", engines.transform);
        var ship = go.AddComponent<T>();
        // Every ship gets speed 12, and Shield sets the same value on the shield.
        ship.speed = 12f;
        return ship;
    }

    GameObject Falcot(string name)
    {
        var ship = Ship<Falcot>(name);
        // The Gun sits on the ship object itself, firing from a point 1 up and 1.5 ahead of the
        // ship.
        var gun = ship.gameObject.AddComponent<Gun>();
        gun.startPosition = Point("ShotStart", ship.transform, new Vector3(0, 1, 1.5f));
        ship.shootVelocity = 15f;
        ship.msBetweenShots = 500f;
        ship.msBetweenShotsPerLevel = 20f;
        ship.msBetweenShotsUltimate = 200f;
        ship.msBetweenShotsPerLevelUltimate = 10f;
        return ship.gameObject;
    }

    GameObject Beamer(string name)
    {
        var ship = Ship<Beamer>(name);
        // 1 << EnemyLayer is 256, so both the ship's mask and its laser's mask match only enemies
        // and bosses.
        ship.mask = 1 << EnemyLayer;
        // A beam 1 wide and 50 long, placed 1 unit ahead of the ship.
        var laser = Laser("Laser", ship.transform, 1 << EnemyLayer, false, 1f, 50f);
        laser.transform.localPosition = new Vector3(0, 0, 1);
        return ship.gameObject;
    }

    GameObject BigShoots(string name)
    {
        var ship = Ship<BigShoots>(name);
        ship.startPosition = Point("ShotStart", ship.transform, new Vector3(0, 1, 1.5f));
        ship.shootVelocity = 15f;
        ship.shootSize = 1.5f;
        ship.shootSizePerLevel = 0.25f;
        ship.shootSizePerPowerUpLevel = 0.25f;
        return ship.gameObject;
    }

    GameObject Energy(string name)
    {
        var ship = Ship<Energy>(name);
        // The field's reach is the scale of WeaponFX (its radius), where the collider sits; the
        // Rigidbody makes the field receive the trigger messages of that child collider.
        var field = Obj("EnergyField", ship.transform);
        field.AddComponent<Rigidbody>();
        var weapon = field.AddComponent<EnergyField>();
        weapon.weaponFX = Obj("WeaponFX", field.transform);
        weapon.weaponFX.AddComponent<SphereCollider>().radius = 1f;
        // The hit effect is a child of the field, beside WeaponFX rather than under it.
        weapon.hitFX = Obj("HitFX", field.transform, false);
        return ship.gameObject;
    }

    GameObject Foxter(string name)
    {
        var ship = Ship<Foxter>(name);
        ship.startMissileTransform = Point("MissileStart", ship.transform, new Vector3(0, 1, 1.5f));
        ship.damage = 8;
        ship.damagePerLevel = 2;
        ship.shootVelocity = 10f;
        return ship.gameObject;
    }

    GameObject MoonSide(string name)
    {
        var ship = Ship<MoonSide>(name);
        ship.startProjectileTransform = Point("ShotStart", ship.transform, new Vector3(0, 0, 2));
        ship.damage = 10;
        ship.damagePerLevel = 2;
        ship.shootVelocity = 8f;
        ship.shootSize = 2f;
        ship.shootSizePerLevel = 0.25f;
        ship.shootSizePerPowerUpLevel = 0.25f;
        ship.shootSizePerUltimate = 1f;
        return ship.gameObject;
    }

    GameObject Shield(string name)
    {
        // Built without Ship: the shield has no engines, and its collider radius is 2, against 1
        // for the ships.
        var go = Obj(name, holder);
        go.tag = "Player";
        go.AddComponent<SphereCollider>().radius = 2f;
        go.AddComponent<Animator>();
        var shield = go.AddComponent<PlayerShield>();
        shield.speed = 12f;
        return go;
    }

    /// <summary>
    /// A beam along the object's local +z: LineRenderer, a trigger capsule along z (Laser sizes it) and
    /// the hit effects and materials picked by upgrade 12.
    /// </summary>
    Laser Laser(string name, Transform parent, int mask, bool againstPlayer, float width, float length)
    {
        var go = Obj(name, parent);
        go.AddComponent<LineRenderer>();
        // Direction 2 is the z axis in Unity's CapsuleCollider, which matches the beam along local
        // +z.
        go.AddComponent<CapsuleCollider>().direction = 2;
        var laser = go.AddComponent<Laser>();
        laser.mask = mask;
        laser.isForAttackPlayer = againstPlayer;
        laser.width = width;
        laser.lenght = length;
        // The default end direction is local +z; the Destroyer's laser overrides it with -z.
        laser.secondPoint = new Vector3(0, 0, 1);
        // The same array object for every beam, player's and enemies' alike.
        laser.hitFXUpgrades = laserHitFx;
        // Three empty material slots, one per level of upgrade 12.
        laser.matUpgrades = new Material[3];
        return laser;
    }

    // ---- enemies ----

    T Enemy<T>(string name, float health, float radius) where T : GenericEnemy
    {
        // Shared by enemies and bosses: tag "Enemy", the enemy layer, a 180-degree turn, an
        // Animator and the starting health.
        var go = Obj(name, holder);
        go.tag = "Enemy";
        go.layer = EnemyLayer;
        // Enemies face the player: their forward is the field's -z.
        go.transform.localRotation = Quaternion.Euler(0, 180, 0);
        // A radius of 0 leaves the root without a collider; the patrol uses this and carries one
        // collider per model on child objects instead.
        if (radius > 0) go.AddComponent<SphereCollider>().radius = radius;
        go.AddComponent<Animator>();
        var enemy = go.AddComponent<T>();
        enemy.startingHealth = health;
        return enemy;
    }

    void BuildEnemies()
    {
        // The space vigil flies straight down the field (no class of its own: Asteroid's movement
        // without the spin).
        var vigil = Enemy<Asteroid>("SpaceVigil", 20, 1.5f);
        vigil.speed = 4f;
        vigil.angleSpeed = 0f;
        spaceVigil = vigil.gameObject;

        var kamikaze = Enemy<Suicide>("Suicide", 15, 1.5f);
        // It starts at speed 4; fastSpeed 12 is the second speed the Suicide component holds.
        kamikaze.initialSpeed = 4f;
        kamikaze.fastSpeed = 12f;
        suicide = kamikaze.gameObject;

        var d = Enemy<Disruptor>("Disruptor", 30, 1.5f);
        d.speed = 5f;
        d.shotVelocity = 10f;
        d.timeToDestroyShot = 6f;
        disruptor = d.gameObject;

        // One collider per patrol model; SetCollider keeps the one of the chosen model.
        var p = Enemy<PatrolEnemy>("Patrol", 15, 0);
        // Five colliders, one for each of the patrol1Models to patrol5Models lists.
        p.colliders = new GameObject[5];
        for (int i = 0; i < 5; i++)
        {
            var c = Obj("Collider" + (i + 1), p.transform);
            // The tag and layer are set on each child, because the colliders live on the children
            // and a new child does not take its parent's layer.
            c.tag = "Enemy";
            c.layer = EnemyLayer;
            c.AddComponent<SphereCollider>().radius = 1.5f;
            p.colliders[i] = c;
        }
        patrol = p.gameObject;

        // The same component as the space vigil, but with health 30, speed 5 and a spin of 30.
        var rock = Enemy<Asteroid>("Asteroid", 30, 1.5f);
        rock.speed = 5f;
        rock.angleSpeed = 30f;
        asteroid = rock.gameObject;

        var s = Enemy<Stalker>("Stalker", 60, 2f);
        s.speed = 6f;
        stalker = s.gameObject;

        var l = Enemy<Launcher>("Launcher", 120, 3f);
        l.speed = 5f;
        l.circleSpeed = 3f;
        l.multiplicacionX = 2f;
        l.multiplicacionZ = 1f;
        // The enemy is turned 180 degrees, so this local offset (0, 0, 3) lies 3 units toward
        // world -z, the player's side. The bosses' ShotStart at (0, 1, 4) likewise ends up 4 units
        // toward the player.
        l.spawnPosition = Point("SpawnPosition", l.transform, new Vector3(0, 0, 3));
        launcher = l.gameObject;
    }

    void BuildBosses()
    {
        // Health 400 and collider radius 4, firing every 1500 ms at velocity 10.
        var big = Enemy<BigBoss>("BigBoss", 400, 4f);
        big.nombre = "Big Boss";
        big.speed = 4f;
        big.msBetweenShots = 1500f;
        big.shootVelocity = 10f;
        big.startPosition = Point("ShotStart", big.transform, new Vector3(0, 1, 4));
        bigBoss = big.gameObject;

        var exe = Enemy<Executioner>("Executioner", 500, 4f);
        exe.nombre = "Executioner";
        exe.speed = 4f;
        exe.startPosition = Point("ShotStart", exe.transform, new Vector3(0, 1, 4));
        exe.chargueLaserFX = Obj("ChargeLaserFX", exe.transform, false);
        // Mask 0 with againstPlayer set. No field here holds this laser; it stays only as a child
        // of the boss.
        Laser("Laser", exe.transform, 0, true, 2f, 50f);
        executioner = exe.gameObject;

        var rea = Enemy<Reaper>("Reaper", 500, 4f);
        rea.nombre = "Reaper";
        rea.speed = 4f;
        rea.shootVelocity = 10f;
        // The cast holds because every enemyShots entry was created as a StalkerProjectile.
        rea.projectil = (StalkerProjectile)enemyShots[0];
        rea.rotatingLaserPrefab = RotatingLaser();
        rea.movingLaserPrefab = MovingLaser();
        reaper = rea.gameObject;

        var cow = Enemy<Cowboy>("Cowboy", 450, 4f);
        cow.nombre = "Cowboy";
        cow.speed = 4f;
        cow.slowSpeed = 5f;
        cow.fastSpeed = 30f;
        cow.shootVelocity = 10f;
        cow.startPosition = Point("ShotStart", cow.transform, new Vector3(0, 1, 4));
        // Three points at x -10, 0 and 10 on each edge: z = 45 at the top and z = -45 at the
        // bottom.
        cow.positionsToSpeedUpTop = new[] { new Vector3(-10, 0, 45), new Vector3(0, 0, 45), new Vector3(10, 0, 45) };
        cow.positionsToSpeedUpBottom = new[] { new Vector3(-10, 0, -45), new Vector3(0, 0, -45), new Vector3(10, 0, -45) };
        cowboy = cow.gameObject;

        var des = Enemy<Destroyer>("Destroyer", 600, 4f);
        des.nombre = "Destroyer";
        des.speed = 6f;
        des.laserMoveSpeed = 25f;
        des.chargeLaserFX = Obj("ChargeLaserFX", des.transform, false);
        // Its beam points along the laser's local -z; ActivarLaser turns the laser to 140-220 degrees.
        des.laser = Laser("Laser", des.transform, 0, true, 2f, 50f);
        // Reverses the default end direction, so the beam runs along the laser's local -z.
        des.laser.secondPoint = new Vector3(0, 0, -1);
        destroyer = des.gameObject;
    }

    // The Reaper's drone: fires its beam down the field from each spot it stops at.
    GameObject RotatingLaser()
    {
        // A template under the holder, stored as the Reaper's prefab. It stops at three points at
        // z = 30.
        var go = Obj("RotatingLaser", holder);
        var drone = go.AddComponent<RotatingLaser>();
        drone.speed = 8f;
        drone.positionsToGo = new[] { new Vector3(-10, 0, 30), new Vector3(0, 0, 30), new Vector3(10, 0, 30) };
        var laser = Laser("Laser", go.transform, 0, true, 2f, 50f);
        // The 180-degree turn points the beam's local +z toward world -z, down the field.
        laser.transform.localRotation = Quaternion.Euler(0, 180, 0);
        return go;
    }

    // The Reaper's pair of drones: a beam across the field between them, swept down and up.
    GameObject MovingLaser()
    {
        var go = Obj("MovingLaser", holder);
        var drones = go.AddComponent<MovingLaser>();
        drones.speed = 5f;
        // Two start points and two matching destinations: from z 30 down to -20, and from -25 up
        // to 25.
        drones.positionsToGo = new[] { new Vector3(0, 0, 30), new Vector3(0, 0, -25) };
        drones.destinationsToGo = new[] { new Vector3(0, 0, -20), new Vector3(0, 0, 25) };
        // Turning 90 degrees about y maps local +z onto world +x. A beam 36 long starting at local
        // x -18 therefore spans from x -18 to x 18, across the field.
        var laser = Laser("Laser", go.transform, 0, true, 2f, 36f);
        laser.transform.localPosition = new Vector3(-18, 0, 0.6f);
        laser.transform.localRotation = Quaternion.Euler(0, 90, 0);
        return go;
    }

    // ---- drops ----

    Drop Drop(string name, Drop.DropType tipo)
    {
        // Each drop has a collider of radius 1.5 and an amount of 1, whatever its type.
        var go = Obj(name, holder);
        go.AddComponent<SphereCollider>().radius = 1.5f;
        var drop = go.AddComponent<Drop>();
        drop.tipo = tipo;
        drop.cantidad = 1;
        return drop;
    }

    void BuildDrops()
    {
        coinModels = Models("CoinModel", 3);
        specialAttackModels = Models("SpecialAttackModel", 3);
        powerUpModels = Models("PowerUpModel", 3);
        expModels = Models("ExpCapsuleModel", 3);
        // global:: is needed because inside this class the name Drop refers to the Drop method
        // above, which hides the type.
        coinDrop = Drop("CoinDrop", global::Drop.DropType.TIPO_DINERO);
        specialAttackDrop = Drop("SpecialAttackDrop", global::Drop.DropType.TIPO_SPECIALATTACK);
        powerUpDrop = Drop("PowerUpDrop", global::Drop.DropType.TIPO_POWERUP);
        expCapsuleDrop = Drop("ExpCapsuleDrop", global::Drop.DropType.TIPO_EXP_CAPSULE);
    }

    // ---- special attacks (SAGraphicUpgrade: upgrades 56 to 59) ----

    void BuildSpecialAttacks()
    {
        bombModels = Models("BombModel", 3);
        bombShipModels = Models("BombShipModel", 3);
        // Three bomb explosions, two shield effects, four laser hit effects and four gunship
        // shots; these counts differ from the three-per-level pattern.
        bombExplosions = Fxs("BombExplosionFX", 3);
        saShieldFx = Fxs("LaserAttackShieldFX", 2);
        saLaserHitFx = Fxs("LaserAttackHitFX", 4);
        gunShipModels = Models("GunShipModel", 3);
        gunShipImpactFx = Fxs("GunShipImpactFX", 2);
        julkModels = Models("RunnerModel", 3);
        gunShipShots = new BaseProjectile[4];
        for (int i = 0; i < 4; i++) gunShipShots[i] = Projectile<BaseProjectile>("GunShipShot" + (i + 1), 1f);

        // Falls from 15 units up onto the ground ("Suelo") and blasts the enemies around.
        var go = Obj("Bomb", holder);
        go.AddComponent<SphereCollider>().radius = 0.5f;
        // Mass 100 on the bomb's Rigidbody.
        go.AddComponent<Rigidbody>().mass = 100f;
        bomb = go.AddComponent<Bomb>();
        // Explosion distance 5, the radius of the blast around the landing point.
        bomb.explosionDistance = 5f;

        bombTutorial = SATutorial("BombTutorial");
        laserTutorial = SATutorial("LaserTutorial");
        gunShipTutorial = SATutorial("GunShipTutorial");
        julkTutorial = SATutorial("RunnerTutorial");
    }

    // The first-use overlay of a special attack; its button calls QuitSATutorial.QuitTutorial.
    GameObject SATutorial(string name)
    {
        // The button's listener is bound to the QuitSATutorial on this same overlay, so each
        // tutorial closes itself.
        var go = UI(name, holder);
        var quit = go.AddComponent<QuitSATutorial>();
        Text("Text", go.transform, "Touch the screen to use the special attack");
        var ok = AddUI<Button>("OkButton", go.transform);
        ok.onClick.AddListener(quit.QuitTutorial);
        ok.gameObject.AddComponent<Image>();
        Text("Text", ok.transform, "Ok");
        return go;
    }

    // ---- modes ----

    void BuildModes()
    {
        // Built before the history mode, which is handed this panel as storyTellerGO.
        storyTeller = InitialTutorialScene.StoryTellerPanel(holder, true).gameObject;
        newAreasMode = Obj("NewAreasMode", holder);
        newAreasMode.AddComponent<NewAreaManager>();
        historyMode = Obj("HistoryMode", holder);
        historyMode.AddComponent<HistoryManager>().storyTellerGO = storyTeller;
        // The tutorial mode comes from TutorialPrefab.Build, also parented to the holder.
        tutorialMode = TutorialPrefab.Build(holder);
    }
}
