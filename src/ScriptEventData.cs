namespace Briletro
{
	/// <summary>
	/// One script of the script master: the timings it has an event for, one bit each
	/// (1 &lt;&lt; ScriptEventTiming).
	/// </summary>
	public class ScriptEventData : IdData
	{
		public int timingFlags;

		public bool HasTiming(ScriptEventTiming timing)
		{
			return (timingFlags & (1 << (int)timing)) != 0;
		}
	}
}
