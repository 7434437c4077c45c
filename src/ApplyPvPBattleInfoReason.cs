namespace Briletro
{
	/// <summary>
	/// Whether a duel that was asked for can still take place (ApplyPvPBattleInfoEvent); any value
	/// but Success withdraws it.
	/// </summary>
	public enum ApplyPvPBattleInfoReason
	{
		Success = 0,
		Failed = 1,
	}
}
