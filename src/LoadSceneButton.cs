/*
 * On a mouse-down over this object's collider, requests a banner from Admob or Facebook, starts
 * Google Play Games, then loads the scene named in the inspector.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LoadSceneButton : MonoBehaviour {

    [SerializeField]
    private string scene;
    public bool bannerUpInSplash;

    void OnMouseDown() {

        if (AdController.AdmobFirstBanner)
            AdsManager.Instance.RequestBanner(bannerUpInSplash);
        else
            AdsManager.Instance.RequestBannerFacebook(bannerUpInSplash);

        GooglePlayGamesScript.StartGPGS();

        SceneManager.LoadScene(scene);
    }
}
