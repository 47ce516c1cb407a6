/*
 * Restyles an upgrade selection screen from the UPGRADE_SELECT_UI level, read in each
 * AplicarUpgrades call. Separate thresholds then set the panel background sprite and tint, the
 * back-button sprites, and the upgrade button's sprite and text color.
 */
using UnityEngine;
using UnityEngine.UI;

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
        Color colorToUse = Color.black;

        int spritePlace = 0;
        // The sprite steps at levels 4, 6 and 8, and the text turns white from level 6, so level 7
        // gives sprite 2 with white text.
        if (upgradeLevel >= 4)
        {
            spritePlace = 1;
        }
        if (upgradeLevel >= 6)
        {
            spritePlace = 2;
            colorToUse = Color.white;

        }
        if (upgradeLevel >= 8)
        {
            spritePlace = 3;

        }


        upgradeBtnImg.sprite = spriteBtns[spritePlace];
        upgradeBtnText.color = colorToUse;
    }

    public void PonerBackBtn()
    {
        int spritePlace = 0;
        // Every back button gets the same sprite: index 2 from level 9, or index 1 from level 3.
        if (upgradeLevel >= 9)
            spritePlace = 2;
        else if (upgradeLevel >= 3)
            spritePlace = 1;

        foreach (var btn in backBtns)
        {
            btn.sprite = backBtnsSprite[spritePlace];
        }
    }

    public void PonerBackgrounds()
    {
        Color colorToUse = initialPanelColor;

        // Levels 2 to 4 keep sprite 0 and change only the tint, to firstPanelColor. Level 5 moves
        // to sprite 1 with endPanelColor, and that tint stays through level 7's sprite 2.
        int spritePlace = 0;
        if (upgradeLevel >= 2)
        {
            spritePlace = 0;
            colorToUse = firstPanelColor;
        }
        if (upgradeLevel >= 5)
        {
            spritePlace = 1;
            colorToUse = endPanelColor;
        }
        if (upgradeLevel >= 7)
        {
            spritePlace = 2;
        }

        backgroundImg.color = colorToUse;
        backgroundImg.sprite = backgroundsSprite[spritePlace];

    }
}
