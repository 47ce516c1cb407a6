/*
 * Checks the options screen, rewarded ads and sign-in from the menu of a player past the tutorial.
 * Option changes are read from the menu's audio mixer and from PlayerPrefs, then again after a
 * second StartMenu. Ad outcomes are set through Advertisement.NextResult and SetReady before each
 * call, and reward cooldowns are read from toasts and saved dates. Sign-in is read from
 * Cloud.IsSignedIn, with SignOut standing for quitting, so each test shows what a later start
 * repeats from the save.
 */
using System;
using System.IO;
using CloudOnce;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>Options, rewarded ads and sign-in.</summary>
public class MenuServicesTests : MenuTest
{
    /// <summary>
    /// Starts the menu and then the options transition; 50 frames let the transition finish.
    /// </summary>
    static void OpenOptions()
    {
        StartMenu();
        Run("call NavigationManager.MainGoToOptions", "frames 50");
    }

    [Fact] // -20 dB and below mutes
    public void VolumesAndVibrationAreSavedAndAppliedOnTheNextStart()
    {
        OpenOptions();
        // -25 is below -20, so the music goes to -80 (muted); -5 is kept as it is.
        Run("call OptionManager.MusicVolume -25", "call OptionManager.SoundVolume -5", "call OptionManager.Vibration false");
        var mixer = Get<MenuAudioManager>().audioMixer;
        Assert.Equal(-80f, mixer.parameters["musicVol"]);
        Assert.Equal(-5f, mixer.parameters["sfxVol"]);
        Assert.Equal(0, PlayerPrefs.GetInt("VibrationOption", 1));

        // A new StartMenu reloads the scene, so these mixer values come from the save.
        StartMenu();
        mixer = Get<MenuAudioManager>().audioMixer;
        Assert.Equal(-80f, mixer.parameters["musicVol"]);
        Assert.Equal(-5f, mixer.parameters["sfxVol"]);
    }

    [Fact]
    public void OptionsShowThePolicyOpenTheLinksAndReplayTheTutorial()
    {
        OpenOptions();
        Run("call NavigationManager.OpenPrivacyPolicy");
        Assert.True(Shown("DialogGDPR"));
        Run("key escape");
        Assert.False(Shown("DialogGDPR"));
        Assert.True(Shown("OptionsUI"));

        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        Run("call OptionManager.ShareApp", "call OptionManager.RateApp", "call OptionManager.MoreGames");
        Console.SetOut(console);
        Assert.Equal(3, output.ToString().Split("[OpenURL] https://").Length - 1);

        // Replaying the tutorial sets mode 0 and step 0 and loads the Game scene.
        Run("call OptionManager.StartTutorial", "frames 1");
        Assert.Equal(0, PlayerPrefs.GetInt("CurrentModeSelected", -99));
        Assert.Equal(0, PlayerPrefs.GetInt("PasoTutorialReal", -99));
        Assert.Equal("Game", StandIn.ActiveScene);
    }

    [Fact] // 300$ + 20$ an area + 20$ a completed story level
    public void HangarMoneyAdPaysThenWaitsTwoHours()
    {
        OpenHangar();
        Run("frames 30");
        Assert.True(Shown("ExtraMoneyAd"));
        // 320 = 300 plus one area's 20$, with no story level completed.
        Assert.Equal("EXTRA MONEY 320$", TextOf("ExtraMoneyText"));

        // Five frames let the reward popup open before it is pressed.
        Run("call AdsManager.ShowExtraMoneyrdedAd", "frames 5");
        Assert.Equal(320, PlayerPrefs.GetInt("CloudOnce_Dinero", 0));
        Assert.Equal("320$", TextOf("MoneyText"));
        Assert.False(Shown("ExtraMoneyAd"));
        var popUp = Get<GeneralPopUp>();
        Assert.Equal("Money received!", popUp.title.text);
        Press(popUp.okButton);
        Assert.False(Shown("GeneralPopUp"));

        // Escape returns to the main menu, then the Options extra-money button is refused with the
        // remaining wait, just under two hours.
        Run("frames 15", "key escape", "frames 50", "call NavigationManager.MainGoToOptions", "frames 50", "call OptionManager.ExtraMoney");
        Assert.StartsWith("You can watch the next money ad in 01:59:", TextOf("ToastText"));
        Assert.Equal(320, CloudVariables.Dinero);

        Run("call AdsManager.ShowNotRewarededAd"); // a later plain ad pays nothing
        Assert.Equal(320, CloudVariables.Dinero);
    }

