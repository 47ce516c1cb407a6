/*
 * Wraps the Unity Ads calls. Rewarded placements start through one guarded method, and a single
 * result callback either grants the extra-upgrade or extra-money reward itself or leaves the
 * outcome to listeners of OnAdFinishedOk. OnAdKo reports ads that are not ready, skipped or
 * failed. A counter kept in PlayerPrefs makes every vecesAMostrarAnuncio-th CheckShowAd call show
 * an unrewarded ad, and any finished ad resets it. After a granted reward, the next allowed time
 * is stored in PlayerPrefs, where MainUIAds reads it to show or hide the ad buttons.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class AdsManager : MonoBehaviour
{

    public enum AdType { revive, extraUpgrade, extraMoney, doubleReward,notRewared}
    public GeneralPopUp generalPopUp;

    public MainUIAds mainUIAds;
    public ToastManager toastManager;
    public AdType adType;
    public bool esRewarded;
    /// <summary>
    /// True from the moment Show is called until HandleShowResult runs. While it is true,
    /// ShowRewardedVideo does nothing and raises no event, so it never starts a second placement on
    /// top of a running one.
    /// </summary>
    bool adAssigned = false;
    /// <summary>
    /// Remembered when an ad starts, because the result callback receives only a ShowResult and
    /// needs this value to pick the reward.
    /// </summary>
    AdType lastAdUsed ;

    public event Action OnAdFinishedOk;
    public event Action OnAdKo;

    /// <summary>
    /// Threshold for CheckShowAd. With the default 10, the tenth call since the last finished ad
    /// shows an ad, and every call after that tries again until one finishes.
    /// </summary>
    public int vecesAMostrarAnuncio=10;

    string gameId = "YOUR_UNITY_ADS_GAME_ID";

    private void Awake()
    {
        Advertisement.Initialize(gameId);
      
    }

 

    #region AdFuncionality
    public void CheckShowAd()
    {
        // The count lives in PlayerPrefs, so it survives restarts. It returns to 0 only in
        // HandleShowResult on ShowResult.Finished.
        int veces = PlayerPrefs.GetInt("VecesNotRewareded", 0) + 1;
        PlayerPrefs.SetInt("VecesNotRewareded", veces);
        PlayerPrefs.Save();
        if (veces >= vecesAMostrarAnuncio)
        {
            ShowRewardedVideo(AdType.notRewared);
        }
    }

    public void ShowExtraUpgradeRewardedAd()
    {
        ShowRewardedVideo(AdType.extraUpgrade);
    }
    public void ShowExtraMoneyrdedAd()
    {
        ShowRewardedVideo(AdType.extraMoney);
    }
    public void ShowReviveAd()
    {
        ShowRewardedVideo(AdType.revive);
    }
    public void ShowDoubleRewardAd()
    {
        ShowRewardedVideo(AdType.doubleReward);
    }

    /// <summary>
    /// Shows the default placement directly, without checking or setting adAssigned, once the
    /// "rewardedVideo" placement reports ready. If that placement is not ready, nothing happens and
    /// no event is raised.
    /// </summary>
    public bool ShowNotRewarededAd()
    {
        esRewarded = false;
        bool adFinished = false;
       

        ShowOptions options = new ShowOptions();
        options.resultCallback = HandleShowResult;

        if (Advertisement.IsReady("rewardedVideo"))
        {
            // HandleShowResult switches on lastAdUsed, so an earlier reward is not granted again.
            adType = lastAdUsed = AdType.notRewared;
            Advertisement.Show( options);
        }
        return adFinished;
    }

    // Implement a function for showing a rewarded video ad:
    [ContextMenu("Prueba Anuncio")]
    public void ShowRewardedVideo(AdType tipo)
    {
        if (!adAssigned)
        {

            // Every placement shares HandleShowResult as its callback; the placement id only
            // decides which video the service serves.
            ShowOptions options = new ShowOptions();
            options.resultCallback = HandleShowResult;
            string placementId=string.Empty;
            switch (tipo)
            {
                case AdType.extraMoney:
                    placementId = "extraMoney";
                    break;
                case AdType.extraUpgrade:
                    placementId = "extraUpgrade";
                    break;
                case AdType.revive:
                    placementId = "revive";
                    break;
                case AdType.doubleReward:
                    placementId = "doubleReward";
                    break;
                case AdType.notRewared:
                    placementId = "video";
                    break;
                // Reached only for values outside the five named AdType members, such as an int
                // cast to AdType.
                default:
                    placementId = "rewardedVideo";
                    break;
            }
            if (Advertisement.IsReady(placementId))
            {
                // Set before Show so that repeated button presses during the ad are ignored;
                // HandleShowResult clears it.
                adAssigned = true;
                lastAdUsed = tipo;
                Advertisement.Show(placementId, options);
            }
            else
            {
                // When the placement is not ready, adAssigned stays false so the player can retry
                // at once. Listeners such as GameAds get OnAdKo so they can drop their one-shot
                // subscriptions.
                if(OnAdKo!=null)
                    OnAdKo();
                if(toastManager!=null)
                    toastManager.MostrarToast("The ad is not ready, make sure you have internet and try again in a minute");

            }
        }


    }

    void HandleShowResult(ShowResult result)
    {
        // Cleared first, on every result, so a skipped or failed ad does not block later ones.
        adAssigned = false;
         
        if (result == ShowResult.Finished)
        {
            
            // Only extraUpgrade and extraMoney are rewarded here. Revive, doubleReward and
            // notRewared rely on OnAdFinishedOk listeners for whatever follows.
            switch (lastAdUsed)
            {
                case AdType.extraUpgrade:
                    AfterExtraUpgradePointAd();
                    break;
                case AdType.extraMoney:
                    AfterExtraMoneyAd();
                    break;
                case AdType.revive:break;
                case AdType.notRewared:break;
                default:
                    break;
            }
           
            // Any finished ad, rewarded or not, restarts the CheckShowAd count.
            PlayerPrefs.SetInt("VecesNotRewareded", 0);
            PlayerPrefs.Save();
            // Raised only after the built-in reward above has run.
            if(OnAdFinishedOk!=null)
                OnAdFinishedOk();
        }
        else if (result == ShowResult.Skipped)
        {
            if(toastManager!=null)
                toastManager.MostrarToast("You Skipped the ad");
            if(OnAdKo!=null)
                OnAdKo();

        }
        else if (result == ShowResult.Failed)
        {
            if(OnAdKo!=null)
                OnAdKo();
            if(toastManager!=null)
                toastManager.MostrarToast("The ad failed to be shown, please try again later");
        }
    }

    void AfterExtraUpgradePointAd()
    {
        SEngine.Instance.DarPuntoUpgrade();
        CloudOnce.Cloud.Storage.Save();
        generalPopUp.MostrarPopUp("Upgrade received!", "Thank you very much for support this game, there is an upgrade as a reward!", "Claim reward");
		// FindObjectOfType has no null check here, so a NavigationManager must exist in the scene
		// when this reward is granted.
		FindObjectOfType<NavigationManager>().OpenGeneralPopUpAds();
        UpgradeMenu upgradeMenu= FindObjectOfType<UpgradeMenu>();
        if (upgradeMenu != null)
        {
            upgradeMenu.ActualizarPuntos();
        }
        string datetimeNextAd;
        DateTime nextAdDateTime= DateTime.Now;
        // The value is stored as DateTime.ToString in the current culture, and MainUIAds parses it
        // back with DateTime.TryParse, so both must run under the same culture. An ad finished at
        // 14:00 makes the button available again from 22:00.
        nextAdDateTime=nextAdDateTime.AddHours(8);
        datetimeNextAd = nextAdDateTime.ToString();

        PlayerPrefs.SetString("UpgrdeExtraPointDate", datetimeNextAd);
        PlayerPrefs.Save();

       
        if (mainUIAds != null)
            mainUIAds.ShowUpgradeExtraPointAdHolder(false);
        if (toastManager != null)
            toastManager.MostrarToast("You will be able to watch an ad for another upgrade point in 8 hours");
    }
    void AfterExtraMoneyAd()
    {
        SEngine.Instance.AumentarDineroPorAnuncio();
        generalPopUp.MostrarPopUp("Money received!", "Thank you very much for support this game, there is your reward!", "Claim reward");

        FindObjectOfType<NavigationManager>().OpenGeneralPopUpAds();
        

        // The hangar money display is refreshed only when a HangarShipsManager is present in the
        // scene.
        HangarShipsManager hangarShipsManager = FindObjectOfType<HangarShipsManager>();
        if (hangarShipsManager != null)
        {
            hangarShipsManager.ActualizarDinero();
        }
        string datetimeNextAd;
        DateTime nextAdDateTime = DateTime.Now;
        // Same scheme as the upgrade point but with a 2 hour wait. The time is stored under
        // "ExtraMoneyHangarDate", which MainUIAds.IsHangarExtraMoneyAvailable and
        // GetTimeRemainingForHangarAd read.
        nextAdDateTime = nextAdDateTime.AddHours(2);
        datetimeNextAd = nextAdDateTime.ToString();

        PlayerPrefs.SetString("ExtraMoneyHangarDate", datetimeNextAd);
        PlayerPrefs.Save();

        if (mainUIAds != null)
            mainUIAds.ShowHangarExtraMoneyAdHolder(false);
        if (toastManager != null)
            toastManager.MostrarToast("You will be able to watch an ad for extra money in 2 hours");
    }
    #endregion


}
