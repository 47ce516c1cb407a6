using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Applies upgrade 22's level to the upgrade selection screen.
/// </summary>
public class SelectUpgradeUpgrade : MonoBehaviour
{
    public Text upgradeBtnText;
    public Sprite[] backBtnsSprite;
    public Sprite[] backgroundsSprite;
    public Sprite[] spriteBtns;

    public Image[] backBtns;
    public Image backgroundImg;
    public Image upgradeBtnImg;
    public Color initialPanelColor;
    public Color firstPanelColor;
    public Color endPanelColor;

    int upgradeLevel;

    private void Start()
    {
        AplicarUpgrades();
    }

    public void AplicarUpgrades()
    {
        upgradeLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel((int)Upgrade.UpgradeTypeID.UPGRADE_SELECT_UI);


        PonerBackgrounds();
        PonerBackBtn();
        PonerBoton();
    }

    public void PonerBoton()
    {
        Color auxColor = Color.black;

        int auxInt = 0;
        if (upgradeLevel >= 4)
        {
            auxInt = 1;
        }
        if (upgradeLevel >= 6)
        {
            auxInt = 2;
            auxColor = Color.white;

        }
        if (upgradeLevel >= 8)
        {
            auxInt = 3;

        }


        upgradeBtnImg.sprite = spriteBtns[auxInt];
        upgradeBtnText.color = auxColor;
    }

    public void PonerBackBtn()
    {
        int aux = 0;
        // Level 9 and above gives index 2 and levels 3 to 8 give index 1.
        if (upgradeLevel >= 9)
            aux = 2;
        else if (upgradeLevel >= 3)
            aux = 1;

        foreach (var btn in backBtns)
        {
            btn.sprite = backBtnsSprite[aux];
        }
    }

    public void PonerBackgrounds()
    {
        Color auxColor = initialPanelColor;

        int auxInt = 0;
        if (upgradeLevel >= 2)
        {
            // Level 2 changes only the tint and keeps sprite index 0. The sprite first changes at
            // level 5.
            auxInt = 0;
            auxColor = firstPanelColor;
        }
        if (upgradeLevel >= 5)
        {
            auxInt = 1;
            auxColor = endPanelColor;
        }
        if (upgradeLevel >= 7)
        {
            auxInt = 2;
        }

        backgroundImg.color = auxColor;
        backgroundImg.sprite = backgroundsSprite[auxInt];

    }
}
