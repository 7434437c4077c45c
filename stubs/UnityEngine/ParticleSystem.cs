// Stand-in of the Unity engine, written from the callers in src/: ParticleSystem. It keeps its play state and
// settings; no particles are simulated (particleCount is 0 once stopped, 1 while playing).
namespace UnityEngine
{
	public sealed partial class ParticleSystem : Component
	{
		bool m_playing, m_paused;
		bool m_emissionEnabled = true;

		public bool isPlaying => m_playing && !m_paused;
		public bool isPaused => m_paused;
		public bool isStopped => !m_playing && !m_paused;
		public bool isEmitting => isPlaying && m_emissionEnabled;
		public int particleCount => m_playing ? 1 : 0;
		public float time { get; set; }
		public bool loop { get; set; } = true;
		public float startSize { get; set; } = 1f;
		public float startSpeed { get; set; } = 5f;
		public float startLifetime { get; set; } = 5f;
		public Color startColor { get; set; } = Color.white;
		public float playbackSpeed { get; set; } = 1f;
		public float duration { get; set; } = 5f;

		public void Play() => Play(true);
		public void Play(bool withChildren)
		{
			m_playing = true;
			m_paused = false;
			if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) if (p != this) { p.m_playing = true; p.m_paused = false; }
		}
		public void Pause() => Pause(true);
		public void Pause(bool withChildren)
		{
			if (m_playing) m_paused = true;
			if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) if (p != this && p.m_playing) p.m_paused = true;
		}
		public void Stop() => Stop(true);
		public void Stop(bool withChildren)
		{
			m_playing = m_paused = false;
			if (withChildren) foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true)) p.m_playing = p.m_paused = false;
		}
		public void Clear() => Clear(true);
		public void Clear(bool withChildren) { time = 0f; }
		public void Simulate(float t) { time += t; }
		public bool IsAlive() => IsAlive(true);
		public bool IsAlive(bool withChildren) => m_playing;

		public EmissionModule emission => new EmissionModule(this);

		/// <summary>A view onto the system's emission settings (a struct, as in Unity; writes reach the system).</summary>
		public partial struct EmissionModule
		{
			readonly ParticleSystem m_ParticleSystem;
			internal EmissionModule(ParticleSystem particleSystem) { m_ParticleSystem = particleSystem; }
			public bool enabled { get => m_ParticleSystem.m_emissionEnabled; set => m_ParticleSystem.m_emissionEnabled = value; }
		}
	}
}
