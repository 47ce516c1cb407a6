/*
 * Styles the end panel from the selected level of upgrade id 24: background, buttons and their
 * labels, general texts, the slider background and the star tints. Start reads the level once,
 * then AplicarUpgrades runs five passes that each set their part from the cached level. Calling it
 * again restyles everything for the current value. The editor context-menu entries change the
 * cached level by one and reapply without bounds, so values above the highest threshold look like
 * the top tier.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndPanelUpgrade : MonoBehaviour
{
    public Sprite[] backgroundsSprite;
    public Sprite[] spriteBtns;
    public Sprite[] spriteSliderBG;
    public Image[] allBtns;
    public Image[] starsImg;
    public Image backgroundImg;
    public Image sliderBG;

    public RectTransform textBtnStartPosition;
    public RectTransform textBtnEndPosition;

    public Color initialPanelColor;
    public Color firstPanelColor;
    public Color endPanelColor;
    public Color initialTextColor;
    public Color endTextColor;

    public Text[] allText;
    public Text[] allBtnText;

    int upgradeLevel;

    // Start is called before the first frame update
    void Start()
    {
        upgradeLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel(24);

        AplicarUpgrades();
    }

    [ContextMenu("AddTestUpgrade")]
    public void TestAddUpgrade()
    {
        upgradeLevel = upgradeLevel + 1;

        AplicarUpgrades();
    }

    [ContextMenu("LessTestUpgrade")]
    public void TestLessUpgrade()
    {
        upgradeLevel = upgradeLevel - 1;

        AplicarUpgrades();
    }

    public void AplicarUpgrades()
    {
        PonerBackgrounds();
        PonerBotones();
        PonerTextos();
        PonerSlider();
        PonerStars();
    }

    public void PonerStars()
    {
        Color colorToUse = Color.black;

        // Stars and slider switch at the same level: black stars with slider sprite 0 below 6, and
        // white stars with sprite 1 from 6.
        if (upgradeLevel >= 6)
        {
            colorToUse = Color.white;
        }

        foreach (Image star in starsImg)
        {
            star.color = colorToUse;
        }
    }

    public void PonerSlider()
    {
        int spritePlace = 0;

        if (upgradeLevel >= 6)
        {
            spritePlace = 1;
        }

        sliderBG.sprite = spriteSliderBG[spritePlace];
    }

    public void PonerTextos()
    {
        // Below level 4 the inspector color is used; from level 4 every text turns white.
        Color colorToUse = initialTextColor;
        if (upgradeLevel >= 4)
        {
            colorToUse = Color.white;
        }

        foreach (Text text in allText)
        {
            text.color = colorToUse;
        }
    }

    public void PonerBotones()
    {
        int spritePlace = 0;
        Color colorToUse = Color.black;

        if (upgradeLevel >= 3)
        {
            spritePlace = 1;
        }

        // Labels stay black until level 5, even though the sprite already changes at 3. Example:
        // level 6 gives sprite 2 with white labels.
        if(upgradeLevel >= 5)
        {
            spritePlace = 2;
            colorToUse = Color.white;
        }

        if (upgradeLevel >= 8)
        {
            spritePlace = 3;
        }

        foreach (Image btn in allBtns)
        {
            btn.sprite = spriteBtns[spritePlace];
        }

        foreach(Text text in allBtnText)
        {
            text.color = colorToUse;
        }

        // Labels are moved to the anchored position of one of two reference RectTransforms: the
        // end one at level 8 and up, the start one otherwise. Lowering the level therefore puts
        // them back.
        if (upgradeLevel >= 8)
        {
            foreach (Text text in allBtnText)
            {
                text.rectTransform.anchoredPosition = textBtnEndPosition.anchoredPosition;
            }
        }
        else
        {
            foreach (Text text in allBtnText)
            {
                text.rectTransform.anchoredPosition = textBtnStartPosition.anchoredPosition;
            }
        }
    }

    public void PonerBackgrounds()
    {
        int spritePlace = 0;

        if(upgradeLevel >= 2)
        {
            spritePlace = 1;
        }

        if(upgradeLevel >= 4)
        {
            spritePlace = 2;
        }

        // The sprite steps at 2, 4 and 7, so backgroundsSprite needs four entries.
        if(upgradeLevel >= 7)
        {
            spritePlace = 3;
        }

        backgroundImg.sprite = backgroundsSprite[spritePlace];
    }
}
