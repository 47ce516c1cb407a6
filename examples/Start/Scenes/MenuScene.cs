// The "Menu" scene, built in code the way its scene file would hold it: the main menu, hangar, upgrade trees,
// options, mode, planet and level select screens, their popups, the menu audio and the transition timelines.
// Art is blank: sprites stay null; materials, meshes and clips are plain assets where a script uses them.
using System.Collections.Generic;
using System.Linq;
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
/// Builds the whole Menu scene in one pass of Build. Most objects come from SceneKit's Add, AddUI,
/// UI, Obj and Text. Their references are assigned directly, the way an inspector would hold them.
/// The private helpers below create repeated shapes: image buttons, markers, sliders, pools,
/// timelines and list-row prefabs.
/// </summary>
public static class MenuScene
{
    /// <summary>Seconds of a screen transition; the planet select one is as long as NavigationManager waits.</summary>
    public const double TransitionDuration = 1.5, PlanetTransitionDuration = 2.75;

    /// <summary>
    /// Six names, in the order the hangar model arrays are built. Each name prefixes seven model
    /// objects, for example "Falcot" gives FalcotModel1 to FalcotModel7.
    /// </summary>
    static readonly string[] ShipNames = { "Falcot", "Beamer", "BigShoots", "Energy", "Foxter", "MoonSide" };

