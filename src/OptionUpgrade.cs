/*
 * Restyles an options screen from one selected upgrade level. AplicarUpgrades reads the level into
 * upgradeLevel, then five Poner methods each map it through their own thresholds to an index into
 * a sprite, color or layout array set in the Inspector. Those methods read only the stored field,
 * so calling one on its own reuses the last level read. Each array must be long enough for the
 * highest index its method can pick.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionUpgrade : MonoBehaviour
{
    public Sprite[] backBtnsSprite;
    public Sprite[] backgroundsSprite;
    public Sprite[] spriteBtns;
    public Sprite[] spriteToggleBg;
	public Sprite[] spriteSliderBG;
	public Sprite[] spriteCheck;
	public Sprite[] spriteScrollToBottom;
    public Image[] allBtns;
	public Image[] sliderBG;
    public Image backgroundImg;
    public Image backBtn;
    public Image toggleBgImg;
    public Image checkImg;
    public Image scrollToBottom;
    public Color initialPanelColor;
    public Color firstPanelColor;
    public Color endPanelColor;
    public Color initialTextColor;
    public Color endTextColor;
    public RectTransform scrollViewPort;
    public RectTransform[] scrollTransform;
    public Text[] allText;
    public Text[] allBtnText;
    public TMPro.TextMeshProUGUI[] allProtext;

    int upgradeLevel;

	// Use this for initialization
	void Start ()
	{
	    AplicarUpgrades();
	}

    public void AplicarUpgrades()
    {
        // The level is read here rather than in Start, so a later call picks up a newly selected
        // level.
        upgradeLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel((int)Upgrade.UpgradeTypeID.OPTION_UI);


        PonerBackgrounds();
        PonerBackBtn();
        PonerBotones();
        PonerTextos();
        PonerSliderAndToggle();
    }


    public void PonerSliderAndToggle()
    {
        // Below level 9 this uses index 0 and a black toggle tint; from level 9 on it uses index 1
        // and a white tint. The same index drives the slider, toggle, check and scroll sprites.
        int spritePlace = 0;
        toggleBgImg.color = Color.black;
        if (upgradeLevel >= 9)
        {
            toggleBgImg.color = Color.white;
            spritePlace = 1;
        }


        foreach (var img in sliderBG)
        {
			img.sprite = spriteSliderBG[spritePlace];
        }

		toggleBgImg.sprite = spriteToggleBg[spritePlace];
		checkImg.sprite = spriteCheck[spritePlace];
		scrollToBottom.sprite = spriteScrollToBottom[spritePlace];
    }

    public void PonerTextos()
    {
        bool isText = true;
        Color colorToUse = initialTextColor;
        // Legacy Text turns white from level 5. From level 11 it is hidden and the TextMeshPro
        // copies are shown instead; those copies are never recolored here.
        if (upgradeLevel >= 5)
        {
            colorToUse = Color.white;
        }

        if (upgradeLevel >= 11)
        {
            isText = false;
        }


        foreach (var text in allText)
        {
            text.gameObject.SetActive(isText);
            text.color = colorToUse;

        }

        foreach (var text in allProtext)
        {
            text.gameObject.SetActive(!isText);

        }
    }

    public void PonerBotones()
    {
        Color textColorToUse = Color.black;

        // Later checks overwrite earlier ones, so the highest threshold reached wins. Level 7
        // gives sprite 2 with white text, and level 10 gives sprite 4, so spriteBtns needs five
        // entries.
        int spritePlace = 0;
        if (upgradeLevel >= 3)
        {
            spritePlace = 1;
        }

        if (upgradeLevel >= 6)
        {
            spritePlace = 2;
            textColorToUse = Color.white;

        }

        if (upgradeLevel >= 8)
        {
            spritePlace = 3;
        }

        if (upgradeLevel >= 10)
        {
            spritePlace = 4;
        }

        foreach (var btn in allBtns)
        {
            btn.sprite = spriteBtns[spritePlace];
        }

        foreach (var txt in allBtnText)
        {
            txt.color = textColorToUse;
        }
    }

    public void PonerBackBtn()
    {
        int spritePlace = 0;
        if (upgradeLevel >= 12)
            spritePlace = 2;
        else if (upgradeLevel >= 4)
            spritePlace = 1;


        backBtn.sprite = backBtnsSprite[spritePlace];
    }

    public void PonerBackgrounds()
    {
        int spritePlace = 0;
        int transformPlace = 0;
        // Level 7 switches to the second viewport layout and the fourth background. Levels 2 to 6
        // change only the background sprite.
        if (upgradeLevel >= 2)
        {
            spritePlace = 1;
        }
        if (upgradeLevel >= 5)
        {
            spritePlace = 2;
        }
        if (upgradeLevel >= 7)
        {
            transformPlace = 1;
            spritePlace = 3;
        }




        backgroundImg.sprite = backgroundsSprite[spritePlace];
        // Anchored position, offsets and size overlap on a RectTransform, so later assignments can
        // shift what earlier ones set. sizeDelta is written last, so it is kept exactly.
        scrollViewPort.anchoredPosition = scrollTransform[transformPlace].anchoredPosition;
        scrollViewPort.offsetMax = scrollTransform[transformPlace].offsetMax;
        scrollViewPort.offsetMin = scrollTransform[transformPlace].offsetMin;
        scrollViewPort.sizeDelta = scrollTransform[transformPlace].sizeDelta;

    }
}
