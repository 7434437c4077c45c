// Engine members that the platform branch needs before the engine stand-in has them.
namespace UnityEngine
{
	public static partial class Screen
	{
		static Rect? _safeArea;

		//! The part of the screen clear of notches and rounded corners; the whole screen unless set.
		public static Rect safeArea
		{
			get { return _safeArea ?? new Rect(0, 0, width, height); }
			set { _safeArea = value; }
		}
	}

	public static partial class SystemInfo
	{
		//! Held here while neither Rendering.cs nor Extra_start.cs has it.
		public static string operatingSystem { get; set; } = System.Environment.OSVersion.ToString();
	}
}
