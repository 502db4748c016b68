/*
 * Requests both networks' interstitials and a rewarded video once, guarded by
 * AdController.AdsPreloaded.
 */
using UnityEngine;

public class AdPreloader : MonoBehaviour {
	public void Load() {
		if (!AdController.AdsPreloaded) {
			AdsManager.Instance.RequestInterstitial ();
			AdsManager.Instance.RequestInterstitialFacebook ();
			AdsManager.Instance.RequestRewardBasedVideo ();
			AdController.AdsPreloaded = true;
		}
	}
}
