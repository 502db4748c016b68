// The start, saved progress, coins and the state shared across scenes.
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StartTests
{
    [Fact]
    public void PlayerRunsFromPreloadThroughTheSplashIntoLevel0()
    {
        // Starting from Preload, the splash must be active after one second. The challenge path
        // then loads Level0 with the bus's movement enabled.
        Play.Start(toSplash: false);
        SceneManager.LoadScene(0);
        Host.Frame();
        Assert.Equal("Preload", Play.Scene);
        Play.Do("wait 1");
        Assert.Equal("SplashScene", Play.Scene);
        Play.Do("click Close", "click Challenges", "wait 1.5", "click Challenge0", "wait 2");
        Assert.Equal("Level0", Play.Scene);
        Assert.True(Play.Get<CarMovement>("Bus").enabled);
    }

    [Fact]
    public void PreloadGameWakesTheUpdaterAndLoadsSceneOne()
    {
        Play.Start(toSplash: false);
        // In the first frame, PreloadGame must run each updater event once and switch to the
        // splash. The second frame adds no update, so these handlers stop firing after the scene
        // change.
        int updates = 0, fixedUpdates = 0, lateUpdates = 0;
        Updater.onUpdate += () => updates++;
        Updater.onFixedUpdate += () => fixedUpdates++;
        Updater.onLateUpdate += () => lateUpdates++;
        Host.Build(() => new GameObject("Loader").AddComponent<PreloadGame>());
        Host.Frame();
        Assert.Equal(new[] { 1, 1, 1 }, new[] { updates, fixedUpdates, lateUpdates });
        Assert.Equal("SplashScene", Play.Scene);
        Host.Frame();
        Assert.Equal(1, updates);
    }

    [Fact]
    public void GlobalStateDataKeepsTheFirstInstanceAcrossSceneLoads()
    {
        Play.Start();
        // Reloading the splash must keep the same live GlobalStateData. The cross interstitial
        // must stay hidden and the banner must not show a second time.
        var first = GlobalStateData.Instance;
        Assert.True(first.interstitialShown);
        SceneManager.LoadScene("SplashScene");
        Host.Run(1);
        Assert.Same(first, GlobalStateData.Instance);
        Assert.True(first);
        Assert.False(Play.Find("CrossAdInterstitial").activeSelf);
        Assert.Equal(1, Play.Count("AdMob banner bus_banner shown"));
    }

    [Fact]
    public void FirstRunSavesFreshProgressThatSurvivesARestart()
    {
        // A first run must save default progress: five cards with only the first owned, three
        // challenges and three try counters.
        Play.Start();
        Assert.Equal("{\"cardsFound\":[1,0,0,0,0],\"challenges\":[0,0,0],\"levelTries\":[0,0,0]}", PlayerPrefsData.GetLoadItems());
        // A level try added before quit must still be there after Reset and LoadItems.
        SaveItems.AddLevelTries(2, 1);
        Play.Do("quit");
        Host.Reset();
        SaveItems.LoadItems();
        Assert.Equal(1, SaveItems.GetCards(0));
        Assert.Equal(1, SaveItems.GetLevelTries(2));
    }

    [Fact]
    public void StoredProgressIsRestoredAndShortListsArePadded()
    {
        // Stored lists shorter than the defaults are padded with zeros to 5, 3 and 3 entries.
        Play.Start(() => PlayerPrefsData.SaveLoadItems("{\"cardsFound\":[1,1],\"challenges\":[2]}"));
        Assert.Equal(1, SaveItems.GetCards(1));
        Assert.Equal(0, SaveItems.GetCards(4));
        Assert.Equal(2, SaveItems.GetChallenge(0));
        Assert.Equal("{\"cardsFound\":[1,1,0,0,0],\"challenges\":[2,0,0],\"levelTries\":[0,0,0]}", PlayerPrefsData.GetLoadItems());
    }

    [Fact]
    public void ChallengeProgressOnlyRisesAndNeverPastFour()
    {
        // SetChallenge only raises a value and never past 4. Setting 3, then 2, then 5 leaves 3,
        // and setting 4 is accepted.
        Play.Start(toSplash: false);
        SaveItems.LoadItems();
        SaveItems.SetChallenge(1, 3);
        SaveItems.SetChallenge(1, 2);
        SaveItems.SetChallenge(1, 5);
        Assert.Equal(3, SaveItems.GetChallenge(1));
        SaveItems.SetChallenge(1, 4);
        Assert.Equal(4, SaveItems.GetChallenge(1));
    }

    [Fact]
    public void PlayerPrefsDataKeepsTotalsThrowsAndTheBottle()
    {
        Play.Start(toSplash: false);
        Assert.Equal(0, PlayerPrefsData.GetBalloon());
        // Totals add: 120 + 30 = 150. Two SaveThrows(5) calls give 2, so each call counts one
        // throw, and a call without an argument resets the count to 0.
        PlayerPrefsData.SaveTotalCoins(120);
        PlayerPrefsData.SaveTotalCoins(30);
        Assert.Equal(150, PlayerPrefs.GetInt("totalcoins"));
        PlayerPrefsData.SaveThrows(5);
        PlayerPrefsData.SaveThrows(5);
        Assert.Equal(2, PlayerPrefsData.GetThrows());
        PlayerPrefsData.SaveThrows();
        Assert.Equal(0, PlayerPrefsData.GetThrows());
        PlayerPrefsData.SaveBottleData(3, "Gun", 7, 2, 9);
        var bottle = PlayerPrefsData.GetBottleData();
        Assert.Equal((3, "Gun", 7, 2, 9), (bottle.id, bottle.Name, bottle.Power, bottle.Rate, bottle.Ammo));
    }

    [Fact]
    public void CoinsAreAddedSpentAndCountedInTheRunningTotal()
    {
        // Instance and static calls share one balance: 30 + 20 - 15 - 5 = 30. The running total
        // counts only the additions, 50, and the label shows 30 after the next frame.
        Play.Start();
        var coins = Play.Get<CoinsController>("CoinsPanel");
        coins.AddCoins(30);
        CoinsController.AddCoin(20);
        coins.UseCoins(15);
        CoinsController.UseCoin(5);
        Assert.Equal(30, coins.GetCoins());
        Assert.Equal(50, PlayerPrefs.GetInt("totalcoins"));
        Host.Frame();
        Assert.Equal("30", Play.Get<Text>("CoinsText").text);
    }
}
