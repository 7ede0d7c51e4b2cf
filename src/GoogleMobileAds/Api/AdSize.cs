namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The size of a banner ad.
    /// </summary>
    public class AdSize
    {
        /// <summary>
        /// As wide as the screen, as high as suits it.
        /// </summary>
        public static readonly AdSize SmartBanner = new AdSize();
    }
}
