namespace Briletro
{
	/// <summary>
	/// Kind of matching that starts (MatchingStartEvent, MatchingTrigger).
	/// </summary>
	public enum MatchingType : byte
	{
		BossMatching,
	}
}
