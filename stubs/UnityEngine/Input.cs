// Stand-in of the Unity engine, written from the callers in src/: Input. There is no device; the host sets the
// state through the Simulate*/Set* members below, and EngineLoop.Frame() turns it into this frame's answers.
//   Input.SetKey(KeyCode.A, true)            key held from the next frame (GetKeyDown true on that frame only)
//   Input.SetMouseButton(0, true, position)  mouse button held at a screen position
//   Input.SimulateTouch(position)            a one-frame tap: Began this frame, Ended the next
//   Input.SetTouches(touches)                the exact touch list for the next frame
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase { Began = 0, Moved = 1, Stationary = 2, Ended = 3, Canceled = 4 }

	public partial struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public Vector2 deltaPosition { get; set; }
		public float deltaTime { get; set; }
		public int tapCount { get; set; }
		public TouchPhase phase { get; set; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
		RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
		Mouse0 = 323, Mouse1 = 324, Mouse2 = 325,
	}

	public static partial class Input
	{
		static readonly HashSet<KeyCode> s_held = new HashSet<KeyCode>(), s_next = new HashSet<KeyCode>(), s_prev = new HashSet<KeyCode>();
		static Touch[] s_touches = new Touch[0];
		static Touch[] s_nextTouches;
		static readonly List<Touch> s_tapEnds = new List<Touch>();
		static Vector3 s_nextMouse;

		// ---- what the game reads -----------------------------------------------------------------------

		public static bool GetKey(KeyCode key) => s_held.Contains(key);
		public static bool GetKeyDown(KeyCode key) => s_held.Contains(key) && !s_prev.Contains(key);
		public static bool GetKeyUp(KeyCode key) => !s_held.Contains(key) && s_prev.Contains(key);
		public static bool GetMouseButton(int button) => GetKey(KeyCode.Mouse0 + button);
		public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);
		public static bool GetMouseButtonUp(int button) => GetKeyUp(KeyCode.Mouse0 + button);
		public static bool anyKey => s_held.Count > 0;
		public static bool anyKeyDown { get { foreach (KeyCode k in s_held) if (!s_prev.Contains(k)) return true; return false; } }
		public static Vector3 mousePosition { get; private set; }

		public static int touchCount => s_touches.Length;
		public static Touch[] touches => (Touch[])s_touches.Clone();
		public static Touch GetTouch(int index) => s_touches[index];
		public static bool touchSupported => true;
		public static bool multiTouchEnabled { get; set; } = true;

		// ---- what the host sets (takes effect at the next EngineLoop.Frame) ------------------------------

		/// <summary>Holds or releases a key from the next frame on.</summary>
		public static void SetKey(KeyCode key, bool down) { if (down) s_next.Add(key); else s_next.Remove(key); }
		/// <summary>Holds or releases a mouse button (0 left, 1 right, 2 middle) at a screen position.</summary>
		public static void SetMouseButton(int button, bool down, Vector3 position) { SetKey(KeyCode.Mouse0 + button, down); s_nextMouse = position; }
		public static void SetMousePosition(Vector3 position) { s_nextMouse = position; }
		/// <summary>Sets the exact touch list for the next frame (kept until changed).</summary>
		public static void SetTouches(params Touch[] touches) { s_nextTouches = touches ?? new Touch[0]; }
		/// <summary>A tap at a screen position: a Began touch on the next frame, Ended on the one after.</summary>
		public static void SimulateTouch(Vector2 position)
		{
			var t = new Touch { fingerId = 0, position = position, phase = TouchPhase.Began, tapCount = 1 };
			s_nextTouches = new[] { t };
			t.phase = TouchPhase.Ended;
			s_tapEnds.Add(t);
		}

		internal static void NewFrame()
		{
			s_prev.Clear();
			s_prev.UnionWith(s_held);
			s_held.Clear();
			s_held.UnionWith(s_next);
			mousePosition = s_nextMouse;
			if (s_nextTouches != null)
			{
				s_touches = s_nextTouches;
				s_nextTouches = null;
			}
			else if (s_tapEnds.Count > 0)
			{
				s_touches = s_tapEnds.ToArray();
				s_tapEnds.Clear();
			}
			else if (Array.Exists(s_touches, t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled))
				s_touches = new Touch[0];
		}

		internal static void Reset()
		{
			s_held.Clear(); s_next.Clear(); s_prev.Clear(); s_tapEnds.Clear();
			s_touches = new Touch[0];
			s_nextTouches = null;
			mousePosition = s_nextMouse = Vector3.zero;
			TouchScreenKeyboard.CloseAll();
		}
	}

	/// <summary>
	/// The device's on-screen keyboard. There is no device: the host types through SimulateInput,
	/// which fills the open keyboard and presses its Done key.
	/// </summary>
	public partial class TouchScreenKeyboard
	{
		public enum Status { Visible = 0, Done = 1, Canceled = 2, LostFocus = 3 }

		static TouchScreenKeyboard s_open;
		internal static void CloseAll() { s_open = null; }

		public string text { get; set; }
		public Status status { get; private set; }
		public bool active { get => status == Status.Visible; set { if (!value && status == Status.Visible) { status = Status.LostFocus; if (s_open == this) s_open = null; } } }
		public static bool visible => s_open != null;
		//! The part of the screen the keyboard covers (the lower 40 % while it is open).
		public static Rect area => s_open != null ? new Rect(0f, 0f, Screen.width, Screen.height * 0.4f) : new Rect(0f, 0f, 0f, 0f);

		public static TouchScreenKeyboard Open(string text)
		{
			if (s_open != null) s_open.status = Status.LostFocus;
			s_open = new TouchScreenKeyboard { text = text ?? string.Empty, status = Status.Visible };
			return s_open;
		}

		/// <summary>Host: types text into the open keyboard (replacing what it held) and presses Done; false if none is open.</summary>
		public static bool SimulateInput(string text)
		{
			if (s_open == null) return false;
			s_open.text = text;
			s_open.status = Status.Done;
			s_open = null;
			return true;
		}
	}
}
