namespace Briletro
{
	/// <summary>
	/// How a map gimmick is shown: as placed (Default) or hidden (Invisible).
	/// </summary>
	public enum VisualOption
	{
		Default,
		Invisible,
	}
}
