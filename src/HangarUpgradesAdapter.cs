/*
 * Fills one list row with a hangar upgrade's name, description, price, level and lock state, and
 * buys its next level when triggered. SetContent keeps the upgrade it is given, and
 * UpgradearHangarUpgrade later works on that same upgrade. HangarUpgradesLV assigns the audio and
 * toast managers before calling SetContent. A purchase deducts money, raises the level, redraws
 * the row, refreshes the hangar money display and saves.
 */
using UnityEngine;
using UnityEngine.UI;
using CloudOnce;
using CloudOnce.Internal;

public class HangarUpgradesAdapter : MonoBehaviour
{
    public Text titleText;
    public Text precioTxt;
    public Text levelTxt;
    public Text descripcionTxt;
    public Text bloqueadoTxt;

    public GameObject bloqueado;
    [HideInInspector]
    public MenuAudioManager menuAudioManager;
    [HideInInspector]
    public ToastManager toastManager;

    private HangarUpgrade hangarUpgrade;

    //Setting content of each list element
    public void SetContent(HangarUpgrade hangarUpgrade)
    {
        // Refrescar runs before any field is read, so the row shows the values as they stand after
        // it.
        hangarUpgrade.Refrescar();
        if(titleText != null)
            titleText.text = hangarUpgrade.nombre;
        if (descripcionTxt != null)
            descripcionTxt.text = hangarUpgrade.descripcion;
        if(precioTxt != null)
            precioTxt.text = hangarUpgrade.coste + "$";
        if(levelTxt != null)
            levelTxt.text = "Level " + hangarUpgrade.nivel.Value + "/" + hangarUpgrade.maxLevel;
        this.hangarUpgrade = hangarUpgrade;
        // Both branches set the overlay, so a reused row never keeps the lock state of the upgrade
        // it showed before.
        if (!hangarUpgrade.isUnlocked)
        {
            if (bloqueado != null)
                bloqueado.SetActive(true); 
            if(bloqueadoTxt != null)
                bloqueadoTxt.text = "Unlock at area " + hangarUpgrade.areaToUnlock;
        }
        else
        {
            if (bloqueado != null)
                bloqueado.SetActive(false);
        }
    }

    /// <summary>
    /// Buys one level only while below maxLevel and while money is at least the cost.
    /// </summary>
    public void UpgradearHangarUpgrade()
    {
        if (hangarUpgrade.maxLevel > hangarUpgrade.nivel.Value)
            if (CloudVariables.Dinero >= hangarUpgrade.coste)
            {
                // Money is deducted before the level rises, and SetContent then redraws the row
                // with the new level and cost.
                SEngine.Instance.DisminuirDinero(hangarUpgrade.coste);
                hangarUpgrade.AumentarNivel();
                SetContent(hangarUpgrade);
                FindObjectOfType<HangarShipsManager>().ActualizarDinero();
                // Saving happens only after a successful purchase; a refused attempt changes no
                // state.
                DataManager.SaveToDisk();
                if(menuAudioManager != null)
                    menuAudioManager.PlayBuyACtion();
            }
            else
            {
                if (menuAudioManager != null)
                    menuAudioManager.PlayLockedClip();
                // toastManager must already be assigned by the list, because it is used here
                // without a check.
                toastManager.MostrarToast("You don't have enough money");
            }
        else
        {
            if (menuAudioManager != null)
                menuAudioManager.PlayLockedClip();
            toastManager.MostrarToast("It is fully upgraded");
        }
    }
}
