// Stand-in for the ad service's banner and interstitial client: it shows no ad and prints what it would show.
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    internal class AdClient : IGoogleMobileAdsBannerClient, IGoogleMobileAdsInterstitialClient
    {
        string adUnitId;
        AdSize adSize;
        AdPosition position;
        bool loaded;

        public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
            this.adUnitId = adUnitId;
            this.adSize = adSize;
            this.position = position;
        }

        public void CreateInterstitialAd(string adUnitId) => this.adUnitId = adUnitId;

        /// <summary>
        /// Loading finishes at once here, whereas the ads plugin loads over the network and reports
        /// the result later.
        /// </summary>
        public void LoadAd(AdRequest request) => loaded = true;

        public bool IsLoaded() => loaded;

        public void ShowBannerView()
        {
            if (loaded)
                Debug.Log($"ad: banner {adSize.Width}x{adSize.Height} at the {position} ({adUnitId})");
        }

        public void ShowInterstitial()
        {
            if (loaded)
                Debug.Log($"ad: interstitial ({adUnitId})");
            loaded = false;
        }

        public void HideBannerView() => Debug.Log("ad: banner hidden");

        public void DestroyBannerView() => loaded = false;

        public void DestroyInterstitial() => loaded = false;
    }
}
