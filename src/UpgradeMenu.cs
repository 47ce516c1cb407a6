/*
 * Pages through the upgrade category lists. One entry of upgradesLV is active at a time and indice
 * tracks it; Left and Right wrap around the ends and update the category label. On enable it shows
 * the extra-point ad holder and the CloudOnce point count, and on disable it hides the holder.
 * ActualizarLV refreshes the lists of one upgrade type.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UpgradeMenu : MonoBehaviour
{
    public MainUIAds mainUIAds;
    public UpgradePopUp upgradePopUp;
    public GameObject[] upgradesLV;
    public Text lvLabel, upgradePointTxty;
    public TextMeshProUGUI lvLabelPro;
    public string[] upgradesLabels;
    public ToastManager toastManager;
    /// <summary>
    /// Starts at 1, so the second list is treated as the active one. upgradesLabels needs an entry
    /// for every index of upgradesLV.
    /// </summary>
    private int indice = 1;

    private void OnEnable()
    {
        mainUIAds.ShowUpgradeExtraPointAdHolder(true);
        ActualizarPuntos();
        ActualizarTextos();
    }
    private void OnDisable()
    {
        mainUIAds.ShowUpgradeExtraPointAdHolder(false);
    }
    public void Left()
    {
        upgradesLV[indice].SetActive(false);
        indice--;
        // Wraps around: with three lists, Left from 0 gives -1 and lands on 2.
        if (indice < 0)
        {
            indice = upgradesLV.Length - 1;
        }
        upgradesLV[indice].SetActive(true);
        ActualizarTextos();
    }
    public void Right()
    {
        upgradesLV[indice].SetActive(false);
        indice++;
        if (indice == upgradesLV.Length)
        {
            indice = 0;
        }
        upgradesLV[indice].SetActive(true);
        ActualizarTextos();
    }

    public void ActualizarTextos()
    {
        lvLabel.text = upgradesLabels[indice];
        lvLabelPro.text = upgradesLabels[indice].ToLower();
    }

    public void ActualizarPuntos()
    {
        upgradePointTxty.text = CloudOnce.CloudVariables.UpgradePoints + " Points";
    }
    /// <summary>
    /// Uses the tipo of the currently active list.
    /// </summary>
    public void ActualizarLV()
    {
        ActualizarLV(upgradesLV[indice].GetComponent<UpgradesLV>().tipo);
    }
    public void ActualizarLV(Upgrade.UpgradeType tipo)
    {
        // Refreshes every list whose tipo matches, not only the active one.
        foreach (GameObject item in upgradesLV)
        {
            UpgradesLV upgrade = item.GetComponent<UpgradesLV>();
            if (upgrade.tipo == tipo)
            {
                upgrade.RefreshDisplay();
            }
        }
    }
}
