/*
 * Offers one free upgrade point a day once the tutorial counter reaches 3, showing a pop-up whose
 * claim grants the point and stores when the next one becomes available.
 */
using UnityEngine;

public class DailyUpgradeManager : MonoBehaviour
{
    public GameObject dailyUpgradePopUp;
    public MenuManager menuManager;
    /// <summary>
    /// Stops a second claim through this instance, even if the pop-up is shown again.
    /// </summary>
    private bool claimed;

    #region Init

    private void Start()
    {
        int tutorialEcho = PlayerPrefs.GetInt("tutorialEcho", 0);
        if (tutorialEcho >= 3)
        {
            CheckForDailyUpgrade();
        }
    }

    #endregion

    #region CoreLogic

    public void ClaimUpgrade()
    {
        if (!claimed)
        {
            claimed = true;
            dailyUpgradePopUp.SetActive(false);
            SEngine.Instance.DarPuntoUpgrade();
            menuManager.ActualizarDatos();
            SaveDailyUpgrade();
        }
    }

    private void SaveDailyUpgrade()
    {
        string dataForSave;
        System.DateTime dateTime = System.DateTime.Now;
        dateTime = dateTime.AddDays(1);
        // Stored as now plus one day in the device's current date format, which
        // CheckForDailyUpgrade parses back.
        dataForSave = dateTime.ToString();
        PlayerPrefs.SetString("DailyUpgrade", dataForSave);
        PlayerPrefs.Save();
    }

    private void CheckForDailyUpgrade()
    {
        string dailyUpgradeString = PlayerPrefs.GetString("DailyUpgrade", string.Empty);
        System.DateTime dailyUpgradeTime;
        System.DateTime.TryParse(dailyUpgradeString, out dailyUpgradeTime);
        System.DateTime currentTime = System.DateTime.Now;
        // Comparing with the date part means a claim at 23:00 unlocks at midnight, an hour later,
        // not a full day later; an absent or unparsable value leaves DateTime.MinValue, so the
        // pop-up shows.
        if (currentTime >= dailyUpgradeTime.Date)
        {
            ShowDailyUpgradePopUp();
        }
    }

    private void ShowDailyUpgradePopUp()
    {
        dailyUpgradePopUp.SetActive(true);
    }

    #endregion
}
