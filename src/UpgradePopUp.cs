/*
 * Edits one Upgrade in a pop-up. MostrarUpgrade binds the upgrade and fills the texts, and Mas and
 * Menos move the selected level between 1 and maxLevel. Upgradear spends one CloudOnce upgrade
 * point to raise the real level. Any change sets hasChangeUpgrade, and Back then refreshes
 * UpgradeMenu's lists and UIUpgradeManager's visuals for that upgrade before calling
 * NavigationManager.Back.
 */
using CloudOnce;
using UnityEngine;
using UnityEngine.UI;

public class UpgradePopUp : MonoBehaviour
{
    public NavigationManager navigationManager;
    public MenuAudioManager menuAudioManager;
    public ToastManager toastManager;
    public UIUpgradeManager upgradeManager;
    public UpgradeMenu upgradeMenu;
    public Text titleTxt;
    public Text descripcionTxt;
    public Text levelSelectedTxt;
    public Text currentLevelTxt;
    public Text pointsAvailablesTxt;
    private Upgrade upgrade;
    /// <summary>
    /// Cleared in OnEnable, so each opening starts with no pending refresh.
    /// </summary>
    private bool hasChangeUpgrade;

    public void MostrarUpgrade(Upgrade upgrade)
    {
        // Activated first, so when the pop-up was hidden, OnEnable resets hasChangeUpgrade before
        // the new upgrade is shown.
        gameObject.SetActive(true);
        this.upgrade = upgrade;
        titleTxt.text = upgrade.nombre;
        descripcionTxt.text = upgrade.descripcion;
        levelSelectedTxt.text = upgrade.GetSelectedLeved().ToString();
        currentLevelTxt.text = upgrade.nivel.Value + "/" + upgrade.maxLevel;
        pointsAvailablesTxt.text = "Points availables: " + CloudVariables.UpgradePoints;
    }

    private void OnEnable()
    {
        hasChangeUpgrade = false;
    }
    public void Mas()
    {
        // Stops at maxLevel; Menos below stops at 1.
        if (upgrade.GetSelectedLeved() < upgrade.maxLevel)
        {
            upgrade.MasLevelSelect();
            levelSelectedTxt.text = upgrade.GetSelectedLeved().ToString();
            hasChangeUpgrade = true;
        }
    }
    public void Menos()
    {
        if (upgrade.GetSelectedLeved() > 1)
        {
            upgrade.MenosLevelSelect();
            levelSelectedTxt.text = upgrade.GetSelectedLeved().ToString();
            hasChangeUpgrade = true;
        }
    }
    public void Upgradear()
    {
        // The real level is checked before points, so a fully upgraded entry reports that even
        // when no points are left.
        if (upgrade.nivel.Value < upgrade.maxLevel)
        {
            if (CloudVariables.UpgradePoints > 0)
            {
                upgrade.Upgradear();
                CloudVariables.UpgradePoints--;
                ActualizarUpgradePoints();
                // Redraws all texts, including the new level and the lowered point count.
                MostrarUpgrade(upgrade);
                // The cloud save runs only when the last point is spent.
                if (CloudVariables.UpgradePoints == 0)
                {
                    Cloud.Storage.Save();
                }
                hasChangeUpgrade = true;
                // Dependent upgrades are unlocked when this upgrade's level becomes exactly 2.
                if (upgrade.nivel.Value == 2)
                {
                    UpgradeEngine.Instance.DesbloquearUpgradesDependenDe(upgrade.id);
                }
                menuAudioManager.PlayUpgradeClip();
            }
            else
            {
                menuAudioManager.PlayLockedClip();
                toastManager.MostrarToast("You don't have upgrade points, increase your level in order to get more");
            }
        }
        else
        {
            menuAudioManager.PlayLockedClip();
            toastManager.MostrarToast("It is fully upgraded");
        }

    }

    public void ActualizarUpgradePoints()
    {
        upgradeMenu.ActualizarPuntos();
    }



    public void Back()
    {
        // Without a change, the lists and visuals are left as they are.
        if (hasChangeUpgrade)
        {
            upgradeMenu.ActualizarLV(upgrade.tipo);
            upgradeManager.CambioRealizado(upgrade.id);
        }

        // NavigationManager.Back runs the close handler for the current depth and then lowers the
        // depth.
        navigationManager.Back();
    }
}
