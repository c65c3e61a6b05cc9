// Stand-in for the Chartboost ads SDK: interstitials and rewarded videos that cache on a later frame.
using System;
using System.Collections.Generic;
using UnityEngine;

// The failure events are kept for the callers; caching never fails here.
#pragma warning disable 0067

namespace ChartboostSDK
{
    public class CBLocation
    {
        static CBLocation defaultLocation;
        readonly string name;

        CBLocation(string name)
        {
            this.name = name;
        }

        public static CBLocation Default
        {
            get
            {
                if (defaultLocation == null)
                    defaultLocation = new CBLocation("Default");
                return defaultLocation;
            }
        }

        public override string ToString()
        {
            return name;
        }
    }

    public enum CBImpressionError
    {
        Internal,
        NoAdFound
    }

    public static class Chartboost
    {
        public static event Action<bool> didInitialize;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadInterstitial;
        public static event Action<CBLocation> didCacheInterstitial;
        public static event Action<CBLocation, CBImpressionError> didFailToLoadRewardedVideo;
        public static event Action<CBLocation> didCacheRewardedVideo;
        public static event Action<CBLocation, int> didCompleteRewardedVideo;

        static bool autoCache;
        // The locations that have an ad cached, made on first use.
        static HashSet<string> interstitials, rewardedVideos;

        static HashSet<string> Interstitials
        {
            get
            {
                if (interstitials == null)
                    interstitials = new HashSet<string>();
                return interstitials;
            }
        }

        static HashSet<string> RewardedVideos
        {
            get
            {
                if (rewardedVideos == null)
                    rewardedVideos = new HashSet<string>();
                return rewardedVideos;
            }
        }

        /// <summary>Starts the SDK; didInitialize(true) comes on a later frame.</summary>
        public static void CreateWithAppId(string appId, string appSignature)
        {
            // The app id and signature are not used in this stub, and initialization always
            // succeeds; the Chartboost SDK checks them with its servers and can report false.
            KitRunner.Later(() =>
            {
                if (didInitialize != null)
                    didInitialize(true);
            });
        }

        /// <summary>With auto-cache on, a shown ad stays cached.</summary>
        public static void setAutoCacheAds(bool autoCacheAds)
        {
            autoCache = autoCacheAds;
        }

        public static void cacheInterstitial(CBLocation location)
        {
            KitRunner.Later(() =>
            {
                Interstitials.Add(location.ToString());
                if (didCacheInterstitial != null)
                    didCacheInterstitial(location);
            });
        }

        public static void cacheRewardedVideo(CBLocation location)
        {
            KitRunner.Later(() =>
            {
                RewardedVideos.Add(location.ToString());
                if (didCacheRewardedVideo != null)
                    didCacheRewardedVideo(location);
            });
        }

        public static bool hasInterstitial(CBLocation location)
        {
            return Interstitials.Contains(location.ToString());
        }

        public static void showInterstitial(CBLocation location)
        {
            if (!Interstitials.Contains(location.ToString()))
            {
                Debug.Log("Chartboost interstitial not cached");
                return;
            }
            if (!autoCache)
                Interstitials.Remove(location.ToString());
            Debug.Log("Chartboost interstitial shown");
        }

        /// <summary>Plays a cached video to the end and raises didCompleteRewardedVideo with a reward of 1.</summary>
        public static void showRewardedVideo(CBLocation location)
        {
            if (!RewardedVideos.Contains(location.ToString()))
            {
                Debug.Log("Chartboost rewarded video not cached");
                return;
            }
            if (!autoCache)
                RewardedVideos.Remove(location.ToString());
            Debug.Log("Chartboost rewarded video shown");
            if (didCompleteRewardedVideo != null)
                didCompleteRewardedVideo(location, 1);
        }
    }
}
