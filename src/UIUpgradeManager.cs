/*
 * Maps upgrade state to the menu. It picks prefab variants for ships, hangar decoration and hangar
 * effects from UpgradeEngine's selected level. CambioRealizado then tells the component that owns
 * an upgrade's visuals or audio to reapply after the level changes. The two context-menu methods
 * shift the selected level of the upgrade whose id is idToTest and run the same refresh, so an
 * upgrade can be tried from the Inspector.
 */
using UnityEngine;


public class UIUpgradeManager : MonoBehaviour
{
    /// <summary>
    /// Each array is indexed by selected level minus one, so entry 0 is level 1. A level of 0, or
    /// one above the array length, throws IndexOutOfRangeException.
    /// </summary>
    public GameObject[] falcotUpgrades;
    public GameObject[] beamerUpgrades;
    public GameObject[] bigShootsUpgrades;
    public GameObject[] energyUpgrades;
    public GameObject[] foxterUpgrades;
    public GameObject[] moonSideUpgrades;
    public GameObject[] hangarDecorationUpgrades;
    public GameObject[] hangarFX;
    public DailyUpgradeUpgradeManager dailyUpgradeUpgradeManager;

    [Header("Other scripts")]
    public ToastUpgrade toastUpgrade;
    public MenuAudioManager menuAudioManager;
    public MainUiUpgrade mainUiUpgrade;
    public HangarUIUpgrade hangarUiUpgrade;
    public HangarShipsManager hangarShipManager;
    public HangarPopUpUpgrade hangarPopUpUpgrade;
    public HangarShipInfoUpgrade hangarShipInfoUpgrade;
    public HangarListUpgrade hangarListUpgrade;
    public UpgradeUpgrade upgradeUpgrade;
    public SelectUpgradeUpgrade selectUpgradeUpgrade;
    public OptionUpgrade optionUpgrade;
    public PopUpUpgrade popUpUpgrade;
    public ModeSelectUpgrade modeSelectUpgrade;
    public PlanetSelectUpgrade planetSelectUpgrade;
    public LevelSelectUpgrade levelSelectUpgrade;
    /// <summary>
    /// Upgrade id used by the two context-menu methods.
    /// </summary>
    public int idToTest = 9;

    // Start is called before the first frame update
    void Start()
    {

    }

    /// <summary>
    /// ContextMenu adds this method to the component's menu in the Inspector. It changes the
    /// selected level of upgrade idToTest and then applies the change through CambioRealizado.
    /// </summary>
    [ContextMenu("AumentarUpgrade")]
    public void AumentarUpgrade()
    {
        int idUpgrade = idToTest;

        Upgrade upg = UpgradeEngine.Instance.GetUpgrade(idUpgrade);
        upg.MasLevelSelect();
        CambioRealizado(idUpgrade);

    }
    [ContextMenu("DisminuirUpgrade")]
    public void DisminuirUpgrade()
    {
        int idUpgrade = idToTest;

        Upgrade upg = UpgradeEngine.Instance.GetUpgrade(idUpgrade);
        upg.MenosLevelSelect();
        CambioRealizado(idUpgrade);
    }

    public GameObject GetHangarFX()
    {
        GameObject selectedModel = null;

        // With selected level 3, this returns hangarFX[2].
        int selectedLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel((int)Upgrade.UpgradeTypeID.HANGAR_FX);
        selectedModel = hangarFX[selectedLevel - 1];
        return selectedModel;
    }
    public GameObject GetHangarDecorationModel()
    {
        GameObject selectedModel = null;

        int selectedLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel((int)Upgrade.UpgradeTypeID.HANGAR_DECORATION);
        selectedModel = hangarDecorationUpgrades[selectedLevel - 1];
        return selectedModel;
    }
    public GameObject GetShipModel(int idShip)
    {
        GameObject selectedModel = null;

        // The HANGAR_SHIP_MODEL selected level picks the variant for every ship; for example,
        // level 2 with BEAMER returns beamerUpgrades[1].
        int selectedLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel((int)Upgrade.UpgradeTypeID.HANGAR_SHIP_MODEL);

        switch (idShip)
        {
            case (int)HangarShipsManager.ShipID.FALCOT:
                selectedModel = falcotUpgrades[selectedLevel - 1];
                break;
            case (int)HangarShipsManager.ShipID.BEAMER:
                selectedModel = beamerUpgrades[selectedLevel - 1];
                break;
            case (int)HangarShipsManager.ShipID.BIGSHOOTS:
                selectedModel = bigShootsUpgrades[selectedLevel - 1];
                break;
            case (int)HangarShipsManager.ShipID.ENERGY:
                selectedModel = energyUpgrades[selectedLevel - 1];
                break;
            case (int)HangarShipsManager.ShipID.FOXTEER:
                selectedModel = foxterUpgrades[selectedLevel - 1];
                break;
            case (int)HangarShipsManager.ShipID.MOONSIDE:
                selectedModel = moonSideUpgrades[selectedLevel - 1];
                break;
        }
        return selectedModel;
    }

