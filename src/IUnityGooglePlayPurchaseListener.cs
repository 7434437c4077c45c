/*
 * Store handlers in success and failure pairs that carry raw data: inventory arrives as a JSON
 * string, and a purchase as product, transaction, receipt and signature strings.
 */
namespace Briletro
{
	public interface IUnityGooglePlayPurchaseListener
	{
		void OnSetupSucceeded();

		void OnSetupFailed(StoreInitializationFailureReason reason);

		void OnQueryInventorySucceeded(string json);

		void OnQueryInventoryFailed();

		void OnPurchaseSucceeded(string productId, string transactionId, string receipt, string signature);

		void OnPurchaseFailed(string productId, StorePurchaseFailureReason reason);

		void OnConsumePurchaseSucceeded(string productId);

		void OnConsumePurchaseFailed(string productId);
	}
}
