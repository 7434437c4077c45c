// Engine members that the platform branch needs before the engine stand-in has them.
namespace UnityEngine
{
	public static partial class Screen
	{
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
	}
}
