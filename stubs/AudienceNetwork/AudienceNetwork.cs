// Stand-in for the Audience Network SDK: a load fills on the next frame unless the placement id is
// empty or there is no network; a shown ad prints one line, and a shown interstitial then closes.
using System;
using UnityEngine;

namespace AudienceNetwork
{
    public enum AdSize { BANNER_HEIGHT_50 }

    public enum AdPosition { TOP, BOTTOM }

    public class AdView
    {
        readonly string placementId;
        public Action<string> adViewDidFailWithError;
        public Action AdViewDidClick, AdViewDidLoad;

        public AdView(string placementId, AdSize size) { this.placementId = placementId; }
        public void Register(GameObject gameObject) { }

        public void LoadAd()
        {
            Engine.posted.Add(() =>
            {
                string error = Error(placementId);
                if (error != null)
                    adViewDidFailWithError?.Invoke(error);
                else
                    AdViewDidLoad?.Invoke();
            });
        }

        public bool Show(AdPosition position)
        {
            Host.Print("Audience Network banner " + placementId + " shown at " + position);
            return true;
        }

        /// <summary>Why a load fails: no placement id or no network; null when it fills.</summary>
        internal static string Error(string placementId)
        {
            if (string.IsNullOrEmpty(placementId))
                return "No placement id";
            return Application.internetReachability == NetworkReachability.NotReachable ? "No network" : null;
        }

        public void DisableAutoRefresh() { }
        public void Dispose() { }
    }

    public class InterstitialAd
    {
        readonly string placementId;
        bool loaded;
        public Action<string> InterstitialAdDidFailWithError;
        public Action interstitialAdDidClose, InterstitialAdDidLoad;

        public InterstitialAd(string placementId) { this.placementId = placementId; }
        public void Register(GameObject gameObject) { }

        public void LoadAd()
        {
            Engine.posted.Add(() =>
            {
                string error = AdView.Error(placementId);
                loaded = error == null;
                if (loaded)
                    InterstitialAdDidLoad?.Invoke();
                else
                    InterstitialAdDidFailWithError?.Invoke(error);
            });
        }

        public bool Show()
        {
            if (!loaded)
                return false;
            loaded = false;
            Host.Print("Audience Network interstitial " + placementId + " shown");
            interstitialAdDidClose?.Invoke();
            return true;
        }

        public void Dispose() { loaded = false; }
    }
}
