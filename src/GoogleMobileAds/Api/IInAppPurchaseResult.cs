/*
 * Describes a completed purchase: its product id and a call to finish it.
 */
namespace GoogleMobileAds.Api
{
	public interface IInAppPurchaseResult
	{
		void FinishPurchase();

		string ProductId { get; }
	}
}
