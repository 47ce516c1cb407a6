// The "Game" scene, built in code the way its scene file would hold it: the cameras, the managers and
// their references to one another, the player's origin, the special attacks, the timelines, the UI
// canvas and the prefabs (GamePrefabs.cs). The field is the plane y = 0, enemies come down from +z.
using System.Collections.Generic;
using Cinemachine;
using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Events;
using UnityEngine.Playables;
using UnityEngine.Timeline;
using UnityEngine.UI;
using static SceneKit;

/// <summary>
/// Assembles the Game scene in code: builds the templates through GamePrefabs, creates the cameras,
/// manager components, player origin, ground, timelines and UI, then sets each component's
/// references to the others by direct assignment. Creation comes before wiring, so every component
/// exists by the time any field points at it. Timelines are made before the UI because the boss
/// name panel and the special attack banner hook onto their directors through ActivationTrack.
/// GameAudio's sound fields are read only after FillPlain has run on it. The UI buttons carry their
/// handlers from creation, bound to the GameController, UltimateController and GameAds instances
/// made here.
/// </summary>
public static class GameScene
{
    public static void Build()
    {
        // The templates come first: the upgrade, enemy, boss, drop and special attack wiring below
        // all reads from p.
        var p = new GamePrefabs(Prefabs());
        RenderSettings.skybox = new Material { name = "Skybox" };

        // ---- cameras ----
        var camera = Add<Camera>("Main Camera");
        camera.tag = "MainCamera";
        // The camera sits 60 units above the origin, looking at the field plane y = 0.
        camera.transform.position = new Vector3(0, 60, 0);
        camera.gameObject.AddComponent<CameraController>();
        var areaCamera = Add<CinemachineVirtualCamera>("CM AreaCamera");
        // Both virtual cameras start at priority 1. The area camera goes to AdvanceController and
        // the boss camera to BossController.
        areaCamera.Priority = 1;
        var bossCamera = Add<CinemachineVirtualCamera>("CM BossCamera");
        bossCamera.Priority = 1;

        // ---- managers ----
        var manager = Obj("GameManager");
        // Tagged "GameManager". GameController, ModeController, StatsController,
        // DifficultyController, UnlockController, LeaderboardController and MyTimelineController
        // all share this one object.
        manager.tag = "GameManager";
        var game = manager.AddComponent<GameController>();
        var mode = manager.AddComponent<ModeController>();
        var stats = manager.AddComponent<StatsController>();
        var difficulty = manager.AddComponent<DifficultyController>();
        var unlock = manager.AddComponent<UnlockController>();
        manager.AddComponent<LeaderboardController>();
        var timelines = manager.AddComponent<MyTimelineController>();
        var score = Add<ScoreController>("ScoreController");
        var enemies = Add<EnemyController>("EnemyController");
        var bosses = Add<BossController>("BossController");
        var advance = Add<AdvanceController>("AdvanceController");
        var drops = Add<DropController>("DropController");
        var ultimate = Add<UltimateController>("UltimateController");
        var specialAttacks = Add<SpecialAttackController>("SpecialAttackController");
        var upgrades = Add<UpgradeController>("UpgradeController");
        // SAGraphicUpgrade shares UpgradeController's object, and the two audio upgrades share
        // GameAudio's object.
        var saGraphics = upgrades.gameObject.AddComponent<SAGraphicUpgrade>();
        var audio = Add<GameAudio>("GameAudio");
        var audioUpgrade = audio.gameObject.AddComponent<GameAudioUpgrade>();
        var timelineUpgrade = audio.gameObject.AddComponent<TimeLineUpgrade>();
        var ads = Add<AdsManager>("AdsManager");
        var pool = Add<ComplexObjectPool>("ProjectilePool");
        var background = Add<BackgroundController>("Background");

        // The fleet's origin: the shield starts here and the ships behind it.
        var player = Add<PlayerController>("Player");
        // Later steps copy this position into the drop picker and the laser attack shield when
        // they are built. Moving the player after that does not move them, since Vector3 is copied
        // by value.
        player.transform.position = new Vector3(0, 0, -10);

        // Bombs explode when they reach the ground, under the field.
        var ground = Obj("Ground");
        ground.tag = "Suelo";
        var groundBox = ground.AddComponent<BoxCollider>();
        // The box spans y from -12.5 to -2.5 (center -7.5, height 10), so its top face lies 2.5
        // below the field plane and 200 units wide each way.
        groundBox.center = new Vector3(0, -7.5f, 0);
        groundBox.size = new Vector3(200, 10, 200);

        // ---- timelines (their tracks' audio clips are set by TimeLineUpgrade) ----
        var directors = Obj("Timelines").transform;
        // The intro alone runs on scaled game time (the false flag) and lasts 3 s; the boss intro
        // lasts 4 s and the four special attack intros 2.5 s each.
        var introTL = Timeline("Intro", directors, 3, false);
        var bossTL = Timeline("BossIntro", directors, 4, true);
        var bombTL = Timeline("BombIntro", directors, 2.5, true);
        var laserTL = Timeline("LaserIntro", directors, 2.5, true);
        var gunShipTL = Timeline("GunShipIntro", directors, 2.5, true);
        var julkTL = Timeline("RunnerIntro", directors, 2.5, true);

        // ---- UI ----
        var canvas = UI("Canvas");
        // The canvas is tagged "UICanvas"; every panel below is a child of it.
        canvas.tag = "UICanvas";
        var c = canvas.transform;

        // Game screen: background, pause and ultimate buttons, HP panel, area texts.
        var screen = UI("GameScreen", c);
        var ui = screen.AddComponent<GamePlayUIManager>();
        var hpCanvas = screen.AddComponent<HPCanvasManager>();
        // Empty sprite slots sized per style count: four each for pause, ultimate and general
        // background, three for the HP background and two for the HP slider.
        ui.pauseBtnSprite = new Sprite[4];
        ui.ultimateBtnSprit = new Sprite[4];
        ui.generalBGSprit = new Sprite[4];
        ui.hpBGSprit = new Sprite[3];
        ui.hpSliderBGSprit = new Sprite[2];
        ui.shipDestroyed = new[] { new Sprite { name = "ShipDestroyed" }, new Sprite { name = "ShipDestroyed2" } };
        ui.initialGeneralBgColor = Color.white;
        ui.endGeneralBgColor = new Color(0.2f, 0.6f, 1f, 1f);
        ui.initialHpSliderColor = Color.white;
        ui.endHpSliderColor = new Color(0.3f, 1f, 0.4f, 1f);
        ui.generalBgImg = AddUI<Image>("Background", screen.transform);
        // Btn wires each handler at creation, so the pause button calls GameController.Pausar
        // directly.
        var pauseButton = Btn("PauseButton", screen.transform, "II", game.Pausar);
        ui.pauseBtn = pauseButton.gameObject;
        ui.pauseImg = pauseButton.GetComponent<Image>();
        var ultimateButton = Btn("UltimateButton", screen.transform, "Ultimate", ultimate.ActivarUltimate);
        ui.ultimateBtn = ultimateButton.gameObject;
        ui.ultimateBtnImg = ultimateButton.GetComponent<Image>();
        var ultimateSlider = AddUI<Slider>("UltimateSlider", screen.transform);
        // The ultimate slider runs from 0 to 100.
        ultimateSlider.maxValue = 100;
        ui.hpImg = AddUI<Image>("HP", screen.transform);
        ui.hpGO = ui.hpImg.gameObject;
        var hpSlider = AddUI<Slider>("HPSlider", ui.hpGO.transform);
        ui.hpSliderImg = AddUI<Image>("Background", hpSlider.transform);
        // The same five images go both to GamePlayUIManager and to HPCanvasManager, so both update
        // one set of ship icons.
        var shipImages = new Image[5];
        for (int i = 0; i < 5; i++) shipImages[i] = AddUI<Image>("Ship" + (i + 1), ui.hpGO.transform);
        ui.shipsImg = shipImages;
        hpCanvas.shipsImages = shipImages;
        var areaIndicator = Text("AreaIndicator", screen.transform);
        // The area text panel hangs from the canvas, outside the game screen; its TextMeshPro
        // child goes to AdvanceController.
        var areaTextGO = UI("AreaText", c, false);
        var areaText = AddUI<TextMeshProUGUI>("Text", areaTextGO.transform);

        // Hit, ship-lost and ultimate effects (GameplayFXUpgrade, upgrade 38).
        var fx = screen.AddComponent<GameplayFXUpgrade>();
        fx.ultimateCharguedFX = UI("UltimateChargedFX", screen.transform, false);
        fx.ultimateUseFX = UI("UltimateUseFX", screen.transform, false);
        fx.hitFX = UI("HitFX", screen.transform, false);
        fx.shipExplosionFX = UI("ShipExplosionFX", screen.transform, false);
        fx.explosionFX1 = UI("ExplosionFX", screen.transform, false);
        fx.ultimateCharguedFX1 = AddUI<Image>("UltimateChargedImage", screen.transform, false);
        fx.hitFX1 = AddUI<Image>("HitImage", screen.transform, false);

        // Boss warning (BossWarningManager, upgrade 25), name (BossNameUiUpgrade, 37) and HP bar (67).
        var warning = UI("BossWarning", c, false);
        var warningUI = warning.AddComponent<BossWarningManager>();
        // Seven background sprite slots and three band textures. The two band images are placed at
        // the top and bottom.
        warningUI.generalBGSprit = new Sprite[7];
        warningUI.bandasSprites = new Texture[3];
        warningUI.initialGeneralBgColor = Color.red;
        warningUI.endGeneralBgColor = new Color(0.6f, 0f, 0.2f, 1f);
        warningUI.generalBgImg = AddUI<Image>("Background", warning.transform);
        warningUI.fondoTransparenteImg = AddUI<Image>("TransparentBackground", warning.transform);
        warningUI.warningText = Text("WarningText", warning.transform, "WARNING");
        warningUI.bandasImg = new[] { AddUI<RawImage>("BandTop", warning.transform), AddUI<RawImage>("BandBottom", warning.transform) };

        // The boss's name shows while the boss intro plays.
        var bossName = UI("BossName", c, false);
        // Registers show and hide handlers on the boss director; the name panel appears only while
        // that timeline plays.
        ActivationTrack(bossTL, bossName);
        var bossNameUI = bossName.AddComponent<BossNameUiUpgrade>();
        bossNameUI.particlesSystems = new GameObject[9];
        // Nine particle objects, named Particles1 to Particles9, under the name panel.
        for (int i = 0; i < 9; i++) bossNameUI.particlesSystems[i] = UI("Particles" + (i + 1), bossName.transform, false);
        bossNameUI.backgroundsSprite = new Sprite[4];
        // One color per background style: two white, then red, then black.
        bossNameUI.backgroundsColor = new[] { Color.white, Color.white, Color.red, Color.black };
        bossNameUI.textMeshProMaterials = new Material[2];
        bossNameUI.backgroundImg = AddUI<Image>("Background", bossName.transform);
        bossNameUI.bossNameTxt = Text("Name", bossName.transform);
        bossNameUI.bossNameTxtPro = AddUI<TextMeshProUGUI>("NamePro", bossName.transform);

        // The HP bar hangs from the canvas, outside the name panel, and goes to BossController as
        // bossHpSlider.
        var bossHp = AddUI<Slider>("BossHpSlider", c, false);
        var bossHpUI = bossHp.gameObject.AddComponent<BossHpBarUpgradeManager>();
        bossHpUI.backgroundsSprite = new Sprite[3];
        bossHpUI.sliderBackground = AddUI<Image>("Background", bossHp.transform);
        bossHpUI.colorToUseOnBackground = Color.red;

        // Special attack banner (SpecialAttackUIUpgrade, upgrade 36): the attack's name, then "time is up!".
        var saBanner = UI("SpecialAttackBanner", c);
        var saUI = saBanner.AddComponent<SpecialAttackUIUpgrade>();
        // The banner panel is a child of the banner. SA hooks this panel, not the banner, to each
        // special attack intro.
        var saPanel = UI("SpecialAttackUI", saBanner.transform, false);
        saUI.particlesSystems = new[] { UI("Particles1", saPanel.transform, false), UI("Particles2", saPanel.transform, false), UI("Particles3", saPanel.transform, false) };
        saUI.backgroundsSprite = new Sprite[4];
        saUI.textMeshProMaterials = new Material[2];
        saUI.backgroundImg = AddUI<Image>("Background", saPanel.transform);
        saUI.specialAttackTxt = Text("Text", saPanel.transform);
        saUI.specialAtkTxtPro = AddUI<TextMeshProUGUI>("TextPro", saPanel.transform);

        // End panel: scores (ScoreController), restyle (EndPanelUpgrade, upgrade 24), double reward (GameAds).
        var end = UI("EndPanel", c, false);
        var endUI = end.AddComponent<EndPanelUpgrade>();
        var gameAds = end.AddComponent<GameAds>();
        endUI.backgroundsSprite = new Sprite[4];
        endUI.spriteBtns = new Sprite[4];
        endUI.spriteSliderBG = new Sprite[2];
        endUI.initialPanelColor = Color.white;
        endUI.firstPanelColor = Color.white;
        endUI.endPanelColor = Color.black;
        endUI.initialTextColor = Color.black;
        endUI.endTextColor = Color.white;
        endUI.backgroundImg = AddUI<Image>("Background", end.transform);
        // Two score panels under the end panel; the history one holds the stars and the next level
        // button.
        score.newAreaScoreGO = UI("NewAreaScore", end.transform, false);
        score.historyScoreGO = UI("HistoryScore", end.transform, false);
        var stars = new Image[3];
        // The stars are made under the history score panel. The same three images go to
        // EndPanelUpgrade as Images and to ScoreController as GameObjects.
        for (int i = 0; i < 3; i++) stars[i] = AddUI<Image>("Star" + (i + 1), score.historyScoreGO.transform, false);
        endUI.starsImg = stars;
        score.estrellasGO = new[] { stars[0].gameObject, stars[1].gameObject, stars[2].gameObject };
        score.puntuacionTxt = Text("Score", end.transform);
        score.enemigosMuertosTxt = Text("EnemiesKilled", end.transform);
        // Indexed by enemy type: 0 suicide, 3 patrol (1 and 2 are set by no enemy).
        score.enemigosMuertosTipoTxt = new Text[4];
        // Named EnemiesKilledType0 to EnemiesKilledType3, matching the index.
        for (int i = 0; i < 4; i++) score.enemigosMuertosTipoTxt[i] = Text("EnemiesKilledType" + i, end.transform);
        score.monedasTxt = Text("Coins", end.transform);
        score.capsulasTxt = Text("Capsules", end.transform);
        score.experienciaTxt = Text("Experience", end.transform);
        score.dineroTxt = Text("Gold", end.transform);
        score.nivelTxt = Text("Level", end.transform);
        score.experienciaSlider = AddUI<Slider>("ExperienceSlider", end.transform);
        endUI.sliderBG = AddUI<Image>("Background", score.experienciaSlider.transform);
        // Seven texts restyled together by EndPanelUpgrade; the per-type kill texts are left out.
        endUI.allText = new[] { score.puntuacionTxt, score.enemigosMuertosTxt, score.monedasTxt, score.capsulasTxt,
                                score.experienciaTxt, score.dineroTxt, score.nivelTxt };
        // Order matters: allBtns and allBtnText below are built in this order, and index 4, the
        // double reward button, is handed to GameAds.
        var endButtons = new[]
        {
            Btn("MenuButton", end.transform, "Menu", game.GoMenu),
            Btn("HangarButton", end.transform, "Hangar", game.GoHangar),
            Btn("PlayAgainButton", end.transform, "Play again", game.PlayAgain),
            Btn("NextLevelButton", score.historyScoreGO.transform, "Next level", game.NextHistoryLevel),
            Btn("DoubleRewardButton", end.transform, "Double reward", gameAds.ShowDoubleRewardAd),
        };
        endUI.allBtns = System.Array.ConvertAll(endButtons, b => b.GetComponent<Image>());
        // Label takes the first Text under each button, the label that Btn created.
        endUI.allBtnText = System.Array.ConvertAll(endButtons, Label);
        endUI.textBtnStartPosition = (RectTransform)UI("ButtonTextStart", end.transform).transform;
        endUI.textBtnEndPosition = (RectTransform)UI("ButtonTextEnd", end.transform).transform;
        gameAds.doubleRewardAd = endButtons[4].gameObject;

        // Popup (revive offer, ad results).
        var popup = UI("GeneralPopUp", c, false);
        var generalPopUp = popup.AddComponent<GeneralPopUp>();
        generalPopUp.title = Text("Title", popup.transform);
        generalPopUp.description = Text("Description", popup.transform);
        // Each button closes the popup; GeneralPopUp adds its own handlers to them at Start.
        UnityAction closePopUp = () => popup.SetActive(false);
        generalPopUp.okButton = Btn("OkButton", popup.transform, "Ok", closePopUp);
        generalPopUp.siButton = Btn("YesButton", popup.transform, "Yes", closePopUp);
        generalPopUp.noButton = Btn("NoButton", popup.transform, "No", closePopUp);
        generalPopUp.backBtn = Btn("BackButton", popup.transform, "X", closePopUp);
        generalPopUp.okButtonText = Label(generalPopUp.okButton);
        generalPopUp.siButtonText = Label(generalPopUp.siButton);
        generalPopUp.noButtonText = Label(generalPopUp.noButton);
        // backButton is the Image of backBtn, not another button.
        generalPopUp.backButton = generalPopUp.backBtn.GetComponent<Image>();

        // Pause menu (PauseMenuUpgrade, upgrade 26): a child of the canvas named "Pause", as HistoryManager
        // looks it up.
        var pause = UI("Pause", c, false);
        var pauseUI = pause.AddComponent<PauseMenuUpgrade>();
        pauseUI.botonesSprite = new Sprite[5];
        pauseUI.generalBGSprit = new Sprite[5];
        pauseUI.initialGeneralBgColor = Color.white;
        pauseUI.endGeneralBgColor = new Color(0.1f, 0.1f, 0.3f, 1f);
        pauseUI.whiteTextColor = Color.white;
        pauseUI.blackTextColor = Color.black;
        pauseUI.generalBgImg = AddUI<Image>("Background", pause.transform);
        pauseUI.pauseTitleTxt = Text("Title", pause.transform, "Pause");
        var pauseButtons = new[]
        {
            Btn("ResumeButton", pause.transform, "Resume", () => { pause.SetActive(false); game.DesPausar(); }),
            Btn("PlayAgainButton", pause.transform, "Restart", game.PlayAgain),
            Btn("MenuButton", pause.transform, "Menu", game.GoMenu),
            Btn("HangarButton", pause.transform, "Hangar", game.GoHangar),
        };
        // Parallel arrays in the order of pauseButtons: Resume, Restart, Menu, Hangar.
        pauseUI.buttonsImg = System.Array.ConvertAll(pauseButtons, b => b.GetComponent<Image>());
        pauseUI.buttonsTxt = System.Array.ConvertAll(pauseButtons, Label);

        // ---- audio ----
        audio.audioMixer = new AudioMixer { name = "GameMixer" };
        audio.gameAudioUpgrade = audioUpgrade;
        audio.timeLineUpgrade = timelineUpgrade;
        // Every later read of audio's AS fields (endGameAS, levelUpAS, ultimateReadyAS and the
        // others) comes after this call.
        FillPlain(audio, audio.transform);
        // The clip lists go to the audio upgrade, while the mixer and the two upgrades are set on
        // GameAudio itself.
        FillClips(audioUpgrade);
        // Six directors, one per field. The same objects are listed again for
        // MyTimelineController.
        timelineUpgrade.initialTL = introTL;
        timelineUpgrade.bossTL = bossTL;
        timelineUpgrade.saBombTL = bombTL;
        timelineUpgrade.saRayTL = laserTL;
        timelineUpgrade.saGunshipTL = gunShipTL;
        timelineUpgrade.saJulkTL = julkTL;

        // ---- upgrades: the variant of each model, effect and projectile by selected level ----
        upgrades.alliedFalcotShip = p.falcot;
        upgrades.alliedBeamerShip = p.beamer;
        upgrades.alliedBigShootsShip = p.bigShoots;
        upgrades.alliedEnergyShip = p.energy;
        upgrades.alliedFoxterShip = p.foxter;
        upgrades.alliedMoonSideShip = p.moonSide;
        upgrades.playerShieldShips = p.shields;
        upgrades.enemySpaceVigilShip = p.spaceVigilModels;
        upgrades.enemySuicideShip = p.suicideModels;
        upgrades.patrolShip1 = p.patrol1Models;
        upgrades.patrolShip2 = p.patrol2Models;
        upgrades.patrolShip3 = p.patrol3Models;
        upgrades.patrolShip4 = p.patrol4Models;
        upgrades.patrolShip5 = p.patrol5Models;
        upgrades.asteroidEnemy = p.asteroidModels;
        upgrades.stalkerEnemy = p.stalkerModels;
        upgrades.disruptorEnemy = p.disruptorModels;
        upgrades.enemyLaserDrone = p.laserDroneModels;
        upgrades.miniBossLauncherShip = p.launcherModels;
        upgrades.bossBigBossShip = p.bigBossModels;
        upgrades.bossExecutionerShip = p.executionerModels;
        upgrades.bossReaperShip = p.reaperModels;
        upgrades.bossCowBoy = p.cowboyModels;
        upgrades.bossDestroyer = p.destroyerModels;
        upgrades.projectileFalcotFX = p.falcotShots;
        upgrades.projectileEnemyFX = p.enemyShots;
        upgrades.projectileFoxterFX = p.foxterMissiles;
        upgrades.projectileMoonSideFX = p.moonShots;
        upgrades.dropCoinModel = p.coinModels;
        upgrades.dropSpecialAttackModel = p.specialAttackModels;
        upgrades.dropPowerUpModel = p.powerUpModels;
        upgrades.dropExpModel = p.expModels;
        upgrades.backgrounds = p.backgrounds;
        upgrades.fxDeathEffect = p.deathFx;
        upgrades.fxAllyShotImpact = p.allyShotImpactFx;
        upgrades.fxAllyMissileImpact = p.allyMissileImpactFx;
        upgrades.fxEnemyShotImpact = p.enemyShotImpactFx;
        upgrades.fxDropCoinPickUp = p.coinPickUpFx;
        upgrades.fxDropExpPickUp = p.expPickUpFx;
        upgrades.fxDropPowerPickUp = p.powerPickUpFx;
        upgrades.fxDropSAPickUp = p.saPickUpFx;
        upgrades.fxShieldHit = p.shieldHitFx;
        upgrades.fxAllyDeath = p.allyDeathFx;
        upgrades.fxBackground = p.backgroundFx;
        upgrades.fxHyperSpeed = p.hyperSpeedFx;

        // Special attack graphics. laserMats passes the three empty slots from GamePrefabs
        // unchanged.
        saGraphics.bombBombsModels = p.bombModels;
        saGraphics.bombShipModel = p.bombShipModels;
        saGraphics.bombExplosionPrefab = p.bombExplosions;
        saGraphics.playerShieldFX = p.saShieldFx;
        saGraphics.laserMats = p.saLaserMats;
        saGraphics.lasetHitFX = p.saLaserHitFx;
        saGraphics.projectileFX = p.gunShipShots;
        saGraphics.projectileImpactFX = p.gunShipImpactFx;
        saGraphics.gunShips = p.gunShipModels;
        saGraphics.julks = p.julkModels;

        background.upgradeController = upgrades;
        // Four final skyboxes and two default gradients for the background's dust effect.
        background.finalSkyboxs = Materials("FinalSkybox", 4);
        background.gradientesForBackgroundFX = new[] { new Gradient(), new Gradient() };

        // ---- game flow ----
        mode.newAreasGameObject = p.newAreasMode;
        mode.historyGameObject = p.historyMode;
        mode.tutorialGameObject = p.tutorialMode;

        // Per-upgrade increments: 2 HP, and 0.1 each for ultimate charge, money and experience.
        stats.hpSum = 2;
        stats.ultimateChargeSum = 0.1f;
        stats.moreMoneySum = 0.1f;
        stats.moreExperienceSum = 0.1f;

        game.hPCanvasManager = hpCanvas;
        game.ultimateController = ultimate;
        game.modeController = mode;
        game.initialDirector = introTL;
        game.bossDirector = bossTL;
        game.generalPopUp = generalPopUp;
        game.enemyController = enemies;
        game.dropController = drops;
        game.endPanelGO = end;
        game.pauseGO = pause;
        game.areaController = advance;
        game.scoreController = score;
        game.statsController = stats;
        game.playerController = player;
        game.gameplayFXUpgrade = fx;
        // A single pool is listed for removal.
        game.poolsToRemove = new[] { pool };
        game.gameAudio = audio;
        // Read from GameAudio after FillPlain has run on it.
        game.endAS = audio.endGameAS;

        timelines.gameController = game;
        // Every director built above, in creation order.
        timelines.playableDirectors = new[] { introTL, bossTL, bombTL, laserTL, gunShipTL, julkTL };

        score.gameController = game;
        score.levelUpAS = audio.levelUpAS;

        gameAds.generalPopUp = generalPopUp;
        gameAds.gameController = game;
        gameAds.scoreController = score;
        gameAds.adsManager = ads;
        ads.generalPopUp = generalPopUp;

        difficulty.modeController = mode;
        difficulty.playerController = player;
        difficulty.areaController = advance;
        difficulty.gameController = game;

        unlock.modeController = mode;
        unlock.gameController = game;
        unlock.areaController = advance;
        unlock.specialAttackController = specialAttacks;

        // ---- the fleet ----
        player.upgradeController = upgrades;
        player.statsController = stats;
        player.gameController = game;
        player.gameAudio = audio;
        player.gameplayFXUpgrade = fx;
        player.gamePlayUIManager = ui;
        player.specialAttackController = specialAttacks;
        player.hpSlider = hpSlider;

        ultimate.ultimateSlider = ultimateSlider;
        ultimate.motor = stats;
        ultimate.gameplayUiFxUpgrade = fx;
        ultimate.ultimateReadyAS = audio.ultimateReadyAS;
        ultimate.ultimateUseAS = audio.ultimateUseAS;

        // ---- area advance ----
        advance.modeController = mode;
        advance.areaTextGO = areaTextGO;
        advance.areaIndicatorTxt = areaIndicator;
        advance.areaText = areaText;
        advance.bossController = bosses;
        advance.enemyController = enemies;
        advance.backgroundController = background;
        advance.playerController = player;
        advance.gameController = game;
        advance.hyperSpeedAS = audio.hyperSpeedAS;
        // A scene root object, since the parent is null; its HyperSpeed reads the upgrade
        // controller.
        advance.hyperSpeedFX = Obj("HyperSpeed", null, false);
        advance.hyperSpeedFX.AddComponent<HyperSpeed>().upgradeController = upgrades;
        advance.vCamera = areaCamera;

        // ---- enemies: waves come down three patrol paths and straight lines ----
        enemies.marker = Obj("PatrolMarker", null, false);
        enemies.gameAudio = audio;
        // With 3 points per segment plus 1, seven points make two segments. PathRight's marker and
        // first point are both (25, 0, 30), and the path ends at (-30, 0, 5). PathLeft mirrors it
        // in x, and PathMiddle zigzags from z 32 down to z -30.
        enemies.paths = new[]
        {
            Path("PathRight", new Vector3(25, 0, 30), new Vector3(25, 0, 30), new Vector3(15, 0, 30), new Vector3(5, 0, 25),
                 new Vector3(0, 0, 20), new Vector3(-5, 0, 15), new Vector3(-15, 0, 10), new Vector3(-30, 0, 5)),
            Path("PathLeft", new Vector3(-25, 0, 30), new Vector3(-25, 0, 30), new Vector3(-15, 0, 30), new Vector3(-5, 0, 25),
                 new Vector3(0, 0, 20), new Vector3(5, 0, 15), new Vector3(15, 0, 10), new Vector3(30, 0, 5)),
            Path("PathMiddle", new Vector3(0, 0, 32), new Vector3(0, 0, 32), new Vector3(12, 0, 26), new Vector3(-12, 0, 18),
                 new Vector3(0, 0, 10), new Vector3(12, 0, 2), new Vector3(-12, 0, -8), new Vector3(0, 0, -30)),
        };
        enemies.unlockController = unlock;
        enemies.difficultyController = difficulty;
        enemies.playerController = player;
        enemies.modeController = mode;
        enemies.upgradeController = upgrades;
        enemies.areaController = advance;
        // The spawnable enemy templates from GamePrefabs, one per enemy kind, including the
        // launcher mini boss.
        enemies.spaceVIgilPrefab = p.spaceVigil;
        enemies.suicidePrefab = p.suicide;
        enemies.disruptorPrefab = p.disruptor;
        enemies.patrolPrefab = p.patrol;
        enemies.asteroidPrefab = p.asteroid;
        enemies.stalkerPrefab = p.stalker;
        enemies.launcherMiniBossPrefab = p.launcher;
        enemies.gameController = game;
        enemies.enemyDeathFXAS = audio.enemyDeathAS;
        enemies.bossController = bosses;

        // ---- bosses ----
        bosses.unlockController = unlock;
        bosses.difficultyController = difficulty;
        bosses.modeController = mode;
        bosses.upgradeController = upgrades;
        bosses.playerController = player;
        bosses.gameController = game;
        bosses.enemyController = enemies;
        bosses.areaController = advance;
        bosses.specialAttackController = specialAttacks;
        bosses.warningGO = warning;
        // Five boss templates, in the order the field names give them.
        bosses.firstBossPrefab = p.bigBoss;
        bosses.secondBossPrefab = p.executioner;
        bosses.reaperPrefab = p.reaper;
        bosses.cowboyPrefab = p.cowboy;
        bosses.destroyerPrefab = p.destroyer;
        bosses.bossDirector = bossTL;
        bosses.bossCamera = bossCamera;
        // The boss name texts are the ones inside the boss name panel, so BossController writes
        // into that panel.
        bosses.bossNameTxt = bossNameUI.bossNameTxt;
        bosses.bossNameProTxt = bossNameUI.bossNameTxtPro;
        bosses.bossAlertAS = audio.bossAlertAS;
        bosses.bossHpSlider = bossHp;

        // ---- drops ----
        drops.coinDrop = p.coinDrop;
        drops.specialAttackDrop = p.specialAttackDrop;
        drops.powerUpDrop = p.powerUpDrop;
        drops.expCapsuleDrop = p.expCapsuleDrop;
        drops.dropPickUpAS = audio.dropPickAS;
        drops.upgradeController = upgrades;
        drops.areaController = advance;
        drops.modeController = mode;

        // ---- special attacks ----
        var dropPicker = Obj("DropPicker");
        dropPicker.tag = "DropPicker";
        // The picker starts at the player's origin, copied now as a value.
        dropPicker.transform.position = player.transform.position;
        dropPicker.AddComponent<CapsuleCollider>();
        specialAttacks.dropPicker = dropPicker.AddComponent<DropPicker>();
        specialAttacks.playerController = player;
        specialAttacks.enemyController = enemies;
        specialAttacks.dropController = drops;
        specialAttacks.specialAttackUI = saPanel;
        specialAttacks.specialAtkTxt = saUI.specialAtkTxtPro;
        specialAttacks.specialAttackUiUpgrade = saUI;
        specialAttacks.areaController = advance;
        specialAttacks.gameController = game;

        var sa = specialAttacks.transform;
        // SA also hooks saPanel to this attack's intro, so all four intros show and hide the same
        // banner panel.
        var bomb = SA<SABombController>("Bomb", sa, SpecialAttackController.PowerUpType.TIPO_BOMB, player, saUI, p.bombTutorial, bombTL, saPanel);
        bomb.enemyController = enemies;
        bomb.bossController = bosses;
        bomb.gameAudio = audio;
        bomb.sAGraphicUpgrade = saGraphics;
        bomb.bombDirector = bombTL;
        bomb.bombPrefab = p.bomb;
        // The bomb ship is a root object kept apart from the template models.
        bomb.shipGO = Obj("BombShip", null, false);

        var laser = SA<SALaserController>("Laser", sa, SpecialAttackController.PowerUpType.TIPO_RAY, player, saUI, p.laserTutorial, laserTL, saPanel);
        laser.laserDirector = laserTL;
        laser.gameAudio = audio;
        laser.sAGraphicUpgrade = saGraphics;
        // The shield starts at the player's origin, copied by value.
        laser.playerShield = Obj("LaserAttackShield");
        laser.playerShield.transform.position = player.transform.position;
        // One beam per fleet slot, at the origin: a beam's line points are world points.
        var beams = Obj("LaserAttackBeams").transform;
        for (int i = 0; i < 5; i++)
        {
            var beam = Obj("Beam" + (i + 1), beams);
            beam.AddComponent<LineRenderer>();
            var saLaser = beam.AddComponent<SALaser>();
            // Each beam's mask is 256, matching only the enemy layer.
            saLaser.mask = 1 << GamePrefabs.EnemyLayer;
            // lineas is not assigned here; each beam is added to the list the controller already
            // holds, five in all.
            laser.lineas.Add(saLaser);
        }

        var gunShip = SA<SAGunShipController>("GunShip", sa, SpecialAttackController.PowerUpType.TIPO_GUNSHIP, player, saUI, p.gunShipTutorial, gunShipTL, saPanel);
        // The gunship base is a root object. Its shots fly at velocity 20.
        gunShip.shipBase = Obj("GunShip", null, false);
        gunShip.playableDirector = gunShipTL;
        gunShip.shootVelocity = 20f;

        var julk = SA<SAJulkController>("Runner", sa, SpecialAttackController.PowerUpType.TIPO_JULK, player, saUI, p.julkTutorial, julkTL, saPanel);
        var runner = Obj("Runner", null, false);
        // The runner starts at z -20, 10 units behind the player's origin at z -10.
        runner.transform.position = new Vector3(0, 0, -20);
        runner.AddComponent<SphereCollider>().radius = 2f;
        runner.AddComponent<Animator>();
        julk.julk = runner.AddComponent<Julk>();
        julk.julk.gameAudio = audio;
        julk.playableDirector = julkTL;

        // The four controllers in the order they were built: bomb, laser, gunship, runner.
        specialAttacks.controladores = new SATemplateController[] { bomb, laser, gunShip, julk };
    }

