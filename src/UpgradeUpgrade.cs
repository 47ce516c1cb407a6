using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Restyles the upgrades screen from the UPGRADE_UI upgrade's selected level.
/// </summary>
public class UpgradeUpgrade : MonoBehaviour
{
    public Text[] textos;
    public TextMeshProUGUI[] textosMejorados;
    public Sprite[] backBtnsSprite, backgroundsSprite;
    public Image backgroundImg, backBtn;

    int upgradeLevel;

    void Start()
    {
        AplicarUpgrades();
    }

    public void AplicarUpgrades()
    {
        upgradeLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel((int)Upgrade.UpgradeTypeID.UPGRADE_UI);

        PonerBackgrounds();
        PonerBackBtn();
        PonerTextos();
    }

    public void PonerTextos()
    {
        // From level 5 the TextMesh Pro labels replace the legacy ones; UpgradeMenu writes both.
        bool mejorados = upgradeLevel >= 5;

        foreach (Text t in textos)
        {
            t.gameObject.SetActive(!mejorados);
        }
        foreach (TextMeshProUGUI t in textosMejorados)
        {
            t.gameObject.SetActive(mejorados);
        }
    }

    public void PonerBackBtn()
    {
        int index = 0;
        if (upgradeLevel >= 6)
        {
            index = 2;
        }
        else if (upgradeLevel >= 3)
        {
            index = 1;
        }

        backBtn.sprite = backBtnsSprite[index];
    }

    public void PonerBackgrounds()
    {
        int index = 0;
        // Highest match wins, so four backgrounds are needed.
        if (upgradeLevel >= 2)
        {
            index = 1;
        }
        if (upgradeLevel >= 4)
        {
            index = 2;
        }
        if (upgradeLevel >= 7)
        {
            index = 3;
        }

        backgroundImg.sprite = backgroundsSprite[index];
    }
}
