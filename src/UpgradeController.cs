/*
 * Serves the prefab, material or effect variant that matches the player's selected upgrade level
 * for each game element. Most getters ask UpgradeEngine.Instance.GetUpgradeSelectedLevel for a
 * fixed upgrade id and index their inspector array at level minus one. So level 1 picks element 0,
 * and each array needs as many entries as the highest level its id can reach. Many getters share
 * one id, so a single level choice swaps a whole group at once. Nothing is cached; each call reads
 * the current level.
 */
using UnityEngine;

public class UpgradeController : MonoBehaviour
{
    /// <summary>
    /// The Header attributes only group these fields in the inspector.
    /// </summary>
    [Header("Alied Ships")]
    public GameObject[] alliedFalcotShip;
    public GameObject[] alliedBeamerShip;
    public GameObject[] alliedBigShootsShip;
    public GameObject[] alliedEnergyShip;
    public GameObject[] alliedFoxterShip;
    public GameObject[] alliedMoonSideShip;
    /// <summary>
    /// Read by GetPlayerShieldGO using the level of upgrade id 16.
    /// </summary>
    public GameObject[] playerShieldShips;

    [Header("Enemy Ships")]
    public GameObject[] enemySpaceVigilShip;

    public GameObject[] enemySuicideShip;
    public GameObject[] patrolShip1;
    public GameObject[] patrolShip2;
    public GameObject[] patrolShip3;
    public GameObject[] patrolShip4;
    public GameObject[] patrolShip5;
    /// <summary>
    /// Shares upgrade id 5 with both asteroid background arrays.
    /// </summary>
    public GameObject[] asteroidEnemy;

    public GameObject[] stalkerEnemy;
    public GameObject[] disruptorEnemy;
    public GameObject[] enemyLaserDrone;
    public GameObject[] miniBossLauncherShip;

    /// <summary>
    /// All five boss arrays follow upgrade id 11, so each needs an entry for every level that id
    /// can hold.
    /// </summary>
    public GameObject[] bossBigBossShip;
    public GameObject[] bossExecutionerShip;
    public GameObject[] bossReaperShip;
    public GameObject[] bossCowBoy;
    public GameObject[] bossDestroyer;

    [Header("FX")]


    // Projectils

    public BaseProjectile[] projectileFalcotFX;
    /// <summary>
    /// Indexed by upgrade id 29, apart from the allied projectile arrays, which follow id 1.
    /// </summary>
    public BaseProjectile[] projectileEnemyFX;
    public GameObject[] projectileFoxterFX;
    public MoonShoot[]projectileMoonSideFX;

    //-----------------------------------
    [Header("Drops and Backgrounds and FXs")]
    public GameObject[] dropCoinModel;
     public GameObject[] dropSpecialAttackModel;
    public GameObject[] dropPowerUpModel;
    public GameObject[] dropExpModel;
    public GameObject[] asteroideBackgroundField;
    public GameObject[] asteroidesBackgroundGameplay;
    public Material[] backgrounds;
    /// <summary>
    /// Serves both GetEnemyFxDeathEffect (id 27) and GetBossFxDeathEffect (id 28), so its length
    /// must cover the highest level of either.
    /// </summary>
    public GameObject[] fxDeathEffect;
    public GameObject[] fxAllyShotImpact;
    public GameObject[] fxAllyMissileImpact;
    public GameObject[] fxEnemyShotImpact;
    /// <summary>
    /// The four pickup effect arrays all follow upgrade id 31.
    /// </summary>
    public GameObject[] fxDropCoinPickUp;
    public GameObject[] fxDropExpPickUp;
    public GameObject[] fxDropPowerPickUp;
    public GameObject[] fxDropSAPickUp;
    public GameObject[] fxShieldHit;
    public GameObject[] fxAllyDeath;
    public GameObject[] fxBackground;
    public GameObject[] fxHyperSpeed;  

    //Get-------------------------------------------
    //Players
    public GameObject GetPatrolShip(int index)
    {
        // Example: index 2 returns GetPatrolShip3. Any index outside 1 to 4, including 0 or a
        // negative, falls through to GetPatrolShip1.
        switch (index)
        {
            case 1:
                return GetPatrolShip2();
            case 2:
                return GetPatrolShip3();
            case 3:
                return GetPatrolShip4();
            case 4:
                return GetPatrolShip5();
            default:
                return GetPatrolShip1();
        }
    }
    public GameObject GetFxHyperSpeed()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(62);

