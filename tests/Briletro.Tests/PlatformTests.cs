using System.Collections.Generic;
using Briletro;
using UnityEngine;
using Xunit;
using Assert = Xunit.Assert;

[Collection("Engine")]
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
	public void GameMainStartsTheServicesAndAPurchaseEndsUnpaid()
	{
		EngineLoop.Reset();
		GameMain main = new GameObject("GameMain").AddComponent<GameMain>();
		EngineLoop.Frame();
		Purchaser purchaser = main.purchaser;
		Assert.True(SmartBeat.SmartBeat.initialized);
		Assert.True(purchaser.IsReady() && purchaser.IsSupport());

		StoreListener listener = new StoreListener();
		purchaser.SetStorePurchaseListener(listener);
		purchaser.RetrieveProducts(new[] { "gem_100" }, new string[0]);
		purchaser.Purchase("gem_100");
		purchaser.FinishTransaction("gem_100", null);
		EngineLoop.Quit();

		Assert.Equal(new[] { "products 0", "failed gem_100", "finish failed gem_100" }, listener.heard);
		Assert.Equal(StorePurchaseFailureReason.ProductUnavailable, listener.failure);
		Assert.Null(purchaser.GetProductData("gem_100"));
		Assert.False(purchaser.IsReady());
		Assert.Empty(EngineLoop.exceptions);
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

	[Fact]
	public void ScreenSafeAreaReportsAChangeOnlyWhenTheAreaMoves()
	{
		int width = Screen.width, height = Screen.height;
		try
		{
			Screen.SetResolution(1920, 1080, true);
			Hardware.Resize();
			ScreenSafeArea safeArea = new ScreenSafeArea();
			Assert.True(safeArea.Update());
			Assert.False(safeArea.Update());
			// The stand-in's safe area is the whole screen: no inset on any side.
			Assert.Equal(new[] { 0f, 0f, 0f, 0f }, new[] { safeArea.GetLeft(), safeArea.GetRight(), safeArea.GetTop(), safeArea.GetBottom() });

			Screen.SetResolution(1280, 720, true);
			Hardware.Resize();
			Assert.True(safeArea.Update());
			Assert.Equal(0f, safeArea.GetRight());
		}
		finally
		{
			Screen.SetResolution(width, height, true);
			Hardware.Resize();
		}
	}
}
