/*
 * Wraps the Google Play purchase wrapper GooglePlayPurchase. Initialize creates it and passes in a
 * UnityGooglePlayPurchase built around this object, and the store results arrive in the
 * IStorePurchaseListener methods here. Each of those methods first updates local state (the init
 * state, the cached product list, or a product's transaction fields). It then forwards the result
 * to the listener given to SetStorePurchaseListener, if one is set. Terminate drops the store and
 * the cache and returns to the state before Initialize.
 */
#pragma warning disable 0168 // variable declared but not used.
#pragma warning disable 0219 // variable assigned but not used.
using System.Collections.Generic;

namespace Briletro
{
	public class Purchaser : IStorePurchaseListener
	{
		public const string GemShopFilename = "gem_shop_googleplay.bin";
		public const string SubscriptionShopFilename = "subscription_shop_googleplay.bin";

		/// <summary>
		/// Null until the first successful retrieval, then holds the list the store reported;
		/// GetProductData and ModifyProductData search it.
		/// </summary>
		public List<StoreProductData> productList = null;

		enum InitState
		{
			None,
			Success,
			Failed,
		}

		/// <summary>
		/// Stays None until setup reports back, so IsReady is true after either success or failure,
		/// while IsSupport is true only after success.
		/// </summary>
		InitState	_initState = InitState.None;
		IStorePurchaseListener _listener = null;
		GooglePlayPurchase _store = null;
		/// <summary>
		/// Sent with every Purchase call; it stays "payload" unless SetPayload replaces it.
		/// </summary>
		string _payload = "payload";

		public Purchaser()
		{
		}

		/// <summary>
		/// Must run before RetrieveProducts, Purchase or FinishTransaction, which use _store
		/// without a null check.
		/// </summary>
		public void Initialize()
		{
			this._store = new GooglePlayPurchase();
			this._store.Initialize(null, new UnityGooglePlayPurchase(this));
		}

		/// <summary>
		/// A second call skips the store block because _store is already null, and it still resets
		/// the cache and the init state.
		/// </summary>
		public void Terminate()
		{
			if (this._store != null)
			{
				this._store.Terminate();
				this._store = null;
			}
			this.productList = null;
			this._initState = InitState.None;
		}

		/// <summary>
		/// Once a list is cached, the SKU arguments are ignored and the listener gets the cached
		/// list at once, inside this call. Otherwise the result arrives later through
		/// OnRetrieveProductSucceeded or OnRetrieveProductFailed.
		/// </summary>
		public void RetrieveProducts(string[] itemSkus, string[] subsSkus)
		{
			if (this.productList != null)
			{
				this.OnRetrieveProductSucceeded(this.productList);
			}
			else
			{
				this._store.RetrieveProducts(itemSkus, subsSkus);
			}
		}

		public void Purchase(string productId)
		{
			this._store.Purchase(productId, this._payload);
		}

		public void FinishTransaction(string productId, string transactionId)
		{
			this._store.FinishTransaction(productId, transactionId);
		}

		public void RestoreTransactions()
		{
		}

		public bool IsReady()
		{
			return this._initState != InitState.None;
		}

		public bool IsSupport()
		{
			return this._initState == InitState.Success;
		}

		public void SetStorePurchaseListener(IStorePurchaseListener listener)
		{
			this._listener = listener;
		}

		/// <summary>
		/// Linear search that returns the first product whose id matches by string equality. It
		/// returns null when nothing is cached or no id matches.
		/// </summary>
		public StoreProductData GetProductData(string productId)
		{
			if (this.productList != null)
			{
				for (int i = 0; i < this.productList.Count; i++)
				{
					StoreProductData product = this.productList[i];
					if (product.productId == productId)
					{
						return product;
					}
				}
			}
			return null;
		}

		public void SetPayload(string payload)
		{
			this._payload = payload;
		}

		public void OnSetupSucceeded()
		{
			// The state is set before forwarding, so the listener's handler already sees IsSupport
			// as true.
			this._initState = InitState.Success;
			if (this._listener != null)
			{
				this._listener.OnSetupSucceeded();
			}
		}

		public void OnSetupFailed(StoreInitializationFailureReason reason)
		{
			this._initState = InitState.Failed;
			if (this._listener != null)
			{
				this._listener.OnSetupFailed(reason);
			}
		}

		public void OnRetrieveProductSucceeded(List<StoreProductData> products)
		{
			this.productList = products;
			if (this._listener != null)
			{
				this._listener.OnRetrieveProductSucceeded(products);
			}
		}

		public void OnRetrieveProductFailed()
		{
			if (this._listener != null)
			{
				this._listener.OnRetrieveProductFailed();
			}
		}

		public void OnPurchaseSucceeded(StorePurchaseData purchase)
		{
			// The receipt data is stored on the cached product before the listener runs, so the
			// handler can read it back through GetProductData.
			this.ModifyProductData(purchase.productId, purchase);

			if (this._listener != null)
			{
				this._listener.OnPurchaseSucceeded(purchase);
			}
		}

		public void OnPurchaseFailed(string productId, StorePurchaseFailureReason reason)
		{
			if (this._listener != null)
			{
				this._listener.OnPurchaseFailed(productId, reason);
			}
		}

		public void OnFinishTransactionSucceeded(string productId, string transactionId)
		{
			// A null purchase clears the stored transaction, receipt and signature once the store
			// confirms the finish.
			this.ModifyProductData(productId, null);

			if (this._listener != null)
			{
				this._listener.OnFinishTransactionSucceeded(productId, transactionId);
			}
		}

		public void OnFinishTransactionFailed(string productId, string transactionId)
		{
			if (this._listener != null)
			{
				this._listener.OnFinishTransactionFailed(productId, transactionId);
			}
		}

		/// <summary>
		/// Copies the transaction id, receipt and signature from the purchase, or clears all three
		/// when it is null. It does nothing for a product that is not in the cache.
		/// </summary>
		void ModifyProductData(string productId, StorePurchaseData purchase)
		{
			StoreProductData productData = this.GetProductData(productId);
			if (productData != null)
			{
				if (purchase != null)
				{
					productData.transactionId	= purchase.transactionId;
					productData.receipt			= purchase.receipt;
					productData.signature		= purchase.signature;
				}
				else
				{
					productData.transactionId	= null;
					productData.receipt			= null;
					productData.signature		= null;
				}
			}
		}
	}
}
