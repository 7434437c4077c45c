/*
 * Bridges the game's store calls to a Google Play BillingClient. Initialize must come first: it
 * keeps the listener and starts the connection, whose outcome reaches OnSetupSucceeded or
 * OnSetupFailed. RetrieveProducts runs an "inapp" query, then a "subs" query, and merges both
 * answers into one JSON reply. Purchase keeps the purchase token of each bought product id.
 * FinishTransaction consumes the purchase by that token and forgets it. Terminate ends the
 * connection and drops the tokens and the listener.
 */
using System.Collections.Generic;
using System.Text.Json;
using GooglePlayBilling;

namespace Briletro
{
	/// <summary>
	/// Bridge to the Google Play billing service. Every answer of the store goes to one
	/// IUnityGooglePlayPurchaseListener; purchases are consumed to finish them.
	/// </summary>
	public class GooglePlayPurchase
	{
		/// <summary>
		/// Null until Initialize and again after Terminate. Queries, purchases and consumes use it
		/// directly, so they need Initialize first.
		/// </summary>
		BillingClient _client = null;
		IUnityGooglePlayPurchaseListener _listener = null;
		//! Purchase token of each bought product, kept until it is consumed.
		Dictionary<string, string> _purchaseTokens = new Dictionary<string, string>();

		//! publicKey: the app's licence key for signature checks; null leaves the check to the server.
		public void Initialize(string publicKey, IUnityGooglePlayPurchaseListener listener)
		{
			this._listener = listener;
			this._client = new BillingClient();
			this._client.StartConnection(this.OnSetupFinished);
		}

		public void Terminate()
		{
			if (this._client != null)
			{
				this._client.EndConnection();
				this._client = null;
			}
			this._purchaseTokens.Clear();
			this._listener = null;
		}

		//! Both lists are asked for; the listener gets one JSON object {"inapp":[...],"subs":[...]}.
		public void RetrieveProducts(string[] itemSkus, string[] subsSkus)
		{
			this._client.QuerySkuDetails("inapp", itemSkus, (itemCode, itemJson) =>
			{
				if (itemCode != BillingResponseCode.OK)
				{
					this._listener.OnQueryInventoryFailed();
					return;
				}
				// The subs query starts only after the inapp query succeeded. A failure of either
				// query gives one OnQueryInventoryFailed and no partial result.
				this._client.QuerySkuDetails("subs", subsSkus, (subsCode, subsJson) =>
				{
					if (subsCode != BillingResponseCode.OK)
					{
						this._listener.OnQueryInventoryFailed();
						return;
					}
					// Both answers are spliced in as raw text, so each must already be JSON. For
					// example, "[a]" and "[]" give {"inapp":[a],"subs":[]}.
					this._listener.OnQueryInventorySucceeded("{\"inapp\":" + itemJson + ",\"subs\":" + subsJson + "}");
				});
			});
		}

		public void Purchase(string productId, string payload)
		{
			this._client.LaunchBillingFlow(productId, payload, (code, purchaseJson, signature) =>
			{
				if (code != BillingResponseCode.OK)
				{
					this._listener.OnPurchaseFailed(productId, GetPurchaseFailureReason(code));
					return;
				}
				string orderId, token;
				using (JsonDocument doc = JsonDocument.Parse(purchaseJson))
				{
					orderId = doc.RootElement.GetProperty("orderId").GetString();
					token = doc.RootElement.GetProperty("purchaseToken").GetString();
				}
				// A later purchase of the same product id overwrites the earlier token, so only
				// the newest one can be consumed.
				this._purchaseTokens[productId] = token;
				this._listener.OnPurchaseSucceeded(productId, orderId, purchaseJson, signature);
			});
		}

		public void FinishTransaction(string productId, string transactionId)
		{
			string token;
			// With no token for productId (never bought, already consumed, or after Terminate),
			// the failure is reported without calling the store.
			if (!this._purchaseTokens.TryGetValue(productId, out token))
			{
				this._listener.OnConsumePurchaseFailed(productId);
				return;
			}
			this._client.Consume(token, (code) =>
			{
				if (code != BillingResponseCode.OK)
				{
					this._listener.OnConsumePurchaseFailed(productId);
					return;
				}
				// The token is removed only on success, so a failed consume can be retried with
				// the same call.
				this._purchaseTokens.Remove(productId);
				this._listener.OnConsumePurchaseSucceeded(productId);
			});
		}

		void OnSetupFinished(BillingResponseCode code)
		{
			if (code == BillingResponseCode.OK)
			{
				this._listener.OnSetupSucceeded();
			}
			else
			{
				// Every non-OK setup code is reported as PurchasingUnavailable.
				this._listener.OnSetupFailed(StoreInitializationFailureReason.PurchasingUnavailable);
			}
		}

		static StorePurchaseFailureReason GetPurchaseFailureReason(BillingResponseCode code)
		{
			switch (code)
			{
			case BillingResponseCode.USER_CANCELED:
				return StorePurchaseFailureReason.UserCancelled;
			case BillingResponseCode.SERVICE_UNAVAILABLE:
			case BillingResponseCode.BILLING_UNAVAILABLE:
				return StorePurchaseFailureReason.PurchasingUnavailable;
			case BillingResponseCode.ITEM_UNAVAILABLE:
				return StorePurchaseFailureReason.ProductUnavailable;
			case BillingResponseCode.ITEM_ALREADY_OWNED:
				return StorePurchaseFailureReason.ExistingPurchasePending;
			// Any other code, including ones not listed, becomes Unknown.
			default:
				return StorePurchaseFailureReason.Unknown;
			}
		}
	}
}
