/*
 * Downloads a cross-promotion config and uses it to decide which house ads appear, which ad
 * network goes first and which apps the icons link to. The four generic lines are parsed first,
 * then a per-package block that can override them. The parsed network lists are stored in
 * PlayerPrefs and in GlobalStateData, where AdsManager copies them from. Icons and a one-time
 * house interstitial are then downloaded into Images whose WebLauncher opens the store page.
 */
using UnityEngine;
using System;
using System.Collections;
using UnityEngine.UI;

public class LoadCrossadSystem : MonoBehaviour {
    [SerializeField]
    Image[] splashIcons;
    [SerializeField]
    Image[] exitIcons;
    [SerializeField]
    Image interstitial;
    string[] iconNames;
    string[] referredApps;
    string sInter;
    string interstitial1, interstitial2, interstitial3, interstitial4;
	int count;
	string banner1;
	string banner2;
	AdsManager adsManager;

	public static bool showingInterstitial;
	public static bool showingSplashIcons;
	public static bool showingExitIcons;
	/// <summary>
	/// Stay empty until parsed, which leaves the AdController preferences unchanged.
	/// </summary>
	string[] interstitials = new string[0];
	string[] banners = new string[0];
	GlobalStateData GSD;
	// Use this for initialization
	void Start () {
		// The coroutine pauses at its first yield, so GSD, adsManager and the arrays below are set
		// before parsing uses them.
		StartCoroutine(downloadFileAndScan("http://cdn.example/config.txt"));
		GSD = GameObject.Find ("GSD").GetComponent<GlobalStateData>();
		adsManager = GameObject.Find ("AdsManager").GetComponent<AdsManager> ();

        iconNames = new string[3];
        referredApps = new string[3];
    }

