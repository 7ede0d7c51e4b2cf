// Stand-in for the ad network's client: there is no ad network here, so every load serves a blank ad.
using GoogleMobileAds.Api;
using UnityEngine;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Client for one banner or interstitial. A load is reported to the listener on the next frame;
    /// the ad stays loaded until it is shown or destroyed. A shown interstitial opens and closes at once.
    /// </summary>
    internal class BlankAdClient : IGoogleMobileAdsBannerClient, IGoogleMobileAdsInterstitialClient
    {
        private IAdListener listener;
        private bool loading;
        private bool loaded;

        public BlankAdClient(IAdListener listener)
        {
            this.listener = listener;
        }

        public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
        {
        }

        public void CreateInterstitialAd(string adUnitId)
        {
        }

        public void LoadAd(AdRequest request)
        {
            loading = true;
            Engine.Later(() =>
            {
                if (loading)
                {
                    loading = false;
                    loaded = true;
                    listener.FireAdLoaded();
                }
            });
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public void ShowBannerView()
        {
        }

        public void HideBannerView()
        {
        }

        public void ShowInterstitial()
        {
            if (loaded)
            {
                loaded = false;
                listener.FireAdOpened();
                listener.FireAdClosing();
                listener.FireAdClosed();
            }
        }

        public void DestroyBannerView()
        {
            DestroyInterstitial();
        }

        public void DestroyInterstitial()
        {
            loading = false;
            loaded = false;
        }
    }
}
