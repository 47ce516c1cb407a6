/*
 * Styles a special-attack banner from the level of upgrade 36, read once in Start. At level 4 and
 * above, text goes to the TextMeshPro label; below that, it goes to the legacy Text. PonerTextos'
 * visibility and SetText's writes both use this rule, so the two stay in step. Callers set the
 * banner through SetNormalText or SetAttackText.
 */
using UnityEngine;
using UnityEngine.UI;

public class SpecialAttackUIUpgrade : MonoBehaviour
{
	public GameObject[] particlesSystems;
	public Sprite[] backgroundsSprite;
	public Material[] textMeshProMaterials;
	public Image backgroundImg;
	public TMPro.TextMeshProUGUI specialAtkTxtPro;
	public Text specialAttackTxt;

	int upgradeLevel;


	void Start()
	{
		upgradeLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel(36);

		AplicarUpgrades();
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

	public void AplicarUpgrades()
	{
		PonerTextos();
		PonerBackgrounds();
		PonerFX();
	}

	public void SetNormalText(string text)
	{
		specialAtkTxtPro.fontMaterial = textMeshProMaterials[0];
		SetText(text);
	}
	public void SetAttackText(string text)
	{
		SetAttackText(text, 180);
	}
	public void SetAttackText(string text, int textSize)
	{
		// PonerTextos runs first and restores the level's font material, so material 0 from an
		// earlier SetNormalText does not carry over.
		PonerTextos();

		// The rich-text size tag wraps only the caller's text: SetAttackText("x", 180) gives
		// "special attack <size=180>x</size>".
		string textToPut = "special attack <size=" + textSize + ">" + text + "</size>";
		SetText(textToPut);
	}

	private void SetText(string text)
	{
		if (upgradeLevel >= 4)
		{
			specialAtkTxtPro.text = text;

		}
		else
		{
			specialAttackTxt.text = text;

		}
	}

	public void PonerFX()
	{
		bool firstParticles = false;
        bool secondParticles = false;
        bool thirdParticles = false;

		// Each extra particle object turns on at levels 5, 6 and 7, so particlesSystems needs at
		// least three entries.
		if (upgradeLevel >= 5)
		{
            firstParticles = true;
        }
        if (upgradeLevel >= 6)
        {
            secondParticles = true;
        }
        if (upgradeLevel >= 7)
        {
            thirdParticles = true;
        }

		particlesSystems[0].SetActive(firstParticles);
		particlesSystems[1].SetActive(secondParticles);
		particlesSystems[2].SetActive(thirdParticles);



	}
	public void PonerTextos()
	{
		int materialPlace = 0;

		if (upgradeLevel >= 4)
		{
			specialAtkTxtPro.gameObject.SetActive(true);
			specialAttackTxt.gameObject.SetActive(false);
		}
		else
		{
			specialAtkTxtPro.gameObject.SetActive(false);
			specialAttackTxt.gameObject.SetActive(true);
		}

        if (upgradeLevel >= 8)
        {
            materialPlace = 1;
        }

        specialAtkTxtPro.fontMaterial = textMeshProMaterials[materialPlace];



    }
    
	public void PonerBackgrounds()
	{
		int spritePlace = 0;
		// The background steps at levels 2, 3 and 9, so levels 3 to 8 all use sprite 2.
		if (upgradeLevel >= 2)
		{
			spritePlace = 1;

		}
		if (upgradeLevel >= 3)
		{
			spritePlace = 2;
		}
		if (upgradeLevel >= 9)
		{
			spritePlace = 3;
		}




		backgroundImg.sprite = backgroundsSprite[spritePlace];
	}
}
