/*
 * Holds the result codes of one receipt registration and decides from billing_result_code whether
 * a purchase may be retried. AddNoRetryProductId records a product only when the current result is
 * a no-retry one, in a list created on first use, and isNoRetryProductId checks it later.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Briletro
{
	/// <summary>
	/// レシート登録処理の状態結果を取っておく
	/// </summary>
	public class ReceiptRegisterManager
	{
		public ReceiptResultCode receipt_result_code;
		public BillingResultCode billing_result_code;
		public PaymentCode payment_code;

		//再実行しないアイテムID
		List<string> noRetryProductIdList;

		/// <summary>
		/// 買い切りアイテムの通り処理が成功したのか
		/// </summary>
		/// <returns></returns>
		public bool isSuccessBuyConsumableItem()
		{
			// Consumable purchase and course join share one test: success means
			// billing_result_code is NoError.
			if (billing_result_code == BillingResultCode.NoError)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// メンバーシップアイテム＝コースのJoinの通り処理が成功したのか
		/// </summary>
		/// <returns></returns>
		public bool isSuccessJoinCourse()
		{
			if (billing_result_code == BillingResultCode.NoError)
			{
				return true;
			}
			return false;
		}

		/// <summary>
		/// 決済エラーでもAvntサーバエラーでもないのでStore側の責任だと判断できる
		/// 同じ処理を再実行する必要がない
		/// </summary>
		/// <returns></returns>
		public bool isNoRetryResult()
		{
			// Only the three registration errors allow a retry; every other code, NoError
			// included, returns true.
			switch (billing_result_code)
			{
				case BillingResultCode.ReceiptRegisterError:		//領収書引換エラー
				case BillingResultCode.SubscriptionRegisterError:	//メンバーシップ登録エラー
				case BillingResultCode.ConsumableRegisterError:		//買い切り商品登録エラー
					return false;
			}
			return true;		//再実行無用
		}

		/// <summary>
		/// エラーコードテキスト
		/// </summary>
		/// <returns></returns>
		public string getErrorCodeText()
		{
			// Gives the enum's numeric value as text, not its name.
			string ret = ((int)billing_result_code).ToString();

			return ret;
		}

		/// <summary>
		/// アイテム購入処理再実行ダメリスト追加
		/// </summary>
		/// <param name="productId"></param>
		public void AddNoRetryProductId(string productId)
		{
			if (isNoRetryResult())
			{
				if (noRetryProductIdList == null)
				{
					noRetryProductIdList = new List<string>();
				}
				// Duplicates are not filtered out, and Contains still finds them.
				noRetryProductIdList.Add(productId);
			}
		}

		public void Release()
		{
            if (noRetryProductIdList != null)
            {
				// Empties the list but keeps the instance.
				noRetryProductIdList.Clear();
			}
		}

		public bool isNoRetryProductId(string productId)
		{
			if (noRetryProductIdList == null)
			{
				return false;
			}
			if (noRetryProductIdList.Contains(productId))
			{
				return true;
			}
			return false;
		}
	}
}
