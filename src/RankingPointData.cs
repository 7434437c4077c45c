namespace DataCache
{
	/// <summary>
	/// One row of a point ranking as the ranking page shows it (RankingPageWindowItem.SetData):
	/// the player (name, id as text), the rank (above 9999: out of the ranking; negative: none),
	/// its change since the last ranking, whether the player is new to it, and the points (0: none
	/// uploaded yet).
	/// </summary>
	public class RankingPointData
	{
		public string PlayerName;
		public string PlayerId;
		public int Rank;
		public int DifferenceRank;
		public bool IsBeginner;
		public long Point;
	}
}
