/*
 * Platform operations behind an interstitial ad, plus SetInAppPurchaseParams, which hands over a
 * purchase listener and the Android public key.
 */
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
	internal interface IGoogleMobileAdsInterstitialClient
	{
		void CreateInterstitialAd(string adUnitId);
		void LoadAd(AdRequest request);
		bool IsLoaded();
		void ShowInterstitial();
		void DestroyInterstitial();
		void SetInAppPurchaseParams(IInAppPurchaseListener listener,string androidPublicKey);
	}
}
