/*
 * Checks the platform wrappers. A GameMain run for one frame brings up SmartBeat and a purchaser
 * whose store calls all end unpaid. Reachability maps Unity's reachability onto its own status,
 * AchievementInfoList holds each id once, and ScreenSafeArea turns the safe rectangle into inset
 * fractions. The reachability and safe-area tests change static engine state and restore it in
 * finally blocks, so later tests in the "Engine" collection see the old values.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

namespace Briletro.Tests
{
	using Assert = Xunit.Assert;

	/// Platform services: the store, reachability, achievements, the safe area.
	[Collection("Engine")]
	public class PlatformTests
	{
		/// <summary>
		/// Records each store callback, in call order, as a short string, and keeps the reason of
		/// the last purchase failure.
		/// </summary>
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
			// Adding the component and running one frame is what brings up the services checked
			// below.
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
			// Quit runs before the checks, and afterwards the purchaser reports not ready.
			EngineLoop.Quit();

			// Each of the three calls ends unpaid: zero products, a failed purchase and a failed
			// finish. No setup callback reaches this listener, and no frame left an exception
			// behind.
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
			// Trace: 3 gives {3}, and 3 again is kept once. 5 gives {3, 5}, and removing 3 leaves
			// {5}, a count of 1.
			list.Add(3);
			list.Add(3);
			list.Add(5);
			list.Remove(3);
			Assert.Equal(1, list.GetCount());
		}

		[Fact]
		public void ScreenSafeAreaGivesEachInsetAsAShareOfTheScreen()
		{
			int width = Screen.width, height = Screen.height;
			try
			{
				Screen.SetResolution(1920, 1080, true);
				Hardware.Resize();
				// A notch of 120 px on the left, 90 px cut on the right, 50 px at the top.
				Screen.safeArea = new Rect(120, 0, 1710, 1030);
				ScreenSafeArea safeArea = new ScreenSafeArea();

				// Left is 120 / 1920 = 0.0625. Right is 1920 − (120 + 1710) = 90 px. Top is 1080 −
				// (0 + 1030) = 50 px, measured from the rectangle's upper edge because its y of 0
				// is the bottom. Bottom is 0. The first Update reports a change, and the second,
				// with nothing changed, returns false.
				Assert.True(safeArea.Update());
				Assert.Equal(0.0625f, safeArea.GetLeft(), 4);
				Assert.Equal(90f / 1920f, safeArea.GetRight(), 4);
				Assert.Equal(50f / 1080f, safeArea.GetTop(), 4);
				Assert.Equal(0f, safeArea.GetBottom(), 4);
				Assert.False(safeArea.Update());
			}
			finally
			{
				Screen.ResetSafeArea();
				Screen.SetResolution(width, height, true);
				Hardware.Resize();
			}
		}
	}
}
