/*
 * Plays one character's emotion script as a list of timed commands. Each Update fires the commands
 * whose time lies in the window from oldTime up to currentTime. The commands are built with a
 * reference to this player, which offers them the shared caches, effect creation and SE playback.
 * Effects and character traces with a nonzero effect number are owned here and destroyed once
 * finished or on Destroy. Those with number 0 are passed to the shared auto-destroy list instead.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Briletro {

	///＝＝＝＝＝＝ EmotionPlayer ＝＝＝＝＝＝＝＝＝＝＝＝
	public class EmotionPlayer {

		///＝＝＝＝＝＝  Variables. ＝＝＝＝＝＝＝＝＝＝＝＝＝
		private EmotionEffectCache _effectCache;
		private EmotionSoundCache _soundCache;
		private EmotionAutoDestroyEffectList _autoDestroyEffectList;
		/// <summary>
		/// Update never removes commands, so a looping clock fires the same commands again on each
		/// pass.
		/// </summary>
		private List<IEmotionCommand> _commands = new List<IEmotionCommand>();
		private List<KeyValuePair<int, IEffect>> _effectList = new List<KeyValuePair<int, IEffect>>();
		private List<CharacterTraceInfo> _characterTraceList = new List<CharacterTraceInfo>();


		///＝＝＝＝＝＝ Method. ＝＝＝＝＝＝＝＝＝＝＝＝＝
		public EmotionPlayer( EmotionEffectCache effectCache, EmotionSoundCache soundCache, EmotionAutoDestroyEffectList autoDestroyEffectList ) {
			_effectCache = effectCache;
			_soundCache = soundCache;
			_autoDestroyEffectList = autoDestroyEffectList;
		}

		public void Destroy() {
			_commands.Clear();
			for ( int i = _effectList.Count - 1; i >= 0; --i ) {
				var effect = _effectList[i].Value;
				EffectManager.DestroyEffect( effect );
			}
			_effectList.Clear();

			for ( int i = _characterTraceList.Count - 1; i >= 0; --i ) {
				var traceInfo = _characterTraceList[i];
				GameMain.Instance.RemoveBehaviourLateUpdateable( traceInfo.blu );
			}
			_characterTraceList.Clear();
		}

		// 演出時間の更新と再生
		public void Update( float currentTime, float oldTime ) {
			// The window is half-open. For oldTime 0.5 and currentTime 0.6, a command at 0.5 fires
			// but one at 0.6 waits for the next window, so consecutive windows fire each command
			// once.
			for ( int i = 0, l = _commands.Count; i < l; ++i ) {
				var command = _commands[i];
				// ピッタリの時間にコマンドを呼ぶのは難しいのでこんな感じに.
				if ( oldTime <= command.time && command.time < currentTime ) {
					command.Update();
				}
			}

			// エフェクトのリストを更新
			for ( int i = _characterTraceList.Count - 1; i >= 0; --i ) {
				var traceInfo = _characterTraceList[i];
				var effect = traceInfo.effect;
				// Casting to UnityEngine.Object makes the null test use Unity's equality, which
				// also treats destroyed objects as null.
				if ( ( Object )effect == null || effect.IsFinished() ) {
					GameMain.Instance.RemoveBehaviourLateUpdateable( traceInfo.blu );
					_characterTraceList.RemoveAt( i );
				}
			}
			// Finished owned effects are destroyed and dropped here. Effects still playing stay
			// until a later update or Destroy.
			for ( int i = _effectList.Count - 1; i >= 0; --i ) {
				var effect = _effectList[i].Value;
				if ( ( Object )effect == null || effect.IsFinished() ) {
					EffectManager.DestroyEffect( effect );
					_effectList.RemoveAt( i );
				}
			}
		}

		public IResource LoadEffect( string filename ) {
			return _effectCache.LoadEffect( filename );
		}

		public IEffect CreateEffect( IResource resource, int effectNo ) {
			var effect = EffectManager.CreateEffect( resource.GetResource() );
			// A nonzero effectNo makes this player own the effect, so its Destroy removes the
			// effect early.
			if ( effectNo != 0 ) {
				_effectList.Add( new KeyValuePair<int, IEffect>( effectNo, effect ) );
			} else {
				//途中破棄できないエフェクトから削除できるものを消す
				_autoDestroyEffectList.AddAutoDestroyEffect( effect );
			}
			return effect;
		}

		public IResource LoadSE( int seId ) {
			return _soundCache.LoadSE( seId );
		}

		public void PlaySE( int seId, float delay ) {
			int track = SoundManager.PlaySE( seId );
			// A delay of 0 or less leaves the track playing at once.
			if ( delay > 0 ) {
				SoundManager.SetPlayDelayTrack( track, delay );
			}
		}

		public void AddCharacterTraceForEffect( IBehaviourLateUpdateable blu, IEffect effect, int effectNo ) {
			// For a nonzero effectNo the tracker is registered for late updates here. It is
			// unregistered when its effect finishes or on Destroy.
			if ( effectNo != 0 ) {
				GameMain.Instance.AddBehaviourLateUpdateable( blu );
				var traceInfo = new CharacterTraceInfo();
				traceInfo.effect = effect;
				traceInfo.blu = blu;
				_characterTraceList.Add( traceInfo );
			} else {
				// 途中破棄できないエフェクトから削除できるものを消す
				_autoDestroyEffectList.AddCharacterTrace( blu, effect );
			}
		}

		/// <summary>
		/// Only queues the command; nothing is loaded or played until Update reaches its time.
		/// </summary>
		public void AddPlayEffect( float time, string effectName, Character target, SkillBoneId boneId, Vector3 offset, Quaternion rotation, Vector3 scale, int effectNo ) {
			IEmotionCommand command = new EmotionPlayEffectCommand( this, time, effectName, target, boneId, offset, rotation, scale, effectNo );
			_commands.Add( command );
		}

		public void AddPlayEffectTrace( float time, string effectName, Character target, SkillBoneId boneId, Vector3 offset, Quaternion rotation, Vector3 scale, int effectNo ) {
			IEmotionCommand command = new EmotionPlayEffectTraceCommand( this, time, effectName, target, boneId, offset, rotation, scale, effectNo );
			_commands.Add( command );
		}

		public void AddPlaySE( float time, int seId, float delay ) {
			IEmotionCommand command = new EmotionPlaySECommand( this, time, seId, delay );
			_commands.Add( command );
		}

		///＝＝＝＝＝＝ CharacterTraceInfo ＝＝＝＝＝＝＝＝＝＝＝＝
		private struct CharacterTraceInfo {
			///＝＝＝＝＝＝　Variables. ＝＝＝＝＝＝＝＝＝＝＝＝＝
			public IEffect effect;
			public IBehaviourLateUpdateable blu;
		}
	}

}
