/*
 * Applies the selected POP_UP_UI upgrade level to a hangar pop-up. Start calls AplicarUpgrades.
 * AplicarUpgrades reads the level once into popUpUpgradeLevel and then runs each Poner method.
 * Each method compares that level with fixed thresholds to pick an index into its own sprite
 * array, or to pick a color. Besides its own Images and title, PonerCandado also writes a sprite
 * into a field of the shared HangarShipsManager. The Poner methods are public but only read the
 * stored level, so calling one before AplicarUpgrades uses the default of 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class HangarPopUpUpgrade : MonoBehaviour
{
    public Sprite[] eBackground;
    public Sprite[] backBtns;
    public Sprite[] shieldGeneratorSprites;
    public Sprite[] selectorBckSprite;
    public Sprite[] candadoSprite;
    public Image backgroundImg;
    public Image backBtn;
    public Image shieldGeneratorImg;
    public Image[] selectorBackground;
    public Text title;
    public HangarShipsManager hangarShipManager;
    public Color startTxtColor;
    public Color endTxtColor;
    /// <summary>
    /// Written only in AplicarUpgrades. The Poner methods read it and never refresh it, so a
    /// changed upgrade shows only after AplicarUpgrades runs again.
    /// </summary>
    int popUpUpgradeLevel;

    void Start()
    {
        
        AplicarUpgrades();
    }

    public void AplicarUpgrades()
    {
        popUpUpgradeLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel((int)Upgrade.UpgradeTypeID.POP_UP_UI);

        PonerCandado();
        PonerBackground();
        PonerShieldGenerator();
        PonerBackBtn();
        PonerTexto();
        PonerSelectorBckg();
    }

    public void PonerCandado()
    {
        int index = 0;
        if (popUpUpgradeLevel >= 3)
        {
            index = 1;
        }

        // Writes into another component's field rather than into an Image here. Levels 0–2 take
        // candadoSprite[0], and level 3 and up takes candadoSprite[1], so the array needs two
        // entries.
        hangarShipManager.candadoShipSprite = candadoSprite[index];
    }

    public void PonerTexto()
    {
        // The title color switches once, at level 6: levels 0–5 get startTxtColor and 6 and up get
        // endTxtColor.
        if(popUpUpgradeLevel < 6)
        {
            title.color = startTxtColor;
        }
        else
        {
            title.color = endTxtColor;
        }
    }

    public void PonerSelectorBckg()
    {
        int index = 0;

        // Thresholds are tested highest first, so each level lands on one index. For example,
        // level 10 fails 13 and 12 and passes 9, giving index 2. selectorBckSprite needs five
        // entries.
        if(popUpUpgradeLevel >= 13)
        {
            index = 4;
        }
        else if(popUpUpgradeLevel >= 12)
        {
            index = 3;
        }
        else if(popUpUpgradeLevel >= 9)
        {
            index = 2;
        }
        else if(popUpUpgradeLevel >= 5)
        {
            index = 1;
        }
        // Every selector Image gets the same sprite.
        foreach(Image img in selectorBackground)
        {
            img.sprite = selectorBckSprite[index];
        }
    }

    public void PonerShieldGenerator()
    {
        int index = 0;

        if(popUpUpgradeLevel >= 11)
        {
            index = 3;
        }
        else if (popUpUpgradeLevel >= 8)
        {
            index = 2;
        }
        else if (popUpUpgradeLevel >= 4)
        {
            index = 1;
        }

        shieldGeneratorImg.sprite = shieldGeneratorSprites[index];
    }
    public void PonerBackBtn()
    {
        int index = 0;

        if (popUpUpgradeLevel >= 7)
        {
            index = 2;
        }
        else if (popUpUpgradeLevel >= 3)
        {
            index = 1;
        }

        backBtn.sprite = backBtns[index];
    }

    public void PonerBackground()
    {
        int index = 0;

        // Unlike the else-if chains, these ifs all run and a later match overwrites an earlier
        // one. Level 7 sets 1, then 2, and stays at 2 because it is below 10.
        if(popUpUpgradeLevel >= 2)
        {
            index = 1;
        }
        if(popUpUpgradeLevel >= 6)
        {
            index = 2;
        }
        if(popUpUpgradeLevel >= 10)
        {
            index = 3;
        }

        backgroundImg.sprite = eBackground[index];
    }
}
