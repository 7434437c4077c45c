/*
 * Handlers for four store stages, each with a success and a failure method: setup, product
 * retrieval, purchase and finishing a transaction. Setup and purchase failures carry a failure
 * reason, and product retrieval failure carries no data.
 */
using System.Collections.Generic;

namespace Briletro
{
	public interface IStorePurchaseListener
	{
		void OnSetupSucceeded();
		void OnSetupFailed(StoreInitializationFailureReason reason);
		void OnRetrieveProductSucceeded(List<StoreProductData> products);
		void OnRetrieveProductFailed();
		void OnPurchaseSucceeded(StorePurchaseData purchase);
		void OnPurchaseFailed(string productId, StorePurchaseFailureReason reason);
		void OnFinishTransactionSucceeded(string productId, string transactionId);
		void OnFinishTransactionFailed(string productId, string transactionId);
	}
}
