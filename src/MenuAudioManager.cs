/*
 * Plays the main menu's sounds and music. Start fills each AudioSource with the clip that
 * MenuAudioUpgrade provides, passes the transition clip to the timeline and applies the music and
 * effects volumes saved in PlayerPrefs. Each remaining method plays one of the prepared sources.
 */
using CloudOnce;
using UnityEngine;
using UnityEngine.Audio;

public class MenuAudioManager : MonoBehaviour{

    public AudioMixer audioMixer;

    public AudioSource menuClick1;
    public AudioSource menuClick2;
    public AudioSource menuClick3;
    public AudioSource backClipAS;
    public AudioSource buyActionAS;
    public AudioSource lockedAS;
    public AudioSource upgradeAS;
    public AudioSource musicAS;
    public AudioSource transitionAS;

    public MenuAudioUpgrade menuAudioUpgrade;
    public MenuAudioTimeline menuAudioTimeline;
    

    void Start(){
        // Clips are assigned first, because PlayMusic and CambiarTimeLines use musicAS.clip and
        // transitionAS.clip.
        AsignarClips();
        PlayMusic();
        CambiarTimeLines();
        PonerVolumenes();
    }

    public void PonerVolumenes()
    {
        // Volumes are stored in decibels, with a default of 0, which is full level.
        float musicVol = PlayerPrefs.GetFloat("musicVol", 0f);
        float sfxVol = PlayerPrefs.GetFloat("sfxVol", 0f);

        // Saved values at or below -20 dB are set to -80 dB, the mixer's lowest level, so the
        // bottom of the range mutes the sound.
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

    public void CambiarTimeLines()
    {
        menuAudioTimeline.PonerClipTransition(transitionAS.clip);
    }

    public void PlayMusic()
    {
        musicAS.Play();
    }

    public void AsignarClips()
    {
        menuClick1.clip = menuAudioUpgrade.GetMenuClick1Audio();
        menuClick2.clip = menuAudioUpgrade.GetMenuClick2Audio();
        menuClick3.clip = menuAudioUpgrade.GetMenuClick3Audio();
        backClipAS.clip = menuAudioUpgrade.GetBackClickClip();
        buyActionAS.clip = menuAudioUpgrade.GetBuyActionClip();
        lockedAS.clip = menuAudioUpgrade.GetLockedClip();
        upgradeAS.clip = menuAudioUpgrade.GetUpgradeClip();
        musicAS.clip = menuAudioUpgrade.GetMusicaClip();
        transitionAS.clip = menuAudioUpgrade.GetTransitionClip();
    }

    public void PlayUpgradeClip()
    {
        // PlayOneShot lets repeated upgrade and buy sounds overlap, while the Play calls restart
        // their source.
        upgradeAS.PlayOneShot(upgradeAS.clip);
    }

    public void PlayLockedClip()
    {
        lockedAS.Play();
    }

    public void PlayBuyACtion()
    {
        buyActionAS.PlayOneShot(buyActionAS.clip);
    }

    public void PlayMenuClick1()
    {
        menuClick1.Play();
    }

    public void PlayMenuClick2()
    {
        menuClick2.Play();
    }
    public void PlayMenuClick3()
    {
        menuClick3.Play();
    }

    public void PlayMenuClickBack()
    {
        backClipAS.Play();
    }
}