        // Here the minus one is applied at the index rather than on the level variable; the
        // element chosen is the same.
        return fxHyperSpeed[level-1];
    }
    public GameObject GetFxBackground()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(35);
        // Levels above 4 are capped, so at most element 3 is used; for example, level 6 returns
        // fxBackground[3].
        if(level>4)
            level=4;

        return fxBackground[level-1];
    }
    public GameObject GetFxAllyDead()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(34)-1;

        return fxAllyDeath[level];
    }
    public GameObject GetFxShieldHit()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(33) - 1;
        return fxShieldHit[level];
    } 
    //Dropeables
    public GameObject GetFxDropCoinPickUp()
    {
        // All four pickup getters read the same id, so one level choice changes every pickup
        // effect together.
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(31) - 1;
        
        return fxDropCoinPickUp[level];
    }
    
    public GameObject GetFxDropExpPickUp()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(31) - 1;
        
        return fxDropExpPickUp[level];
    } 
    
    public GameObject GetFxDropPowerPickUp()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(31) - 1;
        
        return fxDropPowerPickUp[level];
    }
    
    public GameObject GetFxDropSAPickUp()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(31) - 1;
        
        return fxDropSAPickUp[level];
    }
    //Enemigos
    public GameObject GetEnemyFxDeathEffect()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(27) - 1;
        return fxDeathEffect[level];
    }
    public GameObject GetAllyFxShotImpact()
    {
        // Shot impacts and missile impacts share upgrade id 32.
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(32) - 1;
        return fxAllyShotImpact[level];
    }
    public GameObject GetAllyFxMissileImpact()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(32) - 1;
        return fxAllyMissileImpact[level];
    } 
    public GameObject GetEnemyFxShotImpact()
    {
        // BigBoss reads this once in its Start to set the impact effect on its projectiles.
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(30) - 1;
        return fxEnemyShotImpact[level];
    }
    
    //boss

    public GameObject GetBossFxDeathEffect()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(28) - 1;
        return fxDeathEffect[level];
    }

    private GameObject GetPatrolShip1()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(2) - 1;
        return patrolShip1[level];
    }

    private GameObject GetPatrolShip2()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(2) - 1;
        
        return patrolShip2[level];
    }
    
    private GameObject GetPatrolShip3()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(2) - 1;
        
        return patrolShip3[level];
    }
    
    private GameObject GetPatrolShip4()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(2) - 1;
        
        return patrolShip4[level];
    }
    
    private GameObject GetPatrolShip5()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(2) - 1;
        
        return patrolShip5[level];
    }

    public GameObject GetAsteroidBackgroundField() 
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(5) - 1;
        return asteroideBackgroundField[level];
    }
    
    public GameObject GetAsteroidBackgroundGameplay() 
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(5) - 1;
        return asteroidesBackgroundGameplay[level];
    }
  
    public GameObject GetPlayerShieldGO()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(16) - 1;
        
        return playerShieldShips[level];
    }

    public int LevelBackground() 
    {
        // Returns the raw level, not an index; GetBackground subtracts one before indexing.
        return UpgradeEngine.Instance.GetUpgradeSelectedLevel(4);
    }

    public Material GetBackground() 
    {
        return backgrounds[LevelBackground() - 1];
    }

    
    // Drops
    public GameObject GetDropCoin()
    {
        // All four drop model getters read upgrade id 13.
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(13)-1;

        return dropCoinModel[level];
    }
    
    public GameObject GetDropSpecialAttack()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(13)-1;

        return dropSpecialAttackModel[level];
    }
    
    public GameObject GetDropPowerUp()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(13)-1;

        return dropPowerUpModel[level];
    }
    
    public GameObject GetDropExp()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(13)-1;

        return dropExpModel[level];
    }

    // Projectiles

    public BaseProjectile GetProjectileFalcot() 
    {
        // The three allied projectile getters share upgrade id 1 but return different types.
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(1) - 1;
        return projectileFalcotFX[level];
    }

    public GameObject GetProjectileFoxter() 
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(1) - 1;
        return projectileFoxterFX[level];
    }
    
    public MoonShoot GetProjectileMoonSide() 
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(1) - 1;
        return projectileMoonSideFX[level];
    }
    
    public BaseProjectile GetEnemyProjectile()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(29) - 1;
        return projectileEnemyFX[level];
    }

    //GamePlay
    //enemies
    public GameObject GetSuicideShip()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(2) - 1;
        return enemySuicideShip[level];
    }
    
    public GameObject GetStalkerShip()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(2) - 1;
        return stalkerEnemy[level];
    }
    
    public GameObject GetAsteroideGamePlay()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(5) - 1;
        return asteroidEnemy[level];
    }
    
    //Boss
    public GameObject GetBigBosstShip()
    {
        // Each boss getter reads id 11, so choosing that level swaps every boss model at once.
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(11) - 1;
        return bossBigBossShip[level];
    }
    
    public GameObject GetExecutionerShip()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(11) - 1;
        return bossExecutionerShip[level];
    }
    
    public GameObject GetReaperShip()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(11) - 1;
        return bossReaperShip[level];
    }

    public GameObject GetCowBoyShip()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(11) - 1;
        return bossCowBoy[level];
    }

    public GameObject GetDestroyerShip()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(11) - 1;
        return bossDestroyer[level];
    }
    
    //MiniBoss
    public GameObject GetDisruptorShip()
    {
        // The mini-boss getters use the same id 2 as the ordinary enemy getters.
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(2) - 1;
        return disruptorEnemy[level];
    }
    
    public GameObject GetMiniBossLauncherShip()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(2) - 1;
        return miniBossLauncherShip[level];
    }
    
     public GameObject GetSpaceVigiltShip()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(2) - 1;
        return enemySpaceVigilShip[level];
    }
    
    public GameObject GetDroneLaserShip()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(2) - 1;
        return enemyLaserDrone[level];
    }
    //Allies Shots
    public GameObject GetFalcotShip()
    {
        // Each allied ship getter reads upgrade id 0, so all allied ships change together.
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(0) - 1;

        return alliedFalcotShip[level];
    }
    
    public GameObject GetBeamerShip()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(0) - 1;
        return alliedBeamerShip[level];
    }

    public GameObject GetBigShootsShip()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(0) - 1;
        return alliedBigShootsShip[level];
    }
    
    public GameObject GetEnergyShip()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(0) - 1;
        return alliedEnergyShip[level];
    }
    
    public GameObject GetFoxterShip()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(0) - 1;
        return alliedFoxterShip[level];
    }

    public GameObject GetMoonSideShip()
    {
        int level = UpgradeEngine.Instance.GetUpgradeSelectedLevel(0) - 1;
        return alliedMoonSideShip[level];
    }
}
