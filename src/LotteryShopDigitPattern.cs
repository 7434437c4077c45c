namespace globalEnums
{
	/// <summary>
	/// 桁数パターン of a lucky-lottery shop (stored as a byte in the lottery shop master).
	/// </summary>
	public enum LotteryShopDigitPattern : byte
	{
	}
}
