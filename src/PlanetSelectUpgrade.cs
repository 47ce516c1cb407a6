/*
 * Restyles a planet selection screen from the PLANET_SELECT_UI upgrade level, which each
 * AplicarUpgrades call reads into upgradeLevel. The header, arrows, button, lock and labels each
 * pick a sprite index or visibility from their own thresholds. PonerPlanetas swaps the mesh and
 * motion of planet objects found under planetasBaseGO.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlanetSelectUpgrade : MonoBehaviour
{
	public Sprite[] flechasBtnsSprite;
	public Sprite[] cabeceraSprite;
	public Sprite[] btnSprite;
	public Sprite[] lockSprites;
	public Mesh quadMesh;
	public Mesh sphereMesh;


	public Image cabeceraImg;
	public Image btnImg;
	public Image lockImg;
	public Image[] flechasImg;
	public Text titleTxt;
	public Text btnText;
	public TMPro.TextMeshProUGUI btnUpgradedText;
	public TMPro.TextMeshProUGUI titleUpgradedTxt;
	public GameObject planetasBaseGO;



	int upgradeLevel;

	private void Start()
	{
		AplicarUpgrades();
	}

	public void AplicarUpgrades()
	{
		upgradeLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel((int)Upgrade.UpgradeTypeID.PLANET_SELECT_UI);

		PonerCabecera();
		PonerFlechas();
		PonerBoton();
		PonerLock();
		PonerTextos();
		PonerPlanetas();
	}

	public void PonerPlanetas()
	{
		bool isActivated = false;

		Mesh meshToUse = quadMesh;
		// GetComponentsInChildren without arguments skips inactive objects, so planets that are
		// disabled at this moment keep their old mesh and rotation state.
		MeshFilter[] meshes = planetasBaseGO.GetComponentsInChildren<MeshFilter>();
		RorateAxis[] rotatesAxis = planetasBaseGO.GetComponentsInChildren<RorateAxis>();
		RotateAround[] rotates = planetasBaseGO.GetComponentsInChildren<RotateAround>();

		if (upgradeLevel >= 2)
		{
			meshToUse = sphereMesh;
		}


		 
		if (upgradeLevel >= 6)
		{
			isActivated = true;
		}

		// The rotation scripts are enabled only from level 6. Every call still resets each
		// object's local rotation to (0, -85, 0), so reapplying restarts their pose.
		foreach (var rotate in rotates)
		{
			rotate.enabled = isActivated;
			rotate.gameObject.transform.localRotation = Quaternion.Euler(0, -85, 0);
		}

		foreach (var rotate in rotatesAxis)
		{
			rotate.enabled = isActivated;
			rotate.gameObject.transform.localRotation = Quaternion.Euler(0, -85, 0);
		}

		foreach (var mesh in meshes)
		{
			mesh.mesh = meshToUse;

		}
	}
	public void PonerTextos()
	{
		// Both labels are reset to the legacy text first, so lowering the level restores it. Level
		// 9 swaps the button label to TextMeshPro, and level 10 swaps the title.
		titleUpgradedTxt.gameObject.SetActive(false);
		titleTxt.gameObject.SetActive(true);

		btnUpgradedText.gameObject.SetActive(false);
		btnText.gameObject.SetActive(true);


		// The color is applied to the legacy labels only, even while they are hidden.
		Color colorToUse = Color.black;
		if (upgradeLevel >= 5)
		{
			colorToUse = Color.white;
		}

		if (upgradeLevel >= 9)
		{
			btnUpgradedText.gameObject.SetActive(true);
			btnText.gameObject.SetActive(false);
		}
		if (upgradeLevel >= 10)
		{
			titleUpgradedTxt.gameObject.SetActive(true);
			titleTxt.gameObject.SetActive(false);
		}

		titleTxt.color = colorToUse;
		btnText.color = colorToUse;
	}

	public void PonerLock()
	{
		int spritePlace = 0;
		if (upgradeLevel >= 4)
		{
			spritePlace++;
		}

		lockImg.sprite = lockSprites[spritePlace];
	}
	public void PonerBoton()
	{
		int spritePlace = 0;

		// Checks run from the top down, so the first threshold met decides. Level 6 gives sprite
		// 2, and level 9 or higher gives sprite 4; PonerCabecera uses the same steps.
		if (upgradeLevel >= 9)
		{
			spritePlace = 4;
		}
		else if (upgradeLevel >= 8)
		{
			spritePlace = 3;
		}
		else if (upgradeLevel >= 5)
		{
			spritePlace = 2;
		}
		else if (upgradeLevel >= 3)
		{
			spritePlace = 1;
		}


		btnImg.sprite = btnSprite[spritePlace];


	}
	public void PonerCabecera()
	{
		int spritePlace = 0;
		
		if (upgradeLevel >= 9)
		{
			spritePlace = 4;
		}
		else if (upgradeLevel >= 8)
		{
			spritePlace = 3;
		}
        else if (upgradeLevel >= 5)
        {
            spritePlace = 2;
        }
        else if (upgradeLevel >= 3)
        {
            spritePlace = 1;
        }

        cabeceraImg.sprite = cabeceraSprite[spritePlace];


	}
	public void PonerFlechas()
	{
		int spritePlace = 0;
		if (upgradeLevel >= 7)
		{
			spritePlace = 2;

		}
		else if (upgradeLevel >= 4)
		{
			spritePlace = 1;

		}


		foreach (var img in flechasImg)
		{
			img.sprite = flechasBtnsSprite[spritePlace];
		}
	}

}
