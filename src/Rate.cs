/*
 * Rating prompt: one button opens the store page, the other shows an interstitial, and both hide
 * the prompt.
 */
using UnityEngine;

public class Rate : MonoBehaviour {

	public void callURL() 
	{
		Application.OpenURL ("market://details?id=com.gb.gunflip");
		gameObject.SetActive (false);
	}

	public void no()
	{
		AdsManager.Instance.ShowInterstitialFacebook ();
		gameObject.SetActive (false);
	}
}
