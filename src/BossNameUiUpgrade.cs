/*
 * Picks the boss name label's text component, font material, background and particle effects from
 * the selected level of upgrade id 37, which Start reads once. AplicarUpgrades runs three
 * independent passes, each recomputing its part from the level, so it can be called again after
 * the level changes. Levels below 4 use the legacy Text label and levels 4 and up use the
 * TextMeshPro one. SetNormalText and SetText write to whichever label PonerTextos left visible.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class BossNameUiUpgrade : MonoBehaviour
{
    public GameObject[] particlesSystems;
    public Sprite[] backgroundsSprite;
    public Color[] backgroundsColor;
    public Material[] textMeshProMaterials;

    public Image backgroundImg;
    public TextMeshProUGUI bossNameTxtPro;
    public Text bossNameTxt;

    int upgradeLevel;

    // Start is called before the first frame update
    void Start()
    {
        upgradeLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel(37);

        AplicarUpgrades();
    }

    [ContextMenu("AddTestUpgrade")]
    public void TestAddUpgrade()
    {
        upgradeLevel = upgradeLevel + 1;

        AplicarUpgrades();
    }

    [ContextMenu("LessTestUpgrade")]
    public void TestLessUpgrade()
    {
        upgradeLevel =upgradeLevel - 1;

        AplicarUpgrades();
    }

    public void AplicarUpgrades()
    {
        PonerTextos();
        PonerBackgrounds();
        PonerFX();
    }

    public void SetNormalText(string text)
    {
        // This always puts material 0 back, so at level 9 and above the text shows material 0
        // until PonerTextos runs again.
        bossNameTxtPro.fontMaterial = textMeshProMaterials[0];

        SetText(text);
    }

    void SetText(string text)
    {
        // Uses the same level-4 threshold as PonerTextos, so the text always goes to the label
        // that is active.
        if (upgradeLevel >= 4)
        {
            bossNameTxtPro.text = text;
        } else
        {
            bossNameTxt.text = text;
        }
    }

    public void PonerFX()
    {
        bool starParticlesA = false;
        bool starParticlesB = false;
        bool starParticlesC = false;
        bool starParticlesD = false;
        bool challengeParticles = false;
        bool challengeBParticles = false;

        // The flags build up level by level. Example at level 8: A and B are turned off again and
        // replaced by D, while C from level 7 stays on. Level 9 adds nothing here.
        if (upgradeLevel >= 5)
        {
            starParticlesA = true;
        }

        if (upgradeLevel >= 6)
        {
            starParticlesB = true;
        }

        if (upgradeLevel >= 7)
        {
            starParticlesC = true;
        }

        if (upgradeLevel >= 8)
        {
            starParticlesA = false;
            starParticlesB = false;
            starParticlesD = true;
        }
        
        if (upgradeLevel >= 10)
        {
            challengeParticles = true;
        }

        if (upgradeLevel >= 11)
        {
            challengeBParticles = true;
        }

        // Each flag drives fixed slots: A and B two systems each, C and D one each, and the
        // level-11 flag two, so particlesSystems must hold nine entries.
        particlesSystems[0].SetActive(starParticlesA);
        particlesSystems[1].SetActive(starParticlesA);
        particlesSystems[2].SetActive(starParticlesB);
        particlesSystems[3].SetActive(starParticlesB);
        particlesSystems[4].SetActive(starParticlesC);
        particlesSystems[5].SetActive(starParticlesD);
        particlesSystems[6].SetActive(challengeParticles);
        particlesSystems[7].SetActive(challengeBParticles);
        particlesSystems[8].SetActive(challengeBParticles);
    }

    public void PonerTextos()
    {
        int materialPlace = 0;

        if (upgradeLevel >= 4)
        {
            bossNameTxtPro.gameObject.SetActive(true);
            bossNameTxt.gameObject.SetActive(false);
        } else
        {
            bossNameTxtPro.gameObject.SetActive(false);
            bossNameTxt.gameObject.SetActive(true);
        }

        // The TextMeshPro material is set even below level 4, while that label is hidden.
        if (upgradeLevel >= 9)
        {
            materialPlace = 1;
        }

        bossNameTxtPro.fontMaterial = textMeshProMaterials[materialPlace];
    }

    public void PonerBackgrounds()
    {
        int spritePlace = 0;

        if (upgradeLevel >= 2)
        {
            spritePlace = 1;
        }

        if (upgradeLevel >= 3)
        {
            spritePlace = 2;
        }

        // Levels 4 to 8 keep index 2. backgroundsColor and backgroundsSprite are indexed in
        // parallel and need four entries each.
        if (upgradeLevel >= 9)
        {
            spritePlace = 3;
        }

        backgroundImg.color = backgroundsColor[spritePlace];
        backgroundImg.sprite = backgroundsSprite[spritePlace];
    }
}
