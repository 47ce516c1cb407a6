/*
 * Keeps one back-button depth for the main menu: each open method raises it and adds its matching
 * close method to one of three delegates, so Escape or Back undoes the latest step first. The open
 * methods play a timeline or toggle GameObjects and use a bool flag so they cannot run twice. Each
 * close method unsubscribes itself and resets its flag where it has one. Back reads the depth,
 * runs that depth's delegate and then lowers the depth. Back is throttled by lastTimeClicked, and
 * at depth -1 it asks through generalPopUp whether to quit.
 */
using Cinemachine;
using UnityEngine;
using UnityEngine.Playables;

/// <summary>
/// Routes the hardware back button through a depth counter: -1 is the main menu, and depths 0, 1
/// and 2 each hold a delegate that closes whatever was opened at that depth; deeper ones share 2's.
/// </summary>
public class NavigationManager : MonoBehaviour
{
    public AdsManager adsManager;
    public HangarShipsManager hangarShipsManager;
    public GeneralPopUp generalPopUp;
    public PlanetSelectManager planetSelectManager;
    #region animationDirectors
    public PlayableDirector mainToHangarDirector;
    public PlayableDirector mainToUpgradeDirector;

    public PlayableDirector hangarToMainDirector;
    public PlayableDirector upgradeToMainDirector;

    public PlayableDirector mainToOptionsDirector;
    public PlayableDirector optionsToMainDirector;


    public PlayableDirector mainToPlanetSelectDirector;
    public PlayableDirector planetSelectToMainDirector;

    #endregion

    #region UiObjects
    public GameObject initialGO;
    public GameObject shipSelectorGO;
    public GameObject fleetImprovesGO;
    public GameObject shipsImprovesGO;
    public GameObject specialAttacksImprovesGO;
    public GameObject shipSelectorPopUpGO;
    public GameObject upgradePopUpGO;
    public GameObject socialMediaPopUpGO;
    #endregion
    public DialogGDPR dialogGDPR;
    public GameObject gameModeSelectGO;
    /// <summary>
    /// -1 means nothing is open; each open method adds one, and Back subtracts one after running a
    /// depth's delegate. Values above 2 all fall to the default case and run backButton2.
    /// </summary>
    private int backButtonState = -1;
    /// <summary>
    /// These are multicast delegates, so one depth can hold several close handlers, and invoking it
    /// runs all of them in the order they were subscribed.
    /// </summary>
    private System.Action backButton0, backButton1, backButton2;

    /// <summary>
    /// A Time.timeSinceLevelLoad value before which Back ignores presses. Back pushes it 0.4 s
    /// ahead and PlanetSelectToMain pushes it 2.75 s ahead.
    /// </summary>
    private float lastTimeClicked;

    /// <summary>
    /// Shared by game mode select, hangar, upgrades and options, so only one of these main
    /// transitions can start until its close method clears the flag.
    /// </summary>
    private bool isDoingMainAnimation;
    /// <summary>
    /// Each flag below stops its open method from running twice, which would raise the depth again
    /// and subscribe the close handler a second time.
    /// </summary>
    private bool isGoingToPlanetSelect;
    private bool isHangarGeneralPopUpOpen;
    private bool isOpenShipSelectorOpen;
    private bool isOpenSpecialAttacksOpen;
    private bool isOpenImprovesOpen;
    private bool isOpenShipsOpen;
    private bool isOpenUpgradePopUpOpen;
    private bool isPrivacyPolicyOpen;
    private bool isOpenSocialMediaOpen;


