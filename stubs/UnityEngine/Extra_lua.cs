// Engine members that the lua branch needs before the engine stand-in has them.
namespace UnityEngine
{
	public partial class TextAsset : Object
	{
		private byte[] _bytes;

		public TextAsset(byte[] bytes)
		{
			_bytes = bytes;
		}

		public byte[] bytes
		{
			get { return _bytes; }
		}

		public string text
		{
			get { return System.Text.Encoding.UTF8.GetString(_bytes); }
		}
	}
}

namespace UnityEngine
{
	public static partial class Application
	{
		public static string dataPath = System.AppContext.BaseDirectory.TrimEnd('/');
		public static string persistentDataPath = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "Briletro");
		public static string streamingAssetsPath = System.IO.Path.Combine(System.AppContext.BaseDirectory, "StreamingAssets");
	}

	public static partial class Time
	{
		public static float deltaTime;
		public static float time;
	}
}

namespace UnityEngine.Events
{
	public partial class UnityEvent
	{
	}
}
