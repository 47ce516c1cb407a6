/*
 * Shows one upgrade node with its name, its level and its selected level, and handles clicks on
 * it. A click on an unlocked node plays a sound, loads the upgrade into the popup named
 * "UpgradePopUpUI" and asks NavigationManager to open it. A click on a locked node shows a toast
 * and plays the locked sound instead.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class UpgradeAdapter : MonoBehaviour, IPointerClickHandler {

    public Text titleText;
    public Text levelTxt;

    public GameObject bloqueado;
    [HideInInspector]
    public MenuAudioManager menuAudioManager;
    [HideInInspector]
    public ToastManager toastManager;

    Upgrade upgrade;

    //Setting content of each list element
    public void SetContent(Upgrade upgrade)
    {
        this.upgrade = upgrade;
        titleText.text = upgrade.nombre;
        // For example, nivel 2 with maxLevel 4 shows "2/4", with the selected level in green on
        // the next line through rich text.
        levelTxt.text = upgrade.nivel.Value + "/" + upgrade.maxLevel + "\n <color=green>" + upgrade.GetSelectedLeved() + "</color>";
        if (upgrade.isLocked)
        {
            // Both branches set the overlay, so a reused node does not keep an earlier lock state.
            bloqueado.SetActive(true);
        }
        else
        {
            bloqueado.SetActive(false);
        }
    }

    public void UpgradeSeleccionado()
    {
        if (!upgrade.isLocked)
        {
            menuAudioManager.PlayMenuClick3();
            // FindObjectsOfTypeAll also returns inactive objects, so the popup is found while
            // hidden; every popup with the matching name receives the upgrade.
            UpgradePopUp[] upgradePopups = Resources.FindObjectsOfTypeAll<UpgradePopUp>();

            for (int i = 0; i < upgradePopups.Length; i++)
            {
                if (upgradePopups[i].gameObject.name == "UpgradePopUpUI")
                {
                    upgradePopups[i].MostrarUpgrade(upgrade);
                }
            }
            FindObjectOfType<NavigationManager>().OpenUpgradePopUp();
        }
        else
        {
            toastManager.MostrarToast("This upgrade is locked, Increase the level of the previous upgrade.");
            menuAudioManager.PlayLockedClip();
        }
    }

    //Detect if a click occurs
    public void OnPointerClick(PointerEventData eventData)
    {
        // Clicks go through the same method that other callers can use to select the upgrade.
        UpgradeSeleccionado();
    }
}
