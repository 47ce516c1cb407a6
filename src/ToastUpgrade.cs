/*
 * Feeds ToastManager a sprite and a text color chosen from the level of upgrade 7.
 */
using UnityEngine;
using UnityEngine.UI;

public class ToastUpgrade : MonoBehaviour
{
    public Sprite[] toastImages;

    public ToastManager toastManager;

    // Use this for initialization
    void Start ()
    {
        ToastUpgradeAction();
	}
	
    public void ToastUpgradeAction()
    {
        Color colorToUse;
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(7);

        // Text is white from level 3 and black at levels 1 and 2.
        if (level > 2)
        {
            colorToUse = Color.white;
        }
        else
            colorToUse = Color.black;
        toastManager.SetUpgrade(GetToastSprite(), colorToUse);

    }

    public Sprite GetToastSprite()
    {
        Sprite toast = null;

        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(7);
        // Level 1 maps to toastImages[0], so one sprite per level is needed.
        toast = toastImages[level - 1];


        return toast;
    }
}
