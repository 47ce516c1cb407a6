/*
 * Skins the gameplay HUD according to one upgrade level read from UpgradeEngine at Awake. The
 * pause and ultimate buttons, the general background and the HP panel each switch sprite and
 * colour at fixed level thresholds. Start applies them once; SetLevel only stores a new level, so
 * AplicarUpgrades must be called after it for the HUD to change. It also sets the ship icons in
 * the HP panel and picks the destroyed-ship sprite.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class GamePlayUIManager : MonoBehaviour
{
    #region VARIABLES

    public Sprite[] pauseBtnSprite;
    public Sprite[] ultimateBtnSprit;
    public Sprite[] generalBGSprit;
    public Sprite[] hpBGSprit;
    public Sprite[] hpSliderBGSprit;
    public Sprite[] shipDestroyed;

    public Color initialGeneralBgColor;
    public Color endGeneralBgColor;

    public Color initialHpSliderColor;
    public Color endHpSliderColor;

    public GameObject pauseBtn;
    public GameObject ultimateBtn;
    public GameObject hpGO;

    public Image generalBgImg;
    public Image hpImg;
    public Image hpSliderImg;
    public Image ultimateBtnImg;
    public Image pauseImg;

    public Image[] shipsImg;

    /// <summary>
    /// Any int is usable: below each first threshold index 0 is used, and above the last one the
    /// index stays at its top value.
    /// </summary>
    private int level;

    #endregion

    #region INIT

    private void Awake()
    {
        level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(15);
    }

    private void Start()
    {
        AplicarUpgrades();
    }

    #endregion

    #region CORE
    public void AplicarUpgrades()
    {
        PonerGeneralBG();
        PonerUltimateBtn();
        PonerPauseBtn();
        PonerHPUI();
    }

    public void SetLevel(int nextLevel)
    {
        level = nextLevel;
    }

    #endregion

    #region TestClass
    [ContextMenu("AddTestUpgrade")]
    public void TestAddUpgrade()
    {
        // Reached from the component's context menu in the Inspector; these step the level without
        // bounds and reapply at once.
        level += 1;
        AplicarUpgrades();
    }
    [ContextMenu("LessTestUpgrade")]
    public void TestLessUpgrade()
    {
        level -= 1;
        AplicarUpgrades();
    }
    #endregion

    #region LevelLogic

    public Sprite GetShipDestroyedSprite()
    {
        int selected = 0;
        if (level >= 12)
        {
            selected = 1;
        }
        return shipDestroyed[selected];
    }
    private void PonerPauseBtn()
    {
        // Later checks overwrite earlier ones, so the highest threshold passed wins: level 10
        // gives index 2, and level 4 gives 0.
        int selected = 0;
        if (level >= 5)
        {
            selected = 1;
        }

        if (level >= 9)
        {
            selected = 2;
        }

        if (level >= 12)
        {
            selected = 3;
        }

        pauseImg.sprite = pauseBtnSprite[selected];
    }

    private void PonerGeneralBG()
    {
        Color ColorBG = initialGeneralBgColor;
        int selected = 0;
        // The colour switches once, at level 2, to the end colour and then stays; only the sprite
        // keeps stepping at 6 and 10.
        if (level >= 2)
        {
            selected = 1;
            ColorBG = endGeneralBgColor;
        }

        if (level >= 6)
        {
            selected = 2;
        }

        if (level >= 10)
        {
            selected = 3;
        }

        generalBgImg.color = ColorBG;
        generalBgImg.sprite = generalBGSprit[selected];
    }

    private void PonerUltimateBtn()
    {
        // Uses the general background colours, not its own, with thresholds 3, 7 and 11.
        Color ColorBG = initialGeneralBgColor;
        int selected = 0;
        if (level >= 3)
        {
            selected = 1;
            ColorBG = endGeneralBgColor;
        }

        if (level >= 7)
        {
            selected = 2;
        }

        if (level >= 11)
        {
            selected = 3;
        }

        ultimateBtnImg.color = ColorBG;
        ultimateBtnImg.sprite = ultimateBtnSprit[selected];
    }

    public void PonerHPUI()
    {
        Color ColorBG = initialGeneralBgColor;
        Color ColorSliderBG = initialHpSliderColor;
        int selected = 0;
        int selectedSlider = 0;
        if (level >= 4)
        {
            selected = 1;
            ColorBG = endGeneralBgColor;
        }

        // The slider colour changes at 5, but its sprite stays at index 0 until 9. At level 6 the
        // HP panel shows sprite 1 with the end colour and slider sprite 0 in the end slider
        // colour.
        if (level >= 5)
        {
            selectedSlider = 0;
            ColorSliderBG = endHpSliderColor;
        }

        if (level >= 8)
        {
            selected = 2;
        }

        if (level >= 9)
        {
            selectedSlider = 1;
        }

        hpImg.color = ColorBG;
        hpImg.sprite = hpBGSprit[selected];
        hpSliderImg.color = ColorSliderBG;
        hpSliderImg.sprite = hpSliderBGSprit[selectedSlider];
    }

    public void PonerShipsHpImgs(Sprite[] shipSprites)
    {
        // The first slot is always replaced; slots 1 to 4 keep their current sprite when the
        // matching entry is null, so both arrays need at least five entries.
        shipsImg[0].sprite = shipSprites[0];
        if (shipSprites[1] != null)
        {
            shipsImg[1].sprite = shipSprites[1];
        }

        if (shipSprites[2] != null)
        {
            shipsImg[2].sprite = shipSprites[2];
        }

        if (shipSprites[3] != null)
        {
            shipsImg[3].sprite = shipSprites[3];
        }

        if (shipSprites[4] != null)
        {
            shipsImg[4].sprite = shipSprites[4];
        }
    }

    #endregion
}
