/*
 * Walks through the splash, main menu, car selection and level selection scenes, and checks each
 * scene change by finding that scene's root object. It also checks the preferences written on
 * first start and on purchases, and the lines that ads and link buttons print into Scenes.Printed.
 * A level key that reads true means the level is locked.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void SplashOpensTheMainMenuWhenOneSecondIsLeft()
    {
        Scenes.Fresh("SplashScreen");
        // The switch to the main menu is expected after 1.8 s and by 2.1 s.
        Game.Wait(1.8f);
        Assert.NotNull(GameObject.Find("SplashScreen"));
        Game.Wait(0.3f);
        Assert.NotNull(GameObject.Find("MainMenu"));
    }

    [Fact]
    public void FirstStartLocksLevelsAndALaterStartKeepsUnlocks()
    {
        Scenes.Fresh("SplashScreen");
        // A first start writes levels 2 to 10 as locked, turns sound on and sets the first-time
        // flag.
        for (int level = 2; level <= 10; level++)
        {
            Assert.True(PlayerPrefsXY.GetBool("level" + level));
        }
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.True(PlayerPrefsXY.GetBool("isFirstTime"));
        PlayerPrefsXY.SetBool("level4", false);
        // Loading the splash again must not rewrite the keys: level4, unlocked by hand, stays
        // false and level5 stays locked.
        Game.Load("SplashScreen");
        Assert.False(PlayerPrefsXY.GetBool("level4"));
        Assert.True(PlayerPrefsXY.GetBool("level5"));
    }

    [Fact]
    public void MainMenuShowsAdsAndItsButtonsWork()
    {
        bool quit = false;
        // Quitting is detected through the quitting event, so the test process keeps running.
        Application.quitting += () => quit = true;
        Scenes.Fresh("MainMenu");
        Assert.Contains("AdMob banner shown", Scenes.Printed.ToString());
        Assert.Contains("Unity ad shown", Scenes.Printed.ToString());
        Game.Command("press More Fun");
        Game.Command("press Rate Us");
        Game.Command("press Privacy Policy");
        // Each link button prints an Open line with its address instead of leaving the app.
        Assert.Contains("Open https://play.google.com/store/apps/developer?id=Example+Games", Scenes.Printed.ToString());
        Assert.Contains("Open https://play.google.com/store/apps/details?id=com.example.taxisim", Scenes.Printed.ToString());
        Assert.Contains("Open https://games.example/privacy-policy", Scenes.Printed.ToString());
        Game.Command("press Quit");
        Assert.True(quit);
        Game.Command("press Play");
        Assert.NotNull(GameObject.Find("PlayerSelection"));
    }

    [Fact]
    public void CarsAreBrowsedBoughtAndChosen()
    {
        Scenes.Fresh("PlayerSelection");
        // The first car is free but starts unowned. Play stays disabled until it is bought, and
        // there is no Previous button.
        Assert.Equal("City taxi, free to own", Scenes.Get<Text>("Info").text);
        Assert.False(Scenes.Get<Button>("Play").interactable);
        Assert.Null(GameObject.Find("Previous"));
        Game.Command("press Buy");
        // Ownership is stored under the key produced by the car GameObject's string form.
        Assert.Equal(1, PlayerPrefs.GetInt("Taxi 1 (UnityEngine.GameObject)"));
        Assert.True(Scenes.Get<Button>("Play").interactable);
        Assert.Null(GameObject.Find("Buy"));

        Game.Command("press Next");
        Assert.Equal(0.75f, Scenes.Get<Image>("Speed").fillAmount);
        // With no coins, buying the second car fails and Buy remains.
        Game.Command("press Buy");
        Assert.NotNull(GameObject.Find("Buy"));
        PlayerPrefs.SetInt("TotalCoins", 1000);
        // The coin label picks up the new total on the next frame.
        Game.Wait(Game.FrameLength);
        Assert.Equal("1000", Scenes.Get<Text>("Coins").text);
        Game.Command("press Buy");
        // 1000 minus 700 left shows the second car costs 300.
        Assert.Equal(700, PlayerPrefs.GetInt("TotalCoins"));
        Assert.Equal(1, PlayerPrefs.GetInt("Taxi 2 (UnityEngine.GameObject)"));
        Game.Command("press Next");
        // The third car is the last, so Next is gone.
        Assert.Null(GameObject.Find("Next"));
        Assert.Equal(0.9f, Scenes.Get<Image>("Speed").fillAmount);

        Game.Command("press Previous");
        Game.Command("press Play");
        Assert.Equal(2, GameManager.Instance.selected_Player);
        Assert.NotNull(GameObject.Find("LevelSelection"));
        Game.Load("PlayerSelection");
        Game.Command("press Back");
        Assert.NotNull(GameObject.Find("MainMenu"));
    }

    [Fact]
    public void OnlyUnlockedLevelsOpen()
    {
        Scenes.Fresh("LevelSelection");
        Assert.True(Scenes.Get<Button>("Level 1").interactable);
        for (int level = 2; level <= 10; level++)
        {
            Assert.False(Scenes.Get<Button>("Level " + level).interactable);
        }
        Game.Command("press Back");
        Assert.NotNull(GameObject.Find("PlayerSelection"));

        PlayerPrefsXY.SetBool("level3", false);
        Game.Load("LevelSelection");
        Assert.True(Scenes.Get<Button>("Level 3").interactable);
        Game.Command("press Level 3");
        Assert.Equal(3, GameManager.Instance.selected_Level);
        Assert.NotNull(GameObject.Find("GameController"));
    }

    [Fact]
    public void AdsAlternateAndTheInterstitialIsLoadedAgain()
    {
        Scenes.Fresh("SplashScreen");
        for (int i = 0; i < 4; i++)
        {
            // Calls alternate between a Unity ad and an AdMob interstitial. Four calls print the
            // pair twice, and the repeated AdMob showing means the interstitial was loaded again.
            Mediation.instance.ShowAd();
        }
        Mediation.instance.ShowUnityRewarded();
        string ad = "Unity ad shown" + Environment.NewLine + "AdMob interstitial shown: admob-interstitial" + Environment.NewLine;
        // EndsWith ignores anything printed while the splash loaded.
        Assert.EndsWith(ad + ad + "Unity ad shown: rewardedVideo" + Environment.NewLine + "Ad Finished. Rewarding player..." + Environment.NewLine, Scenes.Printed.ToString());
    }
}
