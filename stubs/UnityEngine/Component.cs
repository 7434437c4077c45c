// Stand-in of the Unity engine, written from the callers in src/: Component, Behaviour and MonoBehaviour
// (lifecycle calls and coroutines come from EngineLoop, the player loop).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class Component : Object
	{
		internal GameObject m_gameObject;

		public GameObject gameObject => m_gameObject;
		public Transform transform => m_gameObject?.transform;
		public override string name { get => m_gameObject?.name; set { if (m_gameObject != null) m_gameObject.name = value; } }
		public string tag { get => m_gameObject.tag; set => m_gameObject.tag = value; }
		public bool CompareTag(string tag) => m_gameObject.CompareTag(tag);

		public T GetComponent<T>() => m_gameObject.GetComponent<T>();
		public Component GetComponent(Type type) => m_gameObject.GetComponent(type);
		public Component GetComponent(string type) => m_gameObject.GetComponent(type);
		public bool TryGetComponent<T>(out T component) => m_gameObject.TryGetComponent(out component);
		public T[] GetComponents<T>() => m_gameObject.GetComponents<T>();
		public Component[] GetComponents(Type type) => m_gameObject.GetComponents(type);
		public void GetComponents<T>(List<T> results) => m_gameObject.GetComponents(results);
		public T GetComponentInChildren<T>() => m_gameObject.GetComponentInChildren<T>();
		public T GetComponentInChildren<T>(bool includeInactive) => m_gameObject.GetComponentInChildren<T>(includeInactive);
		public Component GetComponentInChildren(Type type) => m_gameObject.GetComponentInChildren(type);
		public T[] GetComponentsInChildren<T>() => m_gameObject.GetComponentsInChildren<T>();
		public T[] GetComponentsInChildren<T>(bool includeInactive) => m_gameObject.GetComponentsInChildren<T>(includeInactive);
		public void GetComponentsInChildren<T>(bool includeInactive, List<T> result) => m_gameObject.GetComponentsInChildren(includeInactive, result);
		public void GetComponentsInChildren<T>(List<T> results) => m_gameObject.GetComponentsInChildren(results);
		public T GetComponentInParent<T>() => m_gameObject.GetComponentInParent<T>();
		public T[] GetComponentsInParent<T>() => m_gameObject.GetComponentsInParent<T>();
		public T[] GetComponentsInParent<T>(bool includeInactive) => m_gameObject.GetComponentsInParent<T>(includeInactive);
	}

	public partial class Behaviour : Component
	{
		bool m_enabled = true;

		public bool enabled
		{
			get => m_enabled;
			set
			{
				if (m_enabled == value) return;
				m_enabled = value;
				if (this is MonoBehaviour mb) EngineLoop.Refresh(mb);
				OnEnabledChanged();
			}
		}
		/// <summary>Stand-in hook for engine components that react to being switched on or off.</summary>
		internal virtual void OnEnabledChanged() {}

		public bool isActiveAndEnabled => m_enabled && m_gameObject != null && m_gameObject.activeInHierarchy;
	}

	public partial class MonoBehaviour : Behaviour
	{
		// lifecycle state kept by EngineLoop
		[NonCopied] internal bool m_awoken;
		[NonCopied] internal bool m_enableCalled;
		[NonCopied] internal bool m_started;
		[NonCopied] internal readonly List<Coroutine> m_coroutines = new List<Coroutine>();

		/// <summary>Starts a coroutine: it runs at once up to its first yield, then from the player loop.</summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (!isActiveAndEnabledOrAwakening())
			{
				Debug.LogError($"Coroutine couldn't be started because the the game object '{name}' is inactive!");
				return null;
			}
			var co = new Coroutine(this, routine);
			m_coroutines.Add(co);
			co.Step(EngineLoop.Phase.Immediate);
			return co;
		}

		bool isActiveAndEnabledOrAwakening() => m_gameObject != null && m_gameObject.activeInHierarchy && !m_destroyed;

		public void StopCoroutine(Coroutine routine)
		{
			if (routine == null) return;
			routine.Stop();
			m_coroutines.Remove(routine);
		}
		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine co in m_coroutines.ToArray())
				if (co.m_root == routine) StopCoroutine(co);
		}
		public void StopAllCoroutines()
		{
			foreach (Coroutine co in m_coroutines.ToArray()) co.Stop();
			m_coroutines.Clear();
		}
	}
}
