/*
 * Checks the upgrade tree screen and the daily upgrade point. The tests seed the PlayerPrefs keys
 * CloudOnce_UpgradeCloudN (bought level) and CloudOnce_UpgradeCloudSelectedN (chosen level) and
 * the point count, open the screen, and tap nodes or call popup actions through Run. They then
 * read the saved keys, the popup texts, the toasts and the skybox to see what a buy, a lock, a
 * level choice or a claim changed. Restyles such as the skybox take effect only when the popup is
 * left.
 */
using System;
using System.Linq;
using CloudOnce;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

public class UpgradeTests : MenuTest
{
    /// <summary>
    /// Sets the player's upgrade points before the menu starts, then opens the upgrades screen and
    /// waits 50 frames.
    /// </summary>
    static void OpenUpgrades(int points)
    {
        CloudVariables.UpgradePoints = points;
        StartMenu();
        Run("call NavigationManager.MainGoToUpgrades", "frames 50");
    }

    /// <summary>Taps the tree node of the upgrade with this name.</summary>
    static void Tap(string upgrade)
        => Object.FindObjectsOfType<UpgradeAdapter>().First(a => a.titleText.text == upgrade).UpgradeSeleccionado();

    [Fact] // "Main menu" (id 3) restyles the main menu, level 2 its sky
    public void PointBuysALevelThatRestylesOnLeavingThePopup()
    {
        OpenUpgrades(points: 1);
        Tap("Main menu");
        var popUp = Get<UpgradePopUp>();
        // With 1 point, one buy takes the level from 1 to 2 ("2/26") and the points from 1 to 0.
        // The sky stays Skybox1 until the popup is left.
        Run("call UpgradePopUp.Upgradear");

        Assert.Equal(0, PlayerPrefs.GetInt("CloudOnce_UpgradePoints", -1));
        Assert.Equal(2, PlayerPrefs.GetInt("CloudOnce_UpgradeCloud3", 0));
        Assert.Equal("2/26", popUp.currentLevelTxt.text);
        Assert.Equal("0 Points", TextOf("PointsText"));
        Assert.Equal("Skybox1", RenderSettings.skybox.name);

        Run("call UpgradePopUp.Back", "frames 1");
        Assert.False(Shown("UpgradePopUpUI"));
        Assert.Equal("Skybox2", RenderSettings.skybox.name);
        Assert.StartsWith("2/26", TextOf("Level"));
    }

    [Fact] // the upgrades screen's own restyle (id 21) swaps in the improved labels from level 5
    public void UpgradesScreenShowsTheImprovedLabelsFromLevelFive()
    {
        PlayerPrefs.SetInt("CloudOnce_UpgradeCloud21", 5);
        PlayerPrefs.SetInt("CloudOnce_UpgradeCloudSelected21", 5);
        OpenUpgrades(points: 0);

        Assert.False(Shown("ListLabel"));
        Assert.True(Shown("ListLabelPro"));
    }

    [Fact] // "Modes" (id 17) depends on "Main menu"
    public void LockedUpgradeOpensOnceItsDependencyIsBought()
    {
        OpenUpgrades(points: 1);
        Tap("Modes");
        Assert.False(Shown("UpgradePopUpUI"));
        Assert.StartsWith("This upgrade is locked", TextOf("ToastText"));

        // Buying Main menu and leaving the popup is enough to unlock Modes. The 15 frames come
        // before the next tap.
        Tap("Main menu");
        Run("call UpgradePopUp.Upgradear", "call UpgradePopUp.Back", "frames 15");
        Tap("Modes");
        Assert.Equal("Modes", Get<UpgradePopUp>().titleTxt.text);
    }

    [Fact]
    public void ChosenLevelStaysWithinTheBoughtLevels()
    {
        PlayerPrefs.SetInt("CloudOnce_UpgradeCloud3", 3);
        PlayerPrefs.SetInt("CloudOnce_UpgradeCloudSelected3", 3);
        OpenUpgrades(points: 0);
        Tap("Main menu");
        var popUp = Get<UpgradePopUp>();

        // Bought 3, selected 3, no points: the buy only shows the toast, and the level stays
        // "3/26". Mas stops at the bought 3. Three Menos go 3, 2, 1, 1, stopping at 1. Back then
        // saves the choice 1, so the sky is Skybox1.
        Run("call UpgradePopUp.Upgradear");
        Assert.StartsWith("You don't have upgrade points", TextOf("ToastText"));
        Assert.Equal("3/26", popUp.currentLevelTxt.text);
        Run("call UpgradePopUp.Mas");
        Assert.Equal("3", popUp.levelSelectedTxt.text);
        Run("call UpgradePopUp.Menos", "call UpgradePopUp.Menos", "call UpgradePopUp.Menos");
        Assert.Equal("1", popUp.levelSelectedTxt.text);

        Run("call UpgradePopUp.Back");
        Assert.Equal(1, PlayerPrefs.GetInt("CloudOnce_UpgradeCloudSelected3", 0));
        Assert.Equal("Skybox1", RenderSettings.skybox.name);
    }

    [Fact]
    public void TreesAreBrowsedRoundInBothDirections()
    {
        OpenUpgrades(points: 0);
        // Right from the first tree goes from UI to AUDIO, two more reach GRAPHICS, and Left from
        // there gives FX. The order is UI, AUDIO, FX, GRAPHICS.
        Run("call UpgradeMenu.Right");
        Assert.Equal("AUDIO", TextOf("ListLabel"));
        Assert.True(Shown("AUDIOList"));
        Assert.False(Shown("UIList"));
        Run("call UpgradeMenu.Right", "call UpgradeMenu.Right");
        Assert.Equal("GRAPHICS", TextOf("ListLabel"));
        Run("call UpgradeMenu.Left");
        Assert.Equal("FX", TextOf("ListLabel"));
        Assert.True(Shown("FXList"));
    }

    [Fact]
    public void DailyPointIsClaimedOncePerDay()
    {
        StartMenu();
        Assert.True(Shown("DailyUpgradePopUp"));
        // Claiming twice in a row still gives a single point, and a second menu start does not
        // offer the point again.
        Run("call DailyUpgradeManager.ClaimUpgrade", "call DailyUpgradeManager.ClaimUpgrade");
        Assert.Equal(1, PlayerPrefs.GetInt("CloudOnce_UpgradePoints", 0));
        Assert.False(Shown("DailyUpgradePopUp"));

        StartMenu();
        Assert.False(Shown("DailyUpgradePopUp"));
    }

    [Theory] // the claim saves its time plus a day; the point comes back at that day's midnight
    [InlineData(4, true)]
    [InlineData(2, false)] // not before the menu tour
    public void DailyPointIsOfferedAgainFromMidnight(int tutorialEcho, bool offered)
    {
        // The stored time is today at 23:59, the claim's time plus a day, so its midnight has
        // already passed and the point is due. It is offered only at tutorial step 4, not at 2.
        PlayerPrefs.SetString("DailyUpgrade", DateTime.Today.AddHours(23).AddMinutes(59).ToString()); // claimed yesterday, 23:59
        StartMenu(tutorialEcho);
        Assert.Equal(offered, Shown("DailyUpgradePopUp"));
    }
}
