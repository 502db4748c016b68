/*
 * Runs the game's UI flow: panels slide between a side and a central position with DOTween, the
 * splash moves aside, backgrounds fade when a challenge starts or ends, the Escape key is handled,
 * and ads and cross-promotion are shown. Start wires the buttons and may queue the rate panel.
 * Update sends Escape to the cross-ad interstitial, FinishGame, the open panel or the exit panel.
 * ShowPanel and ShowCompletedPanel record the panel type and open flags that the Escape handler
 * reads back. StartGame and FinishGame pick the same gameplay background from the challenge number
 * and fade to black and back.
 */
#pragma warning disable 618

using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class InterfaceController : MonoBehaviour
{
    #region SINGLETON PATTERN
    private static InterfaceController _instance;
    /// <summary>
    /// If no instance exists yet, a new GameObject gets this component, and its Awake sets
    /// _instance during AddComponent. That new component has none of the inspector references set.
    /// </summary>
    public static InterfaceController Instance
    {
        get
        {
            if (_instance == null)
            {
                GameObject go = new GameObject("InterfaceController");
                go.AddComponent<InterfaceController>();
            }

            return _instance;
        }
    }
    #endregion

    /// <summary>
    /// ease1 is used for motion into view and ease2 for motion out. easeForce is passed to SetEase
    /// as the second ease argument.
    /// </summary>
    public Ease ease1;
    public Ease ease2;
    public float easeForce;

    [Header("CrossAd")]
    public LoadCrossadSystem crossAdManager;
    public GameObject[] CrossAdSplashIcons;
    public Image[] CrossAdExitIcons;
    public Image CrossAdInterstitial;
    public Button CrossAdInterstitialClose;
    public GameObject CrossAdExitPanel;

    [Header("Backgrounds")]
    public Image SplashBackgroundg;
    /// <summary>
    /// Indexed by challenge in bands of five (0–4, 5–9, 10–14, 15–19). Any challenge outside those
    /// bands, or any band past the array's length, falls back to index 0.
    /// </summary>
    public Image[] GamePlayBackgroundg;
    public Image GameOverBackgroundg;
    public Image SoftBlackBackgroundg;
    public Image FadeBlackBackgroundg;

    [Header("Panels")]
    public GameObject SplashPanel;
    public GameObject RatePanel;
    public GameObject ContinuePanel;
    public GameObject CompletedPanel;
    public GameObject[] CompletedPanelStars;
    public GameObject GalleryPanel;
    public GameObject StorePanel;
    public GameObject ChallengesPanel;

    [Header("Buttons")]
    public Button ExitButton;
    public Button RateButton;
    public Button RateYesButton;
    public Button RateNoButton;
    public Button ContinueYesButton;
    public Button ContinueNoButton;
    public Button ContinueButtonRetry;
    public Button CompleteNextButton;
    public Button CompleteResetButton;
    public GameObject CompleteNextButtonContainer;
    public GameObject CompleteResetButtonContainer;
    public Button OpenGalleryPanel;
    public Button CloseGalleryPanel;
    public Button OpenStorePanel;
    public Button CloseStorePanel;
    public Button OpenChallengesPanel;
    public Button CloseChallengesPanel;

    public Button ExitYesButton;
    public Button ExitNoButton;

    [Header("User Data")]
    public GameObject CoinsPanel;
    public Text CoinsText;
    public GameObject LevelPanel;
    public Text LevelText;
    public GameObject ScorePanel;
    public Text ScoreText;
    public GameObject GiftPanel;
    public Text GiftText;

    [Header("Transitions")]
    public float transitionTime;
    /// <summary>
    /// Panels and the splash swap between these two world positions: central when shown and side
    /// when hidden.
    /// </summary>
    public Transform centralPosition;
    public Transform sidePosition;

    /// <summary>
    /// The exit panel has its own flag, so toggling it does not change panelOpen, and the reverse
    /// is also true.
    /// </summary>
    private bool panelOpen;
    private bool exitPanelOpen;
    private bool rated;
    public enum Panels { Rate, Continue, Completed, Gallery, Store, Challenges, Exit };
    /// <summary>
    /// Holds the panel last passed to ShowPanel, or Completed after ShowCompletedPanel. Escape
    /// closes this panel or finishes the game based on it.
    /// </summary>
    private Panels showingPanelType;

    /// <summary>
    /// Set only when StartGame gets a non-negative challenge. Next uses it plus one, Retry and
    /// Reset replay it, and FinishGame uses it to pick the background to fade out. Until it is set
    /// it is 0.
    /// </summary>
    private int lastChallenge;
    /// <summary>
    /// Set when Escape ends a game, so that FinishGame reopens the Challenges panel 0.75 s later.
    /// It is separate from the static GameStatus.fromBack read in Start.
    /// </summary>
    private bool fromBack;

    private void Awake()
    {
        // The latest instance to wake replaces any earlier one.
        _instance = this;
    }

    // Use this for initialization
    private void Start()
    {
        SetButtonsListeners();

        FadeBlackBackgroundg.DOFade(0, .25f);

        // The rate panel appears at most once. The flag is saved before the one-second delayed
        // call, so a later Start or FinishGame skips it.
        if (PlayerPrefsData.GetRatingWindowShown() != 1 && SaveItems.GetChallenge(0) > 1)
        {
            PlayerPrefsData.SaveRatingWindowShown();
            DOVirtual.DelayedCall(1, ()=> {
                ShowPanel(Panels.Rate, true, false);
            });
        }

        if (GameStatus.fromBack)
        {
            ShowPanel(Panels.Challenges, true, true);
            ShowInsterstitialAd();
        }
    }

    // Update is called once per frame
    private void Update()
    {
        if (CoinsText)
            CoinsText.text = PlayerPrefsData.GetCoins().ToString();

        // Escape is checked in this order: the cross-ad interstitial, then an active game or an
        // open Continue or Completed panel, then any other open panel, then the exit panel toggle.
        if (Input.GetKeyDown(KeyCode.Escape)) 
        {
            if (CrossAdInterstitial.gameObject.activeSelf)
                ShowCrossAdInterstitial(false);
            else
            {
				// Running tweens jump to their end before the new state is applied, so a panel
				// caught mid-slide is not left between positions.
				DOTween.CompleteAll();

				// && binds tighter than ||, so this is true while playing, or when the open panel
				// is Continue or Completed.
				if (GameStatus.playing || panelOpen && (showingPanelType == Panels.Continue || showingPanelType == Panels.Completed))
				{
					fromBack = true;
					FinishGame();
				}
				else
				{
					if (panelOpen)
						ShowPanel(showingPanelType, false, true);
					else
						ShowPanel(Panels.Exit, !exitPanelOpen, true, true);
				}
			}
        }
    }

    /// <summary>
    /// Add the Unity's methods got from buttons.
    /// </summary>
    private void SetButtonsListeners()
    {
        // Rate buttons
        if (RateButton)
            RateButton.onClick.AddListener(() => { ShowPanel(Panels.Rate, true, false); });
        if (RateYesButton)
        {
            // Listeners fire in the order they were added, so Rate sets rated before the panel
            // closes. Because of that, the close at ShowPanel's end does not request an
            // interstitial.
            RateYesButton.onClick.AddListener(Rate);
            RateYesButton.onClick.AddListener(() =>
            {
                ShowPanel(Panels.Rate, false, true);
            });
        }
        if (RateNoButton)
            RateNoButton.onClick.AddListener(() => { ShowPanel(Panels.Rate, false, true); });

        // Continue buttons
        if (ContinueYesButton)
        {
            // Hides the Continue panel without moving the splash, then asks for a rewarded video
            // of the skip type.
            ContinueYesButton.onClick.AddListener(() => { ShowPanel(Panels.Continue, false, false); });
            ContinueYesButton.onClick.AddListener(ContinueGame);
        }
        if (ContinueNoButton)
        {
            // Declining still asks for a coins rewarded video with fromStore true, then closes the
            // panel and ends the game.
            ContinueNoButton.onClick.AddListener(() => { ShowRewardedVideo(AdsManager.rewardType.coins, true); });
            ContinueNoButton.onClick.AddListener(() => { ShowPanel(Panels.Continue, false, true); });
            ContinueNoButton.onClick.AddListener(FinishGame);
        }
        if (ContinueButtonRetry)
        {
            ContinueButtonRetry.onClick.AddListener(() => { ShowPanel(Panels.Continue, false, false); });
            // Slides the splash aside, then replays lastChallenge.
            ContinueButtonRetry.onClick.AddListener(() => { ShowSplash(false); });
            ContinueButtonRetry.onClick.AddListener(ReplayChallenge);
        }

        // Completed buttons
        if (CompleteNextButton)
        {
            CompleteNextButton.onClick.AddListener(() => { ShowCompletedPanel(false); });
            CompleteNextButton.onClick.AddListener(() => { GameController.Instance.MoveGameElements(false); });
            // Example: after challenge 4, this starts challenge 5 and fades in background index 1,
            // if that background exists.
            CompleteNextButton.onClick.AddListener(() => { StartGame(lastChallenge + 1); });
        }
        if (CompleteResetButton)
        {
            CompleteResetButton.onClick.AddListener(() => { ShowCompletedPanel(false); });
            CompleteResetButton.onClick.AddListener(() => { GameController.Instance.MoveGameElements(false); });
            CompleteResetButton.onClick.AddListener(ReplayChallenge);
        }

        // Exit buttons
        if (ExitButton)
            ExitButton.onClick.AddListener(() => { ShowPanel(Panels.Exit, !exitPanelOpen, true, true); });
        if (ExitYesButton)
        {
            // isExit is true, so only exitPanelOpen changes.
            ExitYesButton.onClick.AddListener(() => { ShowPanel(Panels.Exit, false, true, true); });
            ExitYesButton.onClick.AddListener(Quit);
        }
        if (ExitNoButton)
            ExitNoButton.onClick.AddListener(() => { ShowPanel(Panels.Exit, false, true, true); });

        // Open panel buttons
        if (OpenChallengesPanel)
            OpenChallengesPanel.onClick.AddListener(() => { ShowPanel(Panels.Challenges, true, true); });

        if (OpenGalleryPanel)
        {
            OpenGalleryPanel.onClick.AddListener(() => { ShowPanel(Panels.Gallery, true, true); });
            // Opening the gallery also asks Admob for an interstitial directly, without the
            // alternation in ShowInsterstitialAd.
            OpenGalleryPanel.onClick.AddListener(ShowInsterstitialAdmob);
        }

        if (OpenStorePanel)
            OpenStorePanel.onClick.AddListener(() => { ShowPanel(Panels.Store, true, true); });

        // Close panel buttons
        if (CloseChallengesPanel)
            CloseChallengesPanel.onClick.AddListener(() => { ShowPanel(Panels.Challenges, false, true); });
        if (CloseGalleryPanel)
            CloseGalleryPanel.onClick.AddListener(() => { ShowPanel(Panels.Gallery, false, true); });
        if (CloseStorePanel)
            CloseStorePanel.onClick.AddListener(() => { ShowPanel(Panels.Store, false, true); });

        // CA interstitial buttons
        if (CrossAdInterstitialClose)
            CrossAdInterstitialClose.onClick.AddListener(()=> { ShowCrossAdInterstitial(false); });
    }

    public void ShowCrossAdInterstitial(bool show)
    {
        // With noAds set, the image is neither shown nor hidden, and no banner is requested.
        if (GameStatus.noAds)
            return;

        CrossAdInterstitial.gameObject.SetActive(show);
        CrossAdInterstitial.raycastTarget = show;

        if (show)
            FacebookManager.RegisterAnalytic(FacebookManager.cross_interstitial_show);

        // Hiding the interstitial requests a banner from Admob or Facebook, depending on
        // AdController.AdmobFirstBanner.
        if (!show)
        {
            if (AdController.AdmobFirstBanner)
                AdsManager.Instance.RequestBanner();
            else
                AdsManager.Instance.RequestBannerFacebook();
        }
    }

    public void ShowCrossAdExitIcons(bool show)
    {
        foreach (Image ico in CrossAdExitIcons)
        {
            ico.enabled = show;
            ico.raycastTarget = show;
        }
    }

    public void ShowCrossAdSplashIcons(bool show)
    {
        // A show request is ignored unless LoadCrossadSystem.showingSplashIcons is set. A hide
        // request always runs.
        if (!LoadCrossadSystem.showingSplashIcons && show)
            return;

        if (show)
            FacebookManager.RegisterAnalytic(FacebookManager.cross_icons_show);

        foreach (var go in CrossAdSplashIcons)
        {
            // Kills any running scale tween on each icon, so a new show or hide does not fight one
            // already in progress.
            go.transform.DOKill();
            if (show)
                go.transform.DOScale(Vector3.one, transitionTime).SetEase(ease1);
            else
                go.transform.DOScale(Vector3.zero, transitionTime).SetEase(ease2);
        }
    }

    /// <summary>
    /// Show or hide a panel and move the splash screen in and out.
    /// </summary>
    /// <param name="panel">The panel to show.</param>
    /// <param name="show">Show or hide the panel.</param>
    /// <param name="moveSplash">Move the splash in or out.</param>
    public void ShowPanel(Panels panel, bool show, bool moveSplash = false, bool isExit = false)
    {
        GameObject showingPanel = null;

        showingPanelType = panel;

        // Any running background fade is finished first. Then the background fades to half alpha
        // and blocks clicks when showing, or clears and lets clicks through when hiding.
        SoftBlackBackgroundg.DOComplete();
        SoftBlackBackgroundg.DOFade(show ? .5f : 0, transitionTime);
        SoftBlackBackgroundg.raycastTarget = show;

        switch (panel)
        {
            case Panels.Rate:
                showingPanel = RatePanel;
                break;
            case Panels.Challenges:
                showingPanel = ChallengesPanel;
                break;
            case Panels.Completed:
                // Completed also runs ShowCompletedPanel, which does its own fade, slide and star
                // reveal.
                ShowCompletedPanel(show);
                showingPanel = CompletedPanel;
                break;
            case Panels.Continue:
                showingPanel = ContinuePanel;
                break;
            case Panels.Exit:
                // Opening the exit panel requests an interstitial. The exit panel is
                // CrossAdExitPanel.
                if (show) ShowInsterstitialAd();
                showingPanel = CrossAdExitPanel;
                break;
            case Panels.Gallery:
                showingPanel = GalleryPanel;
                break;
            case Panels.Store:
                showingPanel = StorePanel;
                break;
        }

        // Finishing earlier moves with their callbacks lets a pending hide's SetActive(false) run
        // before the SetActive(true) below. Without this, a quick hide then show would end with
        // the panel inactive.
        showingPanel.transform.DOComplete(true);
        SplashPanel.transform.DOComplete(true);

        if (show)
            showingPanel.SetActive(true);

        if (moveSplash)
        {
            // On show, the splash leaves at once and the panel arrives after 0.5 s. On hide, the
            // panel leaves at once and the splash returns after 0.5 s, so the two never sit in the
            // centre together.
            DOVirtual.DelayedCall(show ? 0 : .5f, () => {
                SplashPanel.transform.DOMove(show ? sidePosition.position : centralPosition.position, transitionTime)
                .SetEase(show ? ease2 : ease1, easeForce);
            });
        }

        DOVirtual.DelayedCall(show ? .5f : 0, () => {
            // The panel is deactivated only when its slide ends, so it stays visible while moving
            // out.
            showingPanel.transform.DOMove(show ? centralPosition.position : sidePosition.position, transitionTime)
            .SetEase(show ? ease1 : ease2, easeForce).OnComplete(() => { showingPanel.SetActive(show); });
        });

        // Splash icons are shown whenever a panel closes and hidden whenever one opens.
        ShowCrossAdSplashIcons(!show);

        if (!isExit)
            panelOpen = show;
        else
            exitPanelOpen = show;

        if (isExit && show)
            FacebookManager.RegisterAnalytic(FacebookManager.cross_exit_show);

        // Closing the rate panel without pressing Yes requests an interstitial, and so does
        // closing the gallery.
        if (showingPanel == RatePanel && !show && !rated)
            ShowInsterstitialAd();

        if (panel == Panels.Gallery && !show)
            ShowInsterstitialAd();
    }

    /// <summary>
    /// Shows or hides the splash screen.
    /// </summary>
    /// <param name="show"></param>
    public void ShowSplash(bool show, TweenCallback onComplete = null)
    {
        // Stops any splash move already running, then waits 0.1 s either way. onComplete is
        // invoked only after a hide; StartGame(-1) uses it to start the game once the splash is
        // gone.
        SplashPanel.transform.DOKill();

        if (show)
        {
            DOVirtual.DelayedCall(.1f, () => {
                SplashPanel.transform.DOMove(centralPosition.position, transitionTime)
                .SetEase(ease1, easeForce);
            });
        }
        else
        {
            DOVirtual.DelayedCall(.1f, () => {
                SplashPanel.transform.DOMove(sidePosition.position, transitionTime)
                .SetEase(ease2, easeForce).OnComplete(onComplete);
            });
        }
    }

    /// <summary>
    /// Shows or hides the complete panel.
    /// </summary>
    /// <param name="show"></param>
    /// <param name="stars"></param>
    public void ShowCompletedPanel(bool show, int stars = 0)
    {
        // Sets the type and panelOpen itself, so Escape on this panel goes to FinishGame. The
        // stars are revealed only after the slide-in ends. The slide-out ends in
        // HideCompleteStuff.
        SoftBlackBackgroundg.DOKill();
        SoftBlackBackgroundg.DOFade(show ? .5f : 0, transitionTime);
        SoftBlackBackgroundg.raycastTarget = show;

        showingPanelType = Panels.Completed;
        panelOpen = show;
        if (show)
        {
            CompletedPanel.SetActive(true);
            CompletedPanel.transform.DOMove(centralPosition.position, transitionTime)
            .SetEase(ease1, easeForce).OnComplete(() => { ShowStarsAchieved(stars); });
        }
        else
        {
            CompletedPanel.transform.DOMove(sidePosition.position, transitionTime)
            .SetEase(ease2, easeForce).OnComplete(HideCompleteStuff);
        }
    }

    /// <summary>
    /// Reveal the stars and buttons on the complete panel based on your achievement
    /// </summary>
    /// <param name="starsAchieved"></param>
    public void ShowStarsAchieved(int starsAchieved)
    {
        StartCoroutine(ShowStarsCoroutine(starsAchieved));
    }

    /// <summary>
    /// Hides the buttons and stars in the complete panel.
    /// </summary>
    public void HideCompleteStuff()
    {
        // Scaling everything to zero lets the next reveal grow the stars and buttons from nothing.
        foreach (var go in CompletedPanelStars)
        {
            go.transform.localScale = Vector3.zero;
        }

        CompleteNextButtonContainer.transform.localScale = Vector3.zero;
        CompleteResetButtonContainer.transform.localScale = Vector3.zero;
        CompletedPanel.SetActive(false);
    }

    private IEnumerator ShowStarsCoroutine(int starsAchieved)
    {
        // One cached wait is reused, giving 0.1 s between stars. starsAchieved must not exceed the
        // length of CompletedPanelStars. Example: with 3 stars, the buttons start scaling about
        // 0.3 s after the coroutine starts.
        WaitForSeconds wfs = new WaitForSeconds(.1f);

        for (int i = 0; i < starsAchieved; i++)
        {
            GameObject star = CompletedPanelStars[i];
            star.transform.DOScale(Vector3.one, .15f).SetEase(ease1);
            yield return wfs;
        }

        CompleteNextButtonContainer.transform.DOScale(Vector3.one, .15f).SetEase(ease1);
        CompleteResetButtonContainer.transform.DOScale(Vector3.one, .15f).SetEase(ease1);
    }

    private void ContinueGame()
    {
        ShowRewardedVideo(AdsManager.rewardType.skip);
    }

    public void StartGame(int challenge = -1)
    {
        ShowInsterstitialAd();
        GameStatus.playing = true;

        // A negative challenge waits for the splash to slide out and then starts the game.
        // Otherwise the challenge is recorded, the Challenges panel is closed, and the game starts
        // after 1 s.
        if (challenge < 0)
            ShowSplash(false, () => { GameController.Instance.StartGame(challenge); });
        else
        {
            lastChallenge = challenge;
            ShowPanel(Panels.Challenges, false, false);
            DOVirtual.DelayedCall(1, () => { GameController.Instance.StartGame(challenge); });
        }

        ShowCrossAdSplashIcons(false);

        SplashBackgroundg.DOFade(0, 2.5f);
        // Example: challenge 7 with two backgrounds fades index 1. Challenge 12 with two
        // backgrounds falls through to index 0.
        if (challenge < 5)
            GamePlayBackgroundg[0].DOFade(1, 2.5f);
        else if (challenge < 10 && GamePlayBackgroundg.Length > 1)
            GamePlayBackgroundg[1].DOFade(1, 2.5f);
        else if (challenge < 15 && GamePlayBackgroundg.Length > 2)
            GamePlayBackgroundg[2].DOFade(1, 2.5f);
        else if (challenge < 20 && GamePlayBackgroundg.Length > 3)
            GamePlayBackgroundg[3].DOFade(1, 2.5f);
        else
            GamePlayBackgroundg[0].DOFade(1, 2.5f);

		// The screen goes to black over 1 s, then clears over 1.5 s, which covers the background
		// swap.
		FadeBlackBackgroundg.DOFade(1, 1).OnComplete(()=> {
			FadeBlackBackgroundg.DOFade(0, 1.5f);
		});
    }

    public void ReplayChallenge()
    {
        GameStatus.playing = true;
        StartGame(lastChallenge);
    }

    public void FinishGame()
    {
        // When the game was ended by Escape, the Challenges panel reopens with the splash moved
        // aside.
        if (fromBack)
        {
            fromBack = false;
            DOVirtual.DelayedCall(.75f, () => {
                ShowPanel(Panels.Challenges, true, true);
            });
        }

        GameController.Instance.FinishGame(true);
        GalleryItem.MakeChecks();
        ShowPanel(Panels.Continue, false, false);

        // Same one-time rate prompt as in Start. When the prompt is not shown, the splash icons
        // come back instead.
        if (PlayerPrefsData.GetRatingWindowShown() != 1 && SaveItems.GetChallenge(0) > 1)
        {
            PlayerPrefsData.SaveRatingWindowShown();
            DOVirtual.DelayedCall(1, () => {
                ShowPanel(Panels.Rate, true, false);
            });
        }
        else
        {
            ShowCrossAdSplashIcons(true);
        }

        SplashBackgroundg.DOFade(1, 2.5f);
        // Mirrors StartGame's band choice using lastChallenge, so the background faded out is the
        // one that was faded in.
        if (lastChallenge < 5)
            GamePlayBackgroundg[0].DOFade(0, 2.5f);
        else if (lastChallenge < 10 && GamePlayBackgroundg.Length > 1)
            GamePlayBackgroundg[1].DOFade(0, 2.5f);
        else if (lastChallenge < 15 && GamePlayBackgroundg.Length > 2)
            GamePlayBackgroundg[2].DOFade(0, 2.5f);
        else if (lastChallenge < 20 && GamePlayBackgroundg.Length > 3)
            GamePlayBackgroundg[3].DOFade(0, 2.5f);
        else
            GamePlayBackgroundg[0].DOFade(0, 2.5f);

        FadeBlackBackgroundg.DOFade(1, 1).OnComplete(() => {
			FadeBlackBackgroundg.DOFade(0, 1.5f);
		});
    }

    public void LoadScene(string scene)
    {
        ShowInsterstitialAd();

        var load = SceneManager.LoadSceneAsync(scene);
        // Scene activation is held back until the fade to black is done, so the switch happens
        // behind a black screen.
        load.allowSceneActivation = false;
		FadeBlackBackgroundg.DOFade(1,1).OnComplete(()=> {
			load.allowSceneActivation = true;
		});
    }

    private void Quit()
    {
        // On Android the activity is moved to the background instead of quitting. Other platforms
        // call Application.Quit.
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass Unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = Unity.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call<bool>("moveTaskToBack", true);
        }
        else
            Application.Quit();
    }

    public void ShowInsterstitialAd()
    {
        // The checks run in this order: no-ads flag, then network. Only calls that pass both flip
        // the shared ShowAdTime flag, so every second such call shows an interstitial, from Admob
        // or Facebook depending on AdController.AdmobFirstInsterstitial.
        if (GameStatus.noAds)
            return;

        if (Application.internetReachability == NetworkReachability.NotReachable)
            return;

        AdController.ShowAdTime = !AdController.ShowAdTime;
        if (!AdController.ShowAdTime)
            return;

        if (AdController.AdmobFirstInsterstitial)
            AdsManager.Instance.ShowInterstitial();
        else
            AdsManager.Instance.ShowInterstitialFacebook();
    }

    public void ShowInsterstitialAdmob()
    {
        if (GameStatus.noAds)
            return;

        if (Application.internetReachability == NetworkReachability.NotReachable)
            return;

        AdsManager.Instance.ShowInterstitial();
    }

    public void ShowRewardedVideo(AdsManager.rewardType type, bool fromStore = false)
    {
        // Rewarded videos check only network reachability, not noAds.
        if (Application.internetReachability == NetworkReachability.NotReachable)
            return;

        AdsManager.Instance.ShowRewardBasedVideo(type, fromStore);
    }

    public void Rate()
    {
        // rated is set before the store page opens, and ShowPanel reads it when the rate panel
        // closes.
        rated = true;
        Application.OpenURL("market://details?id=" + GameStatus.AndroidPackageName);
    }
}