    /// <summary>
    /// Puts one downloaded image into a splash icon and its matching exit icon, with both linking
    /// to the same app; a disabled flag hides that icon and its whole group.
    /// </summary>
    IEnumerator downloadImgSplash(string url, Image splashIcon, string referredApp, Image exitIcon) {

        Texture2D texture = new Texture2D(1, 1);

		WWW www = new WWW(url);
        yield return www;

        www.LoadImageIntoTexture(texture);
        Sprite image = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));

		if(showingSplashIcons){
			splashIcon.sprite = image;
			splashIcon.GetComponent<WebLauncher>().URL =
				storeUrl (referredApp);
		}else{
			InterfaceController.Instance.ShowCrossAdSplashIcons (false);
			splashIcon.gameObject.SetActive(false);
		}

		if(showingExitIcons){
			exitIcon.sprite = image;
			exitIcon.GetComponent<WebLauncher> ().URL =
				storeUrl (referredApp);
		}else{
			InterfaceController.Instance.ShowCrossAdExitIcons (false);
			exitIcon.gameObject.SetActive(false);
		}
    }

    IEnumerator downloadFileAndScan(string url) {

        WWW www = new WWW(url);
        yield return www;

		getDataWithGenericInfo (www.text);
		getDataWithSpecificInfo(www.text);

		adsManager.loadCrossadSystemData ();

        // The else branch runs only when both groups are off, and it hides both.
        if (showingSplashIcons || showingExitIcons)
        {
            for (int i = 0; i < splashIcons.Length; i++)
            {
                StartCoroutine(downloadImgSplash("http://cdn.example/" + iconNames[i] + ".png", splashIcons[i], referredApps[i], exitIcons[i]));
            }

            if (showingSplashIcons)
                InterfaceController.Instance.ShowCrossAdSplashIcons(true);
            if (showingExitIcons)
                InterfaceController.Instance.ShowCrossAdExitIcons(true);
        }else{
            if (!showingSplashIcons)
                InterfaceController.Instance.ShowCrossAdSplashIcons(false);
            if (!showingExitIcons)
                InterfaceController.Instance.ShowCrossAdExitIcons(false);
        }

        // interstitialShown limits the house interstitial to once while that GlobalStateData
        // lives. A network banner and GooglePlayGamesScript.StartGPGS are called only when the
        // house interstitial is skipped.
        if (!GlobalStateData.Instance.interstitialShown && showingInterstitial)
        {
            StartCoroutine(downloadImg("http://cdn.example/" + sInter + ".jpg", interstitial, referredApps[0]));

            GlobalStateData.Instance.interstitialShown = true;
        }
        else
        {
			if (AdController.AdmobFirstBanner) {
				AdsManager.Instance.RequestBanner (false);
			} else {
				AdsManager.Instance.RequestBannerFacebook (false);

			}
			GooglePlayGamesScript.StartGPGS();
		}
    }

	IEnumerator downloadImg(string url, Image holder, string referredApp) {

		Texture2D texture = new Texture2D(1, 1);

		WWW www = new WWW(url);
		yield return www;
		print (url);
		www.LoadImageIntoTexture(texture);
		Sprite image = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f));
		holder.sprite = image;

		holder.GetComponent<WebLauncher> ().URL =
			storeUrl (referredApp);
		InterfaceController.Instance.ShowCrossAdInterstitial (true);
    }

	private string storeUrl(string referredApp) {
		return "market://details?id=" + Uri.EscapeDataString (referredApp ?? string.Empty);
	}

	/// <summary>
	/// Case-sensitive: only the exact text "true" returns true, so "True" gives false.
	/// </summary>
	bool str2bool(string str){
		bool x = false;
		if (str.Equals ("true")) {
			x = true;
		}
		return x;
	}

	/// <summary>
	/// Starts past the four generic lines and walks five-line blocks, each a package name followed
	/// by four generic-format lines, skipping one empty line before each check. A matching block is
	/// parsed again by getDataWithGenericInfo and overrides the generic values.
	/// </summary>
	void getDataWithSpecificInfo(string file) {
		string[] lines = file.Split ('\n');
		int init = 4;
		int value = lines.Length;

		while (init < value) {
			if (lines [init].Equals (string.Empty)) {
				init++;
			}

			if (init >= value)
				break;

			if (GameStatus.AndroidPackageName.Equals (lines [init])) {
				getDataWithGenericInfo (removeLinesFromStr(file, init + 1));
				break;
			} else {
				init += 5;	
			}

			if (init >= value)
				break;
		}
		// The first entry equal to "admob" or "facebook" decides the order, so
		// "house-facebook-admob" puts Audience Network first.
		for(int i = 0; i<interstitials.Length; i++){
			if (interstitials [i].Equals ("admob")) {
				AdController.AdmobFirstInsterstitial = true;
				break;
			} else if (interstitials [i].Equals ("facebook")) {
				AdController.AdmobFirstInsterstitial = false;
				break;
			}
		}
		for(int i = 0; i<banners.Length; i++){
			if (banners [i].Equals ("admob")) {
				AdController.AdmobFirstBanner = true;
				break;
			} else if (banners [i].Equals ("facebook")) {
				AdController.AdmobFirstBanner = false;
				break;
			}
		}

		// Preloading starts only after the preferences are settled, and it needs an AdPreloader in
		// the scene.
		FindObjectOfType<AdPreloader> ().Load ();
	}

	/// <summary>
	/// Returns the lines from index lines onward, each followed by a newline: "a\nb\nc" with 1
	/// gives "b\nc\n".
	/// </summary>
	string removeLinesFromStr(string str, int lines){
		string[] strs = str.Split ('\n');
		string final = string.Empty;

		if (strs.Length >= lines) {
			for (int i = lines; i < strs.Length; i++) {
				final = final + strs[i] + "\n";
			}
		}

		return final;
	}

	void getDataWithGenericInfo(string file){
		
		string[] lines = file.Split ('\n');
		if (lines.Length >= 4) {
			string[] values = lines [0].Split ('-');
			if (values.Length == 3) {
				string[] values_aux1 = values [0].Split ('_');
				string[] values_aux2 = values [1].Split ('_');
				string[] values_aux3 = values [2].Split ('_');


				if (values_aux1.Length == 2) {
					showingInterstitial = str2bool(values_aux1 [1]);
				}
				if (values_aux2.Length == 2) {
					showingSplashIcons = str2bool(values_aux2 [1]);
				}

				if (values_aux3.Length == 2) {
					showingExitIcons = str2bool(values_aux3 [1]);
				}
			} else {
				showingInterstitial = false;
				showingSplashIcons = false;
				showingExitIcons = false;
			}

			string[] values2 = lines[1].Split('-');

			if (values2.Length == 3) {
				referredApps[0] = values2[0];
				referredApps[1] = values2[1];
				referredApps[2] = values2[2];
			}

			string[] values3 = lines[2].Split('-');

			if (values3.Length == 4)
			{
				sInter = values3[0];
				iconNames[0] = values3[1];
				iconNames[1] = values3[2];
				iconNames[2] = values3[3];
			}

			string[] crosses = lines [3].Split ('/');
			if (crosses.Length == 2) {
				interstitials = crosses[0].Split ('-');

				// Each list is saved as a length key plus one indexed key per entry.
				PlayerPrefs.SetInt ("interstitial_Length", interstitials.Length);
				GSD.inters = interstitials.Length;
				GSD.inters_str = new string[interstitials.Length];

				for (int i = 0; i < interstitials.Length; i++) {
					Debug.Log("Inter nº" + i + ": " + interstitials [i]);
					PlayerPrefs.SetString ("interstitial_" + i, interstitials [i]);
					GSD.inters_str [i] = interstitials [i];
				}

				banners = crosses[1].Split ('-');

				GSD.banners = banners.Length;
				GSD.banners_str = new string[banners.Length];

				PlayerPrefs.SetInt ("banner_Length", banners.Length);
				for(int i = 0; i < banners.Length; i++){
					PlayerPrefs.SetString ("banner_" + i, banners [i]);
					GSD.banners_str [i] = banners [i];
				}
					
			} else {
				PlayerPrefs.SetInt ("interstitial_Length", 0);
				PlayerPrefs.SetInt ("banner_Length", 0);
			}

		}
	}
}
