/*
 * On click, logs one analytics event for each set flag and then opens URL; nothing happens while
 * URL is null.
 */
using UnityEngine;

public class WebLauncher : MonoBehaviour {

	public bool isCrossInters, isCrossExit, isCrossIcon;

	public string URL;

	public void OnMouseDown() {
		if (URL != null) {
			if (isCrossInters) {
				FacebookManager.RegisterAnalytic(FacebookManager.cross_interstitial_click);
			}

			if (isCrossExit) {
				FacebookManager.RegisterAnalytic(FacebookManager.cross_exit_click);
			}

			if (isCrossIcon) {
				FacebookManager.RegisterAnalytic(FacebookManager.cross_icons_click);
			}

			Application.OpenURL(URL);
		}
	}
}
