/*
 * Runs three ad networks side by side (AdMob, Unity Ads and Chartboost) behind one component that
 * persists across scenes. Start initializes all three, unless a stored purchase flag says ads were
 * bought. It creates the AdMob banner, interstitial and rewarded video, and attaches the load and
 * close handlers that keep the is*Loaded flags current. The On* screen methods read those flags
 * and the networks' own ready checks to pick one interstitial in a fixed order for each screen.
 * ShowRewardedVideo stores the reward type and value and shows an AdMob or Unity rewarded video.
 * The network callbacks then report the outcome through the static rewardedVideoCallBack event,
 * using those stored values.
 */
using UnityEngine;
using System.Runtime.CompilerServices;
using UnityEngine.Advertisements;
using ChartboostSDK;
using GoogleMobileAds.Api;
using UnityEngine.UI;
using UnityEngine.Analytics;
using DialogueManagerManual;

namespace AdsManagerManual
{
    /// <summary>
    /// Meant to exist once: OnEnable keeps the first enabled copy and destroys the GameObject of
    /// any later one.
    /// </summary>
    public class AdsManager : MonoBehaviour
    {
        /// <summary>
        /// Reward amount and type from the last ShowRewardedVideo call; every rewarded result event
        /// carries these, whatever the network itself reports.
        /// </summary>
        private int rewardedVideoValue = 0;
        private RewardType rewardType;
        /// <summary>
        /// Outcome of the latest rewarded video, written by a network callback just before the
        /// event is raised.
        /// </summary>
        private RewardedVideoResult rewardedVideoResult;

        protected static AdsManager _instance = null;

        public AdsPlatform adsPlatform;
        /// <summary>
        /// When true, each SDK callback appends a line to the matching Text field, so
        /// AdmobCallBack, UnityCallBack and ChartboostCallBack must all be assigned.
        /// </summary>
        public bool ShowCallBacks = false;
        /// <summary>
        /// Checked only by ShowBanner; the stored purchase read by isRemoveAds is a separate flag.
        /// </summary>
        public bool removeAds = false;

        #region Admob
        [Header("Admob Ads")]
        [Space(20)]
        public string admobAppId = string.Empty;
        public string bannerID = string.Empty;
        public string interstitialID = string.Empty;
        public string rewardedVideoID = string.Empty;

        /// <summary>
        /// Set true by the load handlers and false on failure or after use; the show paths test
        /// these flags rather than asking the SDK.
        /// </summary>
        public bool isBannerLoaded = false;
        public bool isInterstitialLoaded = false;
        public bool isAdmobRewardedVideoLoaded = false;
        /// <summary>
        /// Set when the AdMob rewarded video on screen grants its reward, so its close is not
        /// reported as Skipped.
        /// </summary>
        private bool isAdmobRewardGranted = false;


        private BannerView bannerView;
        private InterstitialAd interstitial;
        private RewardBasedVideoAd rewardBasedVideo;

        public Text AdmobCallBack;
        #endregion
        #region Unity Ads
        [Header("Unity Ads")]
        [Space(20)]
        public bool testAds = false;
        public string unityAdsID = string.Empty;
        /// <summary>
        /// Unity Ads placement used for rewarded videos; the interstitial paths call IsReady and
        /// Show without a placement, so they use the default one.
        /// </summary>
        public string zone = "rewardedVideo";

        public Text UnityCallBack;
        #endregion
        #region  Chartboost Ads
        [Header("Chartboost Ads")]
        [Space(20)]
        public string appID = string.Empty;
        public string appSignature = string.Empty;

        public Text ChartboostCallBack;

        #endregion

        /// <summary>
        /// Mirror of the stored AdsPurchased preference, refreshed on every isRemoveAds call.
        /// </summary>
        public bool adsPurchased = false;


        /// <summary>
        /// Returns the instance registered in OnEnable, or else searches the loaded scene for one;
        /// the result is null if no AdsManager exists.
        /// </summary>
        public static AdsManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType(typeof(AdsManager)) as AdsManager;
                }

