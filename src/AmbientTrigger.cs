/*
 * Plays an ambient cue positioned in 3D while a character is inside a sphere of the emitter's
 * maxRadius, and updates volume and pan on every hit. The constructor copies map data into a
 * Sound3dEmitter and loads the cue's sound resource. Entry starts the track, each hit updates or
 * stops it, and exit or Destroy stops it. soundId 0 marks that no track is playing.
 */
using UnityEngine;
using System;

namespace Briletro
{
	/// <summary>
	/// アンビエントギミック
	/// </summary>
	public class AmbientTrigger : TriggerVolume
	{
		int soundId;
		Sound3dEmitter soundEmitter;
		/// <summary>
		/// Kept as a reference, so each calculation reads the listener's current position and
		/// orientation.
		/// </summary>
		Sound3dListener soundListenerRef;
		IResource soundResource;

		public AmbientTrigger(MapAmbientData data,Sound3dListener soundListener) : base( MapTriggerType.Ambient )
		{
			SetTriggerId(data.id);
			SetPosition(data.position);

			soundId = 0;
			soundEmitter = new Sound3dEmitter ();
			soundEmitter.cueId = data.cueId;
			soundEmitter.position = data.position;
			soundEmitter.rotation = Quaternion.Euler (data.rotation);
			soundEmitter.minExtent = data.minExtent;
			soundEmitter.maxExtent = data.maxExtent;
			soundEmitter.outsideVolume = data.outsideVolume;
			soundEmitter.dopplerFactor = data.dopplerFactor;
			soundEmitter.rolloffMode = Sound3dRolloffMode.Default;
			soundEmitter.flags = data.flags;

			soundListenerRef = soundListener;

			SoundCueSheet cueSheet = SoundManager.ambientCueSheet;
			SoundCueInfo cueInfo = cueSheet.GetCueInfo( data.cueId );
			if( cueInfo != null )
			{
				soundResource = ResourceManager.LoadSound( cueSheet.path + cueInfo.cueName);
			}

			SetVolumeType( TriggerVolumeType.Sphere );
			SetRadius( soundEmitter.maxRadius );
		}

		public override bool OnTriggerBegin( Character chara )
		{
			HearAmbient();
			return false;
		}

		public override bool OnTriggerEnd( Character chara )
		{
			StopAmbient();
			return false;
		}

		public override bool OnTriggerHit( Character chara)
		{
			// Stops the track when the listener leaves the audible region; a later hit restarts
			// it.
			if (HearAmbient ()) {
				return false;
			} else {
				StopAmbient ();
			}
			return false;
		}

		public override void Destroy()
		{
			ResourceManager.UnloadImmidiate(soundResource);
			soundResource = null;
			StopAmbient ();
			base.Destroy ();
		}

		private bool HearAmbient()
		{
			if (IsInAmbient ()) {
				if (soundId != 0) {
					CalcAmbient ();
				} else {
					// A new track starts muted and CalcAmbient sets the real volume straight away;
					// an id of 0 means nothing started, so the method reports not audible.
					soundId = SoundManager.PlayAmbient (soundEmitter.cueId);
					if (soundId != 0) {
						SoundManager.SetVolumeTrack (soundId, 0f);
						CalcAmbient ();
					} else {
						return false;
					}
				}

				return true;
			}

			return false;
		}

		private void StopAmbient()
		{
			if (soundId != 0) {
				SoundManager.StopTrack (soundId);
				soundId = 0;
			}
		}

		private bool IsInAmbient()
		{
			Vector3 direction = soundEmitter.rotation * new Vector3 (0f, 0f, soundEmitter.maxRadius);

			// A nonzero outside volume is heard from every direction, so the cone test is skipped.
			if ( soundEmitter.outsideVolume > 0f )
			{
				return true;
			}

			return CollisionHelper.IntersectConePoint( ref soundEmitter.position, ref direction, soundEmitter.coneOutsideAngle, ref soundListenerRef.position );
		}

		private void CalcAmbient()
		{
			//音の聞こえ方
			Vector3 delta = soundListenerRef.position - soundEmitter.position;	// 自分が音の位置からどこにいるのか。distanceを取る時に使う。
			float distance = delta.magnitude;									// 音の位置から自分の位置までの距離
			if (distance > soundEmitter.maxRadius) {
				SoundManager.SetVolumeTrack (soundId, 0f);
				return;
			}

			// 距離計算によるボリューム減衰を行う
			float volumeFromDistance = 1f;

			// Example: minRadius 2 and distance 6 give 1/4 = 0.25, which Default rolloff squares
			// to 0.0625; within one unit past minRadius the term is capped at 1.
			if (distance > soundEmitter.minRadius) {			// minDistanceより遠い場合に計算が入る
				// 音量の計算
				// ここから先は実験で作った計算なので、物理的に正しいかどうかはよくわかりません
				volumeFromDistance = Mathf.Min (1f / (distance - soundEmitter.minRadius), 1f);
				if (soundEmitter.rolloffMode == Sound3dRolloffMode.Default) {
					volumeFromDistance *= volumeFromDistance;
				}
			}

			// 方向計算
			delta.Normalize ();
			float angleDot = Vector3.Dot (delta, soundEmitter.rotation * Vector3.forward);
			float coneInsideAngleMin = Mathf.Cos (soundEmitter.coneInsideAngle * 0.5f * Mathf.Deg2Rad);
			float coneOutsideAngle = Mathf.Cos (soundEmitter.coneOutsideAngle * 0.5f * Mathf.Deg2Rad);

			float volumeFromOutside = soundEmitter.outsideVolume;
			// Compares cosines of half-angles: inner 60° and outer 120° give 0.866 and 0.5, so a
			// dot of 0.683 lands halfway between outsideVolume and 1.
			if (angleDot > coneInsideAngleMin) {
				volumeFromOutside = 1f;
			}
			else if (angleDot > coneOutsideAngle) {
				volumeFromOutside = Mathf.Lerp (soundEmitter.outsideVolume, 1f, (angleDot - coneOutsideAngle) / (coneInsideAngleMin - coneOutsideAngle));
			}

			float volume = Mathf.Clamp01 (volumeFromDistance * volumeFromOutside);
			float pan = 0f;
			if ((soundEmitter.flags & Sound3dEmitterFlag.IgnorePanning) == 0) {
				// 耳の位置ではなく頭の上から音を聞くと聞こえがちょっと変わるので
				// それを表現するためちょっと計算を入れる
				float topCutRatio = Vector3.Dot (delta, soundListenerRef.orientationForward);
				// A ratio of 1 keeps 30% of the volume; zero or negative leaves it unchanged.
				if (topCutRatio > 0f) {
					volume *= 1f - topCutRatio * 0.7f;
				}

				// パンを取る
				Vector3 right = Vector3.Cross (soundListenerRef.orientationForward, soundListenerRef.orientationUp);
				// delta is unit length, so pan lies in [-1, 1] when forward and up are orthogonal
				// unit vectors.
				pan = Vector3.Dot (delta, right);
			}

			float pitch = 1f;
			SoundManager.SetVolumeTrack (soundId, volume, pan, pitch);
		}
	}
}
