// Stand-in for the Adfurikun ad SDK (AdfurikunMovieRewardUtility, AdfurikunSample, Casual.Advertisements.AdfurikunUtility): no network, shows nothing, never pays.
using System.Collections;
using UnityEngine;

// Movie reward: answers through SendMessage("MovieRewardCallback", [code, network, url]) to the registered object, at once.
// Codes: 2 ready, 4 play started, 5 play finished, 6 play failed (nothing ready).
public class AdfurikunMovieRewardUtility : MonoBehaviour
{
    public const string NetworkName = "AdfurikunStandIn";
    GameObject srcObject;

    public bool IsPrepared { get; private set; }
    public int PlayCount { get; private set; }

    // Registering starts the SDK, which prepares an ad as the real one does.
    public void setMovieRewardSrcObject(GameObject obj)
    {
        srcObject = obj;
        reloadMovieReward();
    }

    public void reloadMovieReward()
    {
        if (srcObject == null) return;
        IsPrepared = true;
        Send(2);
    }

    public void playMovieReward()
    {
        if (srcObject == null) return;
        if (!IsPrepared) { Send(6); return; }
        IsPrepared = false;
        PlayCount++;
        Send(4);
        Send(5);
    }

    void Send(int code)
    {
        Debug.Log("[Adfurikun stand-in] MovieRewardCallback " + code);
        srcObject.SendMessage("MovieRewardCallback", new ArrayList { code, NetworkName, "" }, SendMessageOptions.DontRequireReceiver);
    }
}

// Banner and interstitial: an interstitial stays "showing" for intersSeconds of unscaled time, then closes.
public class AdfurikunSample : MonoBehaviour
{
    public float intersSeconds = 3f;
    public int ShowingBanner = -1;
    public int ShowingInters = -1;
    public int IntersShownCount;
    float intersLeft;

    public void ShowAdfurikunBannerAd(int index, bool show)
    {
        ShowingBanner = show ? index : -1;
        Debug.Log("[Adfurikun stand-in] banner " + index + (show ? " shown" : " hidden"));
    }

    public void ShowAdfurikunIntersAd(int index)
    {
        ShowingInters = index;
        IntersShownCount++;
        intersLeft = intersSeconds;
        Casual.Advertisements.AdfurikunUtility.isInterSticialActive = true;
        Debug.Log("[Adfurikun stand-in] interstitial " + index + " shown");
    }

    void Update()
    {
        if (ShowingInters < 0) return;
        intersLeft -= Time.unscaledDeltaTime;
        if (intersLeft <= 0f) CloseInters();
    }

    void OnDestroy() { if (ShowingInters >= 0) CloseInters(); }

    void CloseInters()
    {
        ShowingInters = -1;
        Casual.Advertisements.AdfurikunUtility.isInterSticialActive = false;
    }
}

namespace Casual.Advertisements
{
    public static class AdfurikunUtility
    {
        public static bool isInterSticialActive;
    }
}
