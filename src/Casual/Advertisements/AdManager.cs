/*
 * Controls banner and interstitial ads. In Dummy mode it switches placeholder objects in the
 * scene; in other modes it calls the Adfurikun, Amazon and AdMob managers, choosing providers from
 * the DebugManager singleton's selected ad types. Init runs from Awake when automaticInit is set.
 * It hides the placeholders, clears the banner flag and arms the interstitial counter, then starts
 * the selected providers. Callers use EnableAd and DisableAd. An interstitial is shown only once a
 * shared static counter, decremented on each interstitial request, reaches zero.
 */
using UnityEngine;
using NendUnityPlugin.AD;
using GoogleMobileAds.Api;

namespace Casual.Advertisements
{
    public class AdManager : MonoBehaviour
    {
        /// <summary>
        /// Counting from 5, the first show comes on the sixth interstitial request after Init:
        /// 5→4→3→2→1→0, then the sixth request shows. After that a show comes on every fifth
        /// request, because a show resets the counter to 5 and decrements it to 4 in the same call.
        /// </summary>
        public const int INTERSTITIAL_INTERVAL_COUNT = 5;
        /// <summary>
        /// Cache behind Instance; being static, it is shared by every AdManager.
        /// </summary>
        static AdManager instance;
        /// <summary>
        /// Static, so the countdown outlives any one AdManager and is shared by all of them;
        /// InterstitialIntervalNow reads and writes this same value.
        /// </summary>
        static int interstitialIntervalNow;

        /// <summary>
        /// Per-platform AdMob ad unit IDs, set in the Inspector.
        /// </summary>
        [System.Serializable]
        public class AdMobAdInfo
        {
            [SerializeField]
            internal string androidAdUnitId;

            [SerializeField]
            internal string iOSAdUnitId;
        }

        private enum AdPattern
        {
            Nend,
            AdMob
        }

        /// <summary>
        /// EnableAd and DisableAd branch only on Dummy; LoadAdMobRequestInterstitial also returns
        /// early for Test.
        /// </summary>
        public enum AdMode
        {
            None,
            Dummy,
            Test,
            Normal
        }

        public enum AdType
        {
            Header,
            Footer,
            Interstitial
        }


        /// <summary>
        /// Searches the scene on first access and caches the result; returns null when no AdManager
        /// exists. Unity's null check treats a destroyed object as null, so it searches again after
        /// the cached one is destroyed.
        /// </summary>
        public static AdManager Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = (AdManager)FindObjectOfType(typeof(AdManager));
                }

