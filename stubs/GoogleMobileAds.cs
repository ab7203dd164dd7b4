/*
 * Stands in for the Google Mobile Ads plug-in's Android side: AdSize and AdRequest, used only as
 * parameter types, and the banner and interstitial clients. LoadAd reports the ad loaded to the
 * listener; the interstitial is loaded from then on and showing it reports it opened. Nothing is
 * displayed.
 */
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api {
	public class AdSize { }
	public class AdRequest { }
}

namespace GoogleMobileAds.Android {
	internal class AndroidBannerClient : IGoogleMobileAdsBannerClient {
		private IAdListener listener;

		public AndroidBannerClient(IAdListener listener) {
			this.listener = listener;
		}

		public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position) { }

		public void LoadAd(AdRequest request) {
			listener.FireAdLoaded();
		}

		public void ShowBannerView() { }
		public void HideBannerView() { }
		public void DestroyBannerView() { }
	}

	internal class AndroidInterstitialClient : IGoogleMobileAdsInterstitialClient {
		private IAdListener listener;
		private bool loaded;

		public AndroidInterstitialClient(IAdListener listener) {
			this.listener = listener;
		}

		public void CreateInterstitialAd(string adUnitId) { }

		public void LoadAd(AdRequest request) {
			loaded = true;
			listener.FireAdLoaded();
		}

		public bool IsLoaded() {
			return loaded;
		}

		public void ShowInterstitial() {
			if (loaded) {
				listener.FireAdOpened();
			}
		}

		public void DestroyInterstitial() { }
		public void SetInAppPurchaseParams(IInAppPurchaseListener listener, string androidPublicKey) { }
	}
}
