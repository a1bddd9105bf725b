/*
 * Initializes the ad SDK if it is not yet initialized, then preloads an interstitial when the
 * object wakes.
 */
using UnityEngine;

public class AdmobYukle : MonoBehaviour
{
    private int reklamSayisi;
    public string sceneBannerId
    {
        get
        {
            // For example, scene Menu and object Ads give Menu_Ads.
            return Application.loadedLevelName + "_" + gameObject.name;
        }
    }
    private void Awake()
    {
        if (GoogleMobileAd.IsInited == false)
        {
            GoogleMobileAd.Init();
        }
        GoogleMobileAd.LoadInterstitialAd();
    }
}
