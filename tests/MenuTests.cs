// The menu: panels, rating, level select, gallery and the in-menu game.
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// X reads an object's world-space x. The panel checks use it to tell a panel on screen at 0
    /// from one moved off to 2000.
    /// </summary>
    static float X(string path) { return Play.Find(path).transform.position.x; }

    /// <summary>
    /// Opening the store slides it to x 0 and the splash panel out to 2000. Escape first closes the
    /// open panel, and on the bare splash it toggles the exit panel instead.
    /// </summary>
    [Fact]
    public void PanelsOpenAndCloseAndEscapeTogglesTheExitPanel()
    {
        Play.Start();
        Play.Do("click Close", "click Store", "wait 1.5");
        Assert.Equal(0, X("StorePanel"), 1);
        Assert.Equal(2000, X("SplashPanel"), 1);
        Play.Do("tap Escape", "wait 1.5");
        Assert.False(Play.Find("StorePanel").activeSelf);
        Assert.Equal(0, X("SplashPanel"), 1);
        // The ads snapshot isolates the single interstitial that opening the exit panel must show,
        // next to one cross_exit_show event.
        int ads = Play.Count("interstitial bus_");
        Play.Do("tap Escape", "wait 1.5");
        Assert.True(Play.Find("CrossAdExitPanel").activeSelf);
        Assert.Equal(ads + 1, Play.Count("interstitial bus_"));
        Assert.Equal(1, Play.Count("Facebook event: cross_exit_show 1"));
        // Escape and the Exit button both toggle the exit panel, and ExitYes must make the host
        // quit.
        Play.Do("tap Escape", "wait 1.5");
        Assert.False(Play.Find("CrossAdExitPanel").activeSelf);
        Play.Do("click Exit", "wait 1.5");
        Assert.True(Play.Find("CrossAdExitPanel").activeSelf);
        Play.Do("click Exit", "wait 1.5");
        Assert.False(Play.Find("CrossAdExitPanel").activeSelf);
        Play.Do("click Exit", "wait 1.5", "click ExitYes");
        Assert.True(Host.quitting);
    }

    [Fact]
    public void RatePanelOpensOnceWhenTheFirstChallengeHasStars()
    {
        // Stored progress with 2 in the first challenge makes the rate panel appear on the first
        // close of the splash. RateNo closes it and shows one interstitial.
        System.Action twoStars = () => PlayerPrefsData.SaveLoadItems("{\"challenges\":[2]}");
        Play.Start(twoStars);
        Play.Do("click Close", "wait 1");
        Assert.True(Play.Find("RatePanel").activeSelf);
        int ads = Play.Count("interstitial bus_");
        Play.Do("click RateNo", "wait 1.5");
        Assert.False(Play.Find("RatePanel").activeSelf);
        Assert.Equal(ads + 1, Play.Count("interstitial bus_"));
        // The Rate button reopens the panel, and RateYes must open the game's store page once.
        Play.Do("click Rate", "wait 1.5", "click RateYes");
        Assert.Equal(1, Play.Count("Open URL: market://details?id=com.driving.bus.simulator"));
        // The splash is reloaded without Play.Start, so no new prefs file is chosen. The panel
        // must stay hidden on this second run.
        Play.Do("quit");
        Host.Reset();
        Scenes.Register();
        SceneManager.LoadScene("SplashScene");
        Host.Run(2);
        Assert.False(Play.Find("RatePanel").activeSelf);
    }

    [Fact]
    public void RateComponentOpensItsPageOrShowsAnInterstitial()
    {
        Play.Start();
        // Used directly, callURL opens its own store page, and no hides the panel and shows the
        // Audience Network interstitial.
        var rate = Play.Get<Rate>("RatePanel");
        rate.gameObject.SetActive(true);
        rate.callURL();
        Assert.Equal(1, Play.Count("Open URL: market://details?id=com.gb.gunflip"));
        rate.gameObject.SetActive(true);
        rate.no();
        Assert.False(rate.gameObject.activeSelf);
        Assert.Equal(1, Play.Count("Audience Network interstitial bus_fb_interstitial shown"));
    }

    [Fact]
    public void ChallengesUnlockInOrderAndLoadTheirLevel()
    {
        Play.Start();
        // The second card, index 1, reads "02" and starts locked. CompleteChallenge(1) must unlock
        // it and hide its lock.
        Play.Do("click Close", "click Challenges", "wait 1.5");
        Assert.Equal("02", Play.Get<Text>("Challenge1/Number").text);
        Assert.False(Play.Get<Button>("Challenge1").interactable);
        Assert.True(Play.Find("Challenge1/Lock").activeSelf);
        GameController.Instance.CompleteChallenge(1);
        Assert.True(Play.Get<Button>("Challenge1").interactable);
        Assert.False(Play.Find("Challenge1/Lock").activeSelf);
        int ads = Play.Count("interstitial bus_");
        // Clicking the unlocked card shows one interstitial and loads Level1.
        Play.Do("click Challenge1", "wait 2");
        Assert.Equal(ads + 1, Play.Count("interstitial bus_"));
        Assert.Equal("Level1", Play.Scene);
        // After Escape back to the menu, completing the same challenge again keeps the card
        // unlocked.
        Play.Do("tap Escape", "wait 1.5");
        GameController.Instance.CompleteChallenge(1);
        Assert.True(Play.Get<Button>("Challenge1").interactable);
    }

    [Fact]
    public void BuyingTheShooterSpendsCoinsUnlocksAndSelectsIt()
    {
        // With 80 coins, buying the shooter at 50 leaves 30, records card 1, selects vehicle 1 and
        // logs the unlock. It also switches to the challenges panel and moves the selection alpha
        // from Bus to Shooter.
        Play.Start(() => PlayerPrefsData.SaveCoins(80));
        Play.Do("click Close", "click Gallery", "wait 1.5");
        Assert.Equal("50", Play.Get<Text>("Shooter/Price").text);
        Assert.False(Play.Find("Bus/Buy").activeSelf);
        Assert.Equal(1, Play.Get<Image>("Bus/Select").color.a);
        Play.Do("click Shooter/Buy", "wait 1.5");
        Assert.Equal(30, PlayerPrefsData.GetCoins());
        Assert.Equal(1, SaveItems.GetCards(1));
        Assert.Equal(1, PlayerPrefsData.GetBalloon());
        Assert.Equal(1, Play.Count("unlocked_bottle {bottle=1}"));
        Assert.True(Play.Find("ChallengesPanel").activeSelf);
        Assert.False(Play.Find("GalleryPanel").activeSelf);
        Assert.Equal(1, Play.Get<Image>("Shooter/Select").color.a);
        Assert.Equal(0, Play.Get<Image>("Bus/Select").color.a);
    }

    [Fact]
    public void GalleryGatesBuyingByCoinsAndUnlocksTheTruckByVideo()
    {
        // With 30 coins, below the shooter's 50, its Buy button is disabled and a click changes
        // nothing. The truck's Buy needs no coins, records card 2 and hides itself, and clicking
        // the truck selects vehicle 2.
        Play.Start(() => PlayerPrefsData.SaveCoins(30));
        Play.Do("click Close", "click Gallery", "wait 1.5");
        Assert.False(Play.Get<Button>("Shooter/Buy").enabled);
        Play.Do("click Shooter/Buy", "click Truck");
        Assert.Equal(30, PlayerPrefsData.GetCoins());
        Assert.Equal(0, PlayerPrefsData.GetBalloon());
        Play.Do("click Truck/Buy");
        Assert.Equal(1, SaveItems.GetCards(2));
        Assert.False(Play.Find("Truck/Buy").activeSelf);
        Play.Do("click Truck", "wait 1.5");
        Assert.Equal(2, PlayerPrefsData.GetBalloon());
        // The store video adds 50 coins, raising 30 to 80. Buying the shooter then leaves 30 and
        // records its card.
        Play.Do("click CloseChallenges", "wait 1.5", "click Store", "wait 1.5", "click Video", "click CloseStore", "wait 1.5");
        Play.Do("click Gallery", "wait 1.5", "click Shooter/Buy");
        Assert.Equal(30, PlayerPrefsData.GetCoins());
        Assert.Equal(1, SaveItems.GetCards(1));
    }

    [Fact]
    public void GalleryArrowsPulseAndHideAtTheEnds()
    {
        Play.Start();
        Play.Do("click Close", "click Gallery", "wait 0.5");
        // Mid-pulse, both arrows share one alpha strictly between 0 and 1. CheckDisable with x 1
        // hides only the right arrow, and x 0 hides only the left.
        var arrows = Play.Get<GalleryArrows>("GalleryArrows");
        Assert.InRange(arrows.rightArrow.color.a, 0.01f, 0.99f);
        Assert.Equal(arrows.rightArrow.color.a, arrows.leftArrow.color.a);
        arrows.CheckDisable(new Vector2(1, 0));
        Assert.False(arrows.rightArrow.gameObject.activeSelf);
        Assert.True(arrows.leftArrow.gameObject.activeSelf);
        arrows.CheckDisable(new Vector2(0, 0));
        Assert.True(arrows.rightArrow.gameObject.activeSelf);
        Assert.False(arrows.leftArrow.gameObject.activeSelf);
    }

    [Fact]
    public void MenuChallengeIsPlayedWonAndFinished()
    {
        Play.Start();
        Play.Do("click Close");
        // StartGame(3) must show MenuLevel1 with the bottle at StartPos1, record one try for level
        // 1, start play and make the camera follow.
        InterfaceController.Instance.StartGame(3);
        Host.Run(2);
        Assert.True(Play.Find("MenuLevel1").activeSelf);
        Assert.Equal(Play.Find("StartPos1").transform.position, Play.Find("Bottle").transform.position);
        Assert.Equal(1, SaveItems.GetLevelTries(1));
        Assert.True(GameStatus.playing);
        Assert.True(Play.Get<CameraFollow>("MainCamera").following);
        // Two stars and a win must store 3 for challenge 1 and scale only the first two star icons
        // to 1.
        GameController.Instance.AddStar();
        GameController.Instance.AddStar();
        GameController.Instance.WinLevel();
        Host.Run(2);
        Assert.Equal(3, SaveItems.GetChallenge(1));
        Assert.Equal(new[] { 1f, 1f, 0f }, new[] { 0, 1, 2 }.Select(i => Play.Find("CompletedPanel/Star" + i).transform.localScale.x));
        Assert.Equal(1, Play.Find("NextContainer").transform.localScale.x);
        // Next moves on to MenuLevel0. Escape then stops play, hides the level, shows challenges
        // and puts the camera back at (0, 0, -10).
        Play.Do("click Next", "wait 2");
        Assert.True(Play.Find("MenuLevel0").activeSelf);
        Play.Do("tap Escape", "wait 2");
        Assert.False(GameStatus.playing);
        Assert.False(Play.Find("MenuLevel0").activeSelf);
        Assert.True(Play.Find("ChallengesPanel").activeSelf);
        Assert.Equal(new Vector3(0, 0, -10), Play.Find("MainCamera").transform.position);
        Play.Do("click CloseChallenges", "wait 1.5");
        // Finishing a game as lost and declining to continue, followed by Escape, must end on the
        // exit panel.
        InterfaceController.Instance.StartGame(0);
        Host.Run(2);
        GameController.Instance.FinishGame(false);
        Play.Do("wait 1.5", "click ContinueNo", "wait 2", "tap Escape", "wait 1.5");
        Assert.True(Play.Find("CrossAdExitPanel").activeSelf);
    }
}
