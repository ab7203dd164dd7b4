/*
 * Game-side callbacks for finished purchases and SKU validation, plus the Android public key.
 */
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public interface IInAppPurchaseHandler{
		void OnInAppPurchaseFinished(IInAppPurchaseResult result);
		bool IsValidPurchase(string sku);
		string AndroidPublicKey { get; }
	}
}
