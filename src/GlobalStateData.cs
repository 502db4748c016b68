/*
 * Keeps one scene-surviving holder of cross-promotion data. A later duplicate destroys its
 * GameObject, and only the first instance resets interstitialShown to false.
 */
using UnityEngine;

public class GlobalStateData : MonoBehaviour {
    public static GlobalStateData Instance;

    public bool interstitialShown;
	public int banners;
	public int inters;
	public string[] banners_str;
	public string[] inters_str;
    public bool filled;

    void Awake () {
	    if (Instance == null) {
            DontDestroyOnLoad(this);
            Instance = this;
            interstitialShown = false;
	    } else {
		    if (Instance != this) {
                Destroy(this.gameObject);
            }
	    }
    }
}
