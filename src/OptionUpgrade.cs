using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Applies upgrade 23's selected level to the options screen. Each Poner step reads only
/// upgradeLevel, so the steps can run in any order.
/// </summary>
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
        // The level is re-read on every call, so calling AplicarUpgrades again picks up a newly
        // selected level.
        upgradeLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel((int)Upgrade.UpgradeTypeID.OPTION_UI);


        PonerBackgrounds();
        PonerBackBtn();
        PonerBotones();
        PonerTextos();
        PonerSliderAndToggle();
    }


    public void PonerSliderAndToggle()
    {
        int auxInt = 0;
        toggleBgImg.color = Color.black;
        // Level 9 and above switches to the second sprite set and a white toggle background. Every
        // sprite array here needs at least two entries.
        if (upgradeLevel >= 9)
        {
            toggleBgImg.color = Color.white;
            auxInt = 1;
        }


        foreach (var img in sliderBG)
        {
			img.sprite = spriteSliderBG[auxInt];
        }

		toggleBgImg.sprite = spriteToggleBg[auxInt];
		checkImg.sprite = spriteCheck[auxInt];
		scrollToBottom.sprite = spriteScrollToBottom[auxInt];
    }

    public void PonerTextos()
    {
        bool isText = true;
        Color auxColor = initialTextColor;
        if (upgradeLevel >= 5)
        {
            auxColor = Color.white;
        }

        // From level 11 the legacy Text objects are hidden and the TextMeshPro ones shown. The
        // colour is still set on the hidden Text objects.
        if (upgradeLevel >= 11)
        {
            isText = false;
        }


        foreach (var text in allText)
        {
            text.gameObject.SetActive(isText);
            text.color = auxColor;

        }

        foreach (var text in allProtext)
        {
            text.gameObject.SetActive(!isText);

        }
    }

    public void PonerBotones()
    {
        Color auxTextColor = Color.black;

        int auxInt = 0;
        // The checks run in ascending order and later ones overwrite earlier ones. Level 10 gives
        // index 4, so spriteBtns needs five entries.
        if (upgradeLevel >= 3)
        {
            auxInt = 1;
        }

        if (upgradeLevel >= 6)
        {
            auxInt = 2;
            auxTextColor = Color.white;

        }

        if (upgradeLevel >= 8)
        {
            auxInt = 3;
        }

        if (upgradeLevel >= 10)
        {
            auxInt = 4;
        }

        foreach (var btn in allBtns)
        {
            btn.sprite = spriteBtns[auxInt];
        }

        foreach (var txt in allBtnText)
        {
            txt.color = auxTextColor;
        }
    }

    public void PonerBackBtn()
    {
        int aux = 0;
        // Level 12 and above gives index 2, levels 4 to 11 give index 1, and anything lower gives
        // 0.
        if (upgradeLevel >= 12)
            aux = 2;
        else if (upgradeLevel >= 4)
            aux = 1;


        backBtn.sprite = backBtnsSprite[aux];
    }

    public void PonerBackgrounds()
    {
        int auxInt = 0;
        int auxIntTransform = 0;
        if (upgradeLevel >= 2)
        {
            auxInt = 1;
        }
        if (upgradeLevel >= 5)
        {
            auxInt = 2;
        }
        // From level 7 the viewport copies the layout of the second template RectTransform, so
        // scrollTransform needs two entries.
        if (upgradeLevel >= 7)
        {
            auxIntTransform = 1;
            auxInt = 3;
        }




        backgroundImg.sprite = backgroundsSprite[auxInt];
        // anchoredPosition and sizeDelta are written after the offsets, so those two values win if
        // they disagree with the offsets.
        scrollViewPort.anchoredPosition = scrollTransform[auxIntTransform].anchoredPosition;
        scrollViewPort.offsetMax = scrollTransform[auxIntTransform].offsetMax;
        scrollViewPort.offsetMin = scrollTransform[auxIntTransform].offsetMin;
        scrollViewPort.sizeDelta = scrollTransform[auxIntTransform].sizeDelta;

    }
}
