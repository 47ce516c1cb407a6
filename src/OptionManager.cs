/*
 * Backs the options screen. Start fills the volume sliders and the ad reward label from
 * PlayerPrefs and SEngine. UI callbacks write the volume, vibration and tutorial choices to
 * PlayerPrefs and save at once. Other callbacks hand off to androidManager, mainUIAds, AdsManager,
 * navigationManager or Application.OpenURL, and ScrollToBottom moves the child ScrollRect down
 * over several frames.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

public class OptionManager : MonoBehaviour
{
    public AdsManager adsManager;
    public MainUIAds mainUIAds;
    public ToastManager toastManager;
    public NavigationManager navigationManager;
    public Slider musicSlider;
    public Slider soundSlider;
    public AudioMixer audioMixer;
    public Text extraMoneyText;
    public MenuAudioManager menuAudioManager;
    public GameObject socialMediaPopUp;
    private AndroidManager androidManager;
    /// <summary>
    /// Never assigned.
    /// </summary>
    private iOsManager iOsManager;
    /// <summary>
    /// Amount subtracted from the normalized scroll position each frame. At 0.05, a scroll from the
    /// top (1) reaches the bottom in 20 frames.
    /// </summary>
    public float scrollToBottomSeed = 0.05f;
    /// <summary>
    /// Stays true after the first StartTutorial, so repeated taps while the scene loads do not
    /// start a second load.
    /// </summary>
    private bool tutorialEmpezado;

    private void Start()
    {
        tutorialEmpezado = false;
        androidManager = FindObjectOfType<AndroidManager>();
        extraMoneyText.text = "Extra money " + SEngine.Instance.CalcularDineroPorAnuncio() + "$";
        // Both volumes default to 0 when nothing has been stored.
        musicSlider.value = PlayerPrefs.GetFloat("musicVol", 0);
        soundSlider.value = PlayerPrefs.GetFloat("sfxVol", 0);
    }
    public void ScrollToBottom()
    {
        StartCoroutine(ScrollToBottomCourutine());
    }
    public void ShareApp()
    {
        androidManager.ShareApp();
    }
    public void RateApp()
    {
        androidManager.RateApp();
    }
    public void MoreGames()
    {
        androidManager.OpenGaltanixApps();
    }
    public void ExtraMoney()
    {
        // When no ad is available, the toast shows the remaining wait that mainUIAds reports.
        bool isExtraMoneyAvailable = mainUIAds.IsHangarExtraMoneyAvailable();
        if (isExtraMoneyAvailable)
        {
            AdsManager adsManager = FindObjectOfType<AdsManager>();
            adsManager.ShowExtraMoneyrdedAd();
        }
        else
        {
            toastManager.MostrarToast("You can watch the next money ad in " + mainUIAds.GetTimeRemainingForHangarAd());
        }
    }
    public void SocialMedia()
    {
        navigationManager.OpenSocialMedia();
    }
    public void Vibration(bool isOn)
    {
        // Stored as 1 for on and 0 for off.
        PlayerPrefs.SetInt("VibrationOption", isOn ? 1 : 0);
        PlayerPrefs.Save();
    }
    public void StartTutorial()
    {
        if (!tutorialEmpezado)
        {
            // The tutorial step and mode are saved before the async load starts, so they are
            // already written when the Game scene loads.
            PlayerPrefs.SetInt("PasoTutorialReal", 0);
            PlayerPrefs.SetInt("CurrentModeSelected", ModeController.MODO_TUTORIAL);

            PlayerPrefs.Save();
            SceneManager.LoadSceneAsync("Game");
            tutorialEmpezado = true;
        }
    }
    public void MusicVolume(float volume)
    {
        PlayerPrefs.SetFloat("musicVol", volume);
        PlayerPrefs.Save();
        menuAudioManager.PonerVolumenes();
    }
    public void SoundVolume(float volume)
    {
        PlayerPrefs.SetFloat("sfxVol", volume);
        PlayerPrefs.Save();
        menuAudioManager.PonerVolumenes();
    }
    /// <summary>
    /// Each of these methods opens one fixed social page through Application.OpenURL.
    /// </summary>
    public void OpenFaceebokURL()
    {
        Application.OpenURL("https://www.facebook.com/examplestudio/");
    }
    public void OpenInstagramURL()
    {
        Application.OpenURL("https://www.instagram.com/examplestudio/");
    }
    public void OpenTwitterURL()
    {
        Application.OpenURL("https://www.twitter.com/examplestudio");
    }
    public void OpenGooglePlusURL()
    {
        Application.OpenURL("https://plus.google.com/000000000000000000000");
    }

    public void OpenYoutubeURL()
    {
        Application.OpenURL("https://www.youtube.com/channel/EXAMPLE_CHANNEL_ID/featured?view_as=subscriber");
    }
    public void OpenReddit()
    {
        Application.OpenURL("https://www.reddit.com/user/examplestudio/comments/000000/upgrade_the_game_3/");
    }
    System.Collections.IEnumerator ScrollToBottomCourutine()
    {
        ScrollRect scrollRect = GetComponentInChildren<ScrollRect>();
        // Stops once the position reaches 0 or below; the last step can overshoot below 0.
        while (scrollRect.verticalNormalizedPosition > 0)
        {
            scrollRect.verticalNormalizedPosition = scrollRect.verticalNormalizedPosition - scrollToBottomSeed;
            yield return null;
        }
    }
}
