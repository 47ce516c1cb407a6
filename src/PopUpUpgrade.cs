using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Applies upgrade 61's level to pop-ups. textBtnStartPosition and textBtnEndPosition act only as
/// position templates for the button labels.
/// </summary>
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
        RectTransform auxTransform = textBtnStartPosition;

        Color auxColor = Color.black;

        if (upgradeLevel >= 5)
        {
            auxColor = Color.white;

        }
        
        foreach (var txt in textos)
        {
            txt.color = auxColor;

        }
        // The colour is reset here because the button labels turn white at level 7, later than the
        // body texts at level 5.
        auxColor = Color.black;
        if (upgradeLevel >= 7)
        {
            auxColor = Color.white;

        }
        if (upgradeLevel >= 9)
        {
            auxTransform = textBtnEndPosition;

        }

        foreach (var txt in btnText)
        {
            txt.color = auxColor;
            // Only anchoredPosition is copied from the template, not its size or anchors.
            txt.rectTransform.anchoredPosition = auxTransform.anchoredPosition;

        }
    }

    public void PonerBoton()
    {
        // auxColor is computed here but never applied.
        Color auxColor = Color.black;

        int auxInt = 0;
        if (upgradeLevel >= 4)
        {
            auxInt = 1;
        }

        if (upgradeLevel >= 7)
        {
            auxInt = 2;
            auxColor = Color.white;

        }

        if (upgradeLevel >= 9)
        {
            auxInt = 3;
        }

        foreach (var btn in btns)
        {
            btn.sprite = spriteBtns[auxInt];
        }
    }

    public void PonerBackBtn()
    {
        int aux = 0;
        // Level 6 and above gives index 2 and levels 3 to 5 give index 1, so backBtnsSprite needs
        // three entries.
        if (upgradeLevel >= 6)
            aux = 2;
        else if (upgradeLevel >= 3)
            aux = 1;


        backBtns.sprite = backBtnsSprite[aux];
    }

    public void PonerBackgrounds()
    {
        int aux = 0;
        if (upgradeLevel >= 2)
        {
            aux = 1;
        }
        if (upgradeLevel >= 5)
        {
            aux = 2;
        }
        if (upgradeLevel >= 8)
        {
            aux = 3;
        }




        backgroundImg.sprite = backgroundsSprite[aux];
    }
}
