namespace Briletro
{
	/// <summary>
	/// Whose script an event runs; it names the folder of the script file (scripts/map/,
	/// scripts/actor/, scripts/housing/).
	/// </summary>
	public enum ScriptEventType
	{
		Map,
		Actor,
		Housing,
	}
}
