/*
 * Plays back a timed sequence of vowel types and emotion values loaded from a binary asset.
 * LoadBinary parses the header and the entries, and Play resets the clock. Each Update call
 * advances the time and moves the current index forward through the entries. The getters read the
 * entry at that index, or return fallback values before the first entry is reached.
 */
namespace Briletro {
	using UnityEngine;

	public class Lipsync {
		public const int Signature = 544237932;
		public const int Version = 256;
		/// <summary>
		/// Returned when no entry is current; stored values come from a signed byte in the range
		/// -128 to 127, so 999 never comes from file data.
		/// </summary>
		public const int DefaultEmotionValue = 999;
		private const int InvalidIndex = -1;

		public Lipsync() {
			_lipsyncInfos = null;
			_duration = 0.0f;
			_currentTime = 0.0f;
			_play = false;
			_lastIndex = InvalidIndex;
		}

		public bool Load(Object res) {
			TextAsset ta = res as TextAsset;
			if (ta == null) {
				return false;
			}

			return LoadBinary(ta.bytes);
		}
			
		public bool LoadBinary(byte[] data) {
			ByteArrayInputStream stream = new ByteArrayInputStream(data);

			int sig = stream.ReadInt();
			if (sig != Signature) {
				return false;
			}

			int ver = stream.ReadShort();
			if (ver != Version) {
				return false;
			}

			// The header is 16 bytes: a signature int, a version short, 2 skipped bytes, a
			// duration float and an entry-count int. Each entry then takes 8 bytes.
			stream.Skip(2);
			_duration = stream.ReadFloat();
			int num = stream.ReadInt();

			_lipsyncInfos = new LipsyncInfo[num];
			for (int i = 0; i < _lipsyncInfos.Length; ++i) {
				LipsyncInfo info = new LipsyncInfo();
				info.time = stream.ReadFloat();
				info.vowelType = (LipsyncVowelType)stream.ReadByte();
				info.emotionValue = stream.ReadSByte();
				stream.Skip(2);

				_lipsyncInfos[i] = info;
			}

			_lastIndex = InvalidIndex;
			_play = false;

			return true;
		}

		public void Destroy() {
			_lipsyncInfos = null;
		}

		public void Update(float deltaTime) {
			if (!_play) {
				return;
			}

			_currentTime += deltaTime;
			
			if (_currentTime >= _duration) {
				Finish();
				return;
			}

			// Resumes from the last matched entry and stops at the first later one, so entries
			// must be in time order. For example, entry times 0.0, 0.5 and 1.2 at time 0.7 leave
			// the index at 1.
			for (int i = (_lastIndex != InvalidIndex) ? _lastIndex : 0; i < _lipsyncInfos.Length; ++i) {
				LipsyncInfo info = _lipsyncInfos[i];
				if (info.time > _currentTime) {
					break;
				}

				_lastIndex = i;
			}
		}

		public void Play() {
			if (!IsReady()) {
				return;
			}

			_currentTime = 0.0f;
			_lastIndex = InvalidIndex;
			_play = true;
		}

		public void Stop() {
			_play = false;
		}

		public void Finish() {
			_currentTime = _duration;
			// With an empty array, Length - 1 is -1, which equals InvalidIndex.
			_lastIndex = (_lipsyncInfos != null) ? _lipsyncInfos.Length - 1 : InvalidIndex;
			_play = false;
		}

		public bool IsPlaying() {
			return _play;
		}

		public LipsyncVowelType GetCurrentVowelType() {
			LipsyncInfo info = GetCurrentLipsyncInfo();
			return (info != null) ? info.vowelType : LipsyncVowelType.Invalid;
		}

		public int GetCurrentEmotionValue() {
			LipsyncInfo info = GetCurrentLipsyncInfo();
			return (info != null) ? info.emotionValue : Lipsync.DefaultEmotionValue;
		}

		public bool IsReady() {
			return _lipsyncInfos != null;
		}

		private LipsyncInfo GetCurrentLipsyncInfo() {
			return (_lastIndex != InvalidIndex) ? _lipsyncInfos[_lastIndex] : null;
		}

		private class LipsyncInfo {
			public float time;
			public LipsyncVowelType vowelType;
			public int emotionValue;

			public LipsyncInfo() {
				time = 0.0f;
				vowelType = LipsyncVowelType.Invalid;
				emotionValue = Lipsync.DefaultEmotionValue;
			}
		}

		private LipsyncInfo[] _lipsyncInfos;
		private float _duration;
		private float _currentTime;
		private bool _play;
		private int _lastIndex;
	}
}
