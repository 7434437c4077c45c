namespace Briletro
{
	/// <summary>
	/// ラッキーくじショップ画面の一件: the lottery shop's master record and how many tickets are
	/// exchanged at once.
	/// </summary>
	public class UILotteryShopData
	{
		public LotteryShopData lotteryShopData;
		public int stack;
	}
}
