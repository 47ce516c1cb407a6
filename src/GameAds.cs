/*
 * Offers the player a double reward after an ad, limited to five per calendar day. The remaining
 * count and the day it belongs to are kept in PlayerPrefs, and reading the count resets it to five
 * whenever the stored day differs from today. ShowDoubleRewardAd subscribes one-shot handlers to
 * AdsManager's events before starting the ad. A finished ad spends one use, turns on double reward
 * in the game and score controllers, and hides the button.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;

public class GameAds : MonoBehaviour
{
    public GeneralPopUp generalPopUp;

    public GameObject doubleRewardAd;
    public GameController gameController;
    public ScoreController scoreController;
    public AdsManager adsManager;

    void OnEnable()
    {
        ShowDoubleRewardAdHolder(true);
    }

    #region Double Reward
    public void ShowDoubleRewardAd()
    {
        // Both handlers are added before the ad starts, because AdsManager raises OnAdKo inline
        // when the placement is not ready. Each handler removes both, so a result is handled once.
        adsManager.OnAdFinishedOk+=OnDoubleRewardOk;
        adsManager.OnAdKo+=OnDoubleRewardKo;
        adsManager.ShowDoubleRewardAd();
    }

    public void OnDoubleRewardOk()
    {
        adsManager.OnAdFinishedOk-=OnDoubleRewardOk;
        adsManager.OnAdKo-=OnDoubleRewardKo;

        AfterDoubleRewardAd();

    }
    public void OnDoubleRewardKo()
    {
        adsManager.OnAdFinishedOk-=OnDoubleRewardOk;
        adsManager.OnAdKo-=OnDoubleRewardKo;
    }
    void AfterDoubleRewardAd()
    {
        int vecesDoubleReward = GetDoubleRewardRemainingTimes();
        // Despite the key name, the stored value is the number of uses left: 5 becomes 4 after the
        // first reward of the day.
        vecesDoubleReward--;
        PlayerPrefs.SetInt("TimesWatchedDoubleRewardToday", vecesDoubleReward);
        PlayerPrefs.Save();

        gameController.ActivateDoubleReward();
        scoreController.ActivateDoubleReward();
        generalPopUp.MostrarPopUp("Double reward received!", "You can get double reward " + vecesDoubleReward + " times for today. \n Thank you very much for support this game, you earned double gold and double upgrade material!", "Claim reward");

        string lastDayStr = PlayerPrefs.GetString("LastDayDoubleRewardChecked", "1/1/1970");
        if (lastDayStr == string.Empty)
        {

        }
        else
        {
            DateTime lastDay;
            DateTime.TryParse(lastDayStr, out lastDay);
        }
      
        CloudOnce.Cloud.Storage.Save();


        ShowDoubleRewardAdHolder(false);
    }

    public void ShowDoubleRewardAdHolder(bool show)
    {
        if (IsDoubleRewardAvailable() && show)
        {
            doubleRewardAd.SetActive(true);
        }
        else
        {
            doubleRewardAd.SetActive(false);
        }
    }

    private bool IsDoubleRewardAvailable()
    {
        // Reading the count may also reset it for a new day, so this check can write PlayerPrefs.
        bool isAvailable = true;

        int vecesDoubleReward = GetDoubleRewardRemainingTimes();
        if (vecesDoubleReward <= 0)
        {
            isAvailable = false;
        }


        return isAvailable;


    }

    private int GetDoubleRewardRemainingTimes()
    {
        int vecesDoubleReward = 5;

        //We get the date
        string lastDayStr = PlayerPrefs.GetString("DoubleRewardLastDay", string.Empty);
        DateTime lastDay;
        // An empty or unparsable value leaves lastDay at DateTime.MinValue, whose date never
        // equals today, so a first run starts with five uses.
        DateTime.TryParse(lastDayStr, out lastDay);
        //We get the current date time
        DateTime dateTimeNow=DateTime.Now;
        //Diferent day=new day
        if (dateTimeNow.Date != lastDay.Date)
        {
            vecesDoubleReward = 5;
            PlayerPrefs.SetInt("TimesWatchedDoubleRewardToday", 5);
            // Stored as a short date string in the current culture, which TryParse above reads
            // back under that same culture.
            PlayerPrefs.SetString("DoubleRewardLastDay", dateTimeNow.ToShortDateString());
            PlayerPrefs.Save();
        }
        //Mirar las veces que lo ha visto
        else
        {
            vecesDoubleReward = PlayerPrefs.GetInt("TimesWatchedDoubleRewardToday", 5);
        }
        return vecesDoubleReward;
    }
    #endregion

}
