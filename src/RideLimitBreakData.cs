namespace Briletro
{
	/// <summary>
	/// 騎乗キャラクター1体の限界突破データ
	/// </summary>
	public class RideLimitBreakData : IdData
	{
		public RideLimitBreakLevelData[] levels;

		/// <summary>
		/// 限界突破回数のデータ; null when there is none.
		/// </summary>
		public RideLimitBreakLevelData GetByLimitBreakCount(int limitBreakCount)
		{
			for (int i = 0; i < this.levels.Length; i++)
			{
				if (this.levels[i].limitBreakCount == limitBreakCount)
				{
					return this.levels[i];
				}
			}
			return null;
		}
	}
}
