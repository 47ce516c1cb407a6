using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>A run in area mode: the intro, the fleet's weapons, the enemy waves, kills, drops and the ultimate.</summary>
public class RunTests : GameRun
{
    [Fact]
    public void AreaRunPlaysTheIntroThenStartsTheWavesAndTheAdvance()
    {
        StandIn.LoadScene("Menu");
        Run("call MenuManager.PlayAreaMode", "frames 100");
        Assert.Equal("Game", StandIn.ActiveScene);
        Assert.NotNull(Get<NewAreaManager>());
        Assert.Equal("Area 1", TextOf("AreaIndicator"));
        Assert.Equal(0, Get<AdvanceController>().GetCurrentAdvance());
        Assert.Equal(0, Get<EnemyController>().GetEnemeiesSpawned());

        Run("frames 200"); // the 3 s intro is over
        Assert.True(Get<AdvanceController>().GetCurrentAdvance() > 0);
        Assert.True(Get<EnemyController>().GetEnemeiesSpawned() > 0);
        Assert.True(Fleet.playerShips[0].GetComponent<Gun>().enabled);
    }

    [Fact] // kills with the shield untouched, so by the Falcot's shots
    public void TheShipsGunShootsTheEnemiesDown()
    {
        StartAreaRun();
        Assert.Contains(Object.FindObjectsOfType<BaseProjectile>(), p => p.gameObject.activeInHierarchy);
        RunUntil(() => Game.enemigosMuertosTipo.Count >= 2, 900);
        Assert.Equal(Fleet.hpSlider.maxValue, Fleet.hpSlider.value);
    }

    [Fact] // the beam's trigger ends where the drawn beam is cut by the enemy it hits
    public void TheBeamersTriggerEndsAtTheEnemyItHits()
    {
        SaveFleet("1");
        StartAreaRun();
        var laser = Fleet.playerShips[0].GetComponentsInChildren<Laser>(true)[0];
        var line = laser.GetComponent<LineRenderer>();
        for (int i = 0; i < 3000 && line.GetPosition(1).z >= laser.lenght; i++) Run("frames 1");
        Assert.True(line.GetPosition(1).z < laser.lenght, "the beam never hit an enemy");
        Assert.Equal(line.GetPosition(1).magnitude, laser.GetComponent<CapsuleCollider>().height, 3);
    }

    [Fact]
    public void WavesOfEnemiesComeDownTheFieldAndAttackTheFleet()
    {
        StartAreaRun();
        var enemies = Get<EnemyController>();
        RunUntil(() => Fleet.hpSlider.value < Fleet.hpSlider.maxValue, 3000);
        Assert.True(enemies.GetEnemeiesSpawned() > 3);
        Assert.All(enemies.GetAllEnemies(), e => Assert.True(e.transform.position.z < 40));
    }

    [Fact]
    public void EachKillGivesExperienceIsRecordedAndChargesTheUltimate()
    {
        StartAreaRun();
        RunUntil(() => Game.enemigosMuertosTipo.Count >= 5, 1500);
        int kills = Game.enemigosMuertosTipo.Count;
        Assert.Equal(5 * kills, Game.expForEnemyDeaths);
        // 10 a kill, times 1.1 with the first level of the ultimate charge upgrade
        Assert.Equal(11 * kills, Get<UltimateController>().ultimateSlider.value, 3);
        RunUntil(() => Object.FindObjectsOfType<Drop>().Length > 0, 1500);
    }

    [Fact] // an enemy shot down as it hits the shield dies twice in that frame
    public void AKillIsRecordedOnceWhenTheEnemyAlsoHitsTheFleet()
    {
        StartAreaRun();
        Enemy Near() => Object.FindObjectsOfType<Enemy>().FirstOrDefault(e => e.transform.position.z <= 30);
        RunUntil(() => Near() != null, 1500);
        int kills = Game.enemigosMuertosTipo.Count;
        var enemy = Near();
        enemy.OnTakeDamage(9999999f);
        enemy.ColisionJugador();
        Assert.Equal(kills + 1, Game.enemigosMuertosTipo.Count);
    }

