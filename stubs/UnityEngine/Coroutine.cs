// Stand-in of the Unity engine, written from the callers in src/: coroutines and the yield instructions
// (stepped by EngineLoop: null and WaitForSeconds resume after Update, WaitForEndOfFrame at the frame's end).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public partial class YieldInstruction {}

	public sealed partial class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour m_owner;
		internal readonly IEnumerator m_root;
		readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
		internal bool m_done;
		object m_waitFor;
		int m_yieldFrame;
		EngineLoop.Phase m_yieldPhase;
		float m_resumeTime;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine)
		{
			m_owner = owner;
			m_root = routine;
			m_stack.Push(routine);
		}

		internal void Stop() { m_done = true; m_stack.Clear(); }

		bool Ready(EngineLoop.Phase phase)
		{
			if (phase == EngineLoop.Phase.Immediate) return true;
			bool nextFrame = Time.frameCount > m_yieldFrame;
			switch (m_waitFor)
			{
				case WaitForEndOfFrame _:
					return phase == EngineLoop.Phase.EndOfFrame && (nextFrame || m_yieldPhase != EngineLoop.Phase.EndOfFrame);
				case Coroutine c:
					return phase == EngineLoop.Phase.Update && c.m_done;
				case WaitForSeconds _:
					return phase == EngineLoop.Phase.Update && nextFrame && Time.time >= m_resumeTime;
				case CustomYieldInstruction cy:
					return phase == EngineLoop.Phase.Update && !cy.keepWaiting;
				case AsyncOperation op:
					return phase == EngineLoop.Phase.Update && op.isDone;
				default:
					return phase == EngineLoop.Phase.Update && nextFrame;
			}
		}

		/// <summary>Resumes the routine if what it waits for is over, up to its next yield.</summary>
		internal void Step(EngineLoop.Phase phase)
		{
			if (m_done || !Ready(phase)) return;
			while (m_stack.Count > 0)
			{
				IEnumerator top = m_stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { EngineLoop.Report(e); Stop(); return; }
				if (!moved) { m_stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { m_stack.Push(nested); continue; }
				if (y is Coroutine c && c.m_done) continue;
				m_waitFor = y;
				m_yieldFrame = Time.frameCount;
				m_yieldPhase = phase == EngineLoop.Phase.Immediate ? EngineLoop.s_phase : phase;
				if (y is WaitForSeconds w) m_resumeTime = Time.time + w.m_Seconds;
				return;
			}
			m_done = true;
		}
	}

	public sealed partial class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;
		public WaitForSeconds(float seconds) { m_Seconds = seconds; }
	}

	public sealed partial class WaitForEndOfFrame : YieldInstruction {}

	/// <summary>A yield that waits while keepWaiting is true (checked once a frame, after Update).</summary>
	public abstract partial class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current => null;
		public bool MoveNext() => keepWaiting;
		public virtual void Reset() {}
	}

	public sealed partial class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> m_Predicate;
		public WaitUntil(Func<bool> predicate) { m_Predicate = predicate; }
		public override bool keepWaiting => !m_Predicate();
	}

	public sealed partial class WaitWhile : CustomYieldInstruction
	{
		readonly Func<bool> m_Predicate;
		public WaitWhile(Func<bool> predicate) { m_Predicate = predicate; }
		public override bool keepWaiting => m_Predicate();
	}

	/// <summary>A piece of work that finishes later; the stand-in's operations finish when created unless told otherwise.</summary>
	public partial class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; } = true;
		public float progress => isDone ? 1f : 0f;
	}
}
