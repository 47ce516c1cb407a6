/*
 * Holds the game's audio sources and mixer, loads every clip from GameAudioUpgrade at startup and
 * exposes play and stop calls for music, weapons, enemies and UI effects. Awake hands the
 * upgrade-dependent clips to the timeline. Start then assigns the source clips, applies the saved
 * mixer volumes and starts the music. Mute and unmute work on the mixer's master volume, leaving
 * the saved music and effects levels untouched.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.Timeline;

public class GameAudio : MonoBehaviour
{
    [Header("Audio Mixers")] public AudioMixer audioMixer;
    [Header("AudioSources")]
    public AudioSource musicAS;
    public AudioSource bossAlertAS;
    public AudioSource getHitAS;

    public AudioSource sAGunSHotAS;
    public AudioSource sABombExplosionAS;
    public AudioSource sABombThrowAS;
    public AudioSource sAJulkAttackAS;
    public AudioSource sALaserAS;

    public AudioSource ultimateReadyAS;
    public AudioSource hyperSpeedAS;

    public AudioSource dropPickAS;
    public AudioSource endGameAS;
    public AudioSource levelUpAS;

    public AudioSource enemyDeathAS;
    public AudioSource ultimateUseAS;
    public AudioSource enemyShootAS;
    public AudioSource enemyRayAS;
    public AudioSource chargueEnemyRayAS;
    public AudioSource allyDeath;
    public AudioSource allyGunImpact;

    public AudioSource golpeCamaraAS;
    public GameAudioUpgrade gameAudioUpgrade;
    #region ShipsAS
    public AudioSource falcotAS;
    public AudioSource beamerAS;
    public AudioSource bigShootsAS;
    public AudioSource energyAS;
    public AudioSource foxterAS;
    public AudioSource moonSideAS;
    #endregion

    public TimeLineUpgrade timeLineUpgrade;

    /// <summary>
    /// Awake runs before Start on this object, so the timeline has its clips before the other
    /// sources are filled and the music begins.
    /// </summary>
    private void Awake()
    {
        PonerTimelineClips();
    }

    private void Start()
    {
        AsignarClips();
        PonerVolumenes();
        PlayMusic();
    }

    #region AudioMixersLogic
    public void MutearTodo()
    {
        // -80 dB is the floor of an AudioMixer volume, so this silences everything while musicVol
        // and sfxVol keep their values for DesmutearTodo.
        audioMixer.SetFloat("masterVol", -80f);
    }

    public void DesmutearTodo()
    {
        // Puts master back at 0 dB, unity gain, whatever it was before muting.
        audioMixer.SetFloat("masterVol", 0f);
    }

    public void PonerVolumenes()
    {
        // Saved values are in decibels; a missing key gives 0 dB, full level.
        float musicVol = PlayerPrefs.GetFloat("musicVol", 0);
        float sfxVol = PlayerPrefs.GetFloat("sfxVol", 0);
        // Anything at or below -20 dB is treated as off and dropped to -80. For example, a saved
        // -25 becomes silence, while -19 plays quietly.
        if (musicVol <= -20f)
        {
            musicVol = -80f;
        }

        if (sfxVol <= -20f)
        {
            sfxVol = -80f;
        }

        audioMixer.SetFloat("musicVol", musicVol);
        audioMixer.SetFloat("sfxVol", sfxVol);
    }
    #endregion

    #region Upgrades
    private void PonerTimelineClips()
    {
        // The engine sound is chosen with the level UpgradeEngine returns for 60, read once per
        // Awake.
        timeLineUpgrade.PonerClipShipEngineSpace(gameAudioUpgrade.GetSpaceShipEngineAC(),UpgradeEngine.Instance.GetUpgradeSelectedLevel(60));
        timeLineUpgrade.PonerClipGolpeCamara(gameAudioUpgrade.GetGolpeCamaraAC());
        timeLineUpgrade.PonerClipGolpeCamaraHeavyBoss(gameAudioUpgrade.GetGolpeCamaraHeavyAC());
        timeLineUpgrade.PonerClipRayLoaderClip(gameAudioUpgrade.GetRayLoaderAC());
    }
    #endregion

    #region LibraryLogic
    /// <summary>
    /// The clips stay until this is called again, so a changed upgrade is only heard after another
    /// call.
    /// </summary>
    public void AsignarClips()
    {
        //Main
        musicAS.clip = gameAudioUpgrade.GetMusicAC();
        bossAlertAS.clip = gameAudioUpgrade.GetFxAlertaBoss();
        getHitAS.clip = gameAudioUpgrade.GetFxGetHitted();

        //SecondaryAttacks
        sABombExplosionAS.clip = gameAudioUpgrade.GetSABombExplosionAC();
        sABombThrowAS.clip = gameAudioUpgrade.GetSABombThrowAC();
        sAGunSHotAS.clip = gameAudioUpgrade.GetSAGunAC();
        sALaserAS.clip = gameAudioUpgrade.GetSALaserAC();
        sAJulkAttackAS.clip = gameAudioUpgrade.GetSAJulkAttackAC();

        //Ultimate
        ultimateReadyAS.clip = gameAudioUpgrade.GetUltimateReadyAC();
        ultimateUseAS.clip = gameAudioUpgrade.GetUltimateUseAC();

        //HyperSpeed
        hyperSpeedAS.clip = gameAudioUpgrade.GetHyperSpeedAC();

        //UIExclusive
        dropPickAS.clip = gameAudioUpgrade.GetDropPickAC();
        endGameAS.clip = gameAudioUpgrade.GetEndGameAC();
        levelUpAS.clip = gameAudioUpgrade.GetLevelUpAC();

        //CombatSounds
        enemyDeathAS.clip = gameAudioUpgrade.GetDeathAC();
        allyDeath.clip = gameAudioUpgrade.GetAllyDeathAC();

        //ShipExclusive
        falcotAS.clip = gameAudioUpgrade.GetSAGunAC();
        beamerAS.clip = gameAudioUpgrade.GetBeamerAC();
        bigShootsAS.clip = gameAudioUpgrade.GetBigShootsAC();
        energyAS.clip = gameAudioUpgrade.GetEnergyAC();
        foxterAS.clip = gameAudioUpgrade.GetSABombThrowAC();
        moonSideAS.clip = gameAudioUpgrade.GetMoonSideAC();

        //BossAndExclusiveEnemyAS
        enemyShootAS.clip = gameAudioUpgrade.GetEnemeyShootAC();
        enemyRayAS.clip = gameAudioUpgrade.GetBossRayAC();
        chargueEnemyRayAS.clip = gameAudioUpgrade.GetChargueRayAC();
        allyGunImpact.clip = gameAudioUpgrade.GetFxGunImpactAC();

        golpeCamaraAS.clip = gameAudioUpgrade.GetGolpeCamaraAC();
    }

    #endregion

    public void PlayGolpeGamara()
    {
        // PlayOneShot lets repeated hits overlap instead of restarting the clip.
        golpeCamaraAS.PlayOneShot(golpeCamaraAS.clip);
    }

    #region SecondaryAttacksPlay

    public void PlayMusic()
    {
        // Play on a source already playing restarts it from the beginning.
        musicAS.Play();
    }

    public void StopMusic()
    {
        musicAS.Stop();
    }

    public void PlayAllyGunImpact()
    {
        allyGunImpact.Play();
    }
    public void PlayBeamerRay()
    {
        beamerAS.Play();
    }
    public void StopBeamerRay()
    {
        // Skips the call when no beamer source is assigned.
        if(beamerAS != null)
            beamerAS.Stop();
    }
    public void PlayFalcot()
    {
        falcotAS.Play();
    }
    public void PlayEnemyRayCharge()
    {
        chargueEnemyRayAS.Play();
    }
    public void StopEnemyRayCharge()
    {
        chargueEnemyRayAS.Stop();
    }
    public void PlayEnemyRayAttack()
    {
        enemyRayAS.Play();
    }
    public void StopEnemyRayAttack()
    {
        enemyRayAS.Stop();
    }

    public void PlayEnemeyShoot()
    {
        // A random pitch between 0.75 and 1.25 on each shot keeps rapid fire from sounding
        // identical; the pitch stays set until the next call.
        enemyShootAS.pitch = Random.Range(0.75f, 1.25f);
        enemyShootAS.Play();
    }

    public void PlaySARayAttack()
    {
        sALaserAS.Play();
    }

    public void StopSARayAttack()
    {
        sALaserAS.Stop();
    }

    public void PlaySAGunShipAttack()
    {
        // Same pitch spread as enemy shots.
        sAGunSHotAS.pitch = Random.Range(0.75f, 1.25f);
        sAGunSHotAS.Play();
    }

    public void PlayJulkAttack()
    {
        sAJulkAttackAS.pitch = Random.Range(0.75f, 1.25f);
        sAJulkAttackAS.Play();
    }

    public void PlaySABombThrow()
    {
        sABombThrowAS.Play();
    }

    public void PlaySABombExplosion()
    {
        sABombExplosionAS.Play();
    }

    #endregion
}
