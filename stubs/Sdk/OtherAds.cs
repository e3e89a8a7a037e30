// Stand-in for the nend, Google Mobile Ads and AdMob-manager ad plug-ins (NendUnityPlugin.AD.NendAd, GoogleMobileAds.Api.InterstitialAd, AdMobManager): no network, shows nothing, never pays; keeps the state set.
using UnityEngine;

namespace NendUnityPlugin.AD
{
    public class NendAd : MonoBehaviour
    {
        public bool IsShowing { get; private set; }
        public void Show() { IsShowing = true; }
        public void Hide() { IsShowing = false; }
    }
}

namespace GoogleMobileAds.Api
{
    public class InterstitialAd
    {
        public bool Loaded;
        public bool IsLoaded() { return Loaded; }
    }
}

public class AdMobManager
{
    public static readonly AdMobManager instance = new AdMobManager();
    public int BannerDestroyCount;

    public void DestroyAdMobBanner()
    {
        BannerDestroyCount++;
        Debug.Log("[AdMob stand-in] banner destroyed");
    }
}
