/*
 * Moves between scenes with a fade. Each Load method starts fading in and begins an async load
 * with activation held back. Update lets the new scene activate once loading reaches 0.9 and the
 * fade has finished. Only one load runs at a time, because every entry point returns while loading
 * is set. On SplashScene, activation also waits until an interstitial has been shown or a 6-second
 * timer stops waiting for it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

public class SceneLoader : MonoBehaviour {

	[SerializeField]
	private FadeImage fadeImage;
    private AsyncOperation loading;
    [SerializeField]
    private string previousScene;
    
    private void Start()
    {
      
        // Clears the shown flag 3 seconds after the splash starts, so Update on the splash can
        // show an interstitial again.
        if(SceneManager.GetActiveScene().name.Equals("SplashScene"))
        {
            DOVirtual.DelayedCall(3, () =>
            {
                AdController.InterstitialShown = false; 
             });

        }
       
    }

  
    private void Update()
    {
		if (loading != null)
		{
			// While activation is held, progress runs from 0 to 0.9, so the label tops out at 90%.
			if (loading.progress * 100 > 1)
			{
				if(SceneManager.GetActiveScene().name.Equals("SplashScene")){
				    fadeImage.setLoadText(Mathf.Round(loading.progress * 100) + "%\nIf it takes too long maybe you don't have Internet.");}
				else fadeImage.setLoadText(Mathf.Round(loading.progress * 100) + "%");
			}
			else
			{
				fadeImage.setLoadText("loading");
			}
		}

        if (loading != null)
        {
            if(SceneManager.GetActiveScene().name.Equals("SplashScene")){
                // Counts seconds since the load began on the splash. Once cd (6 s) passes, the ad
                // is treated as shown, so the scene change stops waiting for it.
                cdcount += Time.deltaTime;

                if (cdcount >= cd && !AdController.InterstitialShown)
                {
                    AdController.InterstitialShown = true;
                }
                // Exceptions from the ad calls are swallowed, so a failing ad call never stops the
                // loading logic.
                try
                {
                    Debug.Log("LOADED: " + AdController.InterstitialLoaded + " SHOWN: " + AdController.InterstitialShown);
                    if (AdController.InterstitialLoaded && !AdController.InterstitialShown)
                    {
                        Debug.Log("MOSTRANDO AD");
                        
                        // AdmobFirstInsterstitial picks which of the two interstitial calls runs.
                        // The same choice is made at each ad point below.
                        if(AdController.AdmobFirstInsterstitial){
                            AdsManager.Instance.ShowInterstitial();
                        }else{
                            AdsManager.Instance.ShowInterstitialFacebook();
                        }
                        
                    }
                }catch(System.Exception)
                {

                }

                

                // On the splash, activation needs three things: the ad step finished, loading at
                // 0.9 and the fade complete.
                if (loading.progress >= 0.9f && fadeImage.IsFaded() &&AdController.InterstitialShown)
                {

                    loading.allowSceneActivation = true;
                }
            }else{
            if (loading.progress >= 0.9f && fadeImage.IsFaded())
            {

                loading.allowSceneActivation = true;
            }

            }
        }
        if(SceneManager.GetActiveScene().name.Equals("SlotScene"))
        {
            // While the rating window has never been shown, SlotScene returns here and Escape is
            // ignored.
            if (PlayerPrefsData.GetRatingWindowShown() == 0)
            {
                return;
            }

            
        }


        // Escape only acts when no load is in progress.
        if( loading==null && Input.GetKeyDown(KeyCode.Escape))
        {
            GoBack();
         
        }

    }
    const float cd = 6f;
    float cdcount = 0;
    private void SavePreviousScene()
    {
        
        PlayerPrefsData.SavePreviousScene(SceneManager.GetActiveScene().name);
    }
    public void LoadGameScene()
    {
        if (loading != null)
        {
            return;
        }
        // Saving the current scene first lets LoadPreviousScene come back here.
        SavePreviousScene();
        fadeImage.StarFadingIn();
        loading = SceneManager.LoadSceneAsync("GameScene");
        // Held back so the scene only swaps in after Update sees that the fade has finished.
        loading.allowSceneActivation = false;
    }


    public void LoadSlotScene()
    {
        if (loading != null)
        {
            return;
        }
        SavePreviousScene();
        fadeImage.StarFadingIn();
        loading = SceneManager.LoadSceneAsync("SlotScene");
        loading.allowSceneActivation = false;
    }

    public void LoadInventoryScene()
    {
        if (loading != null)
        {
            return;
        }

        // After 30 or more counted throws, an interstitial is shown and the counter is reset, so
        // the next ad needs another 30 throws.
        if(PlayerPrefsData.GetThrows()>=30){
                if(AdController.AdmobFirstInsterstitial){
                    AdsManager.Instance.ShowInterstitial();
                }else{
                    AdsManager.Instance.ShowInterstitialFacebook();
                }
            PlayerPrefsData.SaveThrows(0);
        }


        SavePreviousScene();
        fadeImage.StarFadingIn();
        loading = SceneManager.LoadSceneAsync("InventoryScene");
        loading.allowSceneActivation = false;
    }

    public void LoadSplashScene()
    {
        if (loading != null)
        {
            return;
        }
		// Clears the flag so the splash waits for a new interstitial before activating.
		AdController.InterstitialShown = false;
        SavePreviousScene();
        fadeImage.StarFadingIn();
        loading = SceneManager.LoadSceneAsync("SplashScene");
        loading.allowSceneActivation = false;
    }

    public void LoadStoreScene()
    {
        if (loading != null)
        {
            return;
        }

        if(PlayerPrefsData.GetThrows()>=30){
            if(AdController.AdmobFirstInsterstitial){
                AdsManager.Instance.ShowInterstitial();
            }else{
                AdsManager.Instance.ShowInterstitialFacebook();
            }
            PlayerPrefsData.SaveThrows(0);
        }


        SavePreviousScene();
        fadeImage.StarFadingIn();
        loading = SceneManager.LoadSceneAsync("StoreScene");
        loading.allowSceneActivation = false;
    }
    public void LoadPreviousScene()
    {
        if (loading != null)
        {
            return;
        }
        fadeImage.StarFadingIn();
        // Reads the stored scene before SavePreviousScene overwrites it with the current one. Two
        // calls in a row therefore bounce between the same pair of scenes.
        loading = SceneManager.LoadSceneAsync(PlayerPrefsData.GetPreviousScene());
        loading.allowSceneActivation = false;
        SavePreviousScene();
    }

    /// <summary>
    /// Returns to the previousScene set in the inspector, not the one stored in PlayerPrefs. Does
    /// nothing on the splash.
    /// </summary>
    public void GoBack()
    {
        if (loading != null||SceneManager.GetActiveScene().name.Equals("SplashScene"))
        {
            return;
        }
        if (SceneManager.GetActiveScene().name.Equals("InventoryScene"))
        {
            // The toggle makes every second back press from InventoryScene show an ad. False
            // becomes true and shows one, and the next press turns it back to false.
            AdController.ShowAdTime = !AdController.ShowAdTime;
            if (AdController.ShowAdTime)
            {
                if(AdController.AdmobFirstInsterstitial){
                    AdsManager.Instance.ShowInterstitial();
                }else{
                    AdsManager.Instance.ShowInterstitialFacebook();
                }
            }
        }

        fadeImage.fade();
        fadeImage.StarFadingIn();
        loading = SceneManager.LoadSceneAsync(previousScene);
        loading.allowSceneActivation = false;
    }
}
