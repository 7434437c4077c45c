using System.Collections.Generic;

namespace Briletro
{
	/// <summary>
	/// ジェム購入の流れ: buys one gem product (targetProductId) through the device store (Purchaser)
	/// and keeps the store's answer. The store is asked only once it is set up; a failure keeps its
	/// reason. A purchase counts as made only when the store reports it succeeded.
	/// </summary>
	public class PurchaseMain : IStorePurchaseListener
	{
		public enum StateId
		{
			None,
			WaitSetup,
			WaitPurchase,
			Succeeded,
			Failed,
		}

		private Purchaser _purchaser;
		private StateId _state = StateId.None;
		public string targetProductId;
		public StorePurchaseFailureReason failureReason;
		public StorePurchaseData purchaseData;

		public PurchaseMain(Purchaser purchaser)
		{
			_purchaser = purchaser;
			_purchaser.SetStorePurchaseListener(this);
		}

		public StateId GetStateId()
		{
			return _state;
		}

		public bool IsFinished()
		{
			return _state == StateId.Succeeded || _state == StateId.Failed;
		}

		//! productIdの購入を始める (the store is set up first when it is not yet).
		public void StartPurchase(string productId)
		{
			targetProductId = productId;
			purchaseData = null;
			if (!_purchaser.IsReady())
			{
				_state = StateId.WaitSetup;
				_purchaser.Initialize();
				return;
			}
			Purchase();
		}

		private void Purchase()
		{
			if (!_purchaser.IsSupport())
			{
				Fail(StorePurchaseFailureReason.PurchasingUnavailable);
				return;
			}
			_state = StateId.WaitPurchase;
			_purchaser.Purchase(targetProductId);
		}

		private void Fail(StorePurchaseFailureReason reason)
		{
			failureReason = reason;
			_state = StateId.Failed;
		}

		public void OnSetupSucceeded()
		{
			if (_state == StateId.WaitSetup)
			{
				Purchase();
			}
		}

		public void OnSetupFailed(StoreInitializationFailureReason reason)
		{
			if (_state == StateId.WaitSetup)
			{
				Fail(StorePurchaseFailureReason.PurchasingUnavailable);
			}
		}

		public void OnRetrieveProductSucceeded(List<StoreProductData> products)
		{
		}

		public void OnRetrieveProductFailed()
		{
		}

		public void OnPurchaseSucceeded(StorePurchaseData purchase)
		{
			purchaseData = purchase;
			_state = StateId.Succeeded;
		}

		public void OnPurchaseFailed(string productId, StorePurchaseFailureReason reason)
		{
			Fail(reason);
		}

		public void OnFinishTransactionSucceeded(string productId, string transactionId)
		{
		}

		public void OnFinishTransactionFailed(string productId, string transactionId)
		{
		}
	}
}
