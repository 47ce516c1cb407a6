/*
 * Restyles a pop-up from the level of upgrade 61, which each AplicarUpgrades call fetches into
 * upgradeLevel. Four setters then map that level to background, back-button and button sprites,
 * and to text colors and positions.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopUpUpgrade : MonoBehaviour
{
    public Text[] textos;
    public Text[] btnText;
    public Sprite[] backBtnsSprite;
    public Sprite[] backgroundsSprite;
    public Sprite[] spriteBtns;

    public Image backgroundImg;
    public Image backBtns;
    public Image[] btns;
    public RectTransform textBtnStartPosition;
    public RectTransform textBtnEndPosition;

    int upgradeLevel;

	// Use this for initialization
	void Start ()
    {
        AplicarUpgrades();
	}

    public void AplicarUpgrades()
    {
        upgradeLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel(61);

        PonerBackgrounds();
        PonerBackBtn();
        PonerBoton();
        PonerTextos();
    }

    [ContextMenu("AddTestUpgrade")]
    public void TestAddUpgrade()
    {
        upgradeLevel++;
        AplicarUpgrades();
    }
    [ContextMenu("LessTestUpgrade")]
    public void TestLessUpgrade()
    {
        upgradeLevel--;
        AplicarUpgrades();
    }
    public void PonerTextos()
    {
        // Body text turns white from level 5 and button text from level 7. From level 9 every
        // button label moves to textBtnEndPosition's anchored position, otherwise to
        // textBtnStartPosition's, so reapplying at a lower level moves it back.
        RectTransform textPosition = textBtnStartPosition;

        Color colorToUse = Color.black;

        if (upgradeLevel >= 5)
        {
            colorToUse = Color.white;

        }
        
        foreach (var txt in textos)
        {
            txt.color = colorToUse;

        }
        colorToUse = Color.black;
        if (upgradeLevel >= 7)
        {
            colorToUse = Color.white;

        }
        if (upgradeLevel >= 9)
        {
            textPosition = textBtnEndPosition;

        }

        foreach (var txt in btnText)
        {
            txt.color = colorToUse;
            // Only anchoredPosition is copied, so the result depends on the labels sharing the
            // anchors of the reference transforms.
            txt.rectTransform.anchoredPosition = textPosition.anchoredPosition;

        }
    }

    public void PonerBoton()
    {
        // colorToUse is computed here but never applied.
        Color colorToUse = Color.black;

        // The sprite index steps to 1, 2 and 3 at levels 4, 7 and 9, so spriteBtns needs four
        // entries.
        int spritePlace = 0;
        if (upgradeLevel >= 4)
        {
            spritePlace = 1;
        }

        if (upgradeLevel >= 7)
        {
            spritePlace = 2;
            colorToUse = Color.white;

        }

        if (upgradeLevel >= 9)
        {
            spritePlace = 3;
        }

        foreach (var btn in btns)
        {
            btn.sprite = spriteBtns[spritePlace];
        }
    }

    public void PonerBackBtn()
    {
        int spritePlace = 0;
        // Level 6 or above gives sprite 2, and levels 3 to 5 give sprite 1.
        if (upgradeLevel >= 6)
            spritePlace = 2;
        else if (upgradeLevel >= 3)
            spritePlace = 1;


        backBtns.sprite = backBtnsSprite[spritePlace];
    }

    public void PonerBackgrounds()
    {
        int spritePlace = 0;
        // The background steps at levels 2, 5 and 8; for example, level 6 stops at sprite 2.
        if (upgradeLevel >= 2)
        {
            spritePlace = 1;
        }
        if (upgradeLevel >= 5)
        {
            spritePlace = 2;
        }
        if (upgradeLevel >= 8)
        {
            spritePlace = 3;
        }




        backgroundImg.sprite = backgroundsSprite[spritePlace];
    }
}
