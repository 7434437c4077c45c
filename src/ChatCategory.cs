namespace Briletro
{
	/// <summary>
	/// What a system log line is about (none, items got, screenshots taken).
	/// </summary>
	public enum ChatCategory
	{
		None,
		Item,
		ScreenShot,
	}
}
