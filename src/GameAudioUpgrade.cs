/*
 * Hands out the audio clip for each game sound, chosen by the selected level of the upgrade that
 * governs that sound. Every getter asks UpgradeEngine for the level at call time, so a change in
 * selection takes effect on the next request with no refresh call. Several sounds share one
 * upgrade id and switch together: id 60 governs four clips, 49 four, 54 five, 55 three and 41 two.
 * A level becomes an array index by subtracting one, so levels start at 1 and each array needs at
 * least as many clips as the highest level of its upgrade.
 */
using UnityEngine;

public class GameAudioUpgrade : MonoBehaviour
{
    /*
        1 - musica del juego
        2 - fx alerta boss
        3 - fx sonido cuando te pegan
        4 - fx pick up
        5 - fx nivel acabado
        6 - nivel completado
        7 - fx enemy death
        8 - fx beamer Ray
        9 - fx big Shoot. Diria que es el shoot inicial del plyayer
        10 - fx Enery, es el disparo cuando sube de nivel
        11 - fx MoonSide, es el disparo que muere estrellandose en los lados
        12 - fx Ultimate use
        13 - boss ray attack fx
        14 - spe attacks fx
        15 - boss attack fx
        16 - Chargue Ray fx
        17 - FX nave volando
        18 - FX Impacto camara
        19 - FX Impacto camara HARD
        20 - FX Ray Loader \/ Special attack JULK
        21 - Golpe ene nemigo a amigo
        22 - FX que suena cuando muere un amigo
     */

    public AudioClip[] musicClips;
    public AudioClip[] alertaBossClips;
    public AudioClip[] getHitClips;
    public AudioClip[] sAGunShotClips;
    public AudioClip[] sABombExplosion;
    public AudioClip[] sABombThrow;
    public AudioClip[] sAJulkAttackClips;
    public AudioClip[] sALaserClips;

    public AudioClip[] ultimateReadyClips;
    public AudioClip[] hyperSpeedClips;
    public AudioClip[] dropPickClips;
    public AudioClip[] endGameClips;
    public AudioClip[] levelUpClips;
    public AudioClip[] enemyDeathClips;
    public AudioClip[] energyClips;
    public AudioClip[] beamerRayClips;
    public AudioClip[] bigShootClips;
    public AudioClip[] moonSideClips;
    public AudioClip[] ultimateUseClips;
    public AudioClip[] enemyShootClips;
    public AudioClip[] enemyRayClip;
    public AudioClip[] chargueRayClip;
    public AudioClip[] spaceShipEngineClip;
    public AudioClip[] golpeCamaraClip;
    public AudioClip[] golpeCamaraHeavyClip;
    public AudioClip[] rayLoaderClip;
    public AudioClip[] allyGunImpact;
    public AudioClip[] allyDeath;

    public AudioClip GetRayLoaderAC()
    {
        // Shares id 60 with the engine and both camera-hit getters, so these four sounds change
        // tier together.
        int upgradeLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel(60);

        // Level 0 would give index -1, and a level beyond the array's length runs past its end.
        // The levels of this upgrade must therefore map one-to-one onto the clips.
        return rayLoaderClip[upgradeLevel - 1];
    }

    public AudioClip GetGolpeCamaraHeavyAC()
    {
        int upgradeLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel(60);

        return golpeCamaraHeavyClip[upgradeLevel - 1];
    }

    public AudioClip GetGolpeCamaraAC()
    {
        int upgradeLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel(60);

        return golpeCamaraClip[upgradeLevel - 1];
    }

    public AudioClip GetSpaceShipEngineAC()
    {
        int upgradeLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel(60);

        return spaceShipEngineClip[upgradeLevel - 1];
    }

    public AudioClip GetChargueRayAC()
    {
        // Id 55 covers the charge-up, the boss ray and the enemy shot clips.
        int upgradeLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel(55);

        return chargueRayClip[upgradeLevel - 1];
    }

    public AudioClip GetBossRayAC()
    {
        int upgradeLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel(55);

        return enemyRayClip[upgradeLevel - 1];
    }

