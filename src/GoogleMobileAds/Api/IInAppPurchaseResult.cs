/*
 * A purchase outcome, with its product ID and a call that completes it.
 */
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
	public interface IInAppPurchaseResult{
		void FinishPurchase();
		string ProductId { get; }
	}
}
