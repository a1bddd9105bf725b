/*
 * Shows an interstitial ad as soon as this object starts.
 */
using UnityEngine;

public class AdmobAc : MonoBehaviour
{
    void Start()
    {
        GoogleMobileAd.ShowInterstitialAd();
    }
}
