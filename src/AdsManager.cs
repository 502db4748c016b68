/*
 * Keeps one scene-surviving object that loads and shows banner, interstitial and rewarded-video
 * ads from AdMob and Facebook Audience Network. At Awake it downloads a text file and, if it finds
 * this app's package name there, replaces the five ad unit IDs with the values on the following
 * lines. Failed banner and interstitial requests retry on the other network after a short DOTween
 * delay. After a close, the next ad comes from whichever network AdController marks as preferred.
 * Rewarded results are routed by the rewardType stored in ShowRewardBasedVideo.
 */
using UnityEngine;
using System.Collections;
using GoogleMobileAds.Api;
using DG.Tweening;
using Facebook.Unity;
using AudienceNetwork;
using System;


public class AdsManager : MonoBehaviour {
	public static AdsManager Instance{ get; set; }
	private string bannerId = "ADMOB_BANNER_ID";
	private string interstitialId = "ADMOB_INTERSTITIAL_ID";
	private string videoId = "ADMOB_REWARDED_VIDEO_ID";

	private string bannerFBId = "FB_BANNER_PLACEMENT_ID";
	private string interstitialFBId = "FB_INTERSTITIAL_PLACEMENT_ID";

    private BannerView bannerView;
    private GoogleMobileAds.Api.InterstitialAd interstitial;
	private RewardBasedVideoAd rewardBasedVideo;
    private AdView bannerViewFacebook;
    private AudienceNetwork.InterstitialAd interstitialFacebook;

	private bool showingAdmob;

	public int banners;
	public int inters;
	public string[] banners_str;
	public string[] inters_str;


	GameObject GSD;
   	bool banner_showing = false;
	bool store = false;
	bool rewarded = false;
	/// <summary>
	/// Last requested banner position, with true meaning top; handlers reuse it when they request a
	/// replacement banner.
	/// </summary>
	bool up = false;
	/// <summary>
	/// Set while a banner request from either network is pending; both Request methods return at
	/// once while it is set, and the load, failure, click and close handlers clear it.
	/// </summary>
	bool requestingBanner;
	public CharacterController currentchar;
	/// <summary>
	/// Written by ShowRewardBasedVideo and read later by HandleRewardBasedVideoRewarded.
	/// </summary>
	private rewardType lastRewardType;


	/* CROSSADS */
	char splitChar = ':';

	void Awake(){
		// A later copy destroys its own GameObject, so only the first instance handles ads across
		// scene loads.
		if (Instance) { Destroy (gameObject); return; }
		Instance = this;
		DontDestroyOnLoad (this.gameObject);
		StartCoroutine(downloadFileAndScan("http://promotion.example/ad_ids.txt"));
	}

	IEnumerator downloadFileAndScan(string url) {

		WWW www = new WWW(url);
		yield return www;
		getDataWithSpecificInfo (www.text);
	}

	/// <summary>
	/// Finds the line equal to GameStatus.AndroidPackageName and reads the next five lines as the
	/// banner, interstitial, rewarded video, Audience Network banner and Audience Network
	/// interstitial IDs, in that order. If the name is absent or fewer than five lines follow it,
	/// every default stays.
	/// </summary>
	void getDataWithSpecificInfo(string file) {
		string[] lines = file.Split ('\n');
		int init = -1;

		for (int i = 0; i < lines.Length; i++) {
			if (lines[i].Equals(GameStatus.AndroidPackageName)) {
				init = i;
				break;
			}
		}

		if (init != -1 && init + 5 < lines.Length) {
			bannerId = valueOf (lines [init + 1], bannerId);
			interstitialId = valueOf (lines [init + 2], interstitialId);
			videoId = valueOf (lines [init + 3], videoId);
			bannerFBId = valueOf (lines [init + 4], bannerFBId);
			interstitialFBId = valueOf (lines [init + 5], interstitialFBId);
		}
	}

	/// <summary>
	/// Returns the text between the first and second colon, so "banner:abc" gives "abc"; a line
	/// with no colon keeps current.
	/// </summary>
	private string valueOf(string line, string current) {
		string[] parts = line.Split (splitChar);
		return (parts.Length > 1) ? parts [1] : current;
	}

