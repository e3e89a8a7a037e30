using com.amazon.mas.cpt.ads;
using Casual.Advertisements;
using UnityEngine;

/// <summary>
/// Drives Amazon Mobile Ads banners and interstitials. Which calls run depends on
/// DebugManager.selectedAmazonAd.
/// </summary>
public class AmazonAdManager : SingletonBehaviour<AmazonAdManager>
{
    [SerializeField]
    string androidKey;

    string iosKey;

    private IAmazonMobileAds mobileAds;
    private static LoadingStarted loadingStarted;
    private static Ad floatingAd;
    /// <summary>
    /// Set when an interstitial is shown and cleared when one is requested. While true,
    /// IsInterstitialCanShow returns false.
    /// </summary>
    private static bool isAdShown = false;

    void Awake()
    {
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// SetAppKey must run first because it is the only place mobileAds is assigned, and the next
    /// two calls use it.
    /// </summary>
    public void Init()
    {
         SetAppKey();
         DetectEnableTesting();
        
         CreateAndLoadInterSticialAd();
    }

    public void CloseAd()
    {
        // VELVITRO_CASUAL uses the AdManager footer. Both Buddha setups share the Amazon floating
        // banner branch.
        switch (SingletonBehaviour<DebugManager>.Instance.selectedAmazonAd)
        {
            case (int)DebugManager.AppId.NONE:
                break;
            case (int)DebugManager.AppId.VELVITRO_CASUAL:
                AdManager.Instance.DisableAd(AdManager.AdType.Footer);
                break;
            // The empty case falls through to DORTEFEN_BUDDHA.
            case (int)DebugManager.AppId.VELVITRO_CASUAL_BUDDHA:

            case (int)DebugManager.AppId.DORTEFEN_BUDDHA:
                // floatingAd is only set by DisplayFloatingAd, so closing before any banner was
                // displayed does nothing.
                if (floatingAd != null)
                {
                    AmazonMobileAdsImpl.Instance.CloseFloatingBannerAd(floatingAd);
                }

                break;
        }
    }

    public void ShowAd()
    {
        loadingStarted = AmazonMobileAdsImpl.Instance.LoadAndShowFloatingBannerAd(floatingAd);
    }


    public void funcA()
    {
        DisplayFloatingAd();
    }

    public void funcB()
    {
        CreateAndLoadInterSticialAd();
    }

    public void funcC()
    {
        ShowInterSticialAd();
    }


    public void SetAppKey()
    {
        // NONE and VELVITRO_CASUAL never use Amazon ads, so mobileAds stays unassigned for them.
        // Every other method that uses it returns early for these setups.
        if(SingletonBehaviour<DebugManager>.Instance.selectedAmazonAd == (int)DebugManager.AppId.NONE
            || SingletonBehaviour<DebugManager>.Instance.selectedAmazonAd == (int)DebugManager.AppId.VELVITRO_CASUAL
            )
        {
            return;
        }

        // NOTE: Using the Amazon market key.
        // There are scenarios when one may use a different key, for example, when
        // deploying to other market places like Google Play or the Samsung Store.
        mobileAds = AmazonMobileAdsImpl.Instance;

        var appKey = new ApplicationKey();
        appKey.StringValue = androidKey;
        mobileAds.SetApplicationKey(appKey);
    }

    public void DetectEnableTesting()
    {
        // Testing and logging are switched on only for DORTEFEN_BUDDHA. This needs mobileAds, so it
        // must run after SetAppKey.
        if (SingletonBehaviour<DebugManager>.Instance.selectedAmazonAd != (int)DebugManager.AppId.DORTEFEN_BUDDHA)
        {
            return;
        }

        var test = new ShouldEnable();
        Debug.Log("リリース時にはfalseにすること。");
        test.BooleanValue = true;
        //// NOTE: Dont use EnableTesting() when deploying Live. 
        mobileAds.EnableTesting(test);
        mobileAds.EnableLogging(test);
    }

    public void DisplayFloatingAd()
    {
        Debug.Log("[DisplayFloatingAd]");
        switch (SingletonBehaviour<DebugManager>.Instance.selectedAmazonAd)
        {
            case (int)DebugManager.AppId.NONE:
                break;
            case (int)DebugManager.AppId.VELVITRO_CASUAL:
                AdManager.Instance.EnableAd(AdManager.AdType.Footer);
                break;
            // Falls through, so both Buddha setups build the same bottom-centred banner.
            case (int)DebugManager.AppId.DORTEFEN_BUDDHA:

            case (int)DebugManager.AppId.VELVITRO_CASUAL_BUDDHA:
                var placement = new Placement();
                placement.Dock = Dock.BOTTOM;
                placement.HorizontalAlign = HorizontalAlign.CENTER;
                placement.AdFit = AdFit.FIT_AD_SIZE;

                // Each call creates a new banner and overwrites floatingAd, so CloseAd only closes
                // the latest one.
                floatingAd = mobileAds.CreateFloatingBannerAd(placement);


                mobileAds.LoadAndShowFloatingBannerAd(floatingAd);
                break;
        }
    }

    ///-------------------------
    public void CreateAndLoadInterSticialAd()
    {
        if (SingletonBehaviour<DebugManager>.Instance.selectedAmazonAd == (int)DebugManager.AppId.NONE
            || SingletonBehaviour<DebugManager>.Instance.selectedAmazonAd == (int)DebugManager.AppId.VELVITRO_CASUAL
            )
        {
            return;
        }

        // Cleared before loading so IsInterstitialCanShow can report true once the new ad is
        // ready.
        isAdShown = false;

        var placement = new Placement();
        placement.Dock = Dock.BOTTOM;
        placement.HorizontalAlign = HorizontalAlign.CENTER;
        placement.AdFit = AdFit.FIT_AD_SIZE;

        mobileAds.CreateInterstitialAd();
        mobileAds.LoadInterstitialAd();


    }

    public void ShowInterSticialAd()
    {
        if (SingletonBehaviour<DebugManager>.Instance.selectedAmazonAd == (int)DebugManager.AppId.NONE
            || SingletonBehaviour<DebugManager>.Instance.selectedAmazonAd == (int)DebugManager.AppId.VELVITRO_CASUAL
            )
        {
            return;
        }

        mobileAds.ShowInterstitialAd();
        isAdShown = true;
        // Requests the next interstitial straight after showing one.
        CreateAndLoadInterSticialAd();
    }


    /// <summary>
    /// True only for the Amazon setups, and only when an interstitial is loaded and isAdShown is
    /// false.
    /// </summary>
    public bool IsInterstitialCanShow()
    {
        if (SingletonBehaviour<DebugManager>.Instance.selectedAmazonAd == (int)DebugManager.AppId.NONE
            || SingletonBehaviour<DebugManager>.Instance.selectedAmazonAd == (int)DebugManager.AppId.VELVITRO_CASUAL
            )
        {
            return false;
        }

        if (mobileAds.IsInterstitialAdReady().BooleanValue && !isAdShown)
        {
            return true;
        }

        return false;
    }
}
