namespace Briletro
{
	/// <summary>
	/// Kind of a chat line: what a player says, a system line, or a server announcement.
	/// </summary>
	public enum ChatType
	{
		Say,
		System,
		Announce,
	}
}