	void Start () 
	{

		// RequestRewardBasedVideo and ShowRewardBasedVideo use the field assigned here, so they
		// depend on Start having run first.
		rewardBasedVideo = RewardBasedVideoAd.Instance;
		rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
		rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
		rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
		rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
		rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
		rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
		rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
    }

    /// <summary>
    /// Copies the counts and arrays that LoadCrossadSystem wrote into the GlobalStateData on the
    /// object named "GSD". Each count must not exceed its source array's length, or the copy loop
    /// throws.
    /// </summary>
    public void loadCrossadSystemData()
    {
        GSD = GameObject.Find("GSD");
        GlobalStateData GSDat = GSD.GetComponent<GlobalStateData>();

        banners = GSDat.banners;
        banners_str = new string[banners];

        for (int i = 0; i < banners; i++)
        {
            banners_str[i] = GSDat.banners_str[i];
        }

        inters = GSDat.inters;
        inters_str = new string[inters];

        for (int i = 0; i < inters; i++)
        {
            inters_str[i] = GSDat.inters_str[i];
        }
    }

    /// <summary>
    /// Puts an Audience Network banner at the top when up is true and at the bottom otherwise, and
    /// disposes a banner that is already showing. A load failure or an exception clears
    /// requestingBanner and asks AdMob 3 seconds later. A click disposes the banner and requests a
    /// new one from the preferred network.
    /// </summary>
    public void RequestBannerFacebook(bool up = false)
    {
		if (requestingBanner) {
			return;
		}

		requestingBanner = true;
		try {
			this.up = up;
			if (bannerViewFacebook != null && banner_showing) {
				bannerViewFacebook.Dispose();
				banner_showing = false;
			}
			bannerViewFacebook = new AdView (bannerFBId, AudienceNetwork.AdSize.BANNER_HEIGHT_50);
			bannerViewFacebook.Register (gameObject);
			bannerViewFacebook.adViewDidFailWithError = delegate(string error) {
				requestingBanner = false;
				banner_showing = false;
				bannerViewFacebook.DisableAutoRefresh();
				print("Error cargando banner de FB " + error);

				print ("Invocando banner admob en 5");
				DOVirtual.DelayedCall (3f, delegate {
					RequestBanner (up);
				});
			};
			bannerViewFacebook.AdViewDidClick = delegate {
				bannerViewFacebook.Dispose();
				requestingBanner = false;
				banner_showing = false;
				if (AdController.AdmobFirstBanner) {
					RequestBanner (this.up);
				}
				else {
					RequestBannerFacebook(this.up);
				}
			};
			bannerViewFacebook.AdViewDidLoad = delegate {
				// A load reported while banner_showing is already set is ignored, so Show is not
				// called a second time.
				if (banner_showing) return;
					requestingBanner = false;
				banner_showing = true;
				bannerViewFacebook.Show ((up == true) ? AudienceNetwork.AdPosition.TOP : AudienceNetwork.AdPosition.BOTTOM);
			};
			bannerViewFacebook.LoadAd();
		}
		catch (Exception e) {
			Debug.Log ("He pillado una excepion cargando banner de facebook: " + e.Message);
			requestingBanner = false;

			DOVirtual.DelayedCall (3f, delegate {
				RequestBanner (up);
			});
		}
    }

    /// <summary>
    /// Disposes the previous Audience Network interstitial and starts loading a new one. A load
    /// failure retries with AdMob after 3 seconds and an exception switches to AdMob at once.
    /// Closing the ad sets InterstitialShown and preloads the next interstitial from the preferred
    /// network.
    /// </summary>
    public void RequestInterstitialFacebook()
    {
		try {
			Debug.Log ("CARGANDO FACEBOOK");
			if (interstitialFacebook != null) interstitialFacebook.Dispose ();
			interstitialFacebook = new AudienceNetwork.InterstitialAd (interstitialFBId);
			interstitialFacebook.Register (gameObject);
			showingAdmob = false;
			interstitialFacebook.InterstitialAdDidFailWithError = delegate(string error) {
				Debug.Log ("Error cargando interstitial de FB");
				showingAdmob = true;
				DOVirtual.DelayedCall (3f, RequestInterstitial);
			};
			interstitialFacebook.interstitialAdDidClose = delegate {
				AdController.InterstitialShown = true;
				if (AdController.AdmobFirstInsterstitial) {
					RequestInterstitial ();
				} else {
					RequestInterstitialFacebook ();
				}
			};
			interstitialFacebook.InterstitialAdDidLoad = delegate {
				// The AdMob load handler sets this same AdController.InterstitialLoaded flag.
				AdController.InterstitialLoaded = true;

			};
			interstitialFacebook.LoadAd ();
		} catch (Exception) {
			RequestInterstitial ();
		}
    }

