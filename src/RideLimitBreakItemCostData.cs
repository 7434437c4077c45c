namespace Briletro
{
	/// <summary>
	/// 騎乗限界突破の必要アイテム
	/// </summary>
	public class RideLimitBreakItemCostData
	{
		public int itemId;
		public int itemCount;
	}
}
