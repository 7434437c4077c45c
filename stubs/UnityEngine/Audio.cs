// Stand-in of the Unity engine: audio. Sources keep their clip and settings and a play state; nothing sounds.
// A playing non-looping source stops once its clip's length has passed (by Time.time).
namespace UnityEngine
{
	public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }

	public sealed partial class AudioClip : Object
	{
		public float length { get; private set; }
		public int samples { get; private set; }
		public int channels { get; private set; } = 1;
		public int frequency { get; private set; } = 44100;

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
			new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency, length = frequency > 0 ? (float)lengthSamples / frequency : 0f };
	}

	public sealed partial class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;
		public static bool pause { get; set; }
	}

	public sealed partial class AudioSource : Behaviour
	{
		float m_startTime = -1f;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public float pitch { get; set; } = 1f;
		public bool loop { get; set; }
		public bool mute { get; set; }
		public bool playOnAwake { get; set; } = true;
		public float spatialBlend { get; set; }
		public float minDistance { get; set; } = 1f;
		public float maxDistance { get; set; } = 500f;
		public AudioRolloffMode rolloffMode { get; set; }
		public int priority { get; set; } = 128;
		public float panStereo { get; set; }

		public bool isPlaying => m_startTime >= 0f && (loop || clip == null || pitch <= 0f || Time.time - m_startTime < clip.length / pitch);
		public float time
		{
			get => m_startTime < 0f || clip == null || clip.length <= 0f ? 0f : ((Time.time - m_startTime) * pitch) % clip.length;
			set => m_startTime = Time.time - (pitch > 0f ? value / pitch : 0f);
		}

		public void Play() { m_startTime = Time.time; }
		public void Play(ulong delay) { m_startTime = Time.time; }
		public void PlayDelayed(float delay) { m_startTime = Time.time + delay; }
		public void Stop() { m_startTime = -1f; }
		public void Pause() { m_startTime = -1f; }
		public void UnPause() { m_startTime = Time.time; }
		public void PlayOneShot(AudioClip clip) {}
		public void PlayOneShot(AudioClip clip, float volumeScale) {}
	}
}
