/*
 * Applies the selected LEVEL_SELECT_UI upgrade level to a level-selection screen. AplicarUpgrades
 * reads the level and sets the background sprite. It then edits the template prefab of a
 * SimpleObjectPool: the LevelAdapter's background, star color and locked sprite, and the color of
 * each Text inside it. After these edits it repopulates the pool and refreshes levelsLV.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelSelectUpgrade : MonoBehaviour
{
    public Sprite[] backgroundSprites;
    public Sprite[] adapterBackgroundSprite;
    public Sprite[] lockedSprite;
    public Color endColor;
    public SimpleObjectPool adapter;
    public LevelsLV levelsLV;
    public Image backgroundImg;

    int upgradeLevel;

    void Start()
    {
        AplicarUpgrades();
    }

    public void AplicarUpgrades()
    {
        upgradeLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel((int)Upgrade.UpgradeTypeID.LEVEL_SELECT_UI);
        PonerBackground();
        PonerAdapter();
    }

    public void PonerAdapter()
    {
        Color textColor = Color.black;
        Color starColor = Color.black;
        int adaptIndex = 0;

        int lockIndex = 0;

        // Sequential ifs build up the result. Level 6 gets adaptIndex 2, white text, white stars
        // and lockIndex 1. Level 7 then overrides adaptIndex to 3 and the text to endColor, while
        // keeping the white stars.
        if(upgradeLevel >= 3)
        {
            adaptIndex = 1;
            textColor = Color.white;
        }
        if(upgradeLevel >= 5)
        {
            lockIndex = 1;
            adaptIndex = 2;
            starColor = Color.white;
        }
        if(upgradeLevel >= 7)
        {
            adaptIndex = 3;
            textColor = endColor;
        }

        // The edits go to the pool's prefab, not to rows already on screen. That is why they are
        // made before RepopulateObjects and RefreshDisplay are called at the end.
        LevelAdapter la = adapter.prefab.GetComponentInChildren<LevelAdapter>();
        la.SetBackground(adapterBackgroundSprite[adaptIndex]);
        la.SetStarsColor(starColor);
        la.SetLockedImg(lockedSprite[lockIndex]);

        Text[] texts = adapter.prefab.GetComponentsInChildren<Text>();
        foreach(Text t in texts)
        {
            t.color = textColor;
        }

        adapter.RepopulateObjects();
        levelsLV.RefreshDisplay();
    }

    public void PonerBackground()
    {
        int index = 0;

        if(upgradeLevel >= 6)
        {
            index = 3;
        }
        else if(upgradeLevel >= 4)
        {
            index = 2;
        }
        else if(upgradeLevel >= 2)
        {
            index = 1;
        }

        backgroundImg.sprite = backgroundSprites[index];
    }
}
