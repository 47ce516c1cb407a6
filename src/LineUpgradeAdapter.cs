/*
 * Switches a connector line's image between the locked and unlocked sprite; UpgradesLV calls
 * SetLocked right after creating each line.
 */
using UnityEngine;
using UnityEngine.UI;

public class LineUpgradeAdapter : MonoBehaviour {

    public Sprite lockedSprite;
    public Sprite unlockedSprite;
    public Image lineaImagen;
    bool isLocked;

    public void SetLocked(bool locked)
    {
        isLocked = locked;
        if(isLocked)
        {
            lineaImagen.sprite = lockedSprite;
        }
        else
        {
            lineaImagen.sprite = unlockedSprite;
        }
    }
}
