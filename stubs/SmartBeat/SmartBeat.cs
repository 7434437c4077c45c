// Stand-in for the SmartBeat crash reporting SDK: keeps its switches in memory and sends no report anywhere.
namespace SmartBeat
{
	public static class SmartBeat
	{
		public static string apiKey;
		public static bool initialized;
		public static bool enabled;
		public static bool screenshotEnabled;
		public static bool logEnabled;
		public static bool paused;

		public static void init(string key, bool enable)
		{
			apiKey = key;
			enabled = enable;
			initialized = true;
		}

		public static void enableScreenshot()
		{
			screenshotEnabled = true;
		}

		public static void enableLog()
		{
			logEnabled = true;
		}

		public static void onPause(bool pause)
		{
			paused = pause;
		}

		public static void enable()
		{
			enabled = true;
		}

		public static void disable()
		{
			enabled = false;
		}
	}
}
