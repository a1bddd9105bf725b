// Stand-in for the interstitial ad service (GoogleMobileAd): each call only logs a line; no ad is served.
using UnityEngine;

public static class GoogleMobileAd
{
    public static bool IsInited { get; private set; }

    public static void Init()
    {
        IsInited = true;
        Debug.Log("GoogleMobileAd.Init");
    }

    public static void LoadInterstitialAd() => Debug.Log("GoogleMobileAd.LoadInterstitialAd");

    public static void ShowInterstitialAd() => Debug.Log("GoogleMobileAd.ShowInterstitialAd");
}
