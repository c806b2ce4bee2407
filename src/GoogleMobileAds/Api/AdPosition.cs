/*
 * Screen edge for a banner ad; CreateBannerView takes it as its position.
 */
namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top,
        Bottom
    }
}