    /// <summary>
    /// Creates the managers first, so later sections can hand them to the screens. Then it builds
    /// each screen under one canvas and its restylers, and wires the cross-references. Two steps
    /// depend on their order: the transition directors must all exist before the audio timeline
    /// collects them from the Timelines children, and the two SetAsLastSibling calls must come
    /// after every other canvas child is created.
    /// </summary>
    public static void Build()
    {
        Add<Camera>("Main Camera").tag = "MainCamera";
        // The scene skybox gets a blank material; the main menu restyler later holds five more in
        // its skyboxes array.
        RenderSettings.skybox = new Material { name = "Skybox" };
        // Prefabs() gives the parent transform under which every prefab object in this file is
        // created: list rows, tree nodes, hangar models, decorations and FX.
        var prefabs = Prefabs();
        var canvas = UI("Canvas").transform;
        // Gold is reused for the main menu and hangar header text colours and for the level select
        // end colour.
        var gold = new Color(1f, 0.85f, 0f, 1f);

        // ---- managers ----
        var menuManager = Add<MenuManager>("MenuManager");
        var navigation = Add<NavigationManager>("NavigationManager");
        var hangarShips = Add<HangarShipsManager>("HangarShipsManager");
        var upgradeManager = Add<UIUpgradeManager>("UIUpgradeManager");
        var ads = Add<AdsManager>("AdsManager");
        var mainUIAds = Add<MainUIAds>("MainUIAds");
        var cloudOnce = Add<CloudOnceManager>("CloudOnceManager");
        Add<AndroidManager>("AndroidManager");
        var daily = Add<DailyUpgradeManager>("DailyUpgradeManager");
        // The story manager here is the menu tour's teller manager; it is wired in the story
        // bubble section further down.
        var storyManager = Add<MainUIStorytTellerManager>("MainUIStorytTellerManager");

        // ---- audio: one source per sound, clips picked by the audio upgrades (three levels each) ----
        var audio = Add<MenuAudioManager>("MenuAudio");
        // The audio restyler sits on the same object as the audio manager, which receives it just
        // below.
        var audioUpgrade = audio.gameObject.AddComponent<MenuAudioUpgrade>();
        // Clips("Music", 3) yields three clips named Music1, Music2 and Music3; each array below
        // follows the same naming.
        audioUpgrade.musicaClips = Clips("Music", 3);
        audioUpgrade.menuClick1Clip = Clips("Click1", 3);
        audioUpgrade.menuClick2Clip = Clips("Click2", 3);
        audioUpgrade.menuClick3Clip = Clips("Click3", 3);
        audioUpgrade.backClickClip = Clips("Back", 3);
        audioUpgrade.buyActionClip = Clips("Buy", 3);
        audioUpgrade.lockedClip = Clips("Locked", 3);
        audioUpgrade.upgradeClip = Clips("Upgrade", 3);
        audioUpgrade.transitionClips = Clips("Transition", 3);
        audio.menuAudioUpgrade = audioUpgrade;
        // The audio timeline component shares the audio object and is given the transition
        // directors at the end of Build.
        audio.menuAudioTimeline = audio.gameObject.AddComponent<MenuAudioTimeline>();
        // The mixer is kept on the audio manager and also handed to the option manager, so the
        // volume sliders drive the same mixer.
        audio.audioMixer = new AudioMixer { name = "MenuMixer" };
        // Each of the nine sources is a child of the MenuAudio object, one per sound, matching the
        // clip arrays above. The exception is music, which adds a FadeSound, and RandomMusic,
        // which has its own clip list.
        audio.menuClick1 = Add<AudioSource>("MenuClick1", audio.transform);
        audio.menuClick2 = Add<AudioSource>("MenuClick2", audio.transform);
        audio.menuClick3 = Add<AudioSource>("MenuClick3", audio.transform);
        audio.backClipAS = Add<AudioSource>("BackClick", audio.transform);
        audio.buyActionAS = Add<AudioSource>("BuyAction", audio.transform);
        audio.lockedAS = Add<AudioSource>("Locked", audio.transform);
        audio.upgradeAS = Add<AudioSource>("Upgrade", audio.transform);
        audio.musicAS = Add<AudioSource>("Music", audio.transform);
        // FadeSound is attached only to the music source's object.
        audio.musicAS.gameObject.AddComponent<FadeSound>();
        audio.transitionAS = Add<AudioSource>("Transition", audio.transform);
        // A tenth source carries AudioRandom with its own three tracks, RandomTrack1 to
        // RandomTrack3. Its PlayOnAwake is switched off so it waits for a script.
        var randomMusic = Add<AudioSource>("RandomMusic", audio.transform).gameObject.AddComponent<AudioRandom>();
        randomMusic.MusicClips = Clips("RandomTrack", 3);
        randomMusic.PlayOnAwake = false;

        // ---- popups shared by every screen ----
        var toast = AddUI<ToastManager>("Toast", canvas, false);
        // The toast's canvas group and background are added on the toast root itself, not on
        // children. Its text is the only child.
        toast.canvasGroup = toast.gameObject.AddComponent<CanvasGroup>();
        toast.background = toast.gameObject.AddComponent<Image>();
        toast.textoToast = Text("ToastText", toast.transform);
        // ToastUpgrade lives on the upgrade manager's object and holds the shared toast. It is
        // handed to the upgrade manager again in the restyler section.
        var toastUpgrade = upgradeManager.gameObject.AddComponent<ToastUpgrade>();
        toastUpgrade.toastManager = toast;
        // Three empty sprite slots; art is blank, so every entry stays null.
        toastUpgrade.toastImages = new Sprite[3];

        // One general popup serves the whole menu. It is given to the hangar ships manager, the
        // navigation manager and the ads manager below.
        var popUp = GeneralPopUpPanel(canvas);
        // The same privacy dialog prefab as the tutorial scene, but passed false here, so in the
        // menu it starts hidden until navigation shows it.
        var dialogGDPR = InitialTutorialScene.DialogGDPRPanel(canvas, false);

        // ---- main menu ----
        var mainMenu = UI("MainMenuUI", canvas);
        // The main menu restyler lives on the MainMenuUI root and receives every header, button
        // and backdrop piece below.
        var mainUi = mainMenu.AddComponent<MainUiUpgrade>();
        var header = AddUI<Image>("Header", mainMenu.transform);
        // These three header texts are also handed to the menu manager and the CloudOnce manager
        // later, so all three write the same labels.
        var levelText = Text("LevelText", header.transform, "1");
        var areaText = Text("AreaText", header.transform, "AREA 1");
        var moneyText = Text("MoneyText", header.transform, "0$");
        mainUi.eCabecera = header;
        // The order is level, area, money.
        mainUi.cabeceraTextos = new[] { levelText, areaText, moneyText };
        var buttons = UI("Buttons", mainMenu.transform).transform;
        // Each ImageButton returns its image, its legacy label and a hidden TextMesh Pro twin.
        // Play, upgrades and hangar are also given to the story manager for the tour.
        var play = ImageButton("PlayButton", buttons, "PLAY");
        var upgrades = ImageButton("UpgradesButton", buttons, "UPGRADES");
        var hangar = ImageButton("HangarButton", buttons, "HANGAR");
        var options = ImageButton("OptionsButton", buttons, "OPTIONS");
        var mainButtons = new[] { play, upgrades, hangar, options };
        // The three arrays are built from one button list, so index i refers to the same button in
        // each: 0 play, 1 upgrades, 2 hangar, 3 options.
        mainUi.eButtons = mainButtons.Select(b => b.image).ToArray();
        mainUi.btnTextos = mainButtons.Select(b => b.text).ToArray();
        mainUi.btntextosMejorados = mainButtons.Select(b => b.pro).ToArray();
        // The two markers differ only in x, 0 against 40; a restyler copies their anchored
        // positions.
        mainUi.textBtnStartPosition = Marker("TextStartPosition", mainMenu.transform, new Vector2(0, 0));
        mainUi.textBtnEndPosition = Marker("TextEndPosition", mainMenu.transform, new Vector2(40, 0));
        mainUi.eLogros = AddUI<Image>("AchievementsButton", mainMenu.transform);
        mainUi.eLeaderboard = AddUI<Image>("LeaderboardButton", mainMenu.transform);
        mainUi.eOptions = AddUI<Image>("SettingsButton", mainMenu.transform);
        // Sprite arrays keep their lengths, 6, 7, 5, 5 and 5, but every entry is null because art
        // is blank.
        mainUi.spriteBtns = new Sprite[6];
        mainUi.spriteCabecera = new Sprite[7];
        mainUi.spriteLogros = new Sprite[5];
        mainUi.spriteLeaderBoard = new Sprite[5];
        mainUi.spriteOptions = new Sprite[5];
        mainUi.cabeceraTextColor = gold;
        mainUi.textoBotonColor = Color.white;
        // The 3D backdrop the main menu restyles: sky, ships flying by, planets and asteroids.
        mainUi.skyboxes = Materials("Skybox", 5);
        // SkyBoxRotation gets its own Sky object, separate from the restyler.
        Add<SkyBoxRotation>("Sky").speedMultiplier = 1f;
        // Two blank meshes for the restyler to assign to the menu ships' mesh filters.
        mainUi.shipMeshes = new[] { new Mesh { name = "ShipMesh1" }, new Mesh { name = "ShipMesh2" } };
        var menuShips = Obj("MenuShips").transform;
        var ships = new List<GameObject>();
        var engines = new List<GameObject>();
        // Creates MenuShip1 to MenuShip3. Each has a MeshFilter, an Animator and a
        // UIShipAnimation, plus an Engine child.
        for (int i = 1; i <= 3; i++)
        {
            var ship = Obj("MenuShip" + i, menuShips);
            ship.AddComponent<MeshFilter>();
            ship.AddComponent<Animator>();
            ship.AddComponent<UIShipAnimation>();
            ships.Add(ship);
            engines.Add(Obj("Engine", ship.transform));
        }
        // ships, meshes and engines are filled in the same loop, so index i refers to the same
        // ship in all three arrays.
        mainUi.ships = ships.ToArray();
        mainUi.meshes = ships.Select(s => s.GetComponent<MeshFilter>()).ToArray();
        mainUi.engines = engines.ToArray();
        // The asteroids and the two planets are empty root objects, not under MenuShips.
        mainUi.asteroids = Obj("Asteroids");
        mainUi.planet = Obj("Planet");
        mainUi.planetPrimero = Obj("PlanetPrimero");

        // The tour's highlight starts hidden on the canvas. It is moved to the top of the drawing
        // order at the end of Build.
        var highlight = UI("Highlight", canvas, false);

        // ---- game mode select ----
        var modeSelect = UI("GameModeSelect", canvas, false);
        // The mode restyler is on the GameModeSelect root. The planet-select-to-main transition
        // activates that root again along with the main menu.
        var modeUpgrade = modeSelect.AddComponent<ModeSelectUpgrade>();
        modeUpgrade.backgroundImg = AddUI<Image>("Background", modeSelect.transform);
        modeUpgrade.backBtn = AddUI<Image>("BackButton", modeSelect.transform);
        var areaMode = ImageButton("AreaMode", modeSelect.transform, "AREA MODE");
        var storyMode = ImageButton("HistoryMode", modeSelect.transform, "STORY MODE");
        // Both arrays are ordered area mode, then story mode.
        modeUpgrade.modeBgsImgs = new[] { areaMode.image, storyMode.image };
        modeUpgrade.textos = new[] { areaMode.text, storyMode.text };
        modeUpgrade.textosMejorados = new[] { areaMode.pro, storyMode.pro };
        modeUpgrade.backBtnsSprite = new Sprite[3];
        modeUpgrade.backgroundsSprite = new Sprite[4];
        modeUpgrade.modeBackgrounds = new Sprite[3];

        // ---- hangar: the 3D bay the ships are spawned in, and its screens ----
        var hangarModel = Obj("Hangar");
        // Floor and wall each get a renderer with one blank material. The hangar restyler later
        // swaps these between four materials.
        var floor = Obj("Floor", hangarModel.transform).AddComponent<MeshRenderer>();
        floor.material = new Material { name = "FloorMaterial" };
        var wall = Obj("Wall", hangarModel.transform).AddComponent<MeshRenderer>();
        wall.material = new Material { name = "WallMaterial" };
        // The point light starts with the false flag and is handed to the hangar ships manager.
        var pointLight = Add<Light>("PointLight", hangarModel.transform, false);
        var hangarPath = Add<CinemachinePath>("HangarPath", hangarModel.transform);
        // The hangar path has a single waypoint at the origin with a rightward tangent.
        hangarPath.m_Waypoints = new[] { new CinemachinePath.Waypoint { tangent = Vector3.right } };
        // Created with false and no parent. It is one of the hangarObjects, so MainToHangar's stop
        // handler activates it and HangarToMain's deactivates it.
        var hangarCamera = Add<CinemachineVirtualCamera>("HangarCamera", null, false);

        var hangarUI = UI("HangarUI", canvas, false);
        // HangarVisible on the hangar screen root is given the ads component that also owns the
        // hangar extra money ad.
        hangarUI.AddComponent<HangarVisible>().mainUIAds = mainUIAds;
        var hangarUiUpgrade = hangarUI.AddComponent<HangarUIUpgrade>();
        var hangarHeader = AddUI<Image>("Header", hangarUI.transform);
        hangarUiUpgrade.eCabecera = hangarHeader;
        hangarUiUpgrade.cabeceraText = Text("HeaderText", hangarHeader.transform, "HANGAR");
        // The Pro twin's text is the lowercase "hangar".
        hangarUiUpgrade.cabeceraTextPro = Pro("HeaderTextPro", hangarHeader.transform, "hangar");
        var hangarMoney = Text("MoneyText", hangarHeader.transform, "0$");
        // The header text and the hangar money text; the money text is also the hangar ships
        // manager's dineroTxt.
        hangarUiUpgrade.cabeceraTextos = new[] { hangarUiUpgrade.cabeceraText, hangarMoney };

        // Initial is the hangar's first panel; navigation receives it as initialGO.
        var initial = UI("Initial", hangarUI.transform);
        var shipName = Text("ShipName", initial.transform);
        var shipDescription = Text("ShipDescription", initial.transform);
        // The ship lock panel starts hidden; the hangar ships manager holds it as lockGO along
        // with its text.
        var shipLock = UI("Lock", initial.transform, false);
        var shipLockText = Text("LockText", shipLock.transform);
        var select = ImageButton("SelectButton", initial.transform, "SELECT");
        var improveShip = ImageButton("ShipsButton", initial.transform, "IMPROVE");
        var fleet = ImageButton("FleetButton", initial.transform, "FLEET");
        var special = ImageButton("SpecialButton", initial.transform, "SPECIAL");
        // As on the main menu, the three arrays share index order: select, improve, fleet,
        // special.
        var hangarButtons = new[] { select, improveShip, fleet, special };
        hangarUiUpgrade.eButtons = hangarButtons.Select(b => b.image).ToArray();
        hangarUiUpgrade.btnTextos = hangarButtons.Select(b => b.text).ToArray();
        hangarUiUpgrade.btntextosMejorados = hangarButtons.Select(b => b.pro).ToArray();
        hangarUiUpgrade.textBtnStartPosition = Marker("TextStartPosition", initial.transform, new Vector2(0, 0));
        hangarUiUpgrade.textBtnEndPosition = Marker("TextEndPosition", initial.transform, new Vector2(40, 0));
        // This back button is the first entry of the hangar restyler's backBtns.
        hangarUiUpgrade.eBack = AddUI<Image>("BackButton", initial.transform);

        var shipSelector = UI("ShipSelector", hangarUI.transform);
        hangarUiUpgrade.eLeft = AddUI<Image>("LeftArrow", shipSelector.transform);
        hangarUiUpgrade.eRight = AddUI<Image>("RightArrow", shipSelector.transform);

        // The ship improvements panel starts hidden and carries its own restyler.
        var shipImproves = UI("ShipImproves", hangarUI.transform, false);
        var shipInfo = shipImproves.AddComponent<HangarShipInfoUpgrade>();
        shipInfo.backgroundImg = AddUI<Image>("Background", shipImproves.transform);
        shipInfo.backBtn = AddUI<Image>("BackButton", shipImproves.transform);
        var mejora1 = Text("Upgrade1Name", shipImproves.transform);
        var mejora2 = Text("Upgrade2Name", shipImproves.transform);
        // The three buy buttons start with empty labels. Their legacy texts become the hangar
        // ships manager's three price texts.
        var buy1 = ImageButton("Upgrade1Button", shipImproves.transform, "");
        var buy2 = ImageButton("Upgrade2Button", shipImproves.transform, "");
        var buyUltimate = ImageButton("UltimateButton", shipImproves.transform, "");
        var buyButtons = new[] { buy1, buy2, buyUltimate };
        shipInfo.btns = buyButtons.Select(b => b.image).ToArray();
        shipInfo.btnTexts = buyButtons.Select(b => b.text).ToArray();
        shipInfo.textBtnStartPosition = Marker("TextStartPosition", shipImproves.transform, new Vector2(0, 0));
        // This panel's markers move the label down by 20 rather than sideways.
        shipInfo.textBtnEndPosition = Marker("TextEndPosition", shipImproves.transform, new Vector2(0, -20));
        shipInfo.backBtns = new Sprite[3];
        shipInfo.eBackground = new Sprite[2];
        shipInfo.btnSprites = new Sprite[4];
        shipInfo.startColor = Color.black;
        shipInfo.endColor = Color.white;

        // The fleet slots: five slot images with their padlocks.
        var slotsPopUp = UI("ShipSlotsPopUp", hangarUI.transform, false);
        var slotsUpgrade = slotsPopUp.AddComponent<HangarPopUpUpgrade>();
        slotsUpgrade.backgroundImg = AddUI<Image>("Background", slotsPopUp.transform);
        slotsUpgrade.backBtn = AddUI<Image>("BackButton", slotsPopUp.transform);
        slotsUpgrade.shieldGeneratorImg = AddUI<Image>("ShieldGenerator", slotsPopUp.transform);
        slotsUpgrade.title = Text("Title", slotsPopUp.transform, "Choose a slot for this ship");
        var slotBackgrounds = new Image[5];
        var slotShips = new Image[5];
        var slotLocks = new Image[5];
        // Creates Slot1 to Slot5, each with a Ship and a Lock child image. The three arrays share
        // index i per slot.
        for (int i = 0; i < 5; i++)
        {
            slotBackgrounds[i] = AddUI<Image>("Slot" + (i + 1), slotsPopUp.transform);
            slotShips[i] = AddUI<Image>("Ship", slotBackgrounds[i].transform);
            slotLocks[i] = AddUI<Image>("Lock", slotBackgrounds[i].transform);
        }
        // The slot backgrounds go to the restyler, and the ship and lock images go to the hangar
        // ships manager at imagenesShip and candadosImagenesShip.
        slotsUpgrade.selectorBackground = slotBackgrounds;
        slotsUpgrade.hangarShipManager = hangarShips;
        slotsUpgrade.eBackground = new Sprite[4];
        slotsUpgrade.backBtns = new Sprite[3];
        slotsUpgrade.shieldGeneratorSprites = new Sprite[4];
        slotsUpgrade.selectorBckSprite = new Sprite[5];
        slotsUpgrade.candadoSprite = new Sprite[2];
        slotsUpgrade.startTxtColor = Color.black;
        slotsUpgrade.endTxtColor = Color.white;

        // The two bought lists: fleet improvements and special attacks, rows from their pools.
        var pools = Obj("Pools").transform;
        var fleetImproves = UI("FleetImproves", hangarUI.transform, false);
        var fleetList = fleetImproves.AddComponent<HangarUpgradesLV>();
        fleetList.contentPanel = UI("Content", fleetImproves.transform).transform;
        // The fleet list draws its rows from a pool whose prefab is a HangarUpgradesAdapter row;
        // the special list below uses a SpecialAttacksAdapter row.
        fleetList.buttonObjectPool = Pool("HangarUpgradePool", pools, ListRow<HangarUpgradesAdapter>("HangarUpgradeRow", prefabs));
        fleetList.toastManager = toast;
        var specialImproves = UI("SpecialAttacksImproves", hangarUI.transform, false);
        var specialList = specialImproves.AddComponent<SpecialAttacksLV>();
        specialList.contentPanel = UI("Content", specialImproves.transform).transform;
        specialList.buttonObjectPool = Pool("SpecialAttackPool", pools, ListRow<SpecialAttacksAdapter>("SpecialAttackRow", prefabs));
        specialList.toastManager = toast;
        // HangarListUpgrade restyles both lists. All of its paired arrays use the order fleet
        // first, then special attacks.
        var hangarList = hangarUI.AddComponent<HangarListUpgrade>();
        hangarList.saLV = specialList;
        hangarList.huLV = fleetList;
        hangarList.adapterPools = new[] { fleetList.buttonObjectPool, specialList.buttonObjectPool };
        var listHeaders = new[] { ListHeader(fleetImproves.transform, "FLEET"), ListHeader(specialImproves.transform, "SPECIAL ATTACKS") };
        hangarList.cabeceraImgs = listHeaders.Select(h => h.image).ToArray();
        hangarList.cabeceraTxts = listHeaders.Select(h => h.text).ToArray();
        hangarList.backgroundsImgs = new[] { AddUI<Image>("Background", fleetImproves.transform), AddUI<Image>("Background", specialImproves.transform) };
        hangarList.backBtns = new[] { AddUI<Image>("BackButton", fleetImproves.transform), AddUI<Image>("BackButton", specialImproves.transform) };
        hangarList.backBtnsSprite = new Sprite[3];
        hangarList.cabeceraSprites = new Sprite[4];
        hangarList.backgroundsSprite = new Sprite[4];
        hangarList.adapterBackgroundSprite = new Sprite[4];
        hangarList.btnSprites = new Sprite[4];
        hangarList.endColor = Color.white;

        var extraMoneyAd = UI("ExtraMoneyAd", hangarUI.transform, false);
        mainUIAds.hangarExtraMoneyAd = extraMoneyAd;
        mainUIAds.adDineroHangarExtraText = Text("ExtraMoneyText", extraMoneyAd.transform);

        // Collects the back buttons of the initial panel, the ship improvements panel and the slot
        // picker. The two list back buttons belong to the list restyler instead.
        hangarUiUpgrade.backBtns = new[] { hangarUiUpgrade.eBack, shipInfo.backBtn, slotsUpgrade.backBtn };
        hangarUiUpgrade.spriteBtns = new Sprite[5];
        hangarUiUpgrade.spriteBackBtn = new Sprite[3];
        hangarUiUpgrade.spriteCabecera = new Sprite[5];
        // Four floor and four wall materials, FloorMaterial1 to FloorMaterial4 and WallMaterial1
        // to WallMaterial4, for the renderers set just below.
        hangarUiUpgrade.sueloMat = Materials("FloorMaterial", 4);
        hangarUiUpgrade.paredMat = Materials("WallMaterial", 4);
        hangarUiUpgrade.sueloMR = floor;
        hangarUiUpgrade.paredMR = wall;
        hangarUiUpgrade.hangarUpgrade = hangarShips;
        hangarUiUpgrade.cabeceraTextColor = gold;
        hangarUiUpgrade.textoBotonColor = Color.white;

        // The hangar ships manager gets both money texts. dineroTxt is the hangar header and
        // mainDineroTxt is the main menu header.
        hangarShips.navigationManager = navigation;
        hangarShips.menuAudioManager = audio;
        hangarShips.upgradeManager = upgradeManager;
        hangarShips.nombreShipTxt = shipName;
        hangarShips.DescripcionShipTxt = shipDescription;
        hangarShips.mejora1Txt = mejora1;
        hangarShips.mejora2Txt = mejora2;
        hangarShips.mejora1PrecioTxt = buy1.text;
        hangarShips.mejora2PrecioTxt = buy2.text;
        hangarShips.ultimatePrecioTxt = buyUltimate.text;
        hangarShips.dineroTxt = hangarMoney;
        hangarShips.mainDineroTxt = moneyText;
        hangarShips.sueloHangarGO = floor.gameObject;
        hangarShips.paredHangarGO = wall.gameObject;
        hangarShips.PopUpShipGO = slotsPopUp;
        hangarShips.hangarModelGO = hangarModel;
        hangarShips.pointLight = pointLight;
        hangarShips.path = hangarPath;
        hangarShips.virtualCameraRaw = hangarCamera;
        hangarShips.imagenesShip = slotShips;
        hangarShips.candadosImagenesShip = slotLocks;
        // Decorations are placed from this point, 3 units along z.
        hangarShips.decorationStartPoint = new Vector3(0, 0, 3);
        hangarShips.lockGO = shipLock;
        hangarShips.lockText = shipLockText;
        hangarShips.toastManager = toast;
        hangarShips.generalPopUp = popUp;

        // The hangar models, one per selectable level: ships (HANGAR_SHIP_MODEL, 7 levels), decoration and FX (3).
        var models = new GameObject[ShipNames.Length][];
        for (int s = 0; s < ShipNames.Length; s++)
        {
            models[s] = new GameObject[7];
            for (int l = 0; l < 7; l++) models[s][l] = Obj(ShipNames[s] + "Model" + (l + 1), prefabs);
        }
        // Each row is fetched by casting a ShipID to int. The model names only match the ship if
        // ShipNames lists the ships in ShipID's numeric order, and a ShipID value of 6 or more
        // would throw.
        upgradeManager.falcotUpgrades = models[(int)HangarShipsManager.ShipID.FALCOT];
        upgradeManager.beamerUpgrades = models[(int)HangarShipsManager.ShipID.BEAMER];
        upgradeManager.bigShootsUpgrades = models[(int)HangarShipsManager.ShipID.BIGSHOOTS];
        upgradeManager.energyUpgrades = models[(int)HangarShipsManager.ShipID.ENERGY];
        upgradeManager.foxterUpgrades = models[(int)HangarShipsManager.ShipID.FOXTEER];
        upgradeManager.moonSideUpgrades = models[(int)HangarShipsManager.ShipID.MOONSIDE];
        // Three decoration and three FX objects, numbered from 1, for example HangarDecoration1 to
        // HangarDecoration3.
        upgradeManager.hangarDecorationUpgrades = Enumerable.Range(1, 3).Select(l => Obj("HangarDecoration" + l, prefabs)).ToArray();
        upgradeManager.hangarFX = Enumerable.Range(1, 3).Select(l => Obj("HangarFX" + l, prefabs)).ToArray();

        // ---- upgrade trees: one list per upgrade type, the UI one shown first ----
        var upgradesUI = UI("UpgradesUI", canvas, false);
        // The upgrade menu and its restyler share the UpgradesUI root.
        var upgradeMenu = upgradesUI.AddComponent<UpgradeMenu>();
        var upgradeUpgrade = upgradesUI.AddComponent<UpgradeUpgrade>();
        upgradeUpgrade.backgroundImg = AddUI<Image>("Background", upgradesUI.transform);
        upgradeUpgrade.backBtn = AddUI<Image>("BackButton", upgradesUI.transform);
        // The label starts at "UI" because the UI list is the only one of the four created active.
        upgradeMenu.lvLabel = Text("ListLabel", upgradesUI.transform, "UI");
        upgradeMenu.lvLabelPro = Pro("ListLabelPro", upgradesUI.transform, "ui");
        upgradeMenu.upgradePointTxty = Text("PointsText", upgradesUI.transform, "0 Points");
        upgradeUpgrade.textos = new[] { upgradeMenu.lvLabel };
        upgradeUpgrade.textosMejorados = new[] { upgradeMenu.lvLabelPro };
        upgradeUpgrade.backBtnsSprite = new Sprite[3];
        upgradeUpgrade.backgroundsSprite = new Sprite[4];
        // The extra point ad starts hidden inside the upgrades screen, and the ads component owns
        // it.
        mainUIAds.upgradeExtraPointAd = UI("ExtraPointAd", upgradesUI.transform, false);
        Text("ExtraPointText", mainUIAds.upgradeExtraPointAd.transform, "EXTRA UPGRADE POINT");
        upgradeMenu.mainUIAds = mainUIAds;
        upgradeMenu.toastManager = toast;
        // The labels follow the same order as the types array and so also the upgradesLV array:
        // GRAPHICS, UI, AUDIO, FX.
        upgradeMenu.upgradesLabels = new[] { "GRAPHICS", "UI", "AUDIO", "FX" };
        // All four lists share one button pool and one line prefab.
        var upgradeButtonPool = Pool("UpgradeButtonPool", pools, UpgradeButton(prefabs));
        var upgradeLine = UpgradeLine(prefabs);
        var types = new[] { Upgrade.UpgradeType.TIPO_GRAPHICS, Upgrade.UpgradeType.TIPO_UI, Upgrade.UpgradeType.TIPO_AUDIO, Upgrade.UpgradeType.TIPO_FX };
        // Creates one list per type, in order. Substring(5) strips the five-character prefix, so
        // TIPO_GRAPHICS gives the object name GRAPHICSList. The last argument is true only for
        // TIPO_UI, so the other three start hidden.
        upgradeMenu.upgradesLV = types.Select(type =>
        {
            var list = AddUI<UpgradesLV>(type.ToString().Substring(5) + "List", upgradesUI.transform, type == Upgrade.UpgradeType.TIPO_UI);
            list.tipo = type;
            list.menuAudioManager = audio;
            list.toastManager = toast;
            list.linePrefab = upgradeLine;
            list.buttonObjectPool = upgradeButtonPool;
            list.lineContentPanel = UI("Lines", list.transform).transform;
            var content = UI("Content", list.transform).transform as RectTransform;
            // Every list's content panel is 800 by 4800.
            content.sizeDelta = new Vector2(800, 4800);
            list.upgradeContentPanel = content;
            return list.gameObject;
        }).ToArray();

        // The upgrade popup starts hidden under the upgrades screen. Navigation gets the same
        // object as upgradePopUpGO.
        var upgradePopUp = AddUI<UpgradePopUp>("UpgradePopUpUI", upgradesUI.transform, false);
        var popUpPanel = upgradePopUp.transform;
        var selectUpgrade = upgradePopUp.gameObject.AddComponent<SelectUpgradeUpgrade>();
        selectUpgrade.backgroundImg = AddUI<Image>("Background", popUpPanel);
        selectUpgrade.backBtns = new[] { AddUI<Image>("BackButton", popUpPanel) };
        upgradePopUp.titleTxt = Text("Title", popUpPanel);
        upgradePopUp.descripcionTxt = Text("Description", popUpPanel);
        upgradePopUp.levelSelectedTxt = Text("SelectedLevel", popUpPanel);
        upgradePopUp.currentLevelTxt = Text("CurrentLevel", popUpPanel);
        upgradePopUp.pointsAvailablesTxt = Text("Points", popUpPanel);
        selectUpgrade.upgradeBtnImg = AddUI<Image>("UpgradeButton", popUpPanel);
        selectUpgrade.upgradeBtnText = Text("UpgradeButtonText", selectUpgrade.upgradeBtnImg.transform, "UPGRADE");
        selectUpgrade.backBtnsSprite = new Sprite[3];
        selectUpgrade.backgroundsSprite = new Sprite[3];
        selectUpgrade.spriteBtns = new Sprite[4];
        selectUpgrade.initialPanelColor = Color.white;
        // The same three panel colours are given to the options restyler below.
        selectUpgrade.firstPanelColor = new Color(0.8f, 0.9f, 1f, 1f);
        selectUpgrade.endPanelColor = new Color(0.2f, 0.3f, 0.5f, 1f);
        upgradePopUp.navigationManager = navigation;
        upgradePopUp.menuAudioManager = audio;
        upgradePopUp.toastManager = toast;
        upgradePopUp.upgradeManager = upgradeManager;
        upgradePopUp.upgradeMenu = upgradeMenu;
        // The popup and the menu hold each other.
        upgradeMenu.upgradePopUp = upgradePopUp;

        // ---- options ----
        var optionsUI = UI("OptionsUI", canvas, false);
        var optionManager = optionsUI.AddComponent<OptionManager>();
        var optionUpgrade = optionsUI.AddComponent<OptionUpgrade>();
        optionUpgrade.backgroundImg = AddUI<Image>("Background", optionsUI.transform);
        optionUpgrade.backBtn = AddUI<Image>("BackButton", optionsUI.transform);
        // The option rows live under Scroll, then Viewport, then Content. The viewport is also
        // what the restyler moves between the two layout markers.
        var scroll = AddUI<ScrollRect>("Scroll", optionsUI.transform);
        var viewport = UI("Viewport", scroll.transform).transform as RectTransform;
        var optionList = UI("Content", viewport).transform;
        var labels = new[] { Text("MusicLabel", optionList, "Music"), Text("SoundLabel", optionList, "Effects"), Text("VibrationLabel", optionList, "Vibration") };
        // Each slider forwards its value to an OptionManager method, MusicVolume or SoundVolume,
        // with a value from -20 to 0.
        var music = VolumeSlider("MusicSlider", optionList, optionManager.MusicVolume);
        var sound = VolumeSlider("SoundSlider", optionList, optionManager.SoundVolume);
        optionManager.musicSlider = music.slider;
        optionManager.soundSlider = sound.slider;
        optionUpgrade.sliderBG = new[] { music.background, sound.background };
        optionUpgrade.toggleBgImg = AddUI<Image>("VibrationToggle", optionList);
        optionUpgrade.checkImg = AddUI<Image>("Checkmark", optionUpgrade.toggleBgImg.transform);
        var optionButtons = new[]
        {
            ImageButton("PrivacyButton", optionList, "PRIVACY POLICY"), ImageButton("ShareButton", optionList, "SHARE"),
            ImageButton("RateButton", optionList, "RATE"), ImageButton("MoreGamesButton", optionList, "MORE GAMES"),
            ImageButton("SocialButton", optionList, "SOCIAL MEDIA"), ImageButton("TutorialButton", optionList, "TUTORIAL"),
            ImageButton("ExtraMoneyButton", optionList, "Extra money"),
        };
        // The button arrays follow the order written above, so index 6 is the extra money button
        // used further down.
        optionUpgrade.allBtns = optionButtons.Select(b => b.image).ToArray();
        optionUpgrade.allBtnText = optionButtons.Select(b => b.text).ToArray();
        optionUpgrade.allText = labels;
        // Each label gets a lowercase Pro twin named after it. For example, MusicLabel gives
        // MusicLabelPro reading "music".
        optionUpgrade.allProtext = labels.Select(l => Pro(l.name + "Pro", optionList, l.text.ToLowerInvariant())).ToArray();
        optionUpgrade.scrollToBottom = AddUI<Image>("ScrollToBottom", optionsUI.transform);
        optionUpgrade.scrollViewPort = viewport;
        // The two viewport layouts differ only in y, 0 against -60.
        optionUpgrade.scrollTransform = new[]
        {
            Marker("ViewportLayout1", optionsUI.transform, new Vector2(0, 0)),
            Marker("ViewportLayout2", optionsUI.transform, new Vector2(0, -60)),
        };
        optionUpgrade.backBtnsSprite = new Sprite[3];
        optionUpgrade.backgroundsSprite = new Sprite[4];
        optionUpgrade.spriteBtns = new Sprite[5];
        optionUpgrade.spriteToggleBg = new Sprite[2];
        optionUpgrade.spriteSliderBG = new Sprite[2];
        optionUpgrade.spriteCheck = new Sprite[2];
        optionUpgrade.spriteScrollToBottom = new Sprite[2];
        optionUpgrade.initialPanelColor = Color.white;
        optionUpgrade.firstPanelColor = new Color(0.8f, 0.9f, 1f, 1f);
        optionUpgrade.endPanelColor = new Color(0.2f, 0.3f, 0.5f, 1f);
        optionUpgrade.initialTextColor = Color.black;
        optionUpgrade.endTextColor = Color.white;
        // The social media popup starts hidden and is shared with navigation as
        // socialMediaPopUpGO.
        var socialMedia = UI("SocialMediaPopUp", optionsUI.transform, false);
        Text("Title", socialMedia.transform, "Follow us");
        optionManager.adsManager = ads;
        optionManager.mainUIAds = mainUIAds;
        optionManager.toastManager = toast;
        optionManager.navigationManager = navigation;
        optionManager.audioMixer = audio.audioMixer;
        // The extra money button's legacy label, index 6 of optionButtons.
        optionManager.extraMoneyText = optionButtons[6].text;
        optionManager.menuAudioManager = audio;
        optionManager.socialMediaPopUp = socialMedia;

        // ---- planet and level select ----
        var planetsBase = Obj("Planets");
        var planets = new List<GameObject>();
        // Creates Planet1 to Planet3, each with a MeshFilter and a RorateAxis.
        for (int i = 1; i <= 3; i++)
        {
            var p = Obj("Planet" + i, planetsBase.transform);
            p.AddComponent<MeshFilter>();
            p.AddComponent<RorateAxis>();
            planets.Add(p);
        }
        var moon = Obj("Moon", planetsBase.transform);
        moon.AddComponent<MeshFilter>();
        // The moon circles the first planet, Planet1.
        moon.AddComponent<RotateAround>().rotateBaseGO = planets[0];
        var planetPath = Add<CinemachinePath>("PlanetPath", planetsBase.transform);
        // Three waypoints along x at i times 10: 0, 10 and 20, with rightward tangents.
        planetPath.m_Waypoints = Enumerable.Range(0, 3)
            .Select(i => new CinemachinePath.Waypoint { position = Vector3.right * i * 10, tangent = Vector3.right }).ToArray();
        // As with the hangar camera, it starts with false. It is part of planetObjects, so the
        // planet transitions turn it on and off.
        var planetCamera = Add<CinemachineVirtualCamera>("PlanetCamera", null, false);

        var planetUI = UI("PlanetSelectUI", canvas, false);
        // The planet select manager and its restyler share the PlanetSelectUI root, and the
        // restyler reuses the manager's two title texts.
        var planetSelect = planetUI.AddComponent<PlanetSelectManager>();
        var planetUpgrade = planetUI.AddComponent<PlanetSelectUpgrade>();
        planetUpgrade.cabeceraImg = AddUI<Image>("Header", planetUI.transform);
        planetSelect.planetaNameTxt = Text("PlanetName", planetUpgrade.cabeceraImg.transform);
        planetSelect.planetaNameUpgradedTxt = Pro("PlanetNamePro", planetUpgrade.cabeceraImg.transform, "");
        planetSelect.planetaDescripcionTxt = Text("PlanetDescription", planetUI.transform);
        // The lock image serves twice: its object is the manager's lockGO, and the image itself is
        // what the restyler restyles.
        var planetLock = AddUI<Image>("Lock", planetUI.transform);
        planetSelect.lockGO = planetLock.gameObject;
        planetSelect.lockTxt = Text("LockText", planetLock.transform);
        planetUpgrade.lockImg = planetLock;
        planetUpgrade.flechasImg = new[] { AddUI<Image>("LeftArrow", planetUI.transform), AddUI<Image>("RightArrow", planetUI.transform) };
        var selectPlanet = ImageButton("SelectButton", planetUI.transform, "SELECT");
        planetUpgrade.btnImg = selectPlanet.image;
        planetUpgrade.btnText = selectPlanet.text;
        planetUpgrade.btnUpgradedText = selectPlanet.pro;
        planetUpgrade.titleTxt = planetSelect.planetaNameTxt;
        planetUpgrade.titleUpgradedTxt = planetSelect.planetaNameUpgradedTxt;
        planetUpgrade.planetasBaseGO = planetsBase;
        // A blank quad and sphere mesh for the restyler to choose between for the planets.
        planetUpgrade.quadMesh = new Mesh { name = "Quad" };
        planetUpgrade.sphereMesh = new Mesh { name = "Sphere" };
        planetUpgrade.flechasBtnsSprite = new Sprite[3];
        planetUpgrade.cabeceraSprite = new Sprite[5];
        planetUpgrade.btnSprite = new Sprite[5];
        planetUpgrade.lockSprites = new Sprite[2];

        // The level list fills while its frame is still hidden, so it sits beside the frame, not inside it.
        var levelSelect = UI("LevelSelect", planetUI.transform, false);
        var levelUpgrade = levelSelect.AddComponent<LevelSelectUpgrade>();
        levelUpgrade.backgroundImg = AddUI<Image>("Background", levelSelect.transform);
        Text("Title", levelSelect.transform, "Choose a level");
        // The level list is given no false flag, unlike its LevelSelect frame.
        var levels = AddUI<LevelsLV>("Levels", planetUI.transform);
        levels.contentPanel = UI("Content", levels.transform).transform;
        levels.buttonObjectPool = Pool("LevelButtonPool", pools, LevelButton(prefabs));
        levelUpgrade.levelsLV = levels;
        // The restyler's adapter field is the level button pool itself.
        levelUpgrade.adapter = levels.buttonObjectPool;
        levelUpgrade.backgroundSprites = new Sprite[4];
        levelUpgrade.adapterBackgroundSprite = new Sprite[4];
        levelUpgrade.lockedSprite = new Sprite[2];
        levelUpgrade.endColor = gold;

        planetSelect.navigationManager = navigation;
        // The planet manager shows levelSelect and fills the levels list that sits beside it.
        planetSelect.selectLevelGO = levelSelect;
        planetSelect.path = planetPath;
        planetSelect.virtualCameraRaw = planetCamera;
        planetSelect.toastManager = toast;
        planetSelect.levelsLV = levels;

        // ---- daily upgrade point ----
        var dailyPopUp = UI("DailyUpgradePopUp", canvas, false);
        // The daily popup starts hidden with its restyler on the root. The daily manager gets the
        // popup and the menu manager.
        var dailyUpgrade = dailyPopUp.AddComponent<DailyUpgradeUpgradeManager>();
        dailyUpgrade.backgroundImg = AddUI<Image>("Background", dailyPopUp.transform);
        dailyUpgrade.textos = new[]
        {
            Text("Title", dailyPopUp.transform, "Daily upgrade"),
            Text("Description", dailyPopUp.transform, "Here is a free upgrade point for today!"),
        };
        dailyUpgrade.btnImg = AddUI<Image>("ClaimButton", dailyPopUp.transform);
        // The claim button carries two texts, the plain CLAIM and the upgraded CLAIM!.
        dailyUpgrade.initialBtnText = Text("ClaimText", dailyUpgrade.btnImg.transform, "CLAIM");
        dailyUpgrade.finalBtnText = Text("ClaimTextUpgraded", dailyUpgrade.btnImg.transform, "CLAIM!");
        dailyUpgrade.backgroundSprites = new Sprite[4];
        dailyUpgrade.spriteBtns = new Sprite[3];
        daily.dailyUpgradePopUp = dailyPopUp;
        daily.menuManager = menuManager;

        // ---- the menu tour's story bubble; it draws above everything ----
        var storyTeller = InitialTutorialScene.StoryTellerPanel(canvas);
        // The tour shows its lines with SetActive/SetText alone, so the listener is on from the start.
        storyTeller.startWithListenerON = true;
        storyManager.storyTeller = storyTeller;
        storyManager.resaltarGO = highlight;
        // The tour receives the play, upgrades and hangar buttons' image objects, but not options.
        storyManager.playBtnGO = play.image.gameObject;
        storyManager.upgradesBtnGO = upgrades.image.gameObject;
        storyManager.hangarBtnGO = hangar.image.gameObject;
        // canvasGO is the whole canvas object.
        storyManager.canvasGO = canvas.gameObject;

        // ---- restylers, by upgrade id ----
        upgradeManager.dailyUpgradeUpgradeManager = dailyUpgrade;
        upgradeManager.toastUpgrade = toastUpgrade;
        upgradeManager.menuAudioManager = audio;
        upgradeManager.mainUiUpgrade = mainUi;
        upgradeManager.hangarUiUpgrade = hangarUiUpgrade;
        upgradeManager.hangarShipManager = hangarShips;
        upgradeManager.hangarPopUpUpgrade = slotsUpgrade;
        upgradeManager.hangarShipInfoUpgrade = shipInfo;
        upgradeManager.hangarListUpgrade = hangarList;
        upgradeManager.upgradeUpgrade = upgradeUpgrade;
        upgradeManager.selectUpgradeUpgrade = selectUpgrade;
        upgradeManager.optionUpgrade = optionUpgrade;
        // This returns the PopUpUpgrade added inside GeneralPopUpPanel.
        upgradeManager.popUpUpgrade = popUp.GetComponent<PopUpUpgrade>();
        upgradeManager.modeSelectUpgrade = modeUpgrade;
        upgradeManager.planetSelectUpgrade = planetUpgrade;
        upgradeManager.levelSelectUpgrade = levelUpgrade;

        // ---- transitions: each timeline ends with the screen it leads to shown and the one it leaves hidden ----
        var timelines = Obj("Timelines").transform;
        // Screen objects paired with their camera, so one transition shows or hides both together.
        var hangarObjects = new[] { hangarUI, hangarCamera.gameObject };
        var planetObjects = new[] { planetUI, planetCamera.gameObject };
        navigation.mainToHangarDirector = Transition("MainToHangar", timelines, TransitionDuration, new[] { mainMenu }, hangarObjects);
        navigation.hangarToMainDirector = Transition("HangarToMain", timelines, TransitionDuration, hangarObjects, new[] { mainMenu });
        navigation.mainToUpgradeDirector = Transition("MainToUpgrade", timelines, TransitionDuration, new[] { mainMenu }, new[] { upgradesUI });
        navigation.upgradeToMainDirector = Transition("UpgradeToMain", timelines, TransitionDuration, new[] { upgradesUI }, new[] { mainMenu });
        navigation.mainToOptionsDirector = Transition("MainToOptions", timelines, TransitionDuration, new[] { mainMenu }, new[] { optionsUI });
        navigation.optionsToMainDirector = Transition("OptionsToMain", timelines, TransitionDuration, new[] { optionsUI }, new[] { mainMenu });
        // The two planet transitions run for 2.75 seconds instead of 1.5.
        navigation.mainToPlanetSelectDirector = Transition("MainToPlanetSelect", timelines, PlanetTransitionDuration, new[] { mainMenu }, planetObjects);
        // Leaving planet select reactivates both the main menu and the game mode select screen.
        navigation.planetSelectToMainDirector = Transition("PlanetSelectToMain", timelines, PlanetTransitionDuration, planetObjects, new[] { mainMenu, modeSelect });
        // Enumerating the Timelines transform yields its eight children in creation order, so the
        // array holds the eight directors above, from MainToHangar to PlanetSelectToMain. It must
        // run after the last Transition call.
        audio.menuAudioTimeline.transitionDirector = timelines.Cast<Transform>().Select(t => t.GetComponent<PlayableDirector>()).ToArray();

        navigation.adsManager = ads;
        navigation.hangarShipsManager = hangarShips;
        navigation.generalPopUp = popUp;
        navigation.planetSelectManager = planetSelect;
        navigation.initialGO = initial;
        navigation.shipSelectorGO = shipSelector;
        navigation.fleetImprovesGO = fleetImproves;
        navigation.shipsImprovesGO = shipImproves;
        navigation.specialAttacksImprovesGO = specialImproves;
        navigation.shipSelectorPopUpGO = slotsPopUp;
        navigation.upgradePopUpGO = upgradePopUp.gameObject;
        navigation.socialMediaPopUpGO = socialMedia;
        navigation.dialogGDPR = dialogGDPR;
        navigation.gameModeSelectGO = modeSelect;

        menuManager.navigationManager = navigation;
        menuManager.toastManager = toast;
        // The history mode level list is the same LevelsLV used by planet select.
        menuManager.levelsLVHistoryMode = levels.transform as RectTransform;
        menuManager.mainMenuGO = mainMenu;
        menuManager.hangarObjectsToActivate = hangarObjects;
        menuManager.levelText = levelText;
        menuManager.areaText = areaText;
        menuManager.dineroText = moneyText;

        // CloudOnce gets the same three header texts as the menu manager.
        cloudOnce.menuManager = menuManager;
        cloudOnce.hangarShipsManager = hangarShips;
        cloudOnce.upgradeMenu = upgradeMenu;
        cloudOnce.levelText = levelText;
        cloudOnce.areaText = areaText;
        cloudOnce.dineroText = moneyText;

        ads.generalPopUp = popUp;
        ads.mainUIAds = mainUIAds;
        ads.toastManager = toast;

        // Story bubble and highlighted button come last so they draw over the screens.
        highlight.transform.SetAsLastSibling();
        // Called after the highlight, so the story bubble ends as the canvas's last child and
        // draws over the highlight too.
        storyTeller.transform.SetAsLastSibling();
    }

