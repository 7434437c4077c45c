namespace Briletro
{
	/// <summary>
	/// Result of a trade (TradeEvent).
	/// </summary>
	public enum TradeEventResponseCode
	{
		OK,
		NotFoundSkillLevelUpId,
	}
}
