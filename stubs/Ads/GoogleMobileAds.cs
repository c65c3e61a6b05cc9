// Stand-in for the Google Mobile Ads (AdMob) plugin: banner, interstitial and rewarded ads that load on a later frame.
using System;
using UnityEngine;

// The failure events are kept for the callers; a load never fails here.
#pragma warning disable 0067

namespace GoogleMobileAds.Api
{
    public class MobileAds
    {
        public static void Initialize(string appId)
        {
            // Nothing to set up: every ad loads.
        }
    }

    public class AdSize
    {
        AdSize()
        {
        }

        public static AdSize SmartBanner
        {
            get { return new AdSize(); }
        }
    }

    public enum AdPosition
    {
        Bottom
    }

    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build()
            {
                return new AdRequest();
            }
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class Reward : EventArgs
    {
        public string Type { get; set; }
        public double Amount { get; set; }
    }

    public class BannerView
    {
        bool loaded, destroyed;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public BannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        /// <summary>Loads on a later frame and raises OnAdLoaded then.</summary>
        public void LoadAd(AdRequest request)
        {
            KitRunner.Later(() =>
            {
                if (destroyed)
                    return;
                loaded = true;
                if (OnAdLoaded != null)
                    OnAdLoaded(this, EventArgs.Empty);
            });
        }

        public void Show()
        {
            if (loaded && !destroyed)
                Debug.Log("AdMob banner shown");
        }

        public void Hide()
        {
            if (loaded && !destroyed)
                Debug.Log("AdMob banner hidden");
        }

        public void Destroy()
        {
            destroyed = true;
        }
    }

    public class InterstitialAd
    {
        bool loaded, destroyed;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        public InterstitialAd(string adUnitId)
        {
        }

        /// <summary>Loads on a later frame and raises OnAdLoaded then.</summary>
        public void LoadAd(AdRequest request)
        {
            KitRunner.Later(() =>
            {
                if (destroyed)
                    return;
                loaded = true;
                if (OnAdLoaded != null)
                    OnAdLoaded(this, EventArgs.Empty);
            });
        }

        /// <summary>Shows a loaded ad once and raises OnAdClosed; it must be loaded again to show again.</summary>
        public void Show()
        {
            if (!loaded || destroyed)
            {
                Debug.Log("AdMob interstitial not loaded");
                return;
            }
            loaded = false;
            Debug.Log("AdMob interstitial shown");
            if (OnAdClosed != null)
                OnAdClosed(this, EventArgs.Empty);
        }

        public void Destroy()
        {
            destroyed = true;
        }
    }

    public class RewardBasedVideoAd
    {
        static RewardBasedVideoAd instance;
        bool loaded;

        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<Reward> OnAdRewarded;
        public event EventHandler<EventArgs> OnAdClosed;

        RewardBasedVideoAd()
        {
        }

        /// <summary>The one shared rewarded video.</summary>
        public static RewardBasedVideoAd Instance
        {
            get
            {
                if (instance == null)
                    instance = new RewardBasedVideoAd();
                return instance;
            }
        }

        /// <summary>Loads on a later frame and raises OnAdLoaded then.</summary>
        public void LoadAd(AdRequest request, string adUnitId)
        {
            KitRunner.Later(() =>
            {
                loaded = true;
                if (OnAdLoaded != null)
                    OnAdLoaded(this, EventArgs.Empty);
            });
        }

        /// <summary>Plays a loaded video to the end: raises OnAdRewarded, then OnAdClosed; it must be loaded again to show again.</summary>
        public void Show()
        {
            if (!loaded)
            {
                Debug.Log("AdMob rewarded video not loaded");
                return;
            }
            loaded = false;
            Debug.Log("AdMob rewarded video shown");
            if (OnAdRewarded != null)
                OnAdRewarded(this, new Reward { Type = "Reward", Amount = 1 });
            if (OnAdClosed != null)
                OnAdClosed(this, EventArgs.Empty);
        }
    }
}
