// Stand-in for the AdMob SDK (GoogleMobileAds.Api), the parts that src/ does not hold: a load fills
// on the next frame unless the ad unit id is empty or there is no network; a shown ad prints one
// line and closes.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Top, Bottom }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() { return new AdRequest(); }
        }
    }

    public class CustomNativeTemplateAd { }

    /// <summary>The events and load of every ad format.</summary>
    public abstract class Ad
    {
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        protected bool loaded;

        protected void Load(string adUnitId)
        {
            Engine.posted.Add(() =>
            {
                string error = string.IsNullOrEmpty(adUnitId) ? "No ad unit id"
                    : Application.internetReachability == NetworkReachability.NotReachable ? "No network" : null;
                loaded = error == null;
                if (loaded)
                    OnAdLoaded?.Invoke(this, EventArgs.Empty);
                else
                    OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = error });
            });
        }

        /// <summary>Shows a loaded ad: prints it and raises OnAdOpening.</summary>
        protected bool Open(string what)
        {
            if (!loaded)
                return false;
            loaded = false;
            Host.Print("AdMob " + what + " shown");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            return true;
        }

        protected void Closed() { OnAdClosed?.Invoke(this, EventArgs.Empty); }
        public bool IsLoaded() { return loaded; }
        public void Destroy() { loaded = false; }
    }

    public class BannerView : Ad
    {
        readonly string adUnitId;
        readonly AdPosition position;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.position = position;
            OnAdLoaded += (sender, args) => Host.Print("AdMob banner " + adUnitId + " shown at " + position);
        }

        public void LoadAd(AdRequest request) { Load(adUnitId); }
    }

    public class InterstitialAd : Ad
    {
        readonly string adUnitId;
        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) { Load(adUnitId); }

        public void Show()
        {
            // The interstitial closes as soon as it opens here, so OnAdClosed follows OnAdOpening
            // at once, unlike AdMob, where OnAdClosed comes only when the user dismisses the ad.
            if (Open("interstitial " + adUnitId))
                Closed();
        }
    }

    public class RewardBasedVideoAd : Ad
    {
        internal static RewardBasedVideoAd instance;
        public static RewardBasedVideoAd Instance { get { return instance ?? (instance = new RewardBasedVideoAd()); } }
        public event EventHandler<EventArgs> OnAdStarted;
        public event EventHandler<Reward> OnAdRewarded;

        string adUnitId;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            Load(adUnitId);
        }

        public void Show()
        {
            if (!Open("rewarded video " + adUnitId))
                return;
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            // The reward is always type "reward" and amount 1 here, unlike AdMob, where both come
            // from the ad unit's settings.
            OnAdRewarded?.Invoke(this, new Reward { Type = "reward", Amount = 1 });
            Closed();
        }
    }
}
