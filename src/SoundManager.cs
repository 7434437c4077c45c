using System.Collections.Generic;

namespace Briletro
{
	//===============================================================
	//! サウンド管理.
	//! Keeps the state of every playing track (cue, volume, pan, pitch, delay); nothing sounds on
	//! these machines. A Play call returns the new track's id, 0 when nothing was started. A cue
	//! plays at most its polyphony at once, the oldest of its tracks stopping for a new one
	//! (PreferLast). One BGM plays at a time.
	//===============================================================
	public static class SoundManager
	{
		//! UI の効果音番号.
		public enum SESortNumber
		{
			UI_CANCELBUTTON = 1001,
			UI_GENERICBUTTON = 1004,
		}

		private enum TrackType
		{
			SE,
			BGM,
			Ambient,
		}

		private class Track
		{
			public int id;
			public TrackType type;
			public int cueId;
			public float volume;
			public float pan;
			public float pitch;
			public int loopCount;
			public int priority;
			public float delay;
		}

		public static SoundCueSheet seCueSheet;
		private static SoundCueSheet _bgmCueSheet;
		public static SoundCueSheet ambientCueSheet;

		private static List<Track> _tracks;
		private static int _nextTrackId;

		//-----------------------------------------------------------
		/// @name 初期化・終了
		//-----------------------------------------------------------
		public static void Initialize()
		{
			seCueSheet = new SoundCueSheet("sound/se/");
			_bgmCueSheet = new SoundCueSheet("sound/bgm/");
			ambientCueSheet = new SoundCueSheet("sound/ambient/");
			_tracks = new List<Track>();
			_nextTrackId = 1;
		}

		public static void Terminate()
		{
			_tracks.Clear();
		}

		//-----------------------------------------------------------
		/// @name 再生
		//-----------------------------------------------------------
		public static int PlaySE(int cueId)
		{
			return PlaySE(cueId, -1f, -1f, -1, -1);
		}

		public static int PlaySE(SESortNumber number)
		{
			return PlaySE((int)number);
		}

		//! @param volume, pitch, loopCount, priority a negative value keeps the cue's own.
		public static int PlaySE(int cueId, float volume, float pitch, int loopCount, int priority)
		{
			return Play(TrackType.SE, seCueSheet, cueId, volume, pitch, loopCount, priority);
		}

		public static int PlayBGM(int cueId)
		{
			return Play(TrackType.BGM, _bgmCueSheet, cueId, -1f, -1f, -1, -1);
		}

		public static int PlayAmbient(int cueId)
		{
			return Play(TrackType.Ambient, ambientCueSheet, cueId, -1f, -1f, -1, -1);
		}

		//-----------------------------------------------------------
		/// @name トラック操作
		//-----------------------------------------------------------
		public static void StopTrack(int trackId)
		{
			_tracks.RemoveAll(t => t.id == trackId);
		}

		public static bool IsActiveTrack(int trackId)
		{
			return FindTrack(trackId) != null;
		}

		public static void SetVolumeTrack(int trackId, float volume)
		{
			var track = FindTrack(trackId);
			if (track != null) {
				track.volume = volume;
			}
		}

		public static void SetVolumeTrack(int trackId, float volume, float pan, float pitch)
		{
			var track = FindTrack(trackId);
			if (track != null) {
				track.volume = volume;
				track.pan = pan;
				track.pitch = pitch;
			}
		}

		//! @param delay 秒.
		public static void SetPlayDelayTrack(int trackId, float delay)
		{
			var track = FindTrack(trackId);
			if (track != null) {
				track.delay = delay;
			}
		}

		//-----------------------------------------------------------
		/// @name 内部処理
		//-----------------------------------------------------------
		private static int Play(TrackType type, SoundCueSheet sheet, int cueId, float volume, float pitch, int loopCount, int priority)
		{
			// Cue ids start at 1; 0 is "no cue".
			if (cueId < 1) {
				return 0;
			}

			SoundCueInfo info = sheet.GetCueInfo(cueId);
			if (info == null) {
				info = new SoundCueInfo();
				info.cueId = cueId;
			}

			if (type == TrackType.BGM) {
				_tracks.RemoveAll(t => t.type == TrackType.BGM);
			}
			else {
				var playing = _tracks.FindAll(t => t.type == type && t.cueId == cueId);
				if (playing.Count >= info.polyphony) {
					// PreferLast: tracks are kept in start order, so the first ones found are the
					// oldest and make room.
					for (int i = 0; i <= playing.Count - info.polyphony; ++i) {
						_tracks.Remove(playing[i]);
					}
				}
			}

			var track = new Track();
			track.id = _nextTrackId++;
			track.type = type;
			track.cueId = cueId;
			track.volume = (volume < 0f) ? info.volume : volume;
			track.pitch = (pitch < 0f) ? info.pitch : pitch;
			track.pan = info.pan;
			track.loopCount = (loopCount < 0) ? info.loopCount : loopCount;
			track.priority = (priority < 0) ? info.priority : priority;
			_tracks.Add(track);
			return track.id;
		}

		private static Track FindTrack(int trackId)
		{
			return _tracks.Find(t => t.id == trackId);
		}
	}
}
