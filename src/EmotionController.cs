/*
 * Runs scripted emotion and action-event presentations for characters. StartEmotion and
 * StartActionEventEmotion first play the character's animation. They then turn a master script's
 * commands into one EmotionPlayer per character, held in one of two target lists. Each Update
 * advances every target's clock and lets its player fire the commands whose time was just passed.
 * A target is destroyed and dropped when its character is gone, not ready, inactive, invisible or
 * out of its state, or when its clock reaches the script's play time. All players share the effect
 * cache, sound cache and auto-destroy list owned here.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Briletro {
	///＝＝＝＝＝＝ EmotionController ＝＝＝＝＝＝＝＝＝＝＝＝
	public class EmotionController {

		///＝＝＝＝＝＝  Variables. ＝＝＝＝＝＝＝＝＝＝＝＝＝
		private List<EmotionTarget> _emotionTargets = new List<EmotionTarget>();
		/// <summary>
		/// Kept apart from _emotionTargets so one character can run an emotion and an action event
		/// at once. Each list holds at most one target per character id, because StartEmotionScript
		/// reuses an existing entry.
		/// </summary>
		private List<EmotionTarget> _actionEventTargets = new List<EmotionTarget>();
		/// <summary>
		/// These are passed to every EmotionPlayer created here, so loaded resources are shared by
		/// all targets until Destroy unloads them.
		/// </summary>
		private EmotionEffectCache _effectCache = new EmotionEffectCache();
		private EmotionSoundCache _soundCache = new EmotionSoundCache();
		private EmotionAutoDestroyEffectList _autoDestroyEffectList = new EmotionAutoDestroyEffectList();


		///＝＝＝＝＝＝ Method. ＝＝＝＝＝＝＝＝＝＝＝＝＝
		public void Destroy() {
			_effectCache.UnloadAll();
			_soundCache.UnloadAll();
			Stop();
		}

		public void Update( float deltaTime, CharacterManager characterManager ) {
			UpdateEmotion( deltaTime, characterManager );
			UpdateActionEvent( deltaTime, characterManager );
			// ワンショットで途中破棄ができないエフェクトを一定時間後に検索して削除する.
			_autoDestroyEffectList.Update();
		}

		private void UpdateEmotion( float deltaTime, CharacterManager characterManager ) {
			// Iterates backwards so RemoveAt does not shift entries still to be visited. Each
			// removal destroys the player first, which releases the effects and late-update
			// registrations it owns.
			for ( int i = _emotionTargets.Count - 1; i >= 0; --i ) {
				var emotionTarget = _emotionTargets[i];
				var character = characterManager.GetUserById( emotionTarget.characterId );
				if ( Character.IsNullOrDestroy( character ) == true ) {
					emotionTarget.emotionPlayer.Destroy();
					_emotionTargets.RemoveAt( i );
					continue;
				}
				if ( character.IsModelAndMotionReady() == false ) {
					emotionTarget.emotionPlayer.Destroy();
					_emotionTargets.RemoveAt( i );
					continue;
				}
				// A target lives only while the character still reports an emotion state and is
				// active and visible.
				if ( character.IsEmotion() == false || character.isActive == false || character.IsVisible() == false ) {
					emotionTarget.emotionPlayer.Destroy();
					_emotionTargets.RemoveAt( i );
					continue;
				}
				if ( UpdateEmotionTarget( emotionTarget, deltaTime ) == false ) {
					emotionTarget.emotionPlayer.Destroy();
					_emotionTargets.RemoveAt( i );
					continue;
				}
			}
		}

		private void UpdateActionEvent( float deltaTime, CharacterManager characterManager ) {
			for ( int i = _actionEventTargets.Count - 1; i >= 0; --i ) {
				var emotionTarget = _actionEventTargets[i];
				var character = characterManager.GetUserById( emotionTarget.characterId );
				if ( Character.IsNullOrDestroy( character ) == true ) {
					emotionTarget.emotionPlayer.Destroy();
					_actionEventTargets.RemoveAt( i );
					continue;
				}
				if ( character.IsModelAndMotionReady() == false ) {
					emotionTarget.emotionPlayer.Destroy();
					_actionEventTargets.RemoveAt( i );
					continue;
				}
				if ( character.isActionEvent == false || character.isActive == false || character.IsVisible() == false ) {
					emotionTarget.emotionPlayer.Destroy();
					_actionEventTargets.RemoveAt( i );
					continue;
				}
				// 再生時間で判定
				if ( UpdateEmotionTarget( emotionTarget, deltaTime ) == false ) {
					emotionTarget.emotionPlayer.Destroy();
					_actionEventTargets.RemoveAt( i );
					continue;
				}
			}
		}

		public void StartEmotion( Character c, EmotionData emotionData, MasterEmotionScriptData masterEmotionScriptData ) {
			// 演出用のアニメーション再生
			if ( c.PlayEmotion( emotionData.animGroupId ) == true ) {
				// The script starts only when PlayEmotion reports success. Otherwise any earlier
				// target for this character keeps running unchanged.
				StartEmotionScript( _emotionTargets, c, emotionData.emotionScriptId, masterEmotionScriptData );
			}
		}

		public void StartActionEventEmotion( Character c, int animGroupId, int emotionScriptId, MasterEmotionScriptData masterEmotionScriptData ) {
			// アクションイベントの演出(レベル上げなど
			c.PlayActionEventEmotion( animGroupId );
			// Unlike StartEmotion, the script starts without checking the result of the animation
			// call.
			StartEmotionScript( _actionEventTargets, c, emotionScriptId, masterEmotionScriptData );
		}

		private void StartEmotionScript( List<EmotionTarget> targets, Character c, int emotionScriptId, MasterEmotionScriptData masterEmotionScriptData ) {
			var emotionScriptData = masterEmotionScriptData.GetById( emotionScriptId );
			// An unknown script id stops whatever script this character already has in the list.
			if ( emotionScriptData == null ) {
				RemoveTarget( c.NetworkId, targets );
				return;
			}

			var target = GetTarget( c.NetworkId, targets );
			if ( target == null ) {
				target = new EmotionTarget();
				target.characterId = c.NetworkId;
				target.emotionPlayer = new EmotionPlayer( _effectCache, _soundCache, _autoDestroyEffectList );
				targets.Add( target );
			} else {
				// Starting again on the same character reuses the target but destroys the old
				// player's commands and effects, so the new script replaces the old one.
				target.emotionPlayer.Destroy();
			}

			// 再生時間とポインタのリセット
			target.currentTime = 0f;
			target.time = 0f;
			target.loopStartTime = 0f;
			// A loopEndTime of 0 means no loop. It and time stay 0 unless the script holds
			// LoopPoint and PlayTime commands.
			target.loopEndTime = 0f;
			// Commands are parsed in order, so a later PlayTime or LoopPoint overwrites an earlier
			// one, and effect and SE commands are queued in script order.
			for ( int i = 0, l = emotionScriptData.executeDatas.Length; i < l; ++i ) {
				var emotionScriptExecuteData = emotionScriptData.executeDatas[i];
				ParseCommand( target, c, emotionScriptExecuteData );
			}
		}

		/// <summary>
		/// Ends the looping part of an action event by jumping the clock to the loop end and
		/// clearing the loop, so later updates play on up to the play time. Commands timed between
		/// the old clock and the loop end are skipped by the jump. Without a loop the clock is left
		/// alone.
		/// </summary>
		public void EndActionEventEmotion( Character c, int animGroupId ) {
			c.PlayActionEventEmotion( animGroupId );
			var target = GetTarget( c.NetworkId, _actionEventTargets );
			if ( target == null ) {
				return;
			}
			// 再生時間のセットorループ中断
			if ( target.loopEndTime > 0 ) {
				target.currentTime = target.loopEndTime;
				target.loopEndTime = 0;
			}
		}

		public void Stop() {
			for ( int i = _emotionTargets.Count - 1; i >= 0; --i ) {
				var emotionTarget = _emotionTargets[i];
				emotionTarget.emotionPlayer.Destroy();
			}
			_emotionTargets.Clear();
			for ( int i = _actionEventTargets.Count - 1; i >= 0; --i ) {
				var emotionTarget = _actionEventTargets[i];
				emotionTarget.emotionPlayer.Destroy();
			}
			_actionEventTargets.Clear();
			// Also removes the effectNo 0 effects that players handed to the shared list, which a
			// player's own Destroy leaves alone.
			_autoDestroyEffectList.Destroy();
		}

		private EmotionTarget GetTarget( int targetId, List<EmotionTarget> targets ) {
			for ( int i = 0, l = targets.Count; i < l; ++i ) {
				var target = targets[i];
				if ( target.characterId == targetId ) {
					return target;
				}
			}
			return null;
		}

		/// <summary>
		/// The break stops after the single match, which also keeps the cached count l valid after
		/// RemoveAt.
		/// </summary>
		private void RemoveTarget( int targetId, List<EmotionTarget> targets ) {
			for ( int i = 0, l = targets.Count; i < l; ++i ) {
				var target = targets[i];
				if ( target.characterId == targetId ) {
					target.emotionPlayer.Destroy();
					targets.RemoveAt( i );
					break;
				}
			}
		}

		// コマンド解釈
		private void ParseCommand( EmotionTarget target, Character c, EmotionScriptExecuteData emotionScriptExecuteData ) {
			switch ( emotionScriptExecuteData.executeType ) {
			// 演出再生時間
			case EmotionScriptExecuteType.PlayTime: {
					float time;
					EmotionScriptData.FromStack( emotionScriptExecuteData, out time, 0 );
					target.time = time;
				}
				break;
			// ループポイント
			case EmotionScriptExecuteType.LoopPoint: {
					float endTime;
					// Index 0 is the loop end and index 1 the loop start.
					EmotionScriptData.FromStack( emotionScriptExecuteData, out endTime, 0 );
					float startTime;
					EmotionScriptData.FromStack( emotionScriptExecuteData, out startTime, 1 );
					target.loopEndTime = endTime;
					target.loopStartTime = startTime;
				}
				break;
			// エフェクト再生
			case EmotionScriptExecuteType.PlayEffect: {
					float time;
					EmotionScriptData.FromStack( emotionScriptExecuteData, out time, 0 );
					string name;
					EmotionScriptData.FromStack( emotionScriptExecuteData, out name, 1 );
					int boneId;
					EmotionScriptData.FromStack( emotionScriptExecuteData, out boneId, 2 );
					// Argument layout is: 0 time, 1 file name, 2 bone id, 3 to 5 offset, 6 to 8
					// Euler rotation in degrees, 9 uniform scale, and 10 effect number.
					// PlayEffectTrace uses the same layout.
					Vector3 offset = Vector3.zero;
					EmotionScriptData.FromStack( emotionScriptExecuteData, out offset.x, 3 );
					EmotionScriptData.FromStack( emotionScriptExecuteData, out offset.y, 4 );
					EmotionScriptData.FromStack( emotionScriptExecuteData, out offset.z, 5 );
					Vector3 rotation = Vector3.zero;
					EmotionScriptData.FromStack( emotionScriptExecuteData, out rotation.x, 6 );
					EmotionScriptData.FromStack( emotionScriptExecuteData, out rotation.y, 7 );
					EmotionScriptData.FromStack( emotionScriptExecuteData, out rotation.z, 8 );
					float scale;
					EmotionScriptData.FromStack( emotionScriptExecuteData, out scale, 9 );
					int effectNo;
					EmotionScriptData.FromStack( emotionScriptExecuteData, out effectNo, 10 );
					// An effectNo of 0 sends the effect to the shared auto-destroy list instead of
					// this player; see EmotionPlayer.CreateEffect.
					target.emotionPlayer.AddPlayEffect( time, name, c, ( SkillBoneId )boneId, offset, Quaternion.Euler( rotation ),
						new Vector3( scale, scale, scale ), effectNo );
				}
				break;
			// トレースエフェクト再生
			case EmotionScriptExecuteType.PlayEffectTrace: {
					float time;
					EmotionScriptData.FromStack( emotionScriptExecuteData, out time, 0 );
					string name;
					EmotionScriptData.FromStack( emotionScriptExecuteData, out name, 1 );
					int boneId;
					EmotionScriptData.FromStack( emotionScriptExecuteData, out boneId, 2 );
					Vector3 offset = Vector3.zero;
					EmotionScriptData.FromStack( emotionScriptExecuteData, out offset.x, 3 );
					EmotionScriptData.FromStack( emotionScriptExecuteData, out offset.y, 4 );
					EmotionScriptData.FromStack( emotionScriptExecuteData, out offset.z, 5 );
					Vector3 rotation = Vector3.zero;
					EmotionScriptData.FromStack( emotionScriptExecuteData, out rotation.x, 6 );
					EmotionScriptData.FromStack( emotionScriptExecuteData, out rotation.y, 7 );
					EmotionScriptData.FromStack( emotionScriptExecuteData, out rotation.z, 8 );
					float scale;
					EmotionScriptData.FromStack( emotionScriptExecuteData, out scale, 9 );
					int effectNo;
					EmotionScriptData.FromStack( emotionScriptExecuteData, out effectNo, 10 );
					target.emotionPlayer.AddPlayEffectTrace( time, name, c, ( SkillBoneId )boneId, offset, Quaternion.Euler( rotation ),
						new Vector3( scale, scale, scale ), effectNo );
				}
				break;
			// SE再生
			case EmotionScriptExecuteType.PlaySE: {
					float time;
					EmotionScriptData.FromStack( emotionScriptExecuteData, out time, 0 );
					int seId;
					EmotionScriptData.FromStack( emotionScriptExecuteData, out seId, 1 );
					float delay;
					EmotionScriptData.FromStack( emotionScriptExecuteData, out delay, 2 );
					target.emotionPlayer.AddPlaySE( time, seId, delay );
				}
				break;
			}
		}

		// 演出再生時間
		private bool UpdateEmotionTarget( EmotionTarget emotionTarget, float deltaTime ) {
			// With a loop set, crossing the loop end splits the step. For example, take clock 1.9,
			// delta 0.2 and a loop from 1.0 to 2.0, which gives currentTime 2.1. The player first
			// fires [1.9, 2.0), then the clock wraps to 1.0 plus the 0.1 overshoot, fires [1.0,
			// 1.1) and stores 1.1.
			float oldTime = emotionTarget.currentTime;
			float currentTime = emotionTarget.currentTime + deltaTime;
			float loopEndTime = emotionTarget.loopEndTime;
			if ( loopEndTime > 0 && currentTime >= loopEndTime ) {
				emotionTarget.emotionPlayer.Update( loopEndTime, oldTime );
				oldTime = emotionTarget.loopStartTime;
				currentTime = oldTime + ( currentTime - loopEndTime );
			}
			emotionTarget.emotionPlayer.Update( currentTime, oldTime );
			emotionTarget.currentTime = currentTime;
			// While looping, the clock stays below the loop end, so the target expires only after
			// the loop is cleared or if the play time lies before it. A script with no PlayTime
			// command keeps time at 0 and ends on its first update.
			return emotionTarget.currentTime < emotionTarget.time;
		}

		///＝＝＝＝＝＝ EmotionTarget ＝＝＝＝＝＝＝＝＝＝＝＝
		private class EmotionTarget {
			///＝＝＝＝＝＝  Variables. ＝＝＝＝＝＝＝＝＝＝＝＝＝
			public int characterId;
			public EmotionPlayer emotionPlayer;
			public float currentTime;
			/// <summary>
			/// Total play time; the target is dropped once currentTime reaches it.
			/// </summary>
			public float time;
			public float loopStartTime;
			/// <summary>
			/// Zero or less means no loop. When the clock reaches this value it wraps to
			/// loopStartTime.
			/// </summary>
			public float loopEndTime;
		}
	}

}
