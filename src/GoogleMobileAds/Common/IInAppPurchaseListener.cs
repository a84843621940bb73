/*
 * Internal relay that forwards finished purchase results and SKU validation questions.
 */
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
	internal interface IInAppPurchaseListener
	{
		void FireOnInAppPurchaseFinished(IInAppPurchaseResult result);

		bool FireIsValidPurchase(string sku);
	}
}
