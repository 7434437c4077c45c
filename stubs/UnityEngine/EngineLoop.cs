// Stand-in of the Unity engine: the player loop. Not a Unity API; the host program (and tests) call it.
// Frame() runs one frame: Time advances by a fixed step, then Start (once, before the first Update), Update,
// coroutines, LateUpdate, end-of-frame coroutines, and the Destroy calls that fell due. Awake and OnEnable
// run when a behaviour comes alive (AddComponent, Instantiate, SetActive), OnDisable/OnDestroy when it goes.
// Lifecycle messages are found by reflection, private or public, as Unity does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static partial class EngineLoop
	{
		internal enum Phase { Immediate, Update, EndOfFrame }

		/// <summary>Seconds of game time per frame (Time.deltaTime before timeScale).</summary>
		public static float frameStep = 1f / 30f;
		/// <summary>Set by Application.Quit(); the host ends its loop and calls Quit().</summary>
		public static bool quitRequested { get; internal set; }
		/// <summary>True once Quit() has run.</summary>
		public static bool hasQuit { get; private set; }
		/// <summary>Exceptions thrown by lifecycle messages and coroutines (logged and swallowed, as Unity does).</summary>
		public static readonly List<Exception> exceptions = new List<Exception>();

		static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
		static readonly List<(Object obj, float time)> s_pendingDestroy = new List<(Object, float)>();
		internal static Phase s_phase = Phase.Immediate;

		/// <summary>Runs one frame.</summary>
		public static void Frame()
		{
			Time.Advance(frameStep);
			Input.NewFrame();
			s_phase = Phase.Update;
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
				if (IsRunning(mb)) EnsureStarted(mb);
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
			{
				if (!IsRunning(mb)) continue;
				EnsureStarted(mb);
				if (IsRunning(mb)) Send(mb, "Update");
			}
			StepCoroutines(Phase.Update);
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
				if (IsRunning(mb) && mb.m_started) Send(mb, "LateUpdate");
			Canvas.ForceUpdateCanvases();
			s_phase = Phase.EndOfFrame;
			StepCoroutines(Phase.EndOfFrame);
			s_phase = Phase.Immediate;
			foreach (var (obj, time) in s_pendingDestroy.ToArray())
				if (time <= Time.time)
				{
					s_pendingDestroy.Remove((obj, time));
					DestroyNow(obj);
				}
		}

		/// <summary>Runs frames until Application.Quit() is called or maxFrames have run (maxFrames &lt; 0: no limit), then Quit().</summary>
		public static int Run(int maxFrames)
		{
			int n = 0;
			while (!quitRequested && (maxFrames < 0 || n < maxFrames)) { Frame(); n++; }
			Quit();
			return n;
		}

		/// <summary>Ends the program as Unity does: OnApplicationQuit on live behaviours, then every object is destroyed.</summary>
		public static void Quit()
		{
			if (hasQuit) return;
			hasQuit = true;
			quitRequested = true;
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
				if (mb && mb.m_awoken) Send(mb, "OnApplicationQuit");
			foreach (GameObject go in GameObject.s_all.ToArray())
				if (go && go.transform.m_parent == null) DestroyNow(go);
		}

		/// <summary>Sends OnApplicationPause(paused) to live behaviours (the app going to or back from background).</summary>
		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
				if (mb && mb.m_awoken) Send(mb, "OnApplicationPause", paused);
		}

		/// <summary>Forgets every object and resets time, input and the quit state, without sending messages (tests).</summary>
		public static void Reset()
		{
			foreach (GameObject go in GameObject.s_all.ToArray()) MarkDestroyed(go);
			GameObject.s_all.Clear();
			s_behaviours.Clear();
			s_pendingDestroy.Clear();
			exceptions.Clear();
			quitRequested = false;
			hasQuit = false;
			Time.Reset();
			Input.Reset();
			s_press = null;
			s_pointerOver = null;
		}

		// ---- lifecycle -----------------------------------------------------------------------------------

		static bool IsRunning(MonoBehaviour mb) => !mb.m_destroyed && mb.isActiveAndEnabled;

		static void EnsureStarted(MonoBehaviour mb)
		{
			if (mb.m_started) return;
			mb.m_started = true;
			Send(mb, "Start");
		}

		internal static void OnComponentAdded(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				s_behaviours.Add(mb);
				Refresh(mb);
			}
		}

		internal static void OnInstantiated(GameObject root)
		{
			var list = new List<MonoBehaviour>();
			Collect(root, list);
			s_behaviours.AddRange(list);
			foreach (MonoBehaviour mb in list) Refresh(mb);
		}

		static void Collect(GameObject go, List<MonoBehaviour> list)
		{
			foreach (Component c in go.m_components)
				if (c is MonoBehaviour mb && !mb.m_destroyed) list.Add(mb);
			foreach (Transform child in go.transform.m_children) Collect(child.m_gameObject, list);
		}

		internal static void OnActiveChanged(GameObject go)
		{
			var list = new List<MonoBehaviour>();
			Collect(go, list);
			foreach (MonoBehaviour mb in list)
			{
				Refresh(mb);
				if (!mb.m_gameObject.activeInHierarchy) mb.StopAllCoroutines();
			}
		}

		/// <summary>Brings a behaviour's Awake/OnEnable/OnDisable calls in line with its active and enabled state.</summary>
		internal static void Refresh(MonoBehaviour mb)
		{
			if (mb.m_destroyed || mb.m_gameObject == null) return;
			bool active = mb.m_gameObject.activeInHierarchy;
			if (active && !mb.m_awoken)
			{
				mb.m_awoken = true;
				Send(mb, "Awake");
				if (mb.m_destroyed) return;
			}
			bool on = mb.m_awoken && mb.isActiveAndEnabled;
			if (on && !mb.m_enableCalled) { mb.m_enableCalled = true; Send(mb, "OnEnable"); }
			else if (!on && mb.m_enableCalled) { mb.m_enableCalled = false; Send(mb, "OnDisable"); }
		}

		// ---- destroy -------------------------------------------------------------------------------------

		internal static void ScheduleDestroy(Object obj, float delay)
		{
			if (obj.m_destroyPending) return;
			obj.m_destroyPending = true;
			s_pendingDestroy.Add((obj, Time.time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_destroyed) return;
			switch (obj)
			{
				case GameObject go:
					var list = new List<MonoBehaviour>();
					Collect(go, list);
					foreach (MonoBehaviour mb in list)
						if (mb.m_enableCalled) { mb.m_enableCalled = false; Send(mb, "OnDisable"); }
					foreach (MonoBehaviour mb in list)
					{
						mb.StopAllCoroutines();
						if (mb.m_awoken && !mb.m_destroyed) Send(mb, "OnDestroy");
					}
					Transform parent = go.transform.m_parent;
					parent?.m_children.Remove(go.transform);
					go.transform.m_parent = null;
					MarkDestroyed(go);
					break;
				case Transform _:
					Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject instead.");
					break;
				case Component c:
					if (c is MonoBehaviour m)
					{
						if (m.m_enableCalled) { m.m_enableCalled = false; Send(m, "OnDisable"); }
						m.StopAllCoroutines();
						if (m.m_awoken) Send(m, "OnDestroy");
						s_behaviours.Remove(m);
					}
					c.m_destroyed = true;
					c.m_gameObject?.m_components.Remove(c);
					break;
				default:
					obj.m_destroyed = true;
					break;
			}
		}

		static void MarkDestroyed(GameObject go)
		{
			foreach (Transform child in go.transform.m_children.ToArray()) MarkDestroyed(child.m_gameObject);
			foreach (Component c in go.m_components)
			{
				c.m_destroyed = true;
				if (c is MonoBehaviour mb) s_behaviours.Remove(mb);
			}
			go.m_destroyed = true;
			GameObject.s_all.Remove(go);
		}

		// ---- coroutines ----------------------------------------------------------------------------------

		static void StepCoroutines(Phase phase)
		{
			foreach (MonoBehaviour mb in s_behaviours.ToArray())
			{
				if (mb.m_coroutines.Count == 0) continue;
				foreach (Coroutine co in mb.m_coroutines.ToArray())
				{
					co.Step(phase);
					if (co.m_done) mb.m_coroutines.Remove(co);
				}
			}
		}

		// ---- messages ------------------------------------------------------------------------------------

		static readonly Dictionary<(Type, string), MethodInfo> s_messages = new Dictionary<(Type, string), MethodInfo>();

		static MethodInfo FindMessage(Type type, string name)
		{
			if (s_messages.TryGetValue((type, name), out MethodInfo m)) return m;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethodDefinition) { m = mi; break; }
				if (m != null) break;
			}
			s_messages[(type, name)] = m;
			return m;
		}

		/// <summary>Calls a lifecycle message if the behaviour has one; an IEnumerator result runs as a coroutine.</summary>
		internal static void Send(MonoBehaviour mb, string message, object arg = null)
		{
			MethodInfo m = FindMessage(mb.GetType(), message);
			if (m == null) return;
			try
			{
				object r = m.Invoke(mb, m.GetParameters().Length == 1 ? new[] { arg } : null);
				if (r is IEnumerator routine && mb.m_gameObject.activeInHierarchy) mb.StartCoroutine(routine);
			}
			catch (TargetInvocationException e) { Report(e.InnerException ?? e); }
		}

		internal static void Report(Exception e)
		{
			exceptions.Add(e);
			Debug.LogException(e);
		}
	}
}