    /// <summary>The shared popup: OK-only or yes/no, with its restyler (PLAY_GAMES_UI).</summary>
    static GeneralPopUp GeneralPopUpPanel(Transform canvas)
    {
        // Created with false, so the popup starts hidden.
        var popUp = AddUI<GeneralPopUp>("GeneralPopUp", canvas, false);
        var panel = popUp.transform;
        // The restyler shares the popup's root. Build later fetches it with GetComponent.
        var restyle = popUp.gameObject.AddComponent<PopUpUpgrade>();
        restyle.backgroundImg = AddUI<Image>("Background", panel);
        popUp.title = Text("Title", panel);
        popUp.description = Text("Description", panel);
        var ok = ImageButton("OkButton", panel, "OK");
        var yes = ImageButton("YesButton", panel, "Yes");
        var no = ImageButton("NoButton", panel, "No");
        // Each Button is added to its ImageButton's image object, so the image is the clickable
        // area.
        popUp.okButton = ok.image.gameObject.AddComponent<Button>();
        popUp.siButton = yes.image.gameObject.AddComponent<Button>();
        popUp.noButton = no.image.gameObject.AddComponent<Button>();
        popUp.okButtonText = ok.text;
        popUp.siButtonText = yes.text;
        popUp.noButtonText = no.text;
        popUp.backButton = AddUI<Image>("BackButton", panel);
        popUp.backBtn = popUp.backButton.gameObject.AddComponent<Button>();
        // Wired in the inspector: No and the back button also close the popup (the exit prompt's No only
        // unsubscribes its handlers).
        UnityAction close = () => popUp.gameObject.SetActive(false);
        popUp.noButton.onClick.AddListener(close);
        popUp.backBtn.onClick.AddListener(close);
        // Every restyler array follows the order OK, Yes, No.
        restyle.textos = new[] { popUp.title, popUp.description };
        restyle.btnText = new[] { ok.text, yes.text, no.text };
        restyle.btns = new[] { ok.image, yes.image, no.image };
        restyle.backBtns = popUp.backButton;
        restyle.textBtnStartPosition = Marker("TextStartPosition", panel, new Vector2(0, 0));
        // This popup's markers drop the label by 10.
        restyle.textBtnEndPosition = Marker("TextEndPosition", panel, new Vector2(0, -10));
        restyle.backBtnsSprite = new Sprite[3];
        restyle.backgroundsSprite = new Sprite[4];
        restyle.spriteBtns = new Sprite[4];
        return popUp;
    }