    public AudioClip GetEnemeyShootAC()
    {
        int upgradeLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel(55);

        return enemyShootClips[upgradeLevel - 1];
    }

    public AudioClip GetMoonSideAC()
    {
        // Id 49 drives four player-shot sounds: MoonSide, big shot, beamer and energy.
        int upgradeLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel(49);

        return moonSideClips[upgradeLevel - 1];
    }

    public AudioClip GetBigShootsAC()
    {
        int upgradeLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel(49);

        return bigShootClips[upgradeLevel - 1];
    }

    public AudioClip GetBeamerAC()
    {
        int upgradeLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel(49);

        return beamerRayClips[upgradeLevel - 1];
    }

    public AudioClip GetEnergyAC()
    {
        int upgradeLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel(49);

        return energyClips[upgradeLevel - 1];
    }

    public AudioClip GetDeathAC()
    {
        // Example: with upgrade 48 at level 2, this returns enemyDeathClips[1].
        int upgradeLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel(48);

        return enemyDeathClips[upgradeLevel - 1];
    }

    public AudioClip GetAllyDeathAC()
    {
        // Ally death has its own id, 63, apart from the ally gun impact sound, which follows id 41
        // with the hit sound.
        int upgradeLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel(63);

        return allyDeath[upgradeLevel - 1];
    }

    public AudioClip GetLevelUpAC()
    {
        int upgradeLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel(47);

        return levelUpClips[upgradeLevel - 1];
    }

    public AudioClip GetEndGameAC()
    {
        // End game, pick-up, hyper speed and music each read their own id (46, 45, 44 and 40), so
        // each one changes tier on its own.
        int upgradeLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel(46);

        return endGameClips[upgradeLevel - 1];
    }

    public AudioClip GetDropPickAC()
    {
        int upgradeLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel(45);

        return dropPickClips[upgradeLevel - 1];
    }

    public AudioClip GetHyperSpeedAC()
    {
        int upgradeLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel(44);

        return hyperSpeedClips[upgradeLevel - 1];
    }

    public AudioClip GetUltimateUseAC()
    {
        // Using the ultimate follows id 53, while the ready sound below follows id 43, so the two
        // can sit at different tiers.
        int upgradeLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel(53);

        return ultimateUseClips[upgradeLevel - 1];
    }

    public AudioClip GetUltimateReadyAC() {
        int upgradeLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel(43);
        
        return ultimateReadyClips[upgradeLevel - 1];
    }

    public AudioClip GetMusicAC()
    {
        int upgradeLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel(40);

        return musicClips[upgradeLevel - 1];
    }

    public AudioClip GetSAGunAC()
    {
        // Id 54 covers all five special-attack sounds: gun, Julk attack, laser, bomb explosion and
        // bomb throw.
        int upgradeLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel(54);

        return sAGunShotClips[upgradeLevel - 1];
    }

    public AudioClip GetSAJulkAttackAC()
    {
        int upgradeLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel(54);

        return sAJulkAttackClips[upgradeLevel - 1];
    }

    public AudioClip GetSALaserAC()
    {
        int upgradeLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel(54);

        return sALaserClips[upgradeLevel - 1];
    }

    public AudioClip GetSABombExplosionAC()
    {
        int upgradeLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel(54);

        return sABombExplosion[upgradeLevel - 1];
    }

    public AudioClip GetSABombThrowAC()
    {
        int upgradeLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel(54);

        return sABombThrow[upgradeLevel - 1];
    }

    public AudioClip GetFxAlertaBoss()
    {
        int upgradeLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel(42);

        // Example: with upgrade 42 at level 3, this returns alertaBossClips[2].
        return alertaBossClips[upgradeLevel - 1];
    }

    public AudioClip GetFxGetHitted()
    {
        int upgradeLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel(41);

        return getHitClips[upgradeLevel - 1];
    }

    public AudioClip GetFxGunImpactAC()
    {
        // Reads the same id 41 as GetFxGetHitted, so the ally impact and the player hit sound
        // switch tiers together.
        int upgradeLevel = UpgradeEngine.Instance.GetUpgradeSelectedLevel(41);

        return allyGunImpact[upgradeLevel - 1];
    }
}
