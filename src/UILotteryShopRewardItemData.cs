namespace Briletro
{
	/// <summary>
	/// ラッキーくじショップの報酬一覧の一行: a reward (item, gold, gem, kari gold) or the header of
	/// a prize rank (rewardType with its matched digits).
	/// </summary>
	public class UILotteryShopRewardItemData
	{
		public ItemData itemData;
		public int stack;
		public int buildup;
		public RewardItemType rewardItemType;
		public ItemIconType itemIconType = ItemIconType.None;
		public AlstLotteryRankType rewardType;
		public AlstLotteryMatchDigitType digitType;

		public enum RewardItemType
		{
			/// <summary>
			/// None is the zero value: a row left as None is a prize-rank header.
			/// </summary>
			None,
			Item,
			Gold,
			Gem,
			KariGold,
		}
	}
}