    /// <summary>A button drawn by an image, with its legacy label and the TextMesh Pro twin the restylers swap in.</summary>
    static (Image image, Text text, TextMeshProUGUI pro) ImageButton(string name, Transform parent, string label)
    {
        // The Pro twin is created and then hidden, so the legacy Label is the visible text by
        // default. For example, "PLAY" becomes a visible PLAY label and a hidden "play" twin.
        var image = AddUI<Image>(name, parent);
        var pro = Pro("LabelPro", image.transform, label.ToLowerInvariant());
        pro.gameObject.SetActive(false);
        return (image, Text("Label", image.transform, label), pro);
    }

    /// <summary>
    /// A TextMesh Pro text under the parent with its text already set.
    /// </summary>
    static TextMeshProUGUI Pro(string name, Transform parent, string text)
    {
        var t = AddUI<TextMeshProUGUI>(name, parent);
        t.text = text;
        return t;
    }

    /// <summary>An empty rect whose anchored position a restyler copies.</summary>
    static RectTransform Marker(string name, Transform parent, Vector2 position)
    {
        // The marker is a bare UI object. Only its anchored position is set.
        var rect = UI(name, parent).transform as RectTransform;
        rect.anchoredPosition = position;
        return rect;
    }

    /// <summary>
    /// A header image with one legacy text child; the hangar lists collect these in pairs.
    /// </summary>
    static (Image image, Text text) ListHeader(Transform parent, string title)
    {
        var image = AddUI<Image>("Header", parent);
        return (image, Text("HeaderText", image.transform, title));
    }

