// Stand-in of the Unity engine, written from the callers in src/: Animator, the legacy Animation with its
// AnimationState, AnimationClip and AnimationCurve. States advance with time where the stand-in can tell (an
// Animator's current state by its speed each frame); AnimationCurve evaluates for real (Hermite segments).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
	public enum AnimationBlendMode { Blend = 0, Additive = 1 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public partial class AnimationClip : Object
	{
		public float length { get; set; } = 1f;
		public float frameRate { get; set; } = 30f;
		public WrapMode wrapMode { get; set; }
		public bool legacy { get; set; }
		public bool isLooping => wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong;
	}

	public partial struct AnimatorStateInfo
	{
		internal int m_FullPath, m_Name;
		internal float m_NormalizedTime, m_Length, m_Speed;
		internal bool m_Loop;

		public int fullPathHash => m_FullPath;
		public int shortNameHash => m_Name;
		public int nameHash => m_FullPath;
		public float normalizedTime => m_NormalizedTime;
		public float length => m_Length;
		public float speed => m_Speed;
		public bool loop => m_Loop;
		public bool IsName(string name) { int h = Animator.StringToHash(name); return h == m_FullPath || h == m_Name; }
	}

	/// <summary>An animator with one current state per layer; Play sets it, time advances it once a frame.</summary>
	public partial class Animator : Behaviour
	{
		readonly Dictionary<int, AnimatorStateInfo> m_layers = new Dictionary<int, AnimatorStateInfo>();
		readonly Dictionary<int, object> m_params = new Dictionary<int, object>();
		int m_lastFrame;

		public float speed { get; set; } = 1f;
		public bool applyRootMotion { get; set; }
		/// <summary>
		/// Counts only the layers that have been played, and at least 1; Unity gives the
		/// controller's layer count.
		/// </summary>
		public int layerCount => Math.Max(1, m_layers.Count);

		/// <summary>Unity's name hash is a CRC32 of the name.</summary>
		public static int StringToHash(string name)
		{
			uint crc = 0xFFFFFFFF;
			foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name ?? ""))
			{
				crc ^= b;
				for (int k = 0; k < 8; k++) crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
			}
			return (int)~crc;
		}

		/// <summary>
		/// States move only when read or played: frames since the last call times the current
		/// deltaTime. For example, 3 frames at 0.02 s give dt 0.06, which moves a 1 s state at
		/// speed 1 by 0.06 normalized time. Unity advances every frame by itself.
		/// </summary>
		void Advance()
		{
			int frame = Time.frameCount;
			if (frame == m_lastFrame) return;
			float dt = (frame - m_lastFrame) * Time.deltaTime;
			m_lastFrame = frame;
			if (!isActiveAndEnabled) return;
			foreach (int layer in new List<int>(m_layers.Keys))
			{
				AnimatorStateInfo s = m_layers[layer];
				if (s.m_Length > 0f) s.m_NormalizedTime += dt * speed * s.m_Speed / s.m_Length;
				m_layers[layer] = s;
			}
		}

		/// <summary>A fresh state: one second long, not looping (there are no clips in the stand-in).</summary>
		static AnimatorStateInfo Clip(int stateNameHash) =>
			new AnimatorStateInfo { m_FullPath = stateNameHash, m_Name = stateNameHash, m_Length = 1f, m_Speed = 1f };

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			Advance();
			return m_layers.TryGetValue(layerIndex, out AnimatorStateInfo s) ? s : default(AnimatorStateInfo);
		}

		public void Play(string stateName) => Play(StringToHash(stateName), -1, float.NegativeInfinity);
		public void Play(string stateName, int layer) => Play(StringToHash(stateName), layer, float.NegativeInfinity);
		public void Play(string stateName, int layer, float normalizedTime) => Play(StringToHash(stateName), layer, normalizedTime);
		public void Play(int stateNameHash) => Play(stateNameHash, -1, float.NegativeInfinity);
		public void Play(int stateNameHash, int layer) => Play(stateNameHash, layer, float.NegativeInfinity);
		public void Play(int stateNameHash, int layer, float normalizedTime)
		{
			Advance();
			int l = layer < 0 ? 0 : layer;
			// Any hash gets a fresh one-second state, and layer -1 means layer 0. Unity warns and
			// keeps the current state when no state has that name.
			AnimatorStateInfo s = m_layers.TryGetValue(l, out AnimatorStateInfo cur) && cur.m_FullPath == stateNameHash ? cur : Clip(stateNameHash);
			if (!float.IsNegativeInfinity(normalizedTime)) s.m_NormalizedTime = normalizedTime;
			m_layers[l] = s;
		}
		/// <summary>
		/// Nothing blends: the state switches at once, and this overload always starts at time 0.
		/// Unity fades over the transition duration.
		/// </summary>
		public void CrossFade(string stateName, float normalizedTransitionDuration) => Play(stateName, -1, 0f);
		public void CrossFade(int stateHashName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = 0f) => Play(stateHashName, layer, normalizedTimeOffset);

		/// <summary>
		/// A trigger stays set until ResetTrigger; in Unity, a transition that uses it clears it.
		/// </summary>
		public void SetTrigger(string name) => m_params[StringToHash(name)] = true;
		public void ResetTrigger(string name) => m_params.Remove(StringToHash(name));
		public void SetBool(string name, bool value) => m_params[StringToHash(name)] = value;
		public bool GetBool(string name) => m_params.TryGetValue(StringToHash(name), out object v) && v is bool b && b;
		public void SetFloat(string name, float value) => m_params[StringToHash(name)] = value;
		public float GetFloat(string name) => m_params.TryGetValue(StringToHash(name), out object v) && v is float f ? f : 0f;
		public void SetInteger(string name, int value) => m_params[StringToHash(name)] = value;
		public int GetInteger(string name) => m_params.TryGetValue(StringToHash(name), out object v) && v is int i ? i : 0;
		public void Rebind() { m_layers.Clear(); }
		public void Update(float deltaTime) {}
	}

	public sealed partial class AnimationState
	{
		public AnimationClip clip { get; internal set; }
		public string name { get; set; }
		public bool enabled { get; set; }
		public float weight { get; set; }
		public WrapMode wrapMode { get; set; }
		public float time { get; set; }
		public float normalizedTime { get => length > 0f ? time / length : 0f; set => time = value * length; }
		public float speed { get; set; } = 1f;
		public float normalizedSpeed { get => length > 0f ? speed / length : 0f; set => speed = value * length; }
		public float length => clip != null ? clip.length : 0f;
		public int layer { get; set; }
		public AnimationBlendMode blendMode { get; set; }
	}

	/// <summary>The legacy animation component: named states over clips; Play enables one.</summary>
	public sealed partial class Animation : Behaviour, IEnumerable
	{
		readonly List<AnimationState> m_states = new List<AnimationState>();

		public AnimationClip clip { get; set; }
		public bool playAutomatically { get; set; } = true;
		public WrapMode wrapMode { get; set; }
		/// <summary>
		/// Nothing moves time or ends a state here, so a state plays until Stop or another Play,
		/// even a non-looping clip that Unity would stop at its end.
		/// </summary>
		public bool isPlaying => m_states.Exists(s => s.enabled);

		public AnimationState this[string name] => m_states.Find(s => s.name == name);
		public void AddClip(AnimationClip clip, string newName)
		{
			RemoveClip(newName);
			m_states.Add(new AnimationState { clip = clip, name = newName, wrapMode = clip != null ? clip.wrapMode : WrapMode.Default });
		}
		public void RemoveClip(string clipName) => m_states.RemoveAll(s => s.name == clipName);
		public int GetClipCount() => m_states.Count;
		public bool IsPlaying(string name) => this[name]?.enabled == true;

		public bool Play() => clip != null && Play(clip.name);
		public bool Play(string animation) => Play(animation, PlayMode.StopSameLayer);
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState s = this[animation];
			if (s == null) return false;
			foreach (AnimationState o in m_states) if (o != s && (mode == PlayMode.StopAll || o.layer == s.layer)) o.enabled = false;
			s.enabled = true;
			s.weight = 1f;
			return true;
		}
		public void CrossFade(string animation) => Play(animation);
		public void CrossFade(string animation, float fadeLength) => Play(animation);
		public void Stop() { foreach (AnimationState s in m_states) { s.enabled = false; s.time = 0f; } }
		public void Stop(string name) { AnimationState s = this[name]; if (s != null) { s.enabled = false; s.time = 0f; } }
		public void Sample() {}
		public IEnumerator GetEnumerator() => m_states.ToArray().GetEnumerator();
	}

	public partial struct Keyframe
	{
		public float time;
		public float value;
		public float inTangent;
		public float outTangent;

		public Keyframe(float time, float value) { this.time = time; this.value = value; inTangent = 0f; outTangent = 0f; }
		public Keyframe(float time, float value, float inTangent, float outTangent) { this.time = time; this.value = value; this.inTangent = inTangent; this.outTangent = outTangent; }
	}

	[Serializable]
	public partial class AnimationCurve
	{
		List<Keyframe> m_keys = new List<Keyframe>();

		public AnimationCurve() {}
		public AnimationCurve(params Keyframe[] keys) { this.keys = keys; }

		public WrapMode preWrapMode { get; set; } = WrapMode.ClampForever;
		public WrapMode postWrapMode { get; set; } = WrapMode.ClampForever;
		public Keyframe[] keys
		{
			get => m_keys.ToArray();
			set { m_keys = new List<Keyframe>(value ?? new Keyframe[0]); m_keys.Sort((a, b) => a.time.CompareTo(b.time)); }
		}
		public int length => m_keys.Count;
		public Keyframe this[int index] => m_keys[index];

		/// <summary>Adds a key; returns its index, or -1 when a key already sits at that time.</summary>
		public int AddKey(float time, float value) => AddKey(new Keyframe(time, value));
		public int AddKey(Keyframe key)
		{
			if (m_keys.Exists(k => k.time == key.time)) return -1;
			int i = m_keys.FindIndex(k => k.time > key.time);
			if (i < 0) i = m_keys.Count;
			m_keys.Insert(i, key);
			return i;
		}
		public int MoveKey(int index, Keyframe key) { m_keys.RemoveAt(index); return AddKey(key); }
		public void RemoveKey(int index) => m_keys.RemoveAt(index);

		/// <summary>The curve's value at time: cubic Hermite between keys, clamped outside them.</summary>
		public float Evaluate(float time)
		{
			int n = m_keys.Count;
			if (n == 0) return 0f;
			// Outside the keys the value is always clamped, whatever preWrapMode and postWrapMode
			// say; Unity loops or ping-pongs for those modes.
			if (time <= m_keys[0].time || n == 1) return m_keys[0].value;
			if (time >= m_keys[n - 1].time) return m_keys[n - 1].value;
			int i = 1;
			while (m_keys[i].time < time) i++;
			Keyframe a = m_keys[i - 1], b = m_keys[i];
			float dt = b.time - a.time;
			float t = (time - a.time) / dt;
			float t2 = t * t, t3 = t2 * t;
			float h00 = 2f * t3 - 3f * t2 + 1f, h10 = t3 - 2f * t2 + t, h01 = -2f * t3 + 3f * t2, h11 = t3 - t2;
			return h00 * a.value + h10 * dt * a.outTangent + h01 * b.value + h11 * dt * b.inTangent;
		}

		public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
		{
			float tangent = (valueEnd - valueStart) / (timeEnd - timeStart);
			return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, tangent), new Keyframe(timeEnd, valueEnd, tangent, 0f));
		}
		public static AnimationCurve EaseInOut(float timeStart, float valueStart, float timeEnd, float valueEnd) =>
			new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, 0f), new Keyframe(timeEnd, valueEnd, 0f, 0f));
	}
}
