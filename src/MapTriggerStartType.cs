namespace Briletro
{
	/// <summary>
	/// How a character action event trigger starts: by talking to its action point (Talk) or
	/// by stepping into it (ContactStart).
	/// </summary>
	public enum MapTriggerStartType
	{
		Talk,
		ContactStart,
	}
}
