/*
 * Controls the hangar extra-money and extra-upgrade-point ad buttons using the next-allowed times
 * that AdsManager stores in PlayerPrefs after a reward. It also labels the money button with the
 * amount SEngine would pay.
 */
using System;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

public class MainUIAds : MonoBehaviour {
    public GameObject hangarExtraMoneyAd;
    public GameObject upgradeExtraPointAd;
    public Text adDineroHangarExtraText;
    void Start()
    {
        CalcularYPonerTextos();
    }

    /// <summary>
    /// Shown only when both requested and available. Passing false always hides it, which is how
    /// AdsManager hides it after a reward.
    /// </summary>
    public void ShowHangarExtraMoneyAdHolder(bool show)
    {
        if (IsHangarExtraMoneyAvailable() && show)
        {
            hangarExtraMoneyAd.SetActive(true);
        }
        else
        {
            hangarExtraMoneyAd.SetActive(false);
        }
    }
    public void ShowUpgradeExtraPointAdHolder(bool show)
    {
        if (IsUpgradeExtraPointAvailable()&& show)
        {
            upgradeExtraPointAd.SetActive(true);
        }
        else
        {
            upgradeExtraPointAd.SetActive(false);
        }
    }

    void CalcularYPonerTextos()
    {
        int cantidad= SEngine.Instance.CalcularDineroPorAnuncio();
        // For example, an amount of 500 shows "EXTRA MONEY 500$".
        adDineroHangarExtraText.text = "EXTRA MONEY " + cantidad+"$";
    }
    public string GetTimeRemainingForHangarAd()
    {
        string stringTime;
       
        string dateString = PlayerPrefs.GetString("ExtraMoneyHangarDate", string.Empty);
        DateTime dateTime;
        // A missing or unparsable date leaves DateTime.MinValue.
        DateTime.TryParse(dateString, out dateTime);
        TimeSpan timeSpan = dateTime - DateTime.Now;
        // TotalHours is truncated, so the hours field can exceed 24; 1 h 5 min 3 s left prints
        // 01:05:03. Once the stored time has passed, the parts turn negative.
        stringTime = string.Format("{0:00}:{1:00}:{2:00}", (int)timeSpan.TotalHours, timeSpan.Minutes, timeSpan.Seconds);
        return stringTime;
    }
    public bool IsHangarExtraMoneyAvailable()
    {
        bool isAvailable= true;
       
        string dateString= PlayerPrefs.GetString("ExtraMoneyHangarDate", string.Empty);
        DateTime dateTime;
        // A missing or unparsable date gives DateTime.MinValue, which is always in the past, so
        // the ad counts as available.
        DateTime.TryParse(dateString, out dateTime);
        DateTime now= DateTime.Now;
        if (now < dateTime)
        {
            isAvailable = false;
        }
        return isAvailable;
    }
    bool IsUpgradeExtraPointAvailable()
    {
        bool isAvailable = true;

        string dateString = PlayerPrefs.GetString("UpgrdeExtraPointDate", string.Empty);
        DateTime dateTime;
        DateTime.TryParse(dateString, out dateTime);
        DateTime now = DateTime.Now;
        if (now < dateTime)
        {
            isAvailable = false;
        }
        return isAvailable;
    }
}
