/*
 * Styles the boss warning overlay from the selected level of upgrade id 25. It sets the background
 * sprite and color, the band textures, the plain warning text and a transparent backdrop. The
 * level is read in Awake and the four passes run from Start, which Unity calls after Awake, so the
 * cached level is in place before it is used. Each pass recomputes its part from the level alone,
 * so reapplying after a level change needs no reset.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossWarningManager : MonoBehaviour
{
    public Sprite[] generalBGSprit;

    public Texture[] bandasSprites;

    public Color initialGeneralBgColor;
    public Color endGeneralBgColor;

    public Text warningText;
    public Image generalBgImg;
    public Image fondoTransparenteImg;
    public RawImage[] bandasImg;

    int level;
    private void Awake()
    {
        level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(25);
    }

    void Start()
    {
        AplicarUpgrades();
    }

    [ContextMenu("AddTestUpgrade")]
    public void TestAddUpgrade()
    {
        level = level + 1;

        AplicarUpgrades();
    }

    [ContextMenu("LessTestUpgrade")]
    public void TestLessUpgrade()
    {
        level = level - 1;

        AplicarUpgrades();
    }

    public void AplicarUpgrades()
    {
        PonerGeneralBG();
        PonerBandas();
        PonerLetras();
        PonerTransparenciaFondo();
    }

    private void PonerTransparenciaFondo()
    {
        bool isTransparence = false;

        if (level >= 5)
        {
            isTransparence = true;
        }

        fondoTransparenteImg.gameObject.SetActive(isTransparence);
    }

    private void PonerLetras()
    {
        bool normalLetters = true;

        // From level 2 the plain warning text is hidden, and it stays hidden at every higher
        // level.
        if (level >= 2)
        {
            normalLetters = false;
        }

        warningText.gameObject.SetActive(normalLetters);
    }

    private void PonerBandas()
    {
        bool trianglePassByGoin = false;
        int placeOfSprite = 0;

        if (level >= 5)
        {
            trianglePassByGoin = true;
        }

        // Bands only show from level 5, but each one gets its texture even when hidden. Levels 7–8
        // use texture 1 and levels 9 and up use texture 2, so bandasSprites needs three entries.
        if (level >= 7)
        {
            placeOfSprite = 1;
        }

        if (level >= 9)
        {
            placeOfSprite = 2;
        }

        foreach (RawImage bandaImg in bandasImg)
        {
            bandaImg.gameObject.SetActive(trianglePassByGoin);
            bandaImg.texture = bandasSprites[placeOfSprite];
        }
    }

    private void PonerGeneralBG()
    {
        Color colorToUse = initialGeneralBgColor;
        int colorPlace = 0;

        // The color switches only once, at level 2, while the sprite keeps stepping at 2, 3, 4, 6,
        // 8 and 10, so generalBGSprit needs seven entries. Example: level 7 gives sprite 4 with
        // endGeneralBgColor.
        if (level >= 2)
        {
            colorPlace = 1;
            colorToUse = endGeneralBgColor;
        }

        if (level >= 3)
        {
            colorPlace = 2;
        }

        if (level >= 4)
        {
            colorPlace = 3;
        }

        if (level >= 6)
        {
            colorPlace = 4;
        }

        if (level >= 8)
        {
            colorPlace = 5;
        }

        if (level >= 10)
        {
            colorPlace = 6;
        }

        generalBgImg.color = colorToUse;
        generalBgImg.sprite = generalBGSprit[colorPlace];
    }
}