                return instance;
            }
        }

        public bool automaticInit = true;
        public AdMode adVisibleMode = AdMode.Normal;

        [SerializeField]
        public AdMobAdInfo adMobInterstitial;
        public string[] adMobTestDeviceIds;

        InterstitialAd adMobInterstitialAd;

        [SerializeField]
        [Header("Dummy Ad Settings")]
        public GameObject dummyAdHeader;
        public GameObject dummyAdFooter;
        public GameObject dummyAdInterstitial;

        [SerializeField]
        public NendAd nendAdBanner;
        [SerializeField]
        public GameObject nendDummyAdBanner;

        public int InterstitialIntervalNow
        {
            get { return interstitialIntervalNow; }
            set { interstitialIntervalNow = value; }
        }

        AdPattern useAdPattern;

        /// <summary>
        /// Set when a footer ad is enabled, or in Dummy mode any non-interstitial ad; cleared by
        /// every DisableAd call whatever the ad type.
        /// </summary>
        public static bool isBannerAdShowing;

        bool canRequest = true;
        public bool CanRequest
        {
            get { return canRequest; }
            set { canRequest = value; }
        }

        void Awake()
        {
            if (automaticInit)
            {
                Init();
            }
        }

        /// <summary>
        /// Does nothing while CanRequest is false.
        /// </summary>
        public void Init()
        {
            if (canRequest == false)
            {
                return;
            }
            SetActiveDummyAd(AdType.Header, false);
            SetActiveDummyAd(AdType.Footer, false);
            SetActiveDummyAd(AdType.Interstitial, false);

            isBannerAdShowing = false;

            // Must follow the three SetActiveDummyAd calls: hiding the interstitial placeholder
            // decrements the counter, so resetting earlier would leave it at 4.
            interstitialIntervalNow = INTERSTITIAL_INTERVAL_COUNT;

            // Adfurikun/AdMob loading happens only for the ProductID selection; Amazon is
            // initialised only when its selection includes interstitials.
            if (SingletonBehaviour<DebugManager>.Instance.selectedAdfuriBannerAd == DebugManager.AdType.ProductID)
            {
                LoadAdMobRequestInterstitial();
                LoadAdMobRequestBannerHeader();
                LoadAdMobRequestBannerFooter();
            }

            if (SingletonBehaviour<DebugManager>.Instance.selectedAmazonAd == DebugManager.AmazonAdType.OnlyInter || SingletonBehaviour<DebugManager>.Instance.selectedAmazonAd == DebugManager.AmazonAdType.SoundvideoAndOnlyInter)
            {
                SingletonBehaviour<AmazonAdManager>.Instance.Init();
            }


        }

        /// <summary>
        /// In non-Dummy modes only Footer and Interstitial act; Header falls through to default and
        /// does nothing.
        /// </summary>
        public void EnableAd(AdType adType)
        {
            if (canRequest == false)
            {
                return;
            }
            if (adVisibleMode == AdMode.Dummy)
            {
                if (adType == AdType.Interstitial)
                {
                    
                    // Dummy path: SetActiveDummyAd resets the counter to 5 and decrements it
                    // itself, so only a request that shows nothing decrements here.
                    if (IsShowAdMobInterstitialInterval())
                    {
                        interstitialIntervalNow = INTERSTITIAL_INTERVAL_COUNT;
                        SetActiveDummyAd(adType, true);
                    }
                    else InterstitialIntervalDecrement();
                    
                }
                else
                {
                    SetActiveDummyAd(adType, true);
                    isBannerAdShowing = true;
                }
            }
            else
            {
                switch (adType)
                {
                    // Sets the banner flag first, then asks Amazon for a floating ad and Adfurikun
                    // for a banner, each only when its debug selection allows.
                    case AdType.Footer:
					isBannerAdShowing = true;

                    if (SingletonBehaviour<DebugManager>.Instance.selectedAmazonAd == DebugManager.AmazonAdType.OnlyInter || SingletonBehaviour<DebugManager>.Instance.selectedAmazonAd == DebugManager.AmazonAdType.SoundvideoAndOnlyInter)
                    {
                        SingletonBehaviour<AmazonAdManager>.Instance.DisplayFloatingAd();
                    }

                    if (SingletonBehaviour<DebugManager>.Instance.selectedAdfuriBannerAd == DebugManager.AdType.ProductID)
                    {
                        SingletonBehaviour<AdfurikunSample>.Instance.ShowAdfurikunBannerAd(0,true);
                    }

                        break;
                    case AdType.Interstitial:
                        if (IsShowAdMobInterstitialInterval())
                        {
                            interstitialIntervalNow = INTERSTITIAL_INTERVAL_COUNT;

                            if (SingletonBehaviour<DebugManager>.Instance.selectedAdfuriBannerAd == DebugManager.AdType.ProductID)
                            {
                                SingletonBehaviour<AdfurikunSample>.Instance.ShowAdfurikunIntersAd(0);
                            }

                            if (SingletonBehaviour<DebugManager>.Instance.selectedAmazonAd == DebugManager.AmazonAdType.OnlyInter || SingletonBehaviour<DebugManager>.Instance.selectedAmazonAd == DebugManager.AmazonAdType.SoundvideoAndOnlyInter)
                            {
                                if (SingletonBehaviour<AmazonAdManager>.Instance.IsInterstitialCanShow())
                                {
                                    SingletonBehaviour<AmazonAdManager>.Instance.ShowInterSticialAd();
                                }
                            }
                        }

                        // Runs whether or not an ad was just shown, requesting a reload from each
                        // provider whose interstitial is not ready, so a later due request has one
                        // to show.
                        if (SingletonBehaviour<DebugManager>.Instance.selectedAdfuriBannerAd == DebugManager.AdType.ProductID && adMobInterstitialAd != null && adMobInterstitialAd.IsLoaded() == false)
                        {
                            LoadAdMobRequestInterstitial();
                        }

                        if (SingletonBehaviour<DebugManager>.Instance.selectedAmazonAd == DebugManager.AmazonAdType.OnlyInter || SingletonBehaviour<DebugManager>.Instance.selectedAmazonAd == DebugManager.AmazonAdType.SoundvideoAndOnlyInter)
                        {
                            if (SingletonBehaviour<AmazonAdManager>.Instance.IsInterstitialCanShow() == false)
                            {
                                SingletonBehaviour<AmazonAdManager>.Instance.CreateAndLoadInterSticialAd();
                            }
                        }

                        // Runs on every non-Dummy interstitial request, so a request that just
                        // reset the counter to 5 leaves it at 4.
                        InterstitialIntervalDecrement();
                        break;
                    default:
                        break;
                }

            }
        }

        /// <summary>
        /// In Dummy mode hides the placeholder for adType; for Interstitial this also decrements
        /// the counter. In other modes adType is ignored and the selected providers' ads are
        /// closed.
        /// </summary>
        public void DisableAd(AdType adType)
        {
            if (canRequest == false)
            {
                return;
            }
            if (adVisibleMode == AdMode.Dummy)
            {
                SetActiveDummyAd(adType, false);
                isBannerAdShowing = false;
            }
            else
            {
				isBannerAdShowing = false;

                // Destroys the AdMob banner for both TestID and ProductID selections, while Init
                // loads only for ProductID.
                if (SingletonBehaviour<DebugManager>.Instance.selectedAdfuriBannerAd == DebugManager.AdType.TestID || SingletonBehaviour<DebugManager>.Instance.selectedAdfuriBannerAd == DebugManager.AdType.ProductID)
                {
                    AdMobManager.instance.DestroyAdMobBanner();
                }

                if (SingletonBehaviour<DebugManager>.Instance.selectedAmazonAd == DebugManager.AmazonAdType.OnlyInter || SingletonBehaviour<DebugManager>.Instance.selectedAmazonAd == DebugManager.AmazonAdType.SoundvideoAndOnlyInter)
                {
                    SingletonBehaviour<AmazonAdManager>.Instance.CloseAd();
                }

            }
        }

        void LoadAdMobRequestBannerHeader()
        {
        }

        void LoadAdMobRequestBannerFooter()
        {
        }

        /// <summary>
        /// Clamps at zero so requests made while an ad is due never go negative: 1 becomes 0, and 0
        /// stays 0.
        /// </summary>
        public void InterstitialIntervalDecrement()
        {
            interstitialIntervalNow--;

            if (interstitialIntervalNow <= 0)
            {
                interstitialIntervalNow = 0;
            }

        }


        void LoadAdMobRequestInterstitial()
        {
            if (canRequest  == false) 
            {
                return;
            }
            if (adVisibleMode == AdMode.Dummy || adVisibleMode == AdMode.Test)
            {
                return;
            }
        }

        bool IsShowAdMobInterstitialInterval()
        {
            return (interstitialIntervalNow <= 0);
        }

        /// <summary>
        /// Unassigned placeholders are skipped. For Interstitial the counter is decremented on
        /// every call, whether showing or hiding and even with no placeholder assigned.
        /// </summary>
        void SetActiveDummyAd(AdType adType, bool isActive)
        {
            switch (adType)
            {
                case AdType.Header:
                    if (dummyAdHeader != null)
                    {
                        dummyAdHeader.SetActive(isActive);
                    }
                    break;
                case AdType.Footer:
                    if (dummyAdFooter != null)
                    {
                        dummyAdFooter.SetActive(isActive);
                    }
                    break;
                case AdType.Interstitial:
                    if (dummyAdInterstitial != null)
                    {
                        if (isActive)
                        {
                            interstitialIntervalNow = INTERSTITIAL_INTERVAL_COUNT;
                            dummyAdInterstitial.SetActive(isActive);
                        }
                        else
                        {
                            dummyAdInterstitial.SetActive(isActive);
                        }
                    }
                    InterstitialIntervalDecrement();
                    break;
                default:
                    break;
            }

        }


    }
    
}