    /// <summary>A timeline: its director (played by script, not on awake) and an asset with one audio track.</summary>
    static PlayableDirector Timeline(string name, Transform parent, double duration, bool unscaled)
    {
        var director = Add<PlayableDirector>(name, parent);
        // The director stays idle until a script plays it.
        director.playOnAwake = false;
        director.duration = duration;
        // Boss and special-attack intros play while the game time is stopped.
        director.timeUpdateMode = unscaled ? DirectorUpdateMode.UnscaledGameTime : DirectorUpdateMode.GameTime;
        // The track's clips and the asset's tracks are filled through Set with a member name; each
        // timeline ends up with one audio track holding one clip.
        var track = new AudioTrack { name = name + " Audio" };
        Set(track, "clips", new List<TimelineClip> { new TimelineClip { asset = new AudioPlayableAsset { name = name + " Clip" } } });
        var asset = new TimelineAsset { name = name };
        Set(asset, "tracks", new List<TrackAsset> { track });
        director.playableAsset = asset;
        return director;
    }

    /// <summary>A timeline's activation track: the object is shown while the timeline plays.</summary>
    static void ActivationTrack(PlayableDirector director, GameObject target)
    {
        // These are event subscriptions, so each call adds another pair of handlers. The boss
        // director gets one pair, and each special attack intro gets one in SA.
        director.played += _ => target.SetActive(true);
        director.stopped += _ => target.SetActive(false);
    }

