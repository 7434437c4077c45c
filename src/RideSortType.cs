namespace Briletro
{
	/// <summary>
	/// 騎乗キャラクター一覧の並び順 (UIRideDataList; the sort popup's selected type).
	/// </summary>
	public enum RideSortType
	{
		IdAsc = 0,
		IdDesc = 1,
		RankAsc = 2,
		RankDesc = 3,
		LevelAsc = 4,
		LevelDesc = 5,
	}
}
