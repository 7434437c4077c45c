namespace Briletro
{
	/// <summary>
	/// 騎乗レベルアップテーブル1件
	/// </summary>
	public class RideLevelUpData : IdData
	{
		public RideLevelUpLevelData[] levels;

		/// <summary>
		/// レベルのデータ; null when the table has no such level.
		/// </summary>
		public RideLevelUpLevelData GetByLevel(int level)
		{
			for (int i = 0; i < this.levels.Length; i++)
			{
				if (this.levels[i].level == level)
				{
					return this.levels[i];
				}
			}
			return null;
		}
	}
}
