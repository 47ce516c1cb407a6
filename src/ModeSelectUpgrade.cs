/*
 * Applies the selected MODE_SELECT_UI upgrade level to a mode-selection screen. Start calls
 * AplicarUpgrades, which stores the level in upgradeLevel. It then calls four Poner methods, which
 * pick sprites by fixed thresholds and switch between plain Text and TextMeshPro labels.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class ModeSelectUpgrade : MonoBehaviour
{
    public Text[] textos;
    public TextMeshProUGUI[] textosMejorados;
    public Sprite[] backBtnsSprite, backgroundsSprite, modeBackgrounds;
    public Image backgroundImg, backBtn;
    public Image[] modeBgsImgs;

    int upgradeLevel;

    void Start()
    {
        AplicarUpgrades();
    }

    public void AplicarUpgrades()
    {
        upgradeLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel((int)Upgrade.UpgradeTypeID.MODE_SELECT_UI);

        PonerBackgrounds();
        PonerBackBtn();
        PonerModesBackgrounds();
        PonerTextos();
    }

    public void PonerTextos()
    {
        // activar is true from level 4. Then every Text in textos is hidden and every
        // TextMeshProUGUI in textosMejorados is shown. Below level 4 it is the reverse, so the two
        // sets are always switched opposite ways.
        bool activar = false;
        if(upgradeLevel >= 4)
        {
            activar = true;
        }

        foreach (Text t in textos)
        {
            if (activar)
            {
                t.gameObject.SetActive(false);
            }
            else
            {
                t.gameObject.SetActive(true);
            }
        }

        foreach (TextMeshProUGUI t in textosMejorados)
        {
            if (activar)
            {
                t.gameObject.SetActive(true);
            }
            else
            {
                t.gameObject.SetActive(false);
            }
        }
    }

    public void PonerModesBackgrounds()
    {
        int index = 0;
        // Highest threshold first: levels 5 and 6 get index 1, level 7 and up gets index 2.
        if (upgradeLevel >= 7)
        {
            index = 2;
        }
        else if (upgradeLevel >= 5)
        {
            index = 1;
        }

        foreach (Image i in modeBgsImgs)
        {
            i.sprite = modeBackgrounds[index];
        }
    }

    public void PonerBackBtn()
    {
        int index = 0;
        // Levels 0–1 give index 0, levels 2–5 give index 1, and 6 and up give index 2.
        if (upgradeLevel >= 6)
        {
            index = 2;
        }
        else if (upgradeLevel >= 2)
        {
            index = 1;
        }

        backBtn.sprite = backBtnsSprite[index];
    }

    public void PonerBackgrounds()
    {
        int index = 0;
        // Sequential ifs, so the last match wins. Level 4 passes 2 and 3 but not 6, ending at
        // index 2. backgroundsSprite needs four entries.
        if (upgradeLevel >= 2)
        {
            index = 1;
        }
        if (upgradeLevel >= 3)
        {
            index = 2;
        }
        if (upgradeLevel >= 6)
        {
            index = 3;
        }

        backgroundImg.sprite = backgroundsSprite[index];
    }
}
