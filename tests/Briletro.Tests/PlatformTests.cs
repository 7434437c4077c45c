using System.Collections.Generic;
using Briletro;
using UnityEngine;
using Xunit;
using Assert = Xunit.Assert;

public class PlatformTests
{
	class StoreListener : IStorePurchaseListener
	{
		public List<string> heard = new List<string>();
		public StorePurchaseFailureReason failure;
		public void OnSetupSucceeded() { heard.Add("setup"); }
		public void OnSetupFailed(StoreInitializationFailureReason reason) { heard.Add("setup failed"); }
		public void OnRetrieveProductSucceeded(List<StoreProductData> products) { heard.Add("products " + products.Count); }
		public void OnRetrieveProductFailed() { heard.Add("products failed"); }
		public void OnPurchaseSucceeded(StorePurchaseData purchase) { heard.Add("paid " + purchase.productId); }
		public void OnPurchaseFailed(string productId, StorePurchaseFailureReason reason) { heard.Add("failed " + productId); failure = reason; }
		public void OnFinishTransactionSucceeded(string productId, string transactionId) { heard.Add("finished " + productId); }
		public void OnFinishTransactionFailed(string productId, string transactionId) { heard.Add("finish failed " + productId); }
	}

	[Fact]
	public void PurchaseThroughTheStoreEndsUnpaid()
	{
		Purchaser purchaser = new Purchaser();
		StoreListener listener = new StoreListener();
		purchaser.SetStorePurchaseListener(listener);
		purchaser.Initialize();
		purchaser.RetrieveProducts(new[] { "gem_100" }, new string[0]);
		purchaser.Purchase("gem_100");
		purchaser.FinishTransaction("gem_100", null);

		Assert.True(purchaser.IsReady() && purchaser.IsSupport());
		Assert.Equal(new[] { "setup", "products 0", "failed gem_100", "finish failed gem_100" }, listener.heard);
		Assert.Equal(StorePurchaseFailureReason.ProductUnavailable, listener.failure);
		Assert.Null(purchaser.GetProductData("gem_100"));
	}

	[Fact]
	public void ReachabilityNamesCarrierDataWwanAndLanWifi()
	{
		NetworkReachability before = Application.internetReachability;
		try
		{
			Application.internetReachability = NetworkReachability.ReachableViaCarrierDataNetwork;
			Assert.Equal(ReachabilityStatus.ReachableViaWWAN, Reachability.GetStatus());
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Assert.Equal(ReachabilityStatus.ReachableViaWiFi, Reachability.GetStatus());
		}
		finally
		{
			Application.internetReachability = before;
		}
	}

	[Fact]
	public void AchievementInfoListKeepsEachIdOnce()
	{
		AchievementInfoList list = new AchievementInfoList();
		list.Add(3);
		list.Add(3);
		list.Add(5);
		list.Remove(3);
		Assert.Equal(1, list.GetCount());
	}
}
