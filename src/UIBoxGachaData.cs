namespace Briletro
{
	/// <summary>
	/// ボックスガチャの一段: the box of one step (master data and lineup), its ways to draw, and
	/// what the server said is left in it (boxGachaItemList), kept up to date as prizes are drawn.
	/// </summary>
	public class UIBoxGachaData
	{
		public BoxGachaData boxGachaData;
		public BoxGachaLineupData boxGachaLineup;
		public int boxGachaStep;
		public UIBoxGachaSetData[] boxGachaSets;
		public BoxGachaItemListEvent boxGachaItemList;
		//! 購入期間内か (set on each refresh from the server time)
		public bool purchaseAvailable;

		//! 箱に残っている景品の数 (draws left before the box must be reset).
		public int GetResetBuyLimitRemain()
		{
			int remain = 0;
			for (int i = 0; i < boxGachaItemList.ItemStateList.Length; i++)
			{
				remain += boxGachaItemList.ItemStateList[i].Stack;
			}
			return remain;
		}

		//! 残り引ける回数: the draws left in the box, capped by the player's remaining total.
		public int GetTotalBuyLimitRemain()
		{
			return System.Math.Min(GetResetBuyLimitRemain(), boxGachaItemList.TotalBuyLimitRemain);
		}

		//! 引いた景品を箱から除く.
		public void AddReceivedReward(BoxGachaItemMstIdWithStackParameter reward)
		{
			for (int i = 0; i < boxGachaItemList.ItemStateList.Length; i++)
			{
				BoxGachaItemStateParameter state = boxGachaItemList.ItemStateList[i];
				if (state.gachaItemMstId == reward.gachaItemMstId)
				{
					state.Stack = System.Math.Max(0, state.Stack - reward.Stack);
					break;
				}
			}
			boxGachaItemList.TotalBuyLimitRemain -= reward.Stack;
		}

		//! 箱を満杯に戻す (after the server reset it).
		public void ResetBoxGacha()
		{
			for (int i = 0; i < boxGachaItemList.ItemStateList.Length; i++)
			{
				boxGachaItemList.ItemStateList[i].Stack = boxGachaItemList.ItemStateList[i].MaxStack;
			}
			boxGachaItemList.IsGetComp = false;
		}
	}
}
