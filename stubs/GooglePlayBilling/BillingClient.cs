// Stand-in for the Google Play billing service of the device: it connects, knows no products and never takes a payment.
using System;

namespace GooglePlayBilling
{
	public enum BillingResponseCode
	{
		OK = 0,
		USER_CANCELED = 1,
		SERVICE_UNAVAILABLE = 2,
		BILLING_UNAVAILABLE = 3,
		ITEM_UNAVAILABLE = 4,
		DEVELOPER_ERROR = 5,
		ERROR = 6,
		ITEM_ALREADY_OWNED = 7,
		ITEM_NOT_OWNED = 8,
	}

	public class BillingClient
	{
		public bool connected;

		public void StartConnection(Action<BillingResponseCode> onSetupFinished)
		{
			connected = true;
			onSetupFinished(BillingResponseCode.OK);
		}

		public void EndConnection()
		{
			connected = false;
		}

		//! Answers with a JSON array of product details; this store has none.
		public void QuerySkuDetails(string skuType, string[] skus, Action<BillingResponseCode, string> onResult)
		{
			if (!connected)
			{
				onResult(BillingResponseCode.SERVICE_UNAVAILABLE, null);
				return;
			}
			onResult(BillingResponseCode.OK, "[]");
		}

		//! Answers with the purchase JSON and its signature on OK; no product can be bought here, so it never is.
		public void LaunchBillingFlow(string sku, string developerPayload, Action<BillingResponseCode, string, string> onResult)
		{
			if (!connected)
			{
				onResult(BillingResponseCode.SERVICE_UNAVAILABLE, null, null);
				return;
			}
			onResult(BillingResponseCode.ITEM_UNAVAILABLE, null, null);
		}

		public void Consume(string purchaseToken, Action<BillingResponseCode> onResult)
		{
			if (!connected)
			{
				onResult(BillingResponseCode.SERVICE_UNAVAILABLE);
				return;
			}
			onResult(BillingResponseCode.ITEM_NOT_OWNED);
		}
	}
}
