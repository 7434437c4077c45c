namespace Briletro
{
	/// <summary>
	/// ランキングフィルター用
	/// タブ毎のフィルター
	/// </summary>
	public enum GroupBattleRankingFilterType
	{
		/// <summary>
		/// Max equals the number of tabs (2), so it can size arrays indexed by this enum.
		/// </summary>
		PlayerGroup,
		EnemyGroup,
		Max,
	} // enum GroupBattleRankingFilterType
} // namespace Briletro