                return _instance;
            }
        }

        public delegate void OnRewardedVideo(RewardType _typeOfVideoReward, RewardedVideoResult _resultOfVideo, int _valueOfVideoReward);
        /// <summary>
        /// Static, so subscribers outlive scene changes; it is raised once per Unity rewarded
        /// result, on an AdMob reward, and on an AdMob close without a reward.
        /// </summary>
        public static event OnRewardedVideo rewardedVideoCallBack;
        void OnEnable()
        {
            // The first enabled copy registers itself and survives scene loads.
            if (_instance == null)
            {
                _instance = this;

                DontDestroyOnLoad(this);
            }
            else
            {
                if (this != _instance)
                {
                    Destroy(this.gameObject);
                }
            }
        }

        /// <summary>
        /// PlayerPrefs.GetInt gives 0 for a missing key, so a fresh install counts as not
        /// purchased. Any stored value other than 0 or 1 leaves adsPurchased at its previous value.
        /// </summary>
        bool isRemoveAds()
        {
            if (PlayerPrefs.GetInt("AdsPurchased") == 0)
            {
                adsPurchased = false;
            }
            else if (PlayerPrefs.GetInt("AdsPurchased") == 1)
            {
                adsPurchased = true;
            }
            return adsPurchased;
        }

        /// <summary>
        /// Writes the purchase flag. The On* methods read it on every call and stop showing ads at
        /// once, while the SDK setup already done in Start stays in place for this session.
        /// </summary>
        public void  AdsPurchasedMine()
        {
            PlayerPrefs.SetInt("AdsPurchased", 1);
        }

        /// <summary>
        /// Releases the AdMob banner and interstitial and detaches every handler. Chartboost's
        /// events are static, so leaving them attached would keep calling into this component after
        /// it is gone. The rewarded video is the plugin's shared instance, so it is only
        /// unsubscribed, not destroyed.
        /// </summary>
        void OnDisable()
        {
            if (bannerView != null)
            {
                bannerView.Destroy();
                bannerView.OnAdLoaded -= HandleOnAdLoadedBanner;
                bannerView.OnAdFailedToLoad -= HandleOnAdFailedToLoadBanner;
            }
            if (interstitial != null)
            {
                interstitial.Destroy();
                interstitial.OnAdLoaded -= HandleOnAdLoaded;
                interstitial.OnAdFailedToLoad -= HandleOnAdFailedToLoad;
                interstitial.OnAdClosed -= HandleOnAdClosed;
            }

            if (rewardBasedVideo != null)
            {
                rewardBasedVideo.OnAdLoaded -= HandleRewardBasedVideoLoaded;
                rewardBasedVideo.OnAdFailedToLoad -= HandleRewardBasedVideoFailedToLoad;
                rewardBasedVideo.OnAdRewarded -= HandleRewardBasedVideoRewarded;
                rewardBasedVideo.OnAdClosed -= HandleRewardBasedVideoClosed;
            }

            Chartboost.didInitialize -= didInitialize;
            Chartboost.didFailToLoadInterstitial -= didFailToLoadInterstitial;
            Chartboost.didCacheInterstitial -= didCacheInterstitial;
            Chartboost.didFailToLoadRewardedVideo -= didFailToLoadRewardedVideo;
            Chartboost.didCacheRewardedVideo -= didCacheRewardedVideo;
            Chartboost.didCompleteRewardedVideo -= didCompleteRewardedVideo;
        }


        // Use this for initialization
        void Start()
        {
            // With ads bought nothing is initialized: the AdMob objects stay null and no handler
            // is attached.
            if (isRemoveAds())
            {
                return;
            }

            Advertisement.Initialize(unityAdsID, testAds);

            MobileAds.Initialize(admobAppId);
            // Each set of handlers is attached after its Request* call, because that call creates
            // the object the handlers belong to.
            RequestBanner();
            bannerView.OnAdLoaded += HandleOnAdLoadedBanner;
            bannerView.OnAdFailedToLoad += HandleOnAdFailedToLoadBanner;

            RequestInterstitial();
            interstitial.OnAdLoaded += HandleOnAdLoaded;
            interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
            interstitial.OnAdClosed += HandleOnAdClosed;

            RequestRewardBasedVideo();
            rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
            rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
            rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
            rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;


            //Chartboost initizlization
            Chartboost.didInitialize += didInitialize;
            Chartboost.didFailToLoadInterstitial += didFailToLoadInterstitial;
            Chartboost.didCacheInterstitial += didCacheInterstitial;
            Chartboost.didFailToLoadRewardedVideo += didFailToLoadRewardedVideo;
            Chartboost.didCacheRewardedVideo += didCacheRewardedVideo;
            Chartboost.didCompleteRewardedVideo += didCompleteRewardedVideo;

            // The handlers above are already in place when the SDK is created and asked to cache,
            // so callbacks raised during start-up reach them.
            Chartboost.CreateWithAppId(appID, appSignature);
            Chartboost.setAutoCacheAds(true);

            Chartboost.cacheInterstitial(CBLocation.Default);
            Chartboost.cacheRewardedVideo(CBLocation.Default);
            if (ShowCallBacks)
                AdmobCallBack.text = UnityCallBack.text = ChartboostCallBack.text = string.Empty;
        }

        #region Admob_CallBack

        private void RequestBanner()
        {
            // A smart banner anchored to the bottom of the screen; LoadAd starts the request, and
            // the result arrives through the two banner handlers.
            bannerView = new BannerView(bannerID, AdSize.SmartBanner, AdPosition.Bottom);
            // Create an empty ad request.
            AdRequest request = new AdRequest.Builder().Build();
            // Load the banner with the request.

            bannerView.LoadAd(request);
        }

        public void HandleOnAdLoadedBanner(object sender, System.EventArgs args)
        {
            print("HandleAdLoaded event received");
            if (ShowCallBacks)
                AdmobCallBack.text += "\nHandleAdLoadedBanner event received";
            isBannerLoaded = true;
        }

        public void HandleOnAdFailedToLoadBanner(object sender, AdFailedToLoadEventArgs args)
        {
            if (ShowCallBacks)
                AdmobCallBack.text += "\n" + "HandleFailedToReceiveAdBanner event received with message: "
                                     + args.Message;
            isBannerLoaded = false;
        }

        private void RequestInterstitial()
        {
            interstitial = new InterstitialAd(interstitialID);
            // Create an empty ad request.
            AdRequest request = new AdRequest.Builder().Build();
            // Load the interstitial with the request.

            interstitial.LoadAd(request);
        }


        public void HandleOnAdLoaded(object sender, System.EventArgs args)
        {
            if (ShowCallBacks)
                AdmobCallBack.text += "\nHandleAdLoaded event received";
            isInterstitialLoaded = true;
        }

        public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
        {
            if (ShowCallBacks)
                AdmobCallBack.text += "\n" + "HandleFailedToReceiveAd event received with message: "
                                        + args.Message;
            isInterstitialLoaded = false;
        }

        public void HandleOnAdClosed(object sender, System.EventArgs args)
        {
            if (ShowCallBacks)
                AdmobCallBack.text += "\nHandleAdClosed event received";
            // A shown interstitial is used up: until the next one loads, On* calls fall through to
            // the other networks.
            isInterstitialLoaded = false;
            // The used interstitial is destroyed and replaced by a new object, which starts
            // without handlers, so all three are attached again.
            interstitial.Destroy();
            RequestInterstitial();
            interstitial.OnAdLoaded += HandleOnAdLoaded;
            interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
            interstitial.OnAdClosed += HandleOnAdClosed;
        }

        /*
        REWARDED VIDEO ADS
        */
        private void RequestRewardBasedVideo()
        {
            // RewardBasedVideoAd.Instance is the plugin's shared object, so the handlers attached
            // in Start stay attached across reloads.
            rewardBasedVideo = RewardBasedVideoAd.Instance;
            AdRequest request = new AdRequest.Builder().Build();

            rewardBasedVideo.LoadAd(request, rewardedVideoID);
            // Cleared after the request, so a show cannot start until HandleRewardBasedVideoLoaded
            // reports the new video.
            isAdmobRewardedVideoLoaded = false;

        }

        public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
        {
            if (ShowCallBacks)
                AdmobCallBack.text += "\nHandleRewardBasedVideoLoaded event received";
            isAdmobRewardedVideoLoaded = true;
        }

        public bool isRewardBaseLoaded()
        {
            return isAdmobRewardedVideoLoaded;
        }

        /// <summary>
        /// Asks the SDK directly about the rewarded placement, unlike isRewardBaseLoaded, which
        /// reads the cached flag.
        /// </summary>
        public bool isReadyUnityAdsRewarded()
        {
            return Advertisement.IsReady(zone);
        }

        public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
        {
            if (ShowCallBacks)
                AdmobCallBack.text += "\n"
                                + "HandleRewardBasedVideoFailedToLoad event received with message: "
                                + args.Message;
            isAdmobRewardedVideoLoaded = false;
        }

        /// <summary>
        /// Reports Completed with the stored rewardType and rewardedVideoValue; the type and amount
        /// the network sends are only logged.
        /// </summary>
        public void HandleRewardBasedVideoRewarded(object sender, GoogleMobileAds.Api.Reward args)
        {
            string type = args.Type;
            double amount = args.Amount;

            isAdmobRewardGranted = true;
            rewardedVideoResult = RewardedVideoResult.Completed;
            if (rewardedVideoCallBack != null)
            {
                rewardedVideoCallBack(this.rewardType, this.rewardedVideoResult, this.rewardedVideoValue);
            }

            if (ShowCallBacks)
                AdmobCallBack.text += "\n" + "HandleRewardBasedVideoRewarded event received for "
                            + amount.ToString() + " " + type;
        }

        public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
        {
            // A video that granted its reward has reported Completed already; only an early close
            // is reported as Skipped.
            rewardedVideoResult = RewardedVideoResult.Skipped;
            if (!isAdmobRewardGranted && rewardedVideoCallBack != null)
            {
                rewardedVideoCallBack(this.rewardType, this.rewardedVideoResult, this.rewardedVideoValue);
            }
            isAdmobRewardGranted = false;

            if (ShowCallBacks)
                AdmobCallBack.text += "\nHandleRewardBasedVideoClosed event received";
            // A shown video is used up, so the next one is requested.
            RequestRewardBasedVideo();
        }

        #endregion


        #region ChartboostCallBack

        void didInitialize(bool status)
        {
            if (ShowCallBacks)
                ChartboostCallBack.text += "\n" + string.Format("didInitialize: {0}", status);
        }


        void didCacheInterstitial(CBLocation location)
        {
            if (ShowCallBacks)
                ChartboostCallBack.text += "\n" + ("didCacheInterstitial: " + location);
        }

        void didFailToLoadInterstitial(CBLocation location, CBImpressionError error)
        {

            // Retries caching right after each failure, with no limit or delay between attempts.
            Chartboost.cacheInterstitial(CBLocation.Default);
            if (ShowCallBacks)
                ChartboostCallBack.text += "\n" + "Failed to cache chartboost Interstitial... trying again...";
        }

        void didCacheRewardedVideo(CBLocation location)
        {
            if (ShowCallBacks)
                ChartboostCallBack.text += "\n" + "didCacheRewardedVideo: " + location;
        }

        void didFailToLoadRewardedVideo(CBLocation location, CBImpressionError error)
        {
            Chartboost.cacheRewardedVideo(CBLocation.Default);
            if (ShowCallBacks)
                ChartboostCallBack.text += "\n" + "Failed to cache chartboost Rewarded video... trying again...";
        }

        /// <summary>
        /// Caches the next video. Chartboost raises nothing on rewardedVideoCallBack, so
        /// ShowChartboostRewardedVideo gives its callers no reward event.
        /// </summary>
        void didCompleteRewardedVideo(CBLocation location, int reward)
        {
            Chartboost.cacheRewardedVideo(CBLocation.Default);
            if (ShowCallBacks)
                ChartboostCallBack.text += "\n" + "Completed view of rewarded video chartboost for reward of " + reward;
        }

        #endregion

        //Show Admob
        public void ShowBanner(bool canShow)
        {
            // Does nothing unless removeAds is off and the banner exists and has loaded; a call
            // made before loading is not replayed afterwards.
            if (!removeAds)
            {
                if (bannerView != null)
                {
                    if (isBannerLoaded)
                    {
                        if (canShow)
                        {
                            bannerView.Show();
                        }
                        else
                        {
                            bannerView.Hide();
                        }
                    }
                }
            }
        }

        public void ShowInterstitial()
        {
                // Shows the current AdMob interstitial without checking isInterstitialLoaded; the
                // On* methods make that check before calling it.
                interstitial.Show();
        }

        public void ShowAdmobRewardedVideo()
        {
            if (rewardBasedVideo != null)
            {
                if (isAdmobRewardedVideoLoaded)
                {
                    rewardBasedVideo.Show();
                }
            }
        }

        //Show Unity
        public void ShowUnitySkippable()
        {
            // Uses the default placement with no result callback, so no reward event follows.
            Advertisement.Show();
        }

        public void ShowUnityRewarded()
        {
            ShowOptions options = new ShowOptions();
            options.resultCallback = AdCallbackhandler;

            // When the placement is not ready nothing is shown and AdCallbackhandler never runs,
            // so no event is raised.
            if (Advertisement.IsReady(zone))
            {
                Advertisement.Show(zone, options);
            }
        }

        /// <summary>
        /// Maps Unity's result to RewardedVideoResult, then raises the event with the stored type
        /// and value. Example: after ShowRewardedVideo(RewardType.Cash, 100), Finished raises
        /// (Cash, Completed, 100) and Skipped raises (Cash, Skipped, 100).
        /// </summary>
        private void AdCallbackhandler(ShowResult result)
        {
            switch (result)
            {
                case ShowResult.Finished:
                    if (ShowCallBacks)
                        UnityCallBack.text += "\nAd Finished. Rewarding player...";
                    this.rewardedVideoResult = RewardedVideoResult.Completed;
                    break;
                case ShowResult.Skipped:
                    if (ShowCallBacks)
                        UnityCallBack.text += "\nAd skipped. Son, I am dissapointed in you";
                    this.rewardedVideoResult = RewardedVideoResult.Skipped;
                    break;
                case ShowResult.Failed:
                    if (ShowCallBacks)
                        UnityCallBack.text += "\nI swear this has never happened to me before";
                    this.rewardedVideoResult = RewardedVideoResult.Failed;
                    break;
            }

            Debug.Log("Here");
            if (rewardedVideoCallBack != null)
            {
                rewardedVideoCallBack(this.rewardType, this.rewardedVideoResult, this.rewardedVideoValue);
            }

        }

        public void ShowChartboostInterstitial()
        {
                // Chartboost itself decides whether anything cached can be shown.
                Chartboost.showInterstitial(CBLocation.Default);
        }

        public void ShowChartboostRewardedVideo()
        {
            Chartboost.showRewardedVideo(CBLocation.Default);
        }

        /// <summary>
        /// Order: a cached Chartboost interstitial, then Unity's default placement, then a loaded
        /// AdMob interstitial, and finally Chartboost again.
        /// </summary>
        public void OnSetingScreen()
        {
            if (isRemoveAds())
            {
                return;
            }
            if (Chartboost.hasInterstitial(CBLocation.Default))
            {
                ShowChartboostInterstitial();
            }
            else
            {
                if (Advertisement.IsReady())
                {
                    ShowUnitySkippable();
                }
                else
                {
                    if (isInterstitialLoaded)
                    {
                        ShowInterstitial();
                    }else
                    {
                        ShowChartboostInterstitial();
                    }
                }
            }


        }

        /// <summary>
        /// Order: a cached Chartboost interstitial, then Unity's default placement, otherwise
        /// Chartboost again; AdMob is never used here.
        /// </summary>
        public void OnExitScreen()
        {
            if (isRemoveAds())
            {
                return;
            }

            if (Chartboost.hasInterstitial(CBLocation.Default))
            {
                ShowChartboostInterstitial();
            }
            else
            {
                if (Advertisement.IsReady())
                {
                    ShowUnitySkippable();
                }
                else
                {
                    ShowChartboostInterstitial();
                }
            }
        }

        /// <summary>
        /// Order: AdMob when loaded, then Unity when ready, then a cached Chartboost interstitial,
        /// and finally Unity without a ready check.
        /// </summary>
        public void OnLoadingScreen()
        {
            if (isRemoveAds())
            {
                return;
            }
            if (isInterstitialLoaded)
            {
                ShowInterstitial();
            }
            else
            {
                if (Advertisement.IsReady())
                {
                    ShowUnitySkippable();
                }
                else
                {
                    if (Chartboost.hasInterstitial(CBLocation.Default))
                    {
                        ShowChartboostInterstitial();
                    }
                    else
                    {
                        ShowUnitySkippable();
                    }
                }
            }
        }

        /// <summary>
        /// Order: AdMob when loaded, then a cached Chartboost interstitial, otherwise Unity without
        /// a ready check.
        /// </summary>
        public void OnHome()
        {
            if (isRemoveAds())
            {
                return;
            }
            if (isInterstitialLoaded)
            {
                ShowInterstitial();
            }
            else
            {
                if (Chartboost.hasInterstitial(CBLocation.Default))
                {
                    ShowChartboostInterstitial();
                }
                else
                {
                    ShowUnitySkippable();
                }
            }
        }

        /// <summary>
        /// Same order as OnHome: AdMob, then Chartboost, then Unity.
        /// </summary>
        public void OnMenuScreen()
        {
            if (isRemoveAds())
            {
                return;
            }
            if (isInterstitialLoaded)
            {
                ShowInterstitial();
            }
            else
            {
                if (Chartboost.hasInterstitial(CBLocation.Default))
                {
                    ShowChartboostInterstitial();
                }
                else
                {
                    ShowUnitySkippable();
                }
            }
        }

        /// <summary>
        /// Order: Unity when ready, then a cached Chartboost interstitial, otherwise Unity again;
        /// AdMob is never used here.
        /// </summary>
        public void OnLevelCompleted()
        {
            if (isRemoveAds())
            {
                return;
            }
            if (Advertisement.IsReady())
            {
                ShowUnitySkippable();
            }
            else
            {
                if (Chartboost.hasInterstitial(CBLocation.Default))
                {
                    ShowChartboostInterstitial();
                }
                else
                {
                    ShowUnitySkippable();
                }
            }
        }

        /// <summary>
        /// Order: Unity when ready, then a cached Chartboost interstitial, then a loaded AdMob
        /// interstitial, and finally Unity.
        /// </summary>
        public void OnLevelPaused()
        {
            if (isRemoveAds())
            {
                return;
            }
            if (Advertisement.IsReady())
            {
                ShowUnitySkippable();
            }
            else
            {
                if (Chartboost.hasInterstitial(CBLocation.Default))
                {
                    ShowChartboostInterstitial();
                }
                else
                {
                    if (isInterstitialLoaded)
                    {
                        ShowInterstitial();
                    }else
                    {
                        ShowUnitySkippable();
                    }
                }
            }
        }

        /// <summary>
        /// Same order as OnLevelCompleted: Unity, then Chartboost, then Unity.
        /// </summary>
        public void OnLevelFailed()
        {
            if (isRemoveAds())
            {
                return;
            }
            if (Advertisement.IsReady())
            {

                ShowUnitySkippable();
            }
            else
            {
                if (Chartboost.hasInterstitial(CBLocation.Default))
                {
                    ShowChartboostInterstitial();
                }
                else
                {
                    ShowUnitySkippable();
                }
            }
        }

        public void UpdateAnalytics(string screenName)
        {
            // Sends a Unity Analytics custom event whose name is the screen name, with no
            // parameters.
            Analytics.CustomEvent(screenName);
        }

        //Testing
        public void ShowRewardedManual()
        {
            // Subscribes before showing so the result of this request reaches callBack, once
            // however often it is pressed while no video is ready.
            rewardedVideoCallBack -= callBack;
            rewardedVideoCallBack += callBack;
            ShowRewardedVideo(RewardType.Cash, 100);
        }
        void callBack(RewardType _type, RewardedVideoResult _result, int _value)
        {
            // Removes itself on the first result, so each request opens one dialog.
            rewardedVideoCallBack -= callBack;
            string message = string.Empty;
            if (_result == RewardedVideoResult.Completed)
            {
                message = "Great! You have rewarded " + _value.ToString() + " " + _type.ToString() + " Successfully.";
            }
            else if (_result == RewardedVideoResult.Failed)
            {
                message = "Sorry! Your rewarded " + _value.ToString() + " " + _type.ToString() + " has been failed.";
            }
            else if (_result == RewardedVideoResult.Skipped)
            {
                message = "Sorry! Your rewarded of " + _value.ToString() + " " + _type.ToString() + " has been skipped.";
            }

            DialogueManager.Instance.ShowDialogueBox("Rewarded Video", message, "OK", "Accept");
        }


        /// <summary>
        /// Stores the reward first, because every network callback reads rewardType and
        /// rewardedVideoValue from the fields. AdMob is preferred when loaded, then Unity's
        /// rewarded placement. If neither is ready a dialog is shown and no event is raised, so a
        /// subscriber hears nothing until a later request produces a result.
        /// </summary>
        public void ShowRewardedVideo(RewardType typeOfReward, int valueOfReward)
        {
            this.rewardType = typeOfReward;
            this.rewardedVideoValue = valueOfReward;
            if (isAdmobRewardedVideoLoaded)
            {
                rewardBasedVideo.Show();
            }
            else
            {
                if (Advertisement.IsReady(zone))
                {
                    ShowUnityRewarded();
                }
                else
                {
                    DialogueManager.Instance.ShowDialogueBox("Sorry", "Video is not available right now.", "Ok", "close");
                }
            }
        }
    }
}
