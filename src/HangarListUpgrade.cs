/*
 * Styles the hangar list screens from the selected level of the SHIP_LIST_UI upgrade: panel
 * backgrounds, headers and their text, back buttons and list row prefabs. AplicarUpgrades reads
 * the level fresh on each call and runs the four passes. PonerAdapter edits the prefab each
 * SimpleObjectPool builds from, then empties the pools' idle instances and refreshes both list
 * views. Rows built after that come from the edited prefab.
 */
using UnityEngine;
using UnityEngine.UI;

public class HangarListUpgrade : MonoBehaviour
{
    public Sprite[] backBtnsSprite;
    public Sprite[] cabeceraSprites;
    public Sprite[] backgroundsSprite;
    public Sprite[] adapterBackgroundSprite;
    public Sprite[] btnSprites;
    public Image[] backBtns;
    public Image[] cabeceraImgs;
    public Image[] backgroundsImgs;
    public Text[] cabeceraTxts;
    public SpecialAttacksLV saLV;
    public HangarUpgradesLV huLV;
    /// <summary>
    /// Each pool's prefab is the row template that PonerAdapter edits.
    /// </summary>
    public SimpleObjectPool[] adapterPools;
    public Color endColor;


    int hangarListUpgradeLevel;

    // Start is called before the first frame update
    void Start()
    {
        AplicarUpgrades();
    }

    public void AplicarUpgrades()
    {
        hangarListUpgradeLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel((int)Upgrade.UpgradeTypeID.SHIP_LIST_UI);

        PonerBackground();
        PonerCabecera();
        PonerBackBtn();
        PonerAdapter();
    }

    public void PonerAdapter()
    {
        Vector2 getCoinPosition = new Vector2(0,0);
        Color btnTextColor = Color.black;
        Color getBtnTextColor = Color.black;
        int adapterPlace = 0;
        int btnPlace = 0;

        // Three values move independently: the row sprite at 4, 7 and 10, the button sprite at 8,
        // 13 and 14, and the label color at 7. Example: level 13 gives row sprite 3, button sprite
        // 2 and endColor labels.
        if(hangarListUpgradeLevel >= 4)
        {
            adapterPlace = 1;
        }
        if(hangarListUpgradeLevel >= 7)
        {
            adapterPlace = 2;
            btnTextColor = endColor;
        }
        if(hangarListUpgradeLevel >= 8)
        {
            btnPlace = 1;
        }
        if (hangarListUpgradeLevel >= 10)
        {
            adapterPlace = 3;
        }
        if (hangarListUpgradeLevel >= 13)
        {
            btnPlace = 2;
            getBtnTextColor = endColor;
        }
        if (hangarListUpgradeLevel >= 14)
        {
            btnPlace = 3;
            // Only from level 14 is the last label offset 23.5 units down; below that it sits at
            // (0,0).
            getCoinPosition = new Vector2(0,-23.5f);
        }

        foreach (SimpleObjectPool adapterPool in adapterPools)
        {
            adapterPool.prefab.GetComponent<Image>().sprite = adapterBackgroundSprite[adapterPlace];
            // GetComponentsInChildren lists the prefab's own Image first, so index 1 is the next
            // Image in the hierarchy and receives the button sprite. The prefab needs at least two
            // Images.
            Image[] images = adapterPool.prefab.GetComponentsInChildren<Image>();
            images[1].sprite = btnSprites[btnPlace];

            Text[] texts = adapterPool.prefab.GetComponentsInChildren<Text>();
            foreach (Text text in texts)
            {
                text.color = btnTextColor;
            }

            // Only the last Text found in the hierarchy is repositioned; every Text received the
            // label color above.
            texts[texts.Length - 1].rectTransform.anchoredPosition = getCoinPosition;

            // Destroys the pool's idle rows so the next GetObject instantiates from the edited
            // prefab. Rows currently handed out were made from the earlier prefab.
            adapterPool.RepopulateObjects();
        }
        saLV.RefreshDisplay();
        huLV.RefreshDisplay();
    }

    public void PonerBackground()
    {
        int spritePlace = 0;

        // Ordered from the highest threshold: 3–5 give 1, 6–8 give 2, and 9 and up give 3.
        if (hangarListUpgradeLevel >= 9)
        {
            spritePlace = 3;
        }else if (hangarListUpgradeLevel >= 6)
        {
            spritePlace = 2;
        }else if (hangarListUpgradeLevel >= 3)
        {
            spritePlace = 1;
        }

        foreach (Image backgroundImgs in backgroundsImgs)
        {
            backgroundImgs.sprite = backgroundsSprite[spritePlace];
        }
    }

    public void PonerCabecera()
    {
        Color colorToUse = Color.black;

        int spritePlace = 0;

        if (hangarListUpgradeLevel >= 2)
        {
            spritePlace = 1;
        }
        // Header text turns endColor at level 5, while the sprite changes again at 11.
        if (hangarListUpgradeLevel >= 5)
        {
            spritePlace = 2;
            colorToUse = endColor;
        }
        if (hangarListUpgradeLevel >= 11)
        {
            spritePlace = 3;
        }

        foreach (Image cabeceraImg in cabeceraImgs)
        {
            cabeceraImg.sprite = cabeceraSprites[spritePlace];
        }

        foreach(Text cabeceraTxt in cabeceraTxts)
        {
            cabeceraTxt.color = colorToUse;
        }
    }

    public void PonerBackBtn()
    {
        int spritePlace = 0;

        // Levels 4–11 use sprite 1, and 12 and up use sprite 2.
        if (hangarListUpgradeLevel >= 12)
        {
            spritePlace = 2;
        }else if (hangarListUpgradeLevel >= 4)
        {
            spritePlace = 1;
        }

        foreach(Image backBtn in backBtns)
        {
            backBtn.sprite = backBtnsSprite[spritePlace];
        }
    }
}
