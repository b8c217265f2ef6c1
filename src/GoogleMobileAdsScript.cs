using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// The one ad helper of the game: it wakes with the first scene, is kept across scene loads and
/// holds the banner of the menu and the interstitial of the levels.
/// </summary>
public class GoogleMobileAdsScript : MonoBehaviour
{
    public static GoogleMobileAdsScript Instance;

    //The ad unit ids
    public string bannerAdID;
    public string interstitialAdID;

    private BannerView bannerView;
    private InterstitialAd interstitial;

    private void Awake()
    {
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void RequestBanner()
    {
        bannerView = new BannerView(bannerAdID, AdSize.Banner, AdPosition.Bottom);
        // Create an empty ad request and load the banner with it.
        AdRequest request = new AdRequest.Builder().Build();
        bannerView.LoadAd(request);
    }

    public void DestroyBanner()
    {
        bannerView.Destroy();
    }

    public void RequestInterstitial()
    {
        interstitial = new InterstitialAd(interstitialAdID);
        AdRequest request = new AdRequest.Builder().Build();
        interstitial.LoadAd(request);
    }

    public void ShowInterstitial()
    {
        // Shown only when loaded, so a failed request skips the ad.
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }
}