    /// <summary>
    /// Shows the Audience Network interstitial and clears the shared flag when that flag is set;
    /// otherwise hands the call to ShowInterstitial.
    /// </summary>
    public void ShowInterstitialFacebook()
    {
        if (AdController.InterstitialLoaded)
        {
            interstitialFacebook.Show();
            AdController.InterstitialLoaded = false;
        }
        else
        {
            ShowInterstitial();
        }
    }

    /// <summary>
    /// Builds an AdMob smart banner at the top or bottom and destroys one that is already showing.
    /// banner_showing is set before the load finishes. A load failure asks Audience Network 5
    /// seconds later through HandleAdFailedToLoad, and an exception here does so after 3 seconds.
    /// </summary>
    public void RequestBanner(bool up = false) {
		if (requestingBanner) {
			return;
		}

		requestingBanner = true;
		try {
			
			this.up = up;
			if (bannerView != null && banner_showing) {
				bannerView.Destroy ();
				banner_showing = false;
			}
			if (banner_showing){
				return;
			}
			banner_showing = true;
			string adUnitId = bannerId;
			bannerView = new BannerView (adUnitId, GoogleMobileAds.Api.AdSize.SmartBanner, (up == true) ? GoogleMobileAds.Api.AdPosition.Top : GoogleMobileAds.Api.AdPosition.Bottom);
			bannerView.OnAdLoaded += HandleAdLoaded;
			bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
			bannerView.OnAdOpening += HandleAdOpened;
			bannerView.OnAdClosed += HandleAdClosed;
			bannerView.OnAdLeavingApplication += HandleAdLeftApplication;
			bannerView.LoadAd (createAdRequest ());

		} catch (Exception e) {
			Debug.Log ("He pillado una excepion cargando banner de admob: " + e.Message);
			requestingBanner = false;
			DOVirtual.DelayedCall (3f, delegate {
				RequestBannerFacebook (up);	
			});

		}
    }

    /// <summary>
    /// Destroys any previous AdMob interstitial, then builds and loads a new one with the handlers
    /// below. An exception falls back to Audience Network immediately.
    /// </summary>
    public void RequestInterstitial()
    {
		try {
			Debug.Log ("CARGANDO ADMOB");

			showingAdmob = true;
			string adUnitId = interstitialId;
			if (interstitial != null) interstitial.Destroy ();
			interstitial = new GoogleMobileAds.Api.InterstitialAd (adUnitId);

			interstitial.OnAdLoaded += HandleInterstitialLoaded;
			interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
			interstitial.OnAdOpening += HandleInterstitialOpened;
			interstitial.OnAdClosed += HandleInterstitialClosed;
			interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;
			interstitial.LoadAd (createAdRequest ());
		} catch (Exception) {
			RequestInterstitialFacebook ();
		}
    }

    /// <summary>
    /// A request with no targeting; the banner, interstitial and rewarded-video loads all use it.
    /// </summary>
    public AdRequest createAdRequest()
    {
        return new AdRequest.Builder().Build();
    }

    public void RequestRewardBasedVideo()
    {
        string adUnitId = videoId;
        rewardBasedVideo.LoadAd (createAdRequest (), adUnitId);
    }

