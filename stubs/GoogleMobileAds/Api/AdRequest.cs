// Stand-in for the mobile ads plug-in's request and banner size; no ad service is reached.
namespace GoogleMobileAds.Api
{
    public class AdRequest { }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);

        public AdSize(int width, int height) { Width = width; Height = height; }

        public int Width { get; }
        public int Height { get; }
    }
}
