// Stand-in for the UnityDebugger in-game debug log plugin: its log goes to the engine's log.
namespace UnityDebugger
{
	public static class Debugger
	{
		public static void Log(string message)
		{
			UnityEngine.Debug.Log(message);
		}
	}
}
