using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Applies upgrade 26's level to the pause menu. The level is read once in Awake, so it is already
/// set before Start applies it.
/// </summary>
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


	/// <summary>
	/// Editor-only test hooks. They move the cached level without bounds, so going below 0 or past
	/// 9 gives an array index out of range.
	/// </summary>
	[ContextMenu("AddTestUpgrade")]
	public void TestAddUpgrade()
	{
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
		Color auxColor = blackTextColor;

		if (level >= 5)
		{
			auxColor = whiteTextColor;
		}

		foreach (var txt in buttonsTxt)
		{
			txt.color = auxColor;

		}
	}
	void PonerTextoTitle()
	{
		Color auxColor = whiteTextColor;

		// The title goes white, then black from level 2, then white again from level 6, following
		// the background changes.
		if (level >= 2)
		{
			auxColor = blackTextColor;
		}
		if (level >= 6)
		{
			auxColor = whiteTextColor;
		}

		pauseTitleTxt.color = auxColor;
	}
	void PonerBotones()
	{
		int auxInt = 0;

		if (level >= 3)
		{
			auxInt = 1;

		}
		if (level >= 5)
		{
			auxInt = 2;

		}
		if (level >= 7)
		{
			auxInt = 3;

		}
		// Level 9 and above uses index 4, so botonesSprite needs five entries.
		if (level >= 9)
		{
			auxInt = 4;

		}

		foreach (var btn in buttonsImg)
		{
			btn.sprite = botonesSprite[auxInt];

		}
	}

	void PonerGeneralBG()
	{
		Color auxColor = initialGeneralBgColor;
		int auxInt = 0;

		// The tint switches to endGeneralBgColor at level 2 and stays there. Only the sprite
		// changes at higher levels.
		if (level >= 2)
		{
			auxInt = 1;
			auxColor = endGeneralBgColor;
		}
		if (level >= 4)
		{
			auxInt = 2;

		}
		if (level >= 6)
		{
			auxInt = 3;

		}
		if (level >= 8)
		{
			auxInt = 4;

		}

		generalBgImg.color = auxColor;
		generalBgImg.sprite = generalBGSprit[auxInt];
	}
}