    private void Start()
    {

    }
    private void Update()
    {
        // The back button on Android arrives as Escape.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Back();
        }
    }
    /// <summary>
    /// With 0 the next Back passes the throttle at once, because timeSinceLevelLoad is never
    /// negative.
    /// </summary>
    public void ResetTime()
    {
        lastTimeClicked = 0;
    }
    /// <summary>
    /// Both exit-prompt handlers remove the pair that Back adds at depth -1, so the next prompt
    /// starts with one subscription of each.
    /// </summary>
    void CerrarJuego()
    {
        generalPopUp.OnSiButton -= CerrarJuego;
        generalPopUp.OnNoButton -= CerrarDialog;
        Application.Quit();
    }
    /// <summary>
    /// Answering no only unsubscribes and changes no state in this class.
    /// </summary>
    void CerrarDialog()
    {
        generalPopUp.OnSiButton -= CerrarJuego;
        generalPopUp.OnNoButton -= CerrarDialog;
    }
    /// <summary>
    /// For example, a press at 1.0 s sets the next allowed time to 1.4 s, so a second press at 1.2
    /// s is ignored. The depth is read before the delegate runs and lowered after it, so close
    /// methods see the depth they were opened at.
    /// </summary>
    public void Back()
    {
        if (Time.timeSinceLevelLoad >= lastTimeClicked)
        {
            lastTimeClicked = Time.timeSinceLevelLoad + 0.4f;

            switch (backButtonState)
            {
                // The depth stays at -1 here; each press that passes the throttle subscribes the
                // handlers and shows the yes/no prompt.
                case -1:
                    generalPopUp.OnSiButton += CerrarJuego;
                    generalPopUp.OnNoButton += CerrarDialog;
                    generalPopUp.MostrarSiNoPopUp("Do you want to exit?", "Are you sure that you want to exit from the game?", "Yes", "No", true);
                    break;
                case 0:
                    if (backButton0 != null)
                        backButton0();
                    backButtonState--;
                    break;
                case 1:
                    if (backButton1 != null)
                        backButton1();
                    backButtonState--;
                    break;
                // Covers depth 2 and deeper: at depth 3, backButton2 runs and the depth drops to
                // 2.
                default:
                    if (backButton2 != null)
                        backButton2();
                    backButtonState--;
                    break;
            }
        }
    }

    /// <summary>
    /// Which delegate receives the close depends on the depth after the increment; depth 3 or more
    /// registers it with depth 2's.
    /// </summary>
    public void OpenGeneralPopUpAds()
    {
        backButtonState++;
        switch (backButtonState)
        {
            case 0:
                backButton0 += CloseGeneralPopUpAds;
                break;
            case 1:
                backButton1 += CloseGeneralPopUpAds;
                break;
            default:
                backButton2 += CloseGeneralPopUpAds;
                break;
        }
        // The OK and No buttons both go through Back, so closing by button also lowers the depth
        // and runs CloseGeneralPopUpAds.
        generalPopUp.OnOkButton += Back;
        generalPopUp.OnNoButton += Back;

    }
    void CloseGeneralPopUpAds()
    {
        generalPopUp.OnOkButton -= Back;
        generalPopUp.OnNoButton -= Back;
        // Back lowers backButtonState after calling this, so the depth read here is the one it was
        // added at.
        switch (backButtonState)
        {
            case 0:
                backButton0 -= CloseGeneralPopUpAds;
                break;
            case 1:
                backButton1 -= CloseGeneralPopUpAds;
                break;
            default:
                backButton2 -= CloseGeneralPopUpAds;
                break;
        }

        // CanBeClosed can keep the pop-up up; the handlers above are removed either way.
        if (generalPopUp.gameObject.activeSelf && generalPopUp.CanBeClosed())
        {
            generalPopUp.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Always subscribes to backButton2, whatever the depth becomes after the increment.
    /// SelectPlanet calls this when it opens the level list.
    /// </summary>
    public void OpenLevelSelect()
    {
        backButtonState++;
        backButton2 += CloseLevelSelect;
    }
    /// <summary>
    /// planetSelectManager.Back hides the level list only while one is showing.
    /// </summary>
    public void CloseLevelSelect()
    {
        planetSelectManager.Back();

        backButton2 -= CloseLevelSelect;
    }
    /// <summary>
    /// Guarded by isDoingMainAnimation, so it cannot open while hangar, upgrades or options is
    /// open, and they cannot open while it is.
    /// </summary>
    public void OpenGameModeSelect()
    {
        if (!isDoingMainAnimation)
        {
            backButtonState++;
            gameModeSelectGO.SetActive(true);
            backButton0 += CloseGameModeSelect;
            isDoingMainAnimation = true;
        }
    }
    public void CloseGameModeSelect()
    {
        backButton0 -= CloseGameModeSelect;
        gameModeSelectGO.SetActive(false);
        isDoingMainAnimation = false;
    }
    /// <summary>
    /// Back has already set lastTimeClicked to now plus 0.4 s before calling this. Overwriting it
    /// with 2.75 s blocks presses until the return timeline has had that long to play.
    /// </summary>
    public void PlanetSelectToMain()
    {
        lastTimeClicked = Time.timeSinceLevelLoad + 2.75f; //tiempo de la animacion
        planetSelectToMainDirector.Play();
        backButton1 -= PlanetSelectToMain;
        isGoingToPlanetSelect = false;
    }
    /// <summary>
    /// When opened from game mode select at depth 0, CloseGameModeSelect stays subscribed at depth
    /// 0 and isDoingMainAnimation stays set. Backing out of planet select therefore lands on depth
    /// 0, where that handler still waits.
    /// </summary>
    public void MainGoToPlanetSelect()
    {
        if (!isGoingToPlanetSelect)
        {
            gameModeSelectGO.SetActive(false);
            backButtonState++;
            mainToPlanetSelectDirector.Play();
            backButton1 += PlanetSelectToMain;
            isGoingToPlanetSelect = true;
        }
    }
    void CloseGeneralPopUp()
    {
        backButton2 -= CloseGeneralPopUp;
        isHangarGeneralPopUpOpen = false;
        if (generalPopUp.gameObject.activeSelf && generalPopUp.CanBeClosed())
        {
            generalPopUp.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// The close handler goes on backButton2 before hangarShipsManager.SelectShip is called.
    /// </summary>
    public void HangarGeneralPopUpOpen()
    {
        if (!isHangarGeneralPopUpOpen)
        {
            backButtonState++;
            backButton2 += CloseGeneralPopUp;
            hangarShipsManager.SelectShip();
            isHangarGeneralPopUpOpen = true;
        }
    }
    void CloseShipSelector()
    {
        backButton1 -= CloseShipSelector;
        shipSelectorPopUpGO.SetActive(false);
        isOpenShipSelectorOpen = false;
    }
    /// <summary>
    /// Restores initialGO and shipSelectorGO, which OpenSpecialAttacks hid.
    /// </summary>
    void CloseSpecialAttacks()
    {
        backButton1 -= CloseSpecialAttacks;
        initialGO.SetActive(true);
        shipSelectorGO.SetActive(true);
        specialAttacksImprovesGO.SetActive(false);
        isOpenSpecialAttacksOpen = false;
    }
    void CloseImproves()
    {
        backButton1 -= CloseImproves;
        initialGO.SetActive(true);
        shipSelectorGO.SetActive(true);
        fleetImprovesGO.SetActive(false);
        isOpenImprovesOpen = false;
    }
    /// <summary>
    /// Reactivates only initialGO, matching OpenShips, which hid only that one.
    /// </summary>
    void CloseShips()
    {
        backButton1 -= CloseShips;
        initialGO.SetActive(true);
        shipsImprovesGO.SetActive(false);
        isOpenShipsOpen = false;
    }
    public void OpenShipSelector()
    {
        if (!isOpenShipSelectorOpen)
        {
            backButton1 += CloseShipSelector;
            backButtonState++;
            hangarShipsManager.SelectShip();
            isOpenShipSelectorOpen = true;
        }
    }
    public void OpenSpecialAttacks()
    {
        if (!isOpenSpecialAttacksOpen)
        {
            backButton1 += CloseSpecialAttacks;
            backButtonState++;
            initialGO.SetActive(false);
            shipSelectorGO.SetActive(false);
            specialAttacksImprovesGO.SetActive(true);
            isOpenSpecialAttacksOpen = true;
        }
    }
    public void OpenImproves()
    {
        if (!isOpenImprovesOpen)
        {
            backButton1 += CloseImproves;
            backButtonState++;
            initialGO.SetActive(false);
            shipSelectorGO.SetActive(false);
            fleetImprovesGO.SetActive(true);
            isOpenImprovesOpen = true;
        }
    }
    public void OpenShips()
    {
        if (!isOpenShipsOpen)
        {
            backButton1 += CloseShips;
            backButtonState++;
            initialGO.SetActive(false);
            shipsImprovesGO.SetActive(true);
            isOpenShipsOpen = true;
        }
    }
    /// <summary>
    /// The parameterless overload always plays the timeline. Passing false still raises the depth
    /// and subscribes HangarGoToMain, which plays the return timeline later.
    /// </summary>
    public void MainGoToHangar()
    {
        MainGoToHangar(true);
    }
    public void MainGoToHangar(bool makeTheTransition)
    {
        if (!isDoingMainAnimation)
        {
            backButtonState++;
            if (makeTheTransition)
            {
                mainToHangarDirector.Play();
            }

            backButton0 += HangarGoToMain;
            isDoingMainAnimation = true;
        }
    }
    public void HangarGoToMain()
    {
        backButton0 -= HangarGoToMain;
        hangarToMainDirector.Play();
        isDoingMainAnimation = false;
    }
    /// <summary>
    /// Only raises the depth and subscribes the handler; upgradePopUpGO is not activated here,
    /// though CloseUpgradePopUp deactivates it.
    /// </summary>
    public void OpenUpgradePopUp()
    {
        if (!isOpenUpgradePopUpOpen)
        {
            backButton1 += CloseUpgradePopUp;
            backButtonState++;
            isOpenUpgradePopUpOpen = true;
        }
    }
    public void CloseUpgradePopUp()
    {
        backButton1 -= CloseUpgradePopUp;
        upgradePopUpGO.SetActive(false);
        isOpenUpgradePopUpOpen = false;
    }
    /// <summary>
    /// Along with playing the return timeline, this also deactivates upgradePopUpGO.
    /// </summary>
    public void UpgradesGoToMain()
    {
        upgradeToMainDirector.Play();
        backButton0 -= UpgradesGoToMain;
        upgradePopUpGO.SetActive(false);
        isDoingMainAnimation = false;
    }
    public void MainGoToUpgrades()
    {
        if (!isDoingMainAnimation)
        {
            backButtonState++;
            mainToUpgradeDirector.Play();
            backButton0 += UpgradesGoToMain;
            isDoingMainAnimation = true;
        }
    }
    /// <summary>
    /// ClosePrivacyPolicya undoes this by deactivating dialogGDPR's GameObject directly.
    /// </summary>
    public void OpenPrivacyPolicy()
    {
        if (!isPrivacyPolicyOpen)
        {
            backButtonState++;
            dialogGDPR.MostrarPoliticaDePrivacidadDialog();
            backButton1 += ClosePrivacyPolicya;
            isPrivacyPolicyOpen = true;
        }
    }
    public void ClosePrivacyPolicya()
    {
        dialogGDPR.gameObject.SetActive(false);
        backButton1 -= ClosePrivacyPolicya;
        isPrivacyPolicyOpen = false;
    }
    public void OpenSocialMedia()
    {
        if (!isOpenSocialMediaOpen)
        {
            backButtonState++;
            socialMediaPopUpGO.SetActive(true);
            backButton1 += CloseSocialMedia;
            isOpenSocialMediaOpen = true;
        }
    }
    public void CloseSocialMedia()
    {
        socialMediaPopUpGO.SetActive(false);
        backButton1 -= CloseSocialMedia;
        isOpenSocialMediaOpen = false;
    }
    public void OptionsGoToMain()
    {
        optionsToMainDirector.Play();
        backButton0 -= OptionsGoToMain;
        isDoingMainAnimation = false;
    }
    public void MainGoToOptions()
    {
        if (!isDoingMainAnimation)
        {
            backButtonState++;
            mainToOptionsDirector.Play();
            backButton0 += OptionsGoToMain;
            isDoingMainAnimation = true;
        }
    }
}
