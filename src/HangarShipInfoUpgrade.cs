/*
 * Applies the selected SHIP_INFO_UI upgrade level to a ship-info screen. Start calls
 * AplicarUpgrades, which reads the level into shipInfoUpgradeLevel. It then calls four Poner
 * methods that map the level, by fixed thresholds, to sprites, a text color and a text position.
 */
using UnityEngine;
using UnityEngine.UI;

public class HangarShipInfoUpgrade : MonoBehaviour
{
    public Sprite[] backBtns;
    public Sprite[] eBackground;
    public Sprite[] btnSprites;
    public Image backBtn;
    public Image backgroundImg;
    public Image[] btns;
    public Text[] btnTexts;
    public Color startColor;
    public Color endColor;
    public RectTransform textBtnStartPosition;
    public RectTransform textBtnEndPosition;

    int shipInfoUpgradeLevel;

    void Start()
    {
        AplicarUpgrades();
    }


    public void AplicarUpgrades()
    {
        shipInfoUpgradeLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel((int)Upgrade.UpgradeTypeID.SHIP_INFO_UI);

        PonerBackground();
        PonerBackBtn();
        PonerTexto();
        PonerBotones();
    }

    public void PonerTexto()
    {
        Color tColor;
        RectTransform posI;

        // Color and position change at different levels. Level 5, for example, gets endColor but
        // keeps textBtnStartPosition until level 7.
        if (shipInfoUpgradeLevel >= 4)
        {
            tColor = endColor;
        }
        else
        {
            tColor = startColor;
        }

        if (shipInfoUpgradeLevel >= 7)
        {
            posI = textBtnEndPosition;
        }
        else
        {
            posI = textBtnStartPosition;
        }


        foreach (Text t in btnTexts)
        {
            t.color = tColor;
            // Only the marker's anchoredPosition is copied, and that value is relative to anchors.
            // The marker and the texts need matching anchors for the texts to line up with it.
            t.rectTransform.anchoredPosition = posI.anchoredPosition;
        }

    }

    public void PonerBotones()
    {
        int index = 0;

        // Highest threshold first. Level 7 gives index 3, the same level that moves the texts to
        // the end position, so btnSprites needs four entries.
        if(shipInfoUpgradeLevel >= 7)
        {
            index = 3;
        }
        else if(shipInfoUpgradeLevel >= 4)
        {
            index = 2;
        }
        else if(shipInfoUpgradeLevel >= 2)
        {
            index = 1;
        }

        foreach(Image img in btns)
        {
            img.sprite = btnSprites[index];
        }
    }

    public void PonerBackBtn()
    {
        int index = 0;

        if (shipInfoUpgradeLevel >= 6)
        {
            index = 2;
        }
        else if (shipInfoUpgradeLevel >= 3)
        {
            index = 1;
        }

        backBtn.sprite = backBtns[index];
    }

    public void PonerBackground()
    {
        int index = 0;

        // Only two background sprites are used: levels below 5 give element 0, and 5 and up give
        // element 1.
        if(shipInfoUpgradeLevel >= 5)
        {
            index = 1;
        }

        backgroundImg.sprite = eBackground[index];
        
    }
}
