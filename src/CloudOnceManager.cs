/*
 * Starts CloudOnce cloud saving when the scene starts and, once cloud values arrive, refreshes the
 * menu's level, area and money texts and the upgrade and hangar views from the loaded data. A
 * PlayerPrefs flag records whether the player is signed in, and on the next launch it decides
 * whether sign-in is attempted automatically. Sign-in changes set the flag, and a failed sign-in
 * clears it.
 */
using CloudOnce;
using UnityEngine;
using UnityEngine.UI;

public class CloudOnceManager : MonoBehaviour
{
    public MenuManager menuManager;
    public HangarShipsManager hangarShipsManager;
    public UpgradeMenu upgradeMenu;

    [Header("Texts")] public Text levelText;
    public Text areaText;
    public Text dineroText;

    private bool autoSignIn;
    private bool cloudSaveEnabled = true;
    private bool autoCloudLoad = true;

    #region Init

    private void Start()
    {
        // A missing key reads as 0, so the first launch never signs in automatically; any nonzero
        // stored value turns it on.
        autoSignIn = PlayerPrefs.GetInt("VecesIntentoLoggInGPlay") == 0 ? false : true;
        Cloud.Initialize(cloudSaveEnabled, autoSignIn, autoCloudLoad);
        Cloud.OnNewCloudValues += OnCloudLoad;
        Cloud.OnSignInFailed += OnSignInFail;
        Cloud.OnSignedInChanged += OnPlayerSwitch;
    }

    private void OnDestroy()
    {
        // Cloud's events are static: a menu left behind must not answer for the next one.
        Cloud.OnNewCloudValues -= OnCloudLoad;
        Cloud.OnSignInFailed -= OnSignInFail;
        Cloud.OnSignedInChanged -= OnPlayerSwitch;
    }

    private void OnSignInFail()
    {
        PlayerPrefs.SetInt("VecesIntentoLoggInGPlay", 0);
        PlayerPrefs.Save();
        // Unsubscribes after the first failure, so later failures don't rewrite the flag; removing
        // it again in OnDestroy is harmless.
        Cloud.OnSignInFailed -= OnSignInFail;
    }

    private void OnPlayerSwitch(bool isSigned)
    {
        PlayerPrefs.SetInt("VecesIntentoLoggInGPlay", isSigned ? 1 : 0);
        PlayerPrefs.Save();
    }

    private void OnCloudLoad(string[] values)
    {
        ActualizarDatos();
        // Only the first batch of cloud values triggers the refresh.
        Cloud.OnNewCloudValues -= OnCloudLoad;
    }

    private void ActualizarDatos()
    {
        ActualizarDatosPrincipales();
        upgradeMenu.ActualizarPuntos();
        upgradeMenu.ActualizarTextos();
        hangarShipsManager.ActualizarDatos();
        UpgradeEngine.Instance.FullCheckUpgradeLocked();
        upgradeMenu.ActualizarLV();
        SEngine.Instance.CalcularMaximoExperiencia();
    }

    /// <summary>
    /// Each text is optional: an unassigned one is skipped, so scenes without it still work.
    /// </summary>
    public void ActualizarDatosPrincipales()
    {
        if (levelText != null)
        {
            levelText.text = SEngine.Instance.GetLevel().ToString();
        }

        if (areaText != null)
        {
            areaText.text = "AREA " + SEngine.Instance.GetArea().ToString();
        }

        if (dineroText != null)
        {
            dineroText.text = SEngine.Instance.GetDinero().ToString() + "$";
        }
    }

    #endregion
}