    public void CambioRealizado(int idUpgrade)
    {
        // Dispatches on the upgrade id; an id not listed here changes nothing.
        switch (idUpgrade)
        {
            case ((int)Upgrade.UpgradeTypeID.RESTAURAR):
                mainUiUpgrade.AplicarUpgrades();
                break;
            // HANGAR_FX, HANGAR_DECORATION and HANGAR_SHIP_MODEL all go through
            // hangarShipManager.ActualizarUpgrades.
            case ((int)Upgrade.UpgradeTypeID.HANGAR_FX):
                hangarShipManager.ActualizarUpgrades();
                break;
            case ((int)Upgrade.UpgradeTypeID.HIDE_TOAST):
                toastUpgrade.ToastUpgradeAction();
                break;
            case ((int)Upgrade.UpgradeTypeID.HANGAR_DECORATION):
                hangarShipManager.ActualizarUpgrades();
                break;
            case ((int)Upgrade.UpgradeTypeID.HANGAR_UI_COLOR):
                hangarUiUpgrade.AplicarUpgrades();
                break;
            case ((int)Upgrade.UpgradeTypeID.HANGAR_SHIP_MODEL):
                hangarShipManager.ActualizarUpgrades();
                break;
            case ((int)Upgrade.UpgradeTypeID.MODE_SELECT_UI):
                modeSelectUpgrade.AplicarUpgrades();
                break;
            case ((int)Upgrade.UpgradeTypeID.POP_UP_UI):
                hangarPopUpUpgrade.AplicarUpgrades();
                break;
            case ((int)Upgrade.UpgradeTypeID.SHIP_INFO_UI):
                hangarShipInfoUpgrade.AplicarUpgrades();
                break;
            case ((int)Upgrade.UpgradeTypeID.SHIP_LIST_UI):
                hangarListUpgrade.AplicarUpgrades();
                break;
            case ((int)Upgrade.UpgradeTypeID.UPGRADE_UI):
                upgradeUpgrade.AplicarUpgrades();
                break;
            case ((int)Upgrade.UpgradeTypeID.UPGRADE_SELECT_UI):
                selectUpgradeUpgrade.AplicarUpgrades();
                break;
            case ((int)Upgrade.UpgradeTypeID.OPTION_UI):
                optionUpgrade.AplicarUpgrades();
                break;
            // Every audio upgrade reassigns clips. Only MENU_CLIP also calls PlayMusic, and only
            // NAVES_EN_MENU also calls CambiarTimeLines.
            case ((int)Upgrade.UpgradeTypeID.COUNDOWN_CLIP):
                menuAudioManager.AsignarClips();
                break;
            case ((int)Upgrade.UpgradeTypeID.MENU_CLIP):
                menuAudioManager.AsignarClips();
                menuAudioManager.PlayMusic();
                break;
            case ((int)Upgrade.UpgradeTypeID.RANDOM_MUSIC):
                menuAudioManager.AsignarClips();
                break;
            case ((int)Upgrade.UpgradeTypeID.TEMA_MUSICA):
                menuAudioManager.AsignarClips();
                break;
            case ((int)Upgrade.UpgradeTypeID.NAVES_EN_MENU):
                menuAudioManager.AsignarClips();
                menuAudioManager.CambiarTimeLines();
                break;
            case ((int)Upgrade.UpgradeTypeID.PLAY_GAMES_UI):
                popUpUpgrade.AplicarUpgrades();
                break;
            case ((int)Upgrade.UpgradeTypeID.PLANET_SELECT_UI):
                planetSelectUpgrade.AplicarUpgrades();
                break;
            case ((int)Upgrade.UpgradeTypeID.LEVEL_SELECT_UI):
                levelSelectUpgrade.AplicarUpgrades();
                break;
            case ((int)Upgrade.UpgradeTypeID.DAILY_UPGRADE_UI):
                dailyUpgradeUpgradeManager.AplicarUpgrades();
                break;
        }
    }
}
