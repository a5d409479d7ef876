/*
 * Keeps one interstitial ad holder alive across scene loads. The first copy registers as the
 * static instance and loads an ad, and later copies destroy themselves. ShowInter shows a loaded
 * ad only when test is off, and the next one is requested when that ad is closed.
 */
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class admobAd : MonoBehaviour
{


    public static admobAd instance = null;
    InterstitialAd interstitial;

    [SerializeField]
    private string androidKey;
    [SerializeField]
    private string iosKey;
    [SerializeField]
    private bool test = true;

    void Start()
    {
        if (instance == null)
        {
            Debug.Log("start unity demo-------------");

            instance = this;
            DontDestroyOnLoad(gameObject);
            this.RequestInterstitial();


        }
        else
        {
            Destroy(gameObject);
        }

    }

    /// <summary>
    /// Destroys any previous interstitial before building a new one, so only one is held at a time.
    /// The unit ID is taken from androidKey.
    /// </summary>
    private void RequestInterstitial()
    {
        if (this.interstitial != null)
        {
            this.interstitial.Destroy();
        }
        // Initialize an InterstitialAd.
        this.interstitial = new InterstitialAd(androidKey);
        this.interstitial.OnAdClosed += (sender, args) => this.RequestInterstitial();
        // Create an empty ad request.

        AdRequest request = new AdRequest.Builder().Build();
        // Load the interstitial with the request.
        this.interstitial.LoadAd(request);
    }

    /// <summary>
    /// Releases the held ad when this object goes away. Duplicates never created one, so their
    /// field is still null.
    /// </summary>
    void OnDestroy()
    {
        if (this.interstitial != null)
            this.interstitial.Destroy();
    }

    public void ShowInter()
    {
        if (this.interstitial.IsLoaded() && !test)
        {
            print("---------Ads");
            this.interstitial.Show();

        }
    }

}
