// Stand-in of the ad SDK's AdSize: the smart banner, as wide as the screen.
namespace GoogleMobileAds.Api
{
    public class AdSize
    {
        public static readonly AdSize SmartBanner = new AdSize("SmartBanner");

        private readonly string sizeName;

        private AdSize(string sizeName)
        {
            this.sizeName = sizeName;
        }

        public override string ToString()
        {
            return sizeName;
        }
    }
}
