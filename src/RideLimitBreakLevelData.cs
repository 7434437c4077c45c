/*
 * One limit-break step; RideLimitBreakData.GetByLimitBreakCount returns the first entry whose
 * limitBreakCount matches.
 */
namespace Briletro
{
	/// <summary>
	/// 騎乗限界突破の回数別データ
	/// </summary>
	public class RideLimitBreakLevelData
	{
		public int limitBreakCount;
		public int money;
		public RideLimitBreakItemCostData[] itemCosts;
	}
}
