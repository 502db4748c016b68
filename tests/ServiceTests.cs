// Scene changes, ads, cross-promotion, analytics, Play Games and sound.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class ServiceTests
{
    /// <summary>
    /// Loader builds a minimal loader by hand: a fader with Image and FadeImage, a child LoadText,
    /// and a SceneLoader. The SceneLoader's fadeImage and previousScene fields are set through
    /// Host.Set.
    /// </summary>
    static SceneLoader Loader(string previousScene)
    {
        SceneLoader loader = null;
        Host.Build(() =>
        {
            var fader = new GameObject("Fader");
            fader.AddComponent<Image>();
            new GameObject("LoadText").AddComponent<Text>().transform.SetParent(fader.transform);
            loader = Host.Set(new GameObject("Loader").AddComponent<SceneLoader>(), "fadeImage", fader.AddComponent<FadeImage>());
            Host.Set(loader, "previousScene", previousScene);
        });
        return loader;
    }

    /// <summary>
    /// Steps frames, at most 400, while the active scene is unchanged. It returns the LoadText read
    /// just before the last frame, which is the final progress shown before the switch.
    /// </summary>
    static string RunUntilSceneChanges()
    {
        string scene = Play.Scene, text = null;
        for (int i = 0; i < 400 && Play.Scene == scene; i++)
        {
            text = Play.Get<Text>("LoadText").text;
            Host.Frame();
        }
        return text;
    }

    [Fact]
    public void SceneLoaderFadesInThenActivatesOneLoadAtATime()
    {
        Play.Start();
        SceneManager.LoadScene("Level0");
        Host.Frame();
        var loader = Loader("SplashScene");
        var fader = Play.Find("Fader");
        var fade = fader.GetComponent<FadeImage>();
        // The fader starts fully opaque and must be off after 0.5 s.
        Assert.Equal(1, fader.GetComponent<Image>().color.a);
        Play.Do("wait 0.5");
        Assert.False(fader.activeSelf);
        // Two loads requested back to back: two frames later the text reads 30%, and the last text
        // before the switch reads 90%. The run then ends faded on the splash with Level0 saved as
        // the previous scene.
        loader.LoadSplashScene();
        loader.LoadPreviousScene();
        Host.Frame();
        Host.Frame();
        Assert.Equal("30%", Play.Get<Text>("LoadText").text);
        Assert.Equal("90%", RunUntilSceneChanges());
        Assert.True(fade.IsFaded());
        Assert.Equal("SplashScene", Play.Scene);
        Assert.Equal("Level0", PlayerPrefsData.GetPreviousScene());
    }

    [Fact]
    public void OnTheSplashTheLoadWaitsForAnInterstitialOrSixSeconds()
    {
        Play.Start();
        // On the splash, after 3.5 s with an interstitial loaded, the load shows the long-wait
        // hint at 90%. It also shows one interstitial, then enters Level1 and saves SplashScene as
        // the previous scene.
        var loader = Loader("SplashScene");
        Play.Do("wait 3.5");
        PlayerPrefsData.SavePreviousScene("Level1");
        int ads = Play.Count("interstitial bus_");
        loader.LoadPreviousScene();
        Assert.StartsWith("90%\nIf it takes too long", RunUntilSceneChanges());
        Assert.Equal(ads + 1, Play.Count("interstitial bus_"));
        Assert.Equal("Level1", Play.Scene);
        Assert.Equal("SplashScene", PlayerPrefsData.GetPreviousScene());

        SceneManager.LoadScene("SplashScene");
        Host.Frame();
        loader = Loader("SplashScene");
        Play.Do("wait 3.5");
        // With no interstitial loaded, the load must still be on the splash after 5 s and in
        // Level1 by 6.5 s, which fits the six-second limit.
        AdController.InterstitialLoaded = false;
        PlayerPrefsData.SavePreviousScene("Level1");
        loader.LoadPreviousScene();
        Play.Do("wait 5");
        Assert.Equal("SplashScene", Play.Scene);
        Play.Do("wait 1.5");
        Assert.Equal("Level1", Play.Scene);
    }

    [Fact]
    public void ThirtyThrowsShowAnAdAndEverySecondBackFromTheInventoryShowsOne()
    {
        Play.Start();
        Host.RegisterScene("InventoryScene", () => Loader("SplashScene"));
        var loader = Loader("SplashScene");
        // Thirty single throws make entering the inventory show an interstitial and reset the
        // throw count to 0.
        for (int i = 0; i < 30; i++)
            PlayerPrefsData.SaveThrows(1);
        int ads = Play.Count("interstitial bus_");
        loader.LoadInventoryScene();
        Assert.Equal(ads + 1, Play.Count("interstitial bus_"));
        Assert.Equal(0, PlayerPrefsData.GetThrows());
        Play.Do("wait 7");
        Assert.Equal("InventoryScene", Play.Scene);
        // The first return from the inventory shows a second ad. The next round trip shows none,
        // so an ad appears on every second return.
        Play.Do("tap Escape", "wait 1");
        Assert.Equal(ads + 2, Play.Count("interstitial bus_"));
        Assert.Equal("SplashScene", Play.Scene);
        Loader("SplashScene").LoadInventoryScene();
        Play.Do("wait 7", "tap Escape", "wait 1");
        Assert.Equal("SplashScene", Play.Scene);
        Assert.Equal(ads + 2, Play.Count("interstitial bus_"));
    }

    [Fact]
    public void InterstitialsShowWhenLoadedElseTheOtherNetwork()
    {
        Play.Start();
        Assert.True(AdController.AdsPreloaded);
        // The first call shows AdMob and the second shows Audience Network, since AdMob has
        // nothing loaded by then. After one frame, AdMob shows again.
        AdsManager.Instance.ShowInterstitial();
        AdsManager.Instance.ShowInterstitial();
        Assert.Equal(1, Play.Count("AdMob interstitial bus_interstitial shown"));
        Assert.Equal(1, Play.Count("Audience Network interstitial bus_fb_interstitial shown"));
        Host.Frame();
        AdsManager.Instance.ShowInterstitial();
        Assert.Equal(2, Play.Count("AdMob interstitial bus_interstitial shown"));
    }

    [Fact]
    public void AnEmptyBannerIdFallsBackToTheOtherNetworkAndOfflineNoBannerLoads()
    {
        // Copies the stub files into a temp folder with the AdMob banner id replaced by an empty
        // one.
        string www = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
        string stubs = new Uri(Play.Www).LocalPath;
        foreach (var file in Directory.GetFiles(stubs, "*", SearchOption.AllDirectories))
        {
            string copy = Path.Combine(www, Path.GetRelativePath(stubs, file));
            Directory.CreateDirectory(Path.GetDirectoryName(copy));
            File.WriteAllText(copy, File.ReadAllText(file).Replace("banner:bus_banner", "banner:"));
        }
        // Run against the copy, the Audience Network banner must be the only banner shown.
        Play.Start(() => Environment.SetEnvironmentVariable("WWW_BASE", "file://" + www));
        Play.Do("click Close", "wait 6");
        Assert.Equal(1, Play.Count("Audience Network banner bus_fb_banner shown at BOTTOM"));
        Assert.Equal(0, Play.Count("AdMob banner"));
        // Offline, ads still count as preloaded, but no ad shows. The FB banner error is logged
        // twice, the CARGANDO ADMOB line once, and no exception appears.
        Play.Start(online: false);
        Assert.True(AdController.AdsPreloaded);
        Play.Do("click PlayDino", "wait 1");
        Assert.Equal(2, Play.Count("Error cargando banner de FB No network"));
        Assert.Equal(0, Play.Count("shown at"));
        Assert.Equal(0, Play.Count("Exception"));
        Assert.Equal(1, Play.Count("CARGANDO ADMOB"));
    }

    [Fact]
    public void StoreVideoPaysFiftyCoinsOncePerViewingAfterASceneChange()
    {
        Play.Start();
        // One store video pays 50 coins and logs the coins reward event.
        Play.Do("click Close", "click Store", "wait 1.5", "click Video");
        Assert.Equal(50, PlayerPrefsData.GetCoins());
        Assert.Equal(1, Play.Count("Facebook event: rewarded_success {type=coins}"));
        // After a trip to Level0 and back, a second viewing pays another 50, for 100 in all, while
        // CARGANDO FACEBOOK appears only once.
        SceneManager.LoadScene("Level0");
        Play.Do("wait 0.5");
        SceneManager.LoadScene("SplashScene");
        Play.Do("wait 1", "click Store", "wait 1.5", "click Video");
        Assert.Equal(100, PlayerPrefsData.GetCoins());
        Assert.Equal(1, Play.Count("CARGANDO FACEBOOK"));
    }

    [Fact]
    public void CrossPromotionReadsItsConfigAndShowsIconsAndItsInterstitial()
    {
        Play.Start();
        // The stub config puts AdMob first for both ad kinds, with admob then facebook in both
        // order lists, facebook as banner_1 and an interstitial list length of 2. It also sets
        // each icon's link.
        Assert.True(AdController.AdmobFirstInsterstitial);
        Assert.True(AdController.AdmobFirstBanner);
        Assert.Equal(new[] { "admob", "facebook" }, GlobalStateData.Instance.inters_str);
        Assert.Equal(new[] { "admob", "facebook" }, AdsManager.Instance.banners_str);
        Assert.Equal("facebook", PlayerPrefs.GetString("banner_1"));
        Assert.Equal(2, PlayerPrefs.GetInt("interstitial_Length"));
        Assert.Equal("market://details?id=com.example.puzzle", Play.Get<WebLauncher>("CrossIcon1").URL);
        Assert.Equal("market://details?id=com.example.runner", Play.Get<WebLauncher>("ExitIcon2").URL);
        Assert.NotNull(Play.Get<Image>("CrossIcon0").sprite);
        Assert.Equal(1, Play.Find("CrossIcon0").transform.localScale.x);
        Assert.True(Play.Find("CrossAdInterstitial").activeSelf);
        // Each click logs its cross event and opens its own link. Escape closes the cross
        // interstitial, which was shown once, and the AdMob banner shows once.
        Play.Do("click CrossIcon1", "click CrossAdInterstitial");
        Assert.Equal(1, Play.Count("Facebook event: cross_icons_click 1"));
        Assert.Equal(1, Play.Count("Open URL: market://details?id=com.example.puzzle"));
        Assert.Equal(1, Play.Count("Facebook event: cross_interstitial_click 1"));
        Assert.Equal(1, Play.Count("Open URL: market://details?id=com.example.racing"));
        Play.Do("tap Escape", "wait 0.1");
        Assert.False(Play.Find("CrossAdInterstitial").activeSelf);
        Assert.Equal(1, Play.Count("cross_interstitial_show"));
        Assert.Equal(1, Play.Count("AdMob banner bus_banner shown at Bottom"));
    }

    [Fact]
    public void FacebookManagerInitsAndLogsEachEventWithItsParameters()
    {
        Play.Start();
        // Starting activates the app once, and each Register call logs one event with its
        // parameters in braces.
        Assert.Equal(1, Play.Count("Facebook app activated"));
        FacebookManager.RegisterLevelTries("2", "5");
        FacebookManager.RegisterPlayedBottle("1");
        FacebookManager.RegisterRewardSuccess(FacebookManager.skip);
        FacebookManager.RegisterAnalytic(FacebookManager.cross_exit_show);
        Assert.Equal(1, Play.Count("Facebook event: level_tries {level_number=2, tries=5}"));
        Assert.Equal(1, Play.Count("Facebook event: played_bottle {bottle=1}"));
        Assert.Equal(1, Play.Count("Facebook event: rewarded_success {type=skip}"));
        Assert.Equal(1, Play.Count("Facebook event: cross_exit_show 1"));
    }

    [Fact]
    public void PlayGamesRefusesBeforeSignInThenUnlocksByIndex()
    {
        Play.Start(toSplash: false);
        // Before sign-in, the achievement and the leaderboard screen are refused and logged.
        AchievementsManager.m500();
        GooglePlayGamesScript.ShowLeaderboardUI();
        Assert.Equal(1, Play.Count("not signed in, achievement YOUR_ACHIEVEMENT_ID_M500 refused"));
        Assert.Equal(1, Play.Count("not signed in, leaderboard screen refused"));
        // After StartGPGS, challenge 10 unlocks its achievement. Only one line contains
        // "unlocked", so challenge 20 and balloon -1 unlock nothing.
        GooglePlayGamesScript.StartGPGS();
        AchievementsManager.challenge(10);
        AchievementsManager.challenge(20);
        AchievementsManager.balloon(-1);
        Assert.Equal(1, Play.Count("Play Games: achievement YOUR_ACHIEVEMENT_ID_CHALLENGE_10 unlocked"));
        Assert.Equal(1, Play.Count("unlocked"));
        SceneManager.LoadScene("SplashScene");
        // On the splash, both screens and the 100 achievement go through the session started
        // above.
        Play.Do("wait 0.1", "click Leaderboard", "click Achievements");
        Play.Get<GooglePlayButtons>("GooglePlay").getach100();
        Assert.Equal(1, Play.Count("Play Games: leaderboard screen shown"));
        Assert.Equal(1, Play.Count("Play Games: achievements screen shown"));
        Assert.Equal(1, Play.Count("YOUR_ACHIEVEMENT_ID_M100 unlocked"));
    }

    [Fact]
    public void SoundsPlayTheirClipsAndTheTwoLoopsStartAndStop()
    {
        Play.Start();
        var sounds = SoundsManager.Instance;
        // Each played sound logs its name, and the first also logs its volume. Stopping logs the
        // marchatras and motor stops, and PlayAlarm logs a volume of 0.6.
        sounds.PlaySound(SoundsManager.sounds.casa, 0.5f);
        sounds.PlaySound(SoundsManager.sounds.gritos);
        sounds.PlaySound(SoundsManager.sounds.motor, 0.2f);
        sounds.PlaySound(SoundsManager.sounds.marchatras);
        sounds.StopMotor();
        sounds.StopMarcha();
        sounds.PlayAlarm();
        Assert.Equal(1, Play.Count("Sound: casa at 0.5"));
        Assert.Equal(1, Play.Count("Sound: grito"));
        Assert.Equal(1, Play.Count("Sound: motor playing"));
        Assert.Equal(1, Play.Count("Sound: marchatras stopped"));
        Assert.Equal(1, Play.Count("Sound: motor stopped"));
        Assert.Equal(1, Play.Count(" at 0.6"));
        // Without the splash loaded, playing motor must log (none) as the clip name.
        Play.Start(toSplash: false);
        SoundsManager.Instance.PlaySound(SoundsManager.sounds.motor);
        Assert.Equal(1, Play.Count("Sound: (none) playing"));
    }
}
