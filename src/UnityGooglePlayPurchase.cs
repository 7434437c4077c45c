/*
 * Receives Google Play callbacks and passes each one on to an IStorePurchaseListener in that
 * listener's terms. Setup results and purchase or inventory failures go through unchanged. The
 * inventory JSON becomes a single StoreProductData list. Each purchase records its transaction id
 * under its product id, and consume success or failure later reports that id. Only success removes
 * the entry, so a consume for a product with no recorded purchase reports a null id.
 */
using System.Collections.Generic;
using System.Text.Json;

namespace Briletro
{
	/// <summary>
	/// Turns the raw Google Play answers into the store flow of IStorePurchaseListener: the JSON
	/// inventory becomes StoreProductData, and consuming a purchase finishes its transaction.
	/// </summary>
	public class UnityGooglePlayPurchase : IUnityGooglePlayPurchaseListener
	{
		IStorePurchaseListener _listener;
		//! Transaction id of each bought product, kept until the purchase is consumed.
		Dictionary<string, string> _transactionIds = new Dictionary<string, string>();

		public UnityGooglePlayPurchase(IStorePurchaseListener listener)
		{
			this._listener = listener;
		}

		public void OnSetupSucceeded()
		{
			this._listener.OnSetupSucceeded();
		}

		public void OnSetupFailed(StoreInitializationFailureReason reason)
		{
			this._listener.OnSetupFailed(reason);
		}

		//! json: {"inapp":[details...],"subs":[details...]}, each details object as Google Play sends it.
		public void OnQueryInventorySucceeded(string json)
		{
			List<StoreProductData> products = new List<StoreProductData>();
			using (JsonDocument doc = JsonDocument.Parse(json))
			{
				// Every top-level property is read as an array whatever its name, so inapp and
				// subs products end up in one list in JSON order.
				foreach (JsonProperty list in doc.RootElement.EnumerateObject())
				{
					foreach (JsonElement details in list.Value.EnumerateArray())
					{
						StoreProductData product = new StoreProductData();
						product.productId = details.GetProperty("productId").GetString();
						product.isoCurrencyCode = details.GetProperty("price_currency_code").GetString();
						// Converts micros to currency, e.g. 1990000 / 1000000m gives 1.99 as a
						// decimal with no float rounding.
						product.localizedPrice = details.GetProperty("price_amount_micros").GetInt64() / 1000000m;
						products.Add(product);
					}
				}
			}
			this._listener.OnRetrieveProductSucceeded(products);
		}

		public void OnQueryInventoryFailed()
		{
			this._listener.OnRetrieveProductFailed();
		}

		public void OnPurchaseSucceeded(string productId, string transactionId, string receipt, string signature)
		{
			// A second purchase of the same product before it is consumed overwrites the earlier
			// id; only the latest id is kept.
			this._transactionIds[productId] = transactionId;

			StorePurchaseData purchase = new StorePurchaseData();
			purchase.productId = productId;
			purchase.transactionId = transactionId;
			purchase.receipt = receipt;
			purchase.signature = signature;
			this._listener.OnPurchaseSucceeded(purchase);
		}

		public void OnPurchaseFailed(string productId, StorePurchaseFailureReason reason)
		{
			this._listener.OnPurchaseFailed(productId, reason);
		}

		public void OnConsumePurchaseSucceeded(string productId)
		{
			string transactionId = this.GetTransactionId(productId);
			// The entry is removed only after the id has been read, so the listener still receives
			// it.
			this._transactionIds.Remove(productId);
			this._listener.OnFinishTransactionSucceeded(productId, transactionId);
		}

		public void OnConsumePurchaseFailed(string productId)
		{
			// On failure the entry stays, so a retried consume still finds the id.
			this._listener.OnFinishTransactionFailed(productId, this.GetTransactionId(productId));
		}

		string GetTransactionId(string productId)
		{
			string transactionId;
			// TryGetValue leaves null for an unknown product, so the listener gets a null id
			// instead of an exception.
			this._transactionIds.TryGetValue(productId, out transactionId);
			return transactionId;
		}
	}
}
