namespace Briletro
{
	/// <summary>
	/// ランキングフィルター用
	/// ソートフィルター
	/// </summary>
	public enum GroupBattleRankingSortFilterType
	{
		/// <summary>
		/// Asc is 0 and Desc is 1; swapping them reverses every stored sort choice.
		/// </summary>
		Asc,
		Desc,
	} // enum GroupBattleRankingSortFilterType
} // namespace Briletro
