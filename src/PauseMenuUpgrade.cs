/*
 * Restyles a pause menu from the level of upgrade 26, read once in Awake so the context-menu test
 * actions can step it up or down before reapplying. AplicarUpgrades runs four setters that turn
 * the level into a background sprite and tint, a button sprite, and text colors.
 */
using UnityEngine;
using UnityEngine.UI;

public class PauseMenuUpgrade : MonoBehaviour
{
	public Sprite[] botonesSprite;
	public Sprite[] generalBGSprit;

	public Color initialGeneralBgColor;
	public Color endGeneralBgColor;
	public Color whiteTextColor;
	public Color blackTextColor;


	public Image generalBgImg;
	public Text pauseTitleTxt;
	public Text[] buttonsTxt;
	public Image[] buttonsImg;


	int level;

	private void Awake()
	{
		level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(26);
	}


	[ContextMenu("AddTestUpgrade")]
	public void TestAddUpgrade()
	{
		// Changes only the cached level, which AplicarUpgrades does not re-read from
		// UpgradeEngine.
		level++;
		AplicarUpgrades();
	}
	[ContextMenu("LessTestUpgrade")]
	public void TestLessUpgrade()
	{
		level--;
		AplicarUpgrades();
	}


	void Start ()
	{
		AplicarUpgrades();
	}

	public void AplicarUpgrades()
	{
		PonerGeneralBG();
		PonerBotones();
		PonerTexto();
		PonerTextoTitle();
	}

	void PonerTexto()
	{
		Color colorToUse = blackTextColor;

		if (level >= 5)
		{
			colorToUse = whiteTextColor;
		}

		foreach (var txt in buttonsTxt)
		{
			txt.color = colorToUse;

		}
	}
	void PonerTextoTitle()
	{
		// The title is white below level 2, black for levels 2 to 5, and white again from level 6.
		Color colorToUse = whiteTextColor;

		if (level >= 2)
		{
			colorToUse = blackTextColor;
		}
		if (level >= 6)
		{
			colorToUse = whiteTextColor;
		}

		pauseTitleTxt.color = colorToUse;
	}
	void PonerBotones()
	{
		int spritePlace = 0;

		if (level >= 3)
		{
			spritePlace = 1;

		}
		if (level >= 5)
		{
			spritePlace = 2;

		}
		if (level >= 7)
		{
			spritePlace = 3;

		}
		if (level >= 9)
		{
			spritePlace = 4;

		}

		foreach (var btn in buttonsImg)
		{
			btn.sprite = botonesSprite[spritePlace];

		}
	}

	void PonerGeneralBG()
	{
		Color colorToUse = initialGeneralBgColor;
		// The tint switches to endGeneralBgColor at level 2 and stays there. The sprite steps
		// through 1 to 4 at levels 2, 4, 6 and 8.
		int spritePlace = 0;

		if (level >= 2)
		{
			spritePlace = 1;
			colorToUse = endGeneralBgColor;
		}
		if (level >= 4)
		{
			spritePlace = 2;

		}
		if (level >= 6)
		{
			spritePlace = 3;

		}
		if (level >= 8)
		{
			spritePlace = 4;

		}

		generalBgImg.color = colorToUse;
		generalBgImg.sprite = generalBGSprit[spritePlace];
	}
}
