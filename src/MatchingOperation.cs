namespace Briletro
{
	/// <summary>
	/// What a MatchingReq asks: to start searching or to give it up.
	/// </summary>
	public enum MatchingOperation : byte
	{
		Start,
		Abort,
	}
}
