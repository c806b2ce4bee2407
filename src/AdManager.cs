using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

/// <summary>
/// Shows the banner and the interstitials through the ad service's clients.
/// </summary>
public class AdManager : MonoBehaviour {

    public static AdManager Instance;
    public string bannerAdUnitId = "banner";
    public string interstitialAdUnitId = "interstitial";

    IGoogleMobileAdsBannerClient banner = new AdClient();
    IGoogleMobileAdsInterstitialClient interstitial = new AdClient();

    void Awake()
    {
        Instance = this;
        interstitial.CreateInterstitialAd(interstitialAdUnitId);
        interstitial.LoadAd(new AdRequest());
    }

    public void ShowAdBanner()
    {
        banner.CreateBannerView(bannerAdUnitId, AdSize.Banner, AdPosition.Bottom);
        banner.LoadAd(new AdRequest());
        banner.ShowBannerView();
    }

    /// <summary>
    /// Shows the interstitial when one is loaded, then loads the next.
    /// </summary>
    public void ShowInterstitial()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.ShowInterstitial();
        }
        interstitial.LoadAd(new AdRequest());
    }
}
