/*
 * Styles the daily upgrade panel's background, button and text colors from the selected level of
 * the DAILY_UPGRADE_UI upgrade. AplicarUpgrades reads the level again on every call rather than
 * caching it. So another script can call it after the selection changes, and all three passes see
 * the new value.
 */
using UnityEngine;
using UnityEngine.UI;

public class DailyUpgradeUpgradeManager : MonoBehaviour
{
    public Sprite[] backgroundSprites;
    public Sprite[] spriteBtns;

    public Image backgroundImg;
    public Image btnImg;
    public Text initialBtnText;
    public Text finalBtnText;
    public Text[] textos;

    int upgradeLevel;

    // Start is called before the first frame update
    void Start()
    {
        AplicarUpgrades();
    }

    public void AplicarUpgrades()
    {
        upgradeLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel((int)Upgrade.UpgradeTypeID.DAILY_UPGRADE_UI);

        PonerBackground();
        PonerBotones();
        PonerTextos();
    }

    public void PonerBackground()
    {
        int spritePlace = 0;

        // Checked from the top down so each level falls in exactly one band: 2–3 gives 1, 4–5
        // gives 2, and 6 and up gives 3.
        if (upgradeLevel >= 6)
        {
            spritePlace = 3;
        } else
        if (upgradeLevel >= 4)
        {
            spritePlace = 2;
        } else
        if(upgradeLevel >= 2)
        {
            spritePlace = 1;
        }

        backgroundImg.sprite = backgroundSprites[spritePlace];
    }

    public void PonerTextos()
    {
        Color colorToUse = Color.black;

        // All listed texts share one color: black below level 2 and white from level 2.
        if (upgradeLevel >= 2)
        {
            colorToUse = Color.white;
        }

        foreach (Text text in textos)
        {
            text.color = colorToUse;
        }
    }

    public void PonerBotones()
    {
        int spritePlace = 0;
        Color colorToUse = Color.black;

        // Resets to the initial label first, so dropping below level 5 switches the labels back.
        initialBtnText.gameObject.SetActive(true);
        finalBtnText.gameObject.SetActive(false);

        if (upgradeLevel >= 3)
        {
            spritePlace = 1;
            colorToUse = Color.white;
        }

        // At level 5 the sprite becomes 2 and the final label replaces the initial one. Both
        // labels keep the white color set at level 3.
        if (upgradeLevel >= 5)
        {
            spritePlace = 2;

            initialBtnText.gameObject.SetActive(false);
            finalBtnText.gameObject.SetActive(true);
        }

        btnImg.sprite = spriteBtns[spritePlace];
        initialBtnText.color = colorToUse;
        finalBtnText.color = colorToUse;
    }
}
