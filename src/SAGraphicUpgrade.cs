/*
 * Picks visual assets for special attacks from upgrade levels queried through UpgradeEngine on
 * every call. Nothing is cached, so each getter reflects the level selected at that moment.
 * Upgrades 56, 57, 58 and 59 each drive a group of getters, and each getter maps the level through
 * its own thresholds to an index into an Inspector array.
 */
using UnityEngine;
using UnityEngine.UI;

public class SAGraphicUpgrade : MonoBehaviour
{
    public GameObject[] bombBombsModels;
    public GameObject[] bombShipModel;
    public GameObject[] bombExplosionPrefab;
    public GameObject[] playerShieldFX;
    public Material[] laserMats;
    public GameObject[] lasetHitFX;
    public BaseProjectile[] projectileFX;
    public GameObject[] projectileImpactFX;

    public GameObject[] gunShips;
    public GameObject[] julks;



    public GameObject GetJulk()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(59);
        // This is a direct mapping: level 1 returns julks[0], so the array needs one entry per
        // level.
        int i = level - 1;
        return julks[i];
    }

    public GameObject GetGunShip()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(58);
        int i = 0;
        if (level >= 6)
            i = 2;
        else if (level >= 3)
            i = 1;

        return gunShips[i];
    }

    public BaseProjectile GetGunshipProjectileFX()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(58);
        int i = 0;

        // The first match wins: level 6 returns projectileFX[2], and level 1 returns
        // projectileFX[0].
        if (level >= 7)
            i = 3;
        else if (level >= 5)
            i = 2;
        else if (level >= 2)
            i = 1;

        return projectileFX[i];
    }

    public GameObject GetGunshipProjectileImpactFX()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(58);
        int i = 0;

        if (level >= 4)
            i = 1;

        return projectileImpactFX[i];
    }

    public Material GetLaserMaterial()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(57);
        int i = 0;

        if (level >= 5)
            i = 2;
        else if (level >= 2)
            i = 1;

        return laserMats[i];
    }
    public GameObject GetPlayerShieldFX()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(57);
        int i = 0;

        if (level >= 4)
            i = 1;

        return playerShieldFX[i];
    }

    public GameObject GetLaserHitFX()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(57);
        int i = 0;

        // Level 6 alone gives index 2, and level 7 and above give index 3.
        if (level >= 7)
            i = 3;
        else if (level >= 6)
            i = 2;
        else if (level >= 3)
            i = 1;

        return lasetHitFX[i];
    }

    public GameObject GetBombModel()
    {

        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(56);
        // The level - 1 starting value is always replaced by the branches below, which cap the
        // index at 2.
        int i = level - 1;

        if (level >= 5)
            i = 2;
        else if (level >= 3)
            i = 1;
        else
            i = 0;

        return bombBombsModels[i];
    }

    public GameObject GetBombShipModel()
    {

        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(56);
        int i = level - 1;

        // The bomb ship uses different steps from the bomb model: levels 2 to 5 give index 1, and
        // level 6 or more gives index 2.
        if (level >= 6)
            i = 2;
        else if (level >= 2)
            i = 1;
        else
            i = 0;

        return bombShipModel[i];
    }

    public GameObject GetExplosionPrefab()
    {

        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(56);
        int i = level - 1;

        // The explosion index is 0 up to level 3, 1 for levels 4 to 6, and 2 from level 7.
        if (level >= 7)
            i = 2;
        else if (level >= 4)
            i = 1;
        else
            i = 0;

        return bombExplosionPrefab[i];
    }
}
