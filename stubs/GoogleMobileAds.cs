// Stand-in for the Google Mobile Ads plug-in (GoogleMobileAds.Api): no ad service is reached. A load
// succeeds on the next frame; a show prints what it shows and fires the SDK's events in their order.
using System;
using UnityEngine;

#pragma warning disable CS0067 // the failure and leaving events never fire here

namespace GoogleMobileAds.Api
{
    public enum AdPosition { Bottom }

    public class AdSize
    {
        public static readonly AdSize SmartBanner = new();
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new();
        }
    }

    public class Reward : EventArgs
    {
        public string Type;
        public double Amount;
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message;
    }

    public class BannerView
    {
        readonly string adUnitId;
        public BannerView(string adUnitId, AdSize adSize, AdPosition position) => this.adUnitId = adUnitId;
        public void LoadAd(AdRequest request) => Engine.Later(() => Engine.Print("AdMob banner " + adUnitId + " loaded"));
        public void Show() => Engine.Print("AdMob banner " + adUnitId + " shown");
        public void Destroy() => Engine.Print("AdMob banner " + adUnitId + " destroyed");
    }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public InterstitialAd(string adUnitId) => this.adUnitId = adUnitId;
        public bool IsLoaded() => loaded;
        public void LoadAd(AdRequest request) => Engine.Later(() => { loaded = true; OnAdLoaded?.Invoke(this, EventArgs.Empty); });

        public void Show()
        {
            loaded = false;
            Engine.Print("AdMob interstitial " + adUnitId + " shown");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            // Opening and closed both fire inside Show, so a closed handler runs before Show
            // returns; in the SDK, closed fires only when the user dismisses the ad.
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }

    /// <summary>One shared object for the whole program, as in the SDK.</summary>
    public class RewardBasedVideoAd
    {
        public static RewardBasedVideoAd Instance { get; internal set; } = new();
        string adUnitId;
        bool loaded;
        public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdStarted, OnAdClosed, OnAdLeavingApplication;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        internal RewardBasedVideoAd() { }
        public bool IsLoaded() => loaded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            this.adUnitId = adUnitId;
            Engine.Later(() => { loaded = true; OnAdLoaded?.Invoke(this, EventArgs.Empty); });
        }

        public void Show()
        {
            loaded = false;
            Engine.Print("AdMob video " + adUnitId + " shown");
            OnAdOpening?.Invoke(this, EventArgs.Empty);
            OnAdStarted?.Invoke(this, EventArgs.Empty);
            // The reward type and amount are fixed here and the reward always fires; in the SDK
            // they come from the ad unit's settings and only a watched video rewards.
            OnAdRewarded?.Invoke(this, new Reward { Type = "restart", Amount = 1 });
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }
    }
}