    /// <summary>A volume slider in mixer decibels: -20 and below is muted, 0 is full.</summary>
    static (Slider slider, Image background) VolumeSlider(string name, Transform parent, UnityAction<float> onChange)
    {
        // The slider spans -20 to 0. The background image is a child that the options restyler
        // swaps sprites on.
        var slider = AddUI<Slider>(name, parent);
        var background = AddUI<Image>("Background", slider.transform);
        Set(slider, "minValue", -20f);
        slider.maxValue = 0f;
        // A new event carrying the given handler replaces the slider's value-changed event, so
        // each value change calls that handler.
        var changed = new UnityEvent<float>();
        changed.AddListener(onChange);
        Set(slider, "onValueChanged", changed);
        return (slider, background);
    }

    /// <summary>
    /// A pool object under the given parent, holding the row prefab it hands out.
    /// </summary>
    static SimpleObjectPool Pool(string name, Transform parent, GameObject prefab)
    {
        var pool = Add<SimpleObjectPool>(name, parent);
        pool.prefab = prefab;
        return pool;
    }

    /// <summary>A screen transition: it plays the transition sound and ends with the reached screen active.</summary>
    static PlayableDirector Transition(string name, Transform parent, double duration, GameObject[] leave, GameObject[] reach)
    {
        // Playback never starts on its own; the navigation manager holds the director.
        var director = Add<PlayableDirector>(name, parent);
        director.playOnAwake = false;
        director.duration = duration;
        // One audio track with a single clip whose playable asset is blank. The TimelineAsset is
        // named after the transition.
        var track = Set(new AudioTrack { name = "Sound" }, "clips", new List<TimelineClip> { new TimelineClip { asset = new AudioPlayableAsset() } });
        director.playableAsset = Set(new TimelineAsset { name = name }, "tracks", new List<TrackAsset> { track });
        // The activation tracks' post-playback state.
        director.stopped += _ =>
        {
            foreach (var g in leave) g.SetActive(false);
            foreach (var g in reach) g.SetActive(true);
        };
        return director;
    }

