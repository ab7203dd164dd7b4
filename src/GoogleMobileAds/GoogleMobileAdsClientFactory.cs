/*
 * Supplies the ad client objects: both factory methods always build the Android banner or
 * interstitial client, passing the caller's listener straight through, whatever the running
 * platform.
 */
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds
{
    internal class GoogleMobileAdsClientFactory
    {
        public GoogleMobileAdsClientFactory() { }

        internal static IGoogleMobileAdsBannerClient GetGoogleMobileAdsBannerClient(IAdListener listener)
        {
            return new GoogleMobileAds.Android.AndroidBannerClient(listener);
        }
        internal static IGoogleMobileAdsInterstitialClient GetGoogleMobileAdsInterstitialClient(IAdListener listener)
        {
            return new GoogleMobileAds.Android.AndroidInterstitialClient(listener);
        }
    }
}