    public void ShowInterstitial() {
		Debug.Log ("MOSTRANDO ADMOB");
		// interstitial must already exist, so RequestInterstitial has to have run; an ad that has
		// not loaded passes the call to the Audience Network path.
		if (interstitial.IsLoaded ()) {
			interstitial.Show ();
			showingAdmob = false;
		} else {
			ShowInterstitialFacebook ();
		}
    }

	/// <summary>
	/// Stores the reward type and the store flag for the rewarded handler. If no video has loaded,
	/// nothing is shown and no reward follows.
	/// </summary>
	public void ShowRewardBasedVideo(rewardType type, bool store = false) {
		lastRewardType = type;
		this.store = store;
		rewarded = false;

		if (rewardBasedVideo.IsLoaded ()) {
			rewardBasedVideo.Show ();
		}
	}

	public void HandleAdLoaded(object sender, EventArgs args) {
		requestingBanner = false;
	}

	/// <summary>
	/// Clears both banner flags so the retry is not blocked, then asks Audience Network for a
	/// banner at the same position 5 seconds later.
	/// </summary>
	public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args) {
		requestingBanner = false;
		banner_showing = false;
		print("Error cargando banner admob " + args.Message);

		print ("Invocando banner facebook en 5");
		DOVirtual.DelayedCall (5f, delegate {
			RequestBannerFacebook(up);		
		});
	}

	public void HandleAdOpened(object sender, EventArgs args) {}

	void HandleAdClosing(object sender, EventArgs args) {}

	/// <summary>
	/// After the AdMob banner closes, Invoke calls the preferred network's request method by name
	/// 2.5 seconds later.
	/// </summary>
	public void HandleAdClosed(object sender, EventArgs args) {
		requestingBanner = false;
		banner_showing = false;
		if (AdController.AdmobFirstBanner) {
			Invoke ("RequestBanner", 2.5f);
		} else {
			Invoke ("RequestBannerFacebook", 2.5f);
		}
	}

	public void HandleAdLeftApplication(object sender, EventArgs args) {}

    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        AdController.InterstitialLoaded = true;
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
		DOVirtual.DelayedCall (3f, RequestInterstitialFacebook);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args) {
    }

    void HandleInterstitialClosing(object sender, EventArgs args)
    {
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        AdController.InterstitialShown = true;
		if (AdController.AdmobFirstInsterstitial) {
			RequestInterstitial ();
		} else {
			RequestInterstitialFacebook ();
		}
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleInterstitialLeftApplication event received");
    }

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLoaded event received.");
    }

	/// <summary>
	/// Retries the AdMob rewarded video after 3 seconds.
	/// </summary>
	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
		DOVirtual.DelayedCall (3f, RequestRewardBasedVideo);
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoStarted event received");
    }

    /// <summary>
    /// Preloads the next rewarded video as soon as one closes.
    /// </summary>
    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        RequestRewardBasedVideo();
    }

	/// <summary>
	/// A store view adds 50 coins before the type-specific reward. Each truck case passes its
	/// number to SaveItems.AddCards, so truck3 calls AddCards(3, 1), and then refreshes the
	/// GalleryItem checks; skip continues the current level.
	/// </summary>
	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		rewarded = true;
		if (store)
			CoinsController.AddCoin (50);
		switch (lastRewardType) {
		case rewardType.skip:
			FacebookManager.RegisterRewardSuccess (FacebookManager.skip);
			LevelController.Instance.Continue ();
			break;
		case rewardType.coins:
			FacebookManager.RegisterRewardSuccess (FacebookManager.coins);
			GalleryItem.MakeChecks ();
			break;
		case rewardType.truck1:
			SaveItems.AddCards (1, 1);
			GalleryItem.MakeChecks ();
			break;
		case rewardType.truck2:
			SaveItems.AddCards (2, 1);
			GalleryItem.MakeChecks ();
			break;
		case rewardType.truck3:
			SaveItems.AddCards (3, 1);
			GalleryItem.MakeChecks ();
			break;
		case rewardType.truck4:
			SaveItems.AddCards (4, 1);
			GalleryItem.MakeChecks ();
			break;
		}
	}

	public enum rewardType
	{
		skip, coins, truck1, truck2, truck3, truck4
	}

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print("HandleRewardBasedVideoLeftApplication event received");
    }
}
