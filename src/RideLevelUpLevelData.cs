namespace Briletro
{
	/// <summary>
	/// 騎乗レベルアップのレベル別データ
	/// </summary>
	public class RideLevelUpLevelData
	{
		public int level;
		public int nextLevelExp;
	}
}
