// Stand-in of the Unity engine, written from the callers in src/: Time, Screen, Application and Debug, answering
// from the stand-in's own state (the player loop advances Time; the host may set the screen size and paths).
using System;
using System.Diagnostics;
using System.IO;

namespace UnityEngine
{
	public static partial class Time
	{
		static readonly Stopwatch s_clock = Stopwatch.StartNew();

		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		public static float timeScale { get; set; } = 1f;
		public static int frameCount { get; private set; }
		/// <summary>Real seconds since the program started (a wall clock, as in Unity).</summary>
		public static float realtimeSinceStartup => (float)s_clock.Elapsed.TotalSeconds;

		internal static void Advance(float step)
		{
			frameCount++;
			unscaledDeltaTime = step;
			unscaledTime += step;
			deltaTime = step * timeScale;
			time += deltaTime;
		}

		internal static void Reset()
		{
			time = deltaTime = unscaledTime = unscaledDeltaTime = 0f;
			timeScale = 1f;
			frameCount = 0;
		}
	}

	public enum ScreenOrientation
	{
		Unknown = 0,
		Portrait = 1,
		PortraitUpsideDown = 2,
		LandscapeLeft = 3,
		LandscapeRight = 4,
		AutoRotation = 5,
		Landscape = 3,
	}

	public sealed partial class SleepTimeout
	{
		public const int NeverSleep = -1;
		public const int SystemSetting = -2;
	}

	/// <summary>The screen: 1280x720 landscape unless the host or SetResolution says otherwise.</summary>
	public static partial class Screen
	{
		public static int width { get; set; } = 1280;
		public static int height { get; set; } = 720;
		public static bool fullScreen { get; set; } = true;
		public static ScreenOrientation orientation { get; set; } = ScreenOrientation.LandscapeLeft;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
		public static bool autorotateToPortrait { get; set; }
		public static bool autorotateToPortraitUpsideDown { get; set; }
		public static bool autorotateToLandscapeLeft { get; set; } = true;
		public static bool autorotateToLandscapeRight { get; set; } = true;
		static Rect? _safeArea;

		//! The part of the screen clear of notches and rounded corners; the whole screen unless the host sets one.
		public static Rect safeArea
		{
			get { return _safeArea ?? new Rect(0, 0, width, height); }
			set { _safeArea = value; }
		}

		//! Host hook: the safe area follows the whole screen again.
		public static void ResetSafeArea()
		{
			_safeArea = null;
		}

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}
	}

	public enum NetworkReachability
	{
		NotReachable = 0,
		ReachableViaCarrierDataNetwork = 1,
		ReachableViaLocalAreaNetwork = 2,
	}

	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
		LinuxEditor = 16,
	}

	/// <summary>
	/// The application. Paths live under one data folder: dataPath = &lt;root&gt;/Data, persistentDataPath =
	/// &lt;root&gt;/Persistent, streamingAssetsPath = &lt;root&gt;/Data/StreamingAssets, with root =
	/// $BRILETRO_DATA or &lt;temp&gt;/Briletro. The host may set each path.
	/// </summary>
	public static partial class Application
	{
		static string Root => Environment.GetEnvironmentVariable("BRILETRO_DATA") is string r && r.Length > 0
			? r : Path.Combine(Path.GetTempPath(), "Briletro");

		static string s_dataPath, s_persistentDataPath, s_streamingAssetsPath;

		public static string dataPath { get => s_dataPath ?? (s_dataPath = Folder(Path.Combine(Root, "Data"))); set => s_dataPath = value; }
		public static string persistentDataPath { get => s_persistentDataPath ?? (s_persistentDataPath = Folder(Path.Combine(Root, "Persistent"))); set => s_persistentDataPath = value; }
		public static string streamingAssetsPath { get => s_streamingAssetsPath ?? (s_streamingAssetsPath = Folder(Path.Combine(dataPath, "StreamingAssets"))); set => s_streamingAssetsPath = value; }

		static string Folder(string path) { Directory.CreateDirectory(path); return path.Replace('\\', '/'); }

		public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
		public static bool isPlaying => true;
		public static string version { get; set; } = "1.0.0";

		/// <summary>Asks the player loop to end (EngineLoop.quitRequested); the host then calls EngineLoop.Quit().</summary>
		public static void Quit() { EngineLoop.quitRequested = true; }

		/// <summary>URLs that the game asked to open (nothing opens on this machine).</summary>
		public static readonly System.Collections.Generic.List<string> openedURLs = new System.Collections.Generic.List<string>();
		public static void OpenURL(string url) { openedURLs.Add(url); Debug.Log("OpenURL: " + url); }
	}

	public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

	/// <summary>The console: messages go to standard error (Log only when Debug.verbose is set).</summary>
	public static partial class Debug
	{
		public static bool verbose = Environment.GetEnvironmentVariable("BRILETRO_VERBOSE") == "1";
		public static bool isDebugBuild => true;

		static void Write(LogType type, object message)
		{
			if (type == LogType.Log && !verbose) return;
			Console.Error.WriteLine($"[{type}] {message}");
		}

		public static void Log(object message) => Write(LogType.Log, message);
		public static void Log(object message, Object context) => Write(LogType.Log, message);
		public static void LogFormat(string format, params object[] args) => Write(LogType.Log, string.Format(format, args));
		public static void LogWarning(object message) => Write(LogType.Warning, message);
		public static void LogWarning(object message, Object context) => Write(LogType.Warning, message);
		public static void LogWarningFormat(string format, params object[] args) => Write(LogType.Warning, string.Format(format, args));
		public static void LogError(object message) => Write(LogType.Error, message);
		public static void LogError(object message, Object context) => Write(LogType.Error, message);
		public static void LogErrorFormat(string format, params object[] args) => Write(LogType.Error, string.Format(format, args));
		public static void LogException(Exception exception) => Write(LogType.Exception, exception);
		public static void LogException(Exception exception, Object context) => Write(LogType.Exception, exception);
		public static void Assert(bool condition) { if (!condition) Write(LogType.Assert, "Assertion failed"); }
		public static void Assert(bool condition, object message) { if (!condition) Write(LogType.Assert, message); }
	}
}
