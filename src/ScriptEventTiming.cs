namespace Briletro
{
	/// <summary>
	/// When a script event runs; it names the script's coroutine function. ActorActivate: the
	/// player talks to the actor; ActorApproach: the player comes near; TriggerIn: the player
	/// steps into a map trigger.
	/// </summary>
	public enum ScriptEventTiming
	{
		ActorActivate,
		ActorApproach,
		TriggerIn,
	}
}
