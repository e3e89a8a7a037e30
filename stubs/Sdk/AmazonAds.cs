// Stand-in for the Amazon Mobile Ads plug-in (com.amazon.mas.cpt.ads): no network, shows nothing, never pays; keeps the banner and interstitial state.
using System.Collections.Generic;
using UnityEngine;

namespace com.amazon.mas.cpt.ads
{
    public enum Dock { TOP, BOTTOM }
    public enum HorizontalAlign { LEFT, CENTER, RIGHT }
    public enum AdFit { FIT_SCREEN_WIDTH, FIT_AD_SIZE }

    public class ApplicationKey { public string StringValue; }
    public class ShouldEnable { public bool BooleanValue; }
    public class IsReady { public bool BooleanValue; }
    public class LoadingStarted { public bool BooleanValue; }
    public class Placement { public Dock Dock; public HorizontalAlign HorizontalAlign; public AdFit AdFit; }
    public class Ad { public long Identifier; public Placement Placement; public bool Showing; }

    public interface IAmazonMobileAds
    {
        void SetApplicationKey(ApplicationKey key);
        void EnableTesting(ShouldEnable enable);
        void EnableLogging(ShouldEnable enable);
        Ad CreateFloatingBannerAd(Placement placement);
        LoadingStarted LoadAndShowFloatingBannerAd(Ad ad);
        void CloseFloatingBannerAd(Ad ad);
        Ad CreateInterstitialAd();
        LoadingStarted LoadInterstitialAd();
        void ShowInterstitialAd();
        IsReady IsInterstitialAdReady();
    }

    public class AmazonMobileAdsImpl : IAmazonMobileAds
    {
        public static AmazonMobileAdsImpl Instance = new AmazonMobileAdsImpl();

        public string AppKey;
        public bool Testing, Logging;
        public readonly List<Ad> Banners = new List<Ad>();
        public Ad Interstitial;
        public bool InterstitialReady;
        public int InterstitialsShown;
        long nextId;

        public void SetApplicationKey(ApplicationKey key) { AppKey = key.StringValue; }
        public void EnableTesting(ShouldEnable enable) { Testing = enable.BooleanValue; }
        public void EnableLogging(ShouldEnable enable) { Logging = enable.BooleanValue; }

        public Ad CreateFloatingBannerAd(Placement placement)
        {
            Ad ad = new Ad { Identifier = ++nextId, Placement = placement };
            Banners.Add(ad);
            return ad;
        }

        public LoadingStarted LoadAndShowFloatingBannerAd(Ad ad)
        {
            if (ad == null) return new LoadingStarted();
            ad.Showing = true;
            Debug.Log("[Amazon stand-in] banner " + ad.Identifier + " shown");
            return new LoadingStarted { BooleanValue = true };
        }

        public void CloseFloatingBannerAd(Ad ad)
        {
            ad.Showing = false;
            Debug.Log("[Amazon stand-in] banner " + ad.Identifier + " closed");
        }

        public Ad CreateInterstitialAd()
        {
            Interstitial = new Ad { Identifier = ++nextId };
            InterstitialReady = false;
            return Interstitial;
        }

        public LoadingStarted LoadInterstitialAd()
        {
            // The interstitial is ready at once whenever one was created, with no asynchronous
            // load as in the plug-in.
            InterstitialReady = Interstitial != null;
            return new LoadingStarted { BooleanValue = InterstitialReady };
        }

        public void ShowInterstitialAd()
        {
            if (!InterstitialReady) return;
            InterstitialReady = false;
            InterstitialsShown++;
            Debug.Log("[Amazon stand-in] interstitial " + Interstitial.Identifier + " shown");
        }

        public IsReady IsInterstitialAdReady() { return new IsReady { BooleanValue = InterstitialReady }; }
    }
}