    [Fact] // the drops lie where the enemies died; the fleet is steered onto each of them
    public void DropsTouchedByTheFleetAreCollected()
    {
        SaveFleet("0|2|3|4"); // no Beamer: its beam is slow to run here
        StartAreaRun();
        RunUntil(() => Object.FindObjectsOfType<Drop>().Any(d => d.tipo == Drop.DropType.TIPO_POWERUP)
                       && Object.FindObjectsOfType<Drop>().Any(d => d.tipo == Drop.DropType.TIPO_DINERO || d.tipo == Drop.DropType.TIPO_EXP_CAPSULE), 6000);
        var drops = Object.FindObjectsOfType<Drop>().Where(d => d.tipo != Drop.DropType.TIPO_SPECIALATTACK).ToList();
        foreach (var drop in drops)
            Run("tap " + drop.transform.position.x + " " + drop.transform.position.z, "frames 240");

        Assert.All(drops, d => Assert.True(d == null, d + " left at " + (d == null ? "" : d.transform.position.ToString())));
        // (other drops can be taken on the way)
        Assert.InRange(Game.goldCollected, drops.Count(d => d.tipo == Drop.DropType.TIPO_DINERO), 99);
        Assert.InRange(Game.expCapsuleCollected, drops.Count(d => d.tipo == Drop.DropType.TIPO_EXP_CAPSULE), 99);
        Assert.InRange(Fleet.powerUpsCogidos, drops.Count(d => d.tipo == Drop.DropType.TIPO_POWERUP), 99);
        Assert.Equal(System.Math.Min(5, Fleet.powerUpsCogidos), Fleet.playerShips[0].GetPowerUpLevel());
        Assert.True(Game.goldCollected + Game.expCapsuleCollected > 0 && Fleet.powerUpsCogidos > 0);
    }

    [Fact]
    public void AFullUltimateBarFiresTheUltimateForTwoSeconds()
    {
        StartAreaRun();
        var ultimate = Get<UltimateController>();
        var gun = Fleet.playerShips[0].GetComponent<Gun>();
        Run("call UltimateController.ActivarUltimate"); // not charged yet: nothing
        Assert.False(gun.ultimate);
        RunUntil(() => ultimate.ultimateSlider.value >= 100, 3000);

        Run("call UltimateController.ActivarUltimate");
        Assert.True(gun.ultimate);
        Run("frames 125");
        Assert.False(gun.ultimate);
        Assert.Equal(0, ultimate.ultimateSlider.value);
    }

    [Fact] // only the bomb is unlocked for a new player
    public void BombSpecialAttackAimedByTapsThenTheFleetTakesTheChosenPosition()
    {
        SaveFleet("0|2|3|4"); // no Beamer: its beam is slow to run here
        StartAreaRun();
        var controller = Get<SpecialAttackController>();
        TakeSpecialAttackDrop();
        Assert.Equal("special attack <size=180>bomb</size>", Get<SpecialAttackUIUpgrade>().specialAttackTxt.text);
        Assert.Equal(0, Time.timeScale);

        Press("OkButton"); // the first-use overlay's
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, PlayerPrefs.GetInt("IsFirstTimeThisSaPlayTIPO_BOMB", 0));
        int kills = Game.enemigosMuertosTipo.Count;
        var text = Get<SpecialAttackUIUpgrade>().specialAttackTxt;
        Run("tap 0 20");
        Assert.Equal(new Vector3(0, 15, 20), Object.FindObjectOfType<Bomb>().transform.position);
        while (text.text != "time is up! select your position") // aim at the nearest enemy
        {
            var enemy = Get<EnemyController>().GetAllEnemies().OrderBy(e => e.transform.position.z).FirstOrDefault();
            if (enemy != null && Time.timeScale > 0) Run("tap " + enemy.transform.position.x + " " + enemy.transform.position.z);
            Run("frames 15");
        }
        Assert.True(Game.enemigosMuertosTipo.Count > kills + 5);
        Assert.Equal(4, Fleet.navesVivas);

