/*
 * Shows and styles the boss health bar's background image from the selected level of upgrade id
 * 67, which Start reads once. The two ContextMenu methods step the cached level in the editor and
 * reapply it. Every apply recomputes the sprite, color, visibility and sibling order from scratch.
 */
using UnityEngine;
using UnityEngine.UI;

public class BossHpBarUpgradeManager : MonoBehaviour
{
    public Sprite[] backgroundsSprite;

    public Image sliderBackground;
    
    public Color colorToUseOnBackground;

    int upgradeLevel;

    // Start is called before the first frame update
    void Start()
    {
        upgradeLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel(67);

        AplicarUpgrades();
    }

    [ContextMenu("AddTestUpgrade")]
    public void TestAddUpgrade()
    {
        // There is no bounds check: levels above 5 look like level 5, and negative levels look
        // like level 0.
        upgradeLevel = upgradeLevel + 1;

        AplicarUpgrades();
    }

    [ContextMenu("LessTestUpgrade")]
    public void TestLessUpgrade()
    {
        upgradeLevel = upgradeLevel - 1;

        AplicarUpgrades();
    }

    public void AplicarUpgrades()
    {
        PutSliderBackground();
    }

    public void PutSliderBackground()
    {
        int spritePlace = 0;
        Color colorToUse = Color.white;

        // The image is reset to first sibling on every call, so lowering the level below 4 puts
        // the background back behind its siblings.
        sliderBackground.transform.SetAsFirstSibling();
        sliderBackground.gameObject.SetActive(false);

        if (upgradeLevel >= 2)
        {
            sliderBackground.gameObject.SetActive(true);
        }

        if (upgradeLevel >= 3)
        {
            colorToUse = colorToUseOnBackground;
        }

        // From level 4 the image is moved last, so Unity UI draws it over its siblings, and the
        // level-3 tint is dropped again.
        if (upgradeLevel >= 4)
        {
            sliderBackground.transform.SetAsLastSibling();
            colorToUse = Color.white;
            spritePlace = 1;
        }

        if (upgradeLevel >= 5)
        {
            spritePlace = 2;
        }

        // The sprite is set even while the image is hidden, so backgroundsSprite needs at least
        // three entries. Example: level 3 gives sprite 0 with the inspector tint, and level 5
        // gives sprite 2 in white.
        sliderBackground.sprite = backgroundsSprite[spritePlace];
        sliderBackground.color = colorToUse;
    }
}
