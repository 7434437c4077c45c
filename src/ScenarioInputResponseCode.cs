namespace Briletro
{
	/// <summary>
	/// Result of a scenario input (ScenarioInputEvent), read as a packed int; the files name no
	/// value.
	/// </summary>
	public enum ScenarioInputResponseCode
	{
	}
}