        Run("tap 0 -5", "frames 200");
        Assert.Equal(1, Time.timeScale);
        Assert.False(controller.isActive);
        Assert.False(controller.specialAttackUI.activeSelf);
        Assert.Equal(new Vector3(0, 0, -8), Fleet.playerShips[0].transform.position);
    }

    [Fact]
    public void TheEndOfTheAreaBringsTheBossAndItsDeathTheNextArea()
    {
        SaveFleet("0|2|3|4"); // no Beamer: its beam is slow to run here
        StartAreaRun();
        var bosses = Get<BossController>();
        var prefabs = new[] { bosses.firstBossPrefab, bosses.secondBossPrefab, bosses.reaperPrefab, bosses.cowboyPrefab, bosses.destroyerPrefab };
        var children = prefabs.Select(p => p.transform.childCount).ToArray();
        RunUntil(() => bosses.warningGO.activeSelf, 7000);
        Assert.Equal(5000, Get<AdvanceController>().GetCurrentAdvance());
        RunUntil(() => bosses.GetActiveBoss() != null, 200);
        Assert.Equal(children, prefabs.Select(p => p.transform.childCount)); // the ship model goes to the spawned boss
        Assert.Equal(0, Time.timeScale); // the boss intro
        Assert.Equal(bosses.GetActiveBoss().nombre, TextOf("Name"));
        RunUntil(() => bosses.GetActiveBoss() == null, 2000);
        Assert.Null(TextOf("Name")); // shown with the intro only

        RunUntil(() => TextOf("AreaIndicator") == "Area 2", 600);
        Assert.Equal(2, CloudOnce.CloudVariables.Area);
        Assert.True(Get<AdvanceController>().areaTextGO.activeSelf);
        Run("frames 60");
        Assert.InRange(Get<AdvanceController>().GetCurrentAdvance(), 1, 100);
    }

    [Fact] // the area's end comes in the special attack's intro, whose spawner stop also stops the boss check
    public void ASpecialAttackBegunJustBeforeTheEndOfTheAreaIsFollowedByOneBoss()
    {
        SaveFleet("0|2|3|4"); // no Beamer: its beam is slow to run here
        StartAreaRun();
        var bosses = Get<BossController>();
        RunUntil(() => Get<AdvanceController>().GetCurrentAdvance() > 4800, 6000);
        Run("frames " + (4880 - Get<AdvanceController>().GetCurrentAdvance()), "call SpecialAttackController.ActivarSpecialAttack");
        RunUntil(() => Get<QuitSATutorial>() != null, 300);
        Press("OkButton");
        RunUntil(() => Get<SpecialAttackUIUpgrade>().specialAttackTxt.text == "time is up! select your position", 2000);
        Run("tap 0 -5");
        RunUntil(() => bosses.GetActiveBoss() != null, 3000);
        Assert.Single(Object.FindObjectsOfType<Boss>());
        RunUntil(() => TextOf("AreaIndicator") == "Area 2", 3000);
        Assert.Empty(Object.FindObjectsOfType<Boss>());
    }

    [Fact] // the Cowboy's dash phase comes back after each volley
    public void TheCowboyDashesAgainAfterItsVolley()
    {
        StartAreaRun();
        Run("tap 24 -20", "frames 120"); // out of its way and its lanes
        Fleet.SetInmune(true);
        var bosses = Get<BossController>();
        bosses.SetBoss(BossController.BossType.COWBOY);
        bosses.SpawnearBoss(); // its "Test boss" entry
        var cowboy = (Cowboy)bosses.GetActiveBoss();
        RunUntil(() => cowboy.transform.position.z < 0, 6000); // a dash
        RunUntil(() => cowboy.shoot, 6000); // a volley
        RunUntil(() => !cowboy.shoot, 3000); // then out
        RunUntil(() => cowboy.transform.position.z < 0, 3000); // and the dashes again
    }

    [Fact]
    public void PauseFreezesTheRunUntilResumed()
    {
        StartAreaRun();
        var advance = Get<AdvanceController>();
        Run("key escape");
        var pause = Game.pauseGO;
        Assert.True(pause.activeSelf);
        Assert.Equal(0, Time.timeScale);
        int advanced = advance.GetCurrentAdvance();
        var positions = Get<EnemyController>().GetAllEnemies().Select(e => e.transform.position).ToList();
        Run("frames 60");
        Assert.Equal(advanced, advance.GetCurrentAdvance());
        Assert.Equal(positions, Get<EnemyController>().GetAllEnemies().Select(e => e.transform.position));
        Run("tap 8 -5", "frames 30");
        Assert.Equal(new Vector3(0, 0, -10), Fleet.playerShield.transform.position);

        Press("ResumeButton");
        Assert.False(pause.activeSelf);
        Run("frames 60");
        Assert.Equal(1, Time.timeScale);
        Assert.True(advance.GetCurrentAdvance() > advanced);
    }

    [Fact]
    public void ProgressUnlocksAsteroidsAndSpecialAttacksAndRaisesTheEnemyLevel()
    {
        CloudOnce.CloudVariables.Area = 8;
        PlayerPrefs.SetInt("CloudOnce_LastLevelCompleted", 9);
        StartAreaRun();
        Assert.True(Get<UnlockController>().IsAsteroidsUnlocked());
        Assert.False(Get<UnlockController>().IsDestroyerBossUnlocked());
        var active = (SATemplateController[])typeof(SpecialAttackController)
            .GetField("controladoresActivos", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
            .GetValue(Get<SpecialAttackController>());
        Assert.Equal(4, active.Length);
        // area 8 and level 9 completed: (8 + 9) x 0.9, the easy start of progress 16
        Assert.Equal(15, Get<EnemyController>().GetEnemeyLevel());
        Assert.Equal(0.9f, Get<DifficultyController>().GetStartEasyMultipler(), 3);

        Get<EnemyController>().SpawnearAsteroides(); // an asteroid wave: most show no colour and take a hit whole
        Run("frames 120");
        Assert.Contains(10f, Object.FindObjectsOfType<Asteroid>().Select(a => { float health = a.health; a.OnTakeDamage(10); return health - a.health; }));
    }

    [Fact]
    public void TheMusicChosenInTheUpgradeTreePlaysAndThePauseMutesTheMixer()
    {
        PlayerPrefs.SetInt("CloudOnce_UpgradeCloudSelected40", 3);
        StartAreaRun();
        var audio = Get<GameAudio>();
        Assert.Equal("Music3", audio.musicAS.clip.name);
        Assert.True(audio.musicAS.isPlaying);

        Run("key escape");
        Assert.Equal(-80f, audio.audioMixer.parameters["masterVol"]);
        Press("ResumeButton");
        Assert.Equal(0f, audio.audioMixer.parameters["masterVol"]);
    }
}
