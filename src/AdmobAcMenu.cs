/*
 * Counts menu visits in PlayerPrefs under ReklamSayisiMenu and shows an interstitial when the
 * stored count reaches 3.
 */
using UnityEngine;

public class AdmobAcMenu : MonoBehaviour
{
    private int reklamSayisi;
    // Start is called before the first frame update
    void Start()
    {
        reklamSayisi = PlayerPrefs.GetInt("ReklamSayisiMenu");
        // A missing key reads 0, so from a fresh install the fourth visit shows the ad, and the
        // count then restarts and is stored as 1.
        if (reklamSayisi == 3)
        {
            GoogleMobileAd.ShowInterstitialAd();
            reklamSayisi = 0;
        }
        reklamSayisi++;
        PlayerPrefs.SetInt("ReklamSayisiMenu", reklamSayisi);


    }
}
