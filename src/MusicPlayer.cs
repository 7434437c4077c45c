/*
 * Keeps one background track in SoundManager, remembering its cue id and sound id for later stop,
 * pause or query calls.
 */
namespace Briletro {
	public static class MusicPlayer {
		private static int _currentCueId;
		private static int _soundId = 0;

		public static void Play(int cueId) {
			// Replaying the current cue does nothing; a cue id of 0 stands for no track, which is
			// the value Stop sets.
			if (_currentCueId != cueId) {
				Stop();

				_soundId = SoundManager.PlayBGM(cueId);
				_currentCueId = cueId;
			}
		}

		public static void Stop() {
			SoundManager.StopTrack(_soundId);
			_currentCueId = 0;
		}

		public static void Pause() {
			SoundManager.StopTrack(_soundId);
		}

		public static void Resume() {
			_soundId = SoundManager.PlayBGM(_currentCueId);
		}

		public static bool IsPlay() {
			return SoundManager.IsActiveTrack(_soundId);
		}

		public static int GetCurrentCueId() {
			return _currentCueId;
		}
	}
}