    [Theory] // an ad that does not finish pays nothing and leaves the next one free to be shown
    [InlineData(ShowResult.Skipped, "You Skipped the ad")]
    [InlineData(ShowResult.Failed, "The ad failed to be shown, please try again later")]
    [InlineData(null, "The ad is not ready, make sure you have internet and try again in a minute")]
    public void UnfinishedMoneyAdPaysNothing(ShowResult? result, string toast)
    {
        StartMenu();
        Advertisement.NextResult = result;
        Advertisement.SetReady("extraMoney", result != null);
        Run("call AdsManager.ShowExtraMoneyrdedAd");
        Assert.Equal(toast, TextOf("ToastText"));
        Assert.Equal(0, CloudVariables.Dinero);

        // The second try pays the full 320, so the unfinished ad started no wait.
        Advertisement.SetReady("extraMoney", true);
        Run("call AdsManager.ShowExtraMoneyrdedAd");
        Assert.Equal(320, CloudVariables.Dinero);
    }

    [Fact]
    public void UpgradePointAdGivesAPointThenWaitsEightHours()
    {
        StartMenu();
        Run("call NavigationManager.MainGoToUpgrades", "frames 50");
        Assert.True(Shown("ExtraPointAd"));

        Run("call AdsManager.ShowExtraUpgradeRewardedAd");
        Assert.Equal(1, PlayerPrefs.GetInt("CloudOnce_UpgradePoints", 0));
        Assert.Equal("1 Points", TextOf("PointsText"));
        Assert.Equal("Upgrade received!", Get<GeneralPopUp>().title.text);
        Assert.False(Shown("ExtraPointAd"));
        // The saved next-allowed time lies 8 hours ahead, with a minute's slack for the test's own
        // run time.
        var next = DateTime.Parse(PlayerPrefs.GetString("UpgrdeExtraPointDate", "")) - DateTime.Now;
        Assert.InRange(next.TotalMinutes, 8 * 60 - 1, 8 * 60);
    }

    [Fact] // On a menu come back to (the one left must not answer the cloud)
    public void SignInRefreshesTheMenuAndIsRepeatedOnTheNextStart()
    {
        // Two starts leave a first menu behind, which must not react to the sign-in.
        StartMenu();
        StartMenu();
        Assert.False(Cloud.IsSignedIn);
        // Money is set before signing in so that the refreshed menu shows 777$.
        CloudVariables.Dinero = 777;
        Run("call AndroidManager.SignInGooglePlayServices");
        Assert.True(Cloud.IsSignedIn);
        // A successful sign-in saves the counter as 1, and the next start then signs in on its
        // own.
        Assert.Equal(1, PlayerPrefs.GetInt("VecesIntentoLoggInGPlay", 0));
        Assert.Equal("777$", TextOf("MoneyText"));

        SignOut();
        StartMenu();
        Assert.True(Cloud.IsSignedIn);
    }

    [Fact]
    public void FailedSignInStopsTheAutomaticOne()
    {
        // The counter starts at 1 and the failed sign-in resets it to 0, so the next start does
        // not try.
        PlayerPrefs.SetInt("VecesIntentoLoggInGPlay", 1);
        Cloud.SignInFails = true;
        StartMenu();
        Run("call AndroidManager.SignInGooglePlayServices");
        Assert.False(Cloud.IsSignedIn);
        Assert.Equal(0, PlayerPrefs.GetInt("VecesIntentoLoggInGPlay", 1));

        Cloud.SignInFails = false;
        StartMenu();
        Assert.False(Cloud.IsSignedIn);
    }
}