    // ---- prefabs: list rows and tree nodes ----

    static GameObject UpgradeButton(Transform prefabs)
    {
        // A tree node: a root image plus Title, Level and a Locked image, whose object goes to the
        // bloqueado field.
        var adapter = AddUI<UpgradeAdapter>("UpgradeButton", prefabs);
        adapter.gameObject.AddComponent<Image>();
        adapter.titleText = Text("Title", adapter.transform);
        adapter.levelTxt = Text("Level", adapter.transform);
        adapter.bloqueado = AddUI<Image>("Locked", adapter.transform).gameObject;
        return adapter.gameObject;
    }

    static GameObject UpgradeLine(Transform prefabs)
    {
        // The line's image is on its own root and is assigned to lineaImagen.
        var line = AddUI<LineUpgradeAdapter>("UpgradeLine", prefabs);
        line.lineaImagen = line.gameObject.AddComponent<Image>();
        return line.gameObject;
    }

    // A row of the fleet or special attack list, in the layout the list restyler expects: the row image, the buy
    // button as the second image, the price last. Both adapters name their fields alike.
    static GameObject ListRow<T>(string name, Transform prefabs) where T : Component
    {
        // Because T is only known to be a Component, each field is assigned by its name through
        // Set. Both adapter types must have every named field.
        var row = AddUI<T>(name, prefabs);
        row.gameObject.AddComponent<Image>();
        Set(row, "titleText", Text("Title", row.transform));
        Set(row, "descripcionTxt", Text("Description", row.transform));
        Set(row, "levelTxt", Text("Level", row.transform));
        // The Locked panel starts hidden, with its text inside it.
        var locked = UI("Locked", row.transform, false);
        Set(row, "bloqueado", locked);
        Set(row, "bloqueadoTxt", Text("LockedText", locked.transform));
        // The price text is inside a BuyButton image, so the row's images are the root first and
        // the buy button second.
        Set(row, "precioTxt", Text("Price", AddUI<Image>("BuyButton", row.transform).transform));
        return row.gameObject;
    }

    static GameObject LevelButton(Transform prefabs)
    {
        // The level button's root image is its background. It has a Level text, Star1 to Star3 and
        // a Locked image.
        var button = AddUI<LevelAdapter>("LevelButton", prefabs);
        button.backgroundImg = button.gameObject.AddComponent<Image>();
        button.levelTxt = Text("Level", button.transform);
        button.estrellas = Enumerable.Range(1, 3).Select(i => AddUI<Image>("Star" + i, button.transform)).ToArray();
        button.bloqueadoImg = AddUI<Image>("Locked", button.transform);
        return button.gameObject;
    }

    // ---- blank art ----

    static AudioClip[] Clips(string name, int count)
        => Enumerable.Range(1, count).Select(i => new AudioClip { name = name + i }).ToArray();
}
