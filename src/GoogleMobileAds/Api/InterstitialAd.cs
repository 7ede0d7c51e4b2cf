/*
 * Wraps one interstitial client built with this ad as its listener, and every method forwards to
 * it, so the client's reports come back as this ad's events.
 */
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// A full-screen ad, shown when the game asks once it has loaded.
    /// </summary>
    public class InterstitialAd : AdEvents
    {
        private IGoogleMobileAdsInterstitialClient client;

        public InterstitialAd(string adUnitId)
        {
            client = new BlankAdClient(this);
            client.CreateInterstitialAd(adUnitId);
        }

        public void LoadAd(AdRequest request)
        {
            client.LoadAd(request);
        }

        public bool IsLoaded()
        {
            return client.IsLoaded();
        }

        /// <summary>
        /// With BlankAdClient this does nothing until a load has completed on a later frame; then
        /// it fires Opened, Closing and Closed in this one call.
        /// </summary>
        public void Show()
        {
            client.ShowInterstitial();
        }

        public void Destroy()
        {
            client.DestroyInterstitial();
        }
    }
}
