// Stand-in of the Unity engine, written from the callers in src/: UnityEvent and UnityAction (listeners added at
// run time; there are no persistent listeners without an editor).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);
	public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);
	public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

	public abstract partial class UnityEventBase
	{
		public void RemoveAllListeners() => Listeners().Clear();
		internal abstract System.Collections.IList Listeners();
		public int GetPersistentEventCount() => 0;
	}

	[Serializable]
	public partial class UnityEvent : UnityEventBase
	{
		readonly List<UnityAction> m_calls = new List<UnityAction>();
		internal override System.Collections.IList Listeners() => m_calls;
		public void AddListener(UnityAction call) => m_calls.Add(call);
		/// <summary>
		/// List.Remove drops only the first matching delegate, so a listener added twice still
		/// fires once after one removal. Unity's RemoveListener removes every call with the same
		/// target and method. The generic events below behave the same way.
		/// </summary>
		public void RemoveListener(UnityAction call) => m_calls.Remove(call);
		public void Invoke() { foreach (UnityAction a in m_calls.ToArray()) a(); }
	}

	[Serializable]
	public partial class UnityEvent<T0> : UnityEventBase
	{
		readonly List<UnityAction<T0>> m_calls = new List<UnityAction<T0>>();
		internal override System.Collections.IList Listeners() => m_calls;
		public void AddListener(UnityAction<T0> call) => m_calls.Add(call);
		public void RemoveListener(UnityAction<T0> call) => m_calls.Remove(call);
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in m_calls.ToArray()) a(arg0); }
	}

	[Serializable]
	public partial class UnityEvent<T0, T1> : UnityEventBase
	{
		readonly List<UnityAction<T0, T1>> m_calls = new List<UnityAction<T0, T1>>();
		internal override System.Collections.IList Listeners() => m_calls;
		public void AddListener(UnityAction<T0, T1> call) => m_calls.Add(call);
		public void RemoveListener(UnityAction<T0, T1> call) => m_calls.Remove(call);
		public void Invoke(T0 arg0, T1 arg1) { foreach (UnityAction<T0, T1> a in m_calls.ToArray()) a(arg0, arg1); }
	}
}