    /// <summary>A button with its image and label; onClick is the handler the scene wires to it.</summary>
    static Button Btn(string name, Transform parent, string label, UnityAction onClick = null)
    {
        // The Image is added beside the Button, and the label is a Text child named "Text". With a
        // null handler no listener is added.
        var button = AddUI<Button>(name, parent);
        button.gameObject.AddComponent<Image>();
        Text("Text", button.transform, label);
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    // The label of a button made by Btn (inactive panels included).
    static Text Label(Button button) => button.GetComponentsInChildren<Text>(true)[0];

    /// <summary>A patrol path: the marker's position and the control points (3 per segment, plus 1) as children.</summary>
    static PathMaker Path(string name, Vector3 marker, params Vector3[] points)
    {
        // Each point becomes a child named Point0, Point1 and so on. Its world position is set
        // after it is parented to the path.
        var path = Add<PathMaker>(name);
        path.posicionMarcador = marker;
        path.speed = 0.4f;
        for (int i = 0; i < points.Length; i++) Obj("Point" + i, path.transform).transform.position = points[i];
        return path;
    }

    /// <summary>
    /// Sets the fields common to every special attack controller, and makes the banner follow the
    /// intro's play and stop.
    /// </summary>
    static T SA<T>(string name, Transform parent, SpecialAttackController.PowerUpType tipo, PlayerController player,
                   SpecialAttackUIUpgrade ui, GameObject tutorial, PlayableDirector intro, GameObject banner) where T : SATemplateController
    {
        // The banner with the attack's name shows while the intro plays.
        ActivationTrack(intro, banner);
        var controller = Add<T>(name, parent);
        controller.tipo = tipo;
        controller.playerController = player;
        controller.specialAtkUpgrade = ui;
        controller.tutorialGO = tutorial;
        return controller;
    }

    /// <summary>
    /// Names run from 1 to 3, so Clips("Music") gives Music1, Music2 and Music3.
    /// </summary>
    static AudioClip[] Clips(string name) => new[]
    {
        new AudioClip { name = name + "1" }, new AudioClip { name = name + "2" }, new AudioClip { name = name + "3" }
    };

    /// <summary>Three clips per sound, one per level of the audio upgrade that picks it.</summary>
    static void FillClips(GameAudioUpgrade a)
    {
        // Each sound gets three clips, index 0 for the first level.
        a.musicClips = Clips("Music");
        a.alertaBossClips = Clips("BossAlert");
        a.getHitClips = Clips("GetHit");
        a.sAGunShotClips = Clips("GunShot");
        a.sABombExplosion = Clips("BombExplosion");
        a.sABombThrow = Clips("BombThrow");
        a.sAJulkAttackClips = Clips("RunnerAttack");
        a.sALaserClips = Clips("LaserAttack");
        a.ultimateReadyClips = Clips("UltimateReady");
        a.hyperSpeedClips = Clips("HyperSpeed");
        a.dropPickClips = Clips("DropPick");
        a.endGameClips = Clips("EndGame");
        a.levelUpClips = Clips("LevelUp");
        a.enemyDeathClips = Clips("EnemyDeath");
        a.energyClips = Clips("Energy");
        a.beamerRayClips = Clips("BeamerRay");
        a.bigShootClips = Clips("BigShoot");
        a.moonSideClips = Clips("MoonSide");
        a.ultimateUseClips = Clips("UltimateUse");
        a.enemyShootClips = Clips("EnemyShoot");
        a.enemyRayClip = Clips("EnemyRay");
        a.chargueRayClip = Clips("ChargeRay");
        a.spaceShipEngineClip = Clips("ShipEngine");
        a.golpeCamaraClip = Clips("CameraHit");
        a.golpeCamaraHeavyClip = Clips("CameraHitHeavy");
        a.rayLoaderClip = Clips("RayLoader");
        a.allyGunImpact = Clips("AllyGunImpact");
        a.allyDeath = Clips("AllyDeath");
    }
}
