/*
 * Keeps a list of effects attached to an avatar. Each frame, every effect is moved to follow its
 * parent transform at its stored offset and rotation. Effects are started only through a deferred
 * play flag that Update consumes. AddAvatarEffect and SetActive reset effects to cleared, paused
 * and inactive, then request play on the next Update only if the controller is visible. SetScale
 * recomputes each offset and scale from stored base values, and the other setters pass one setting
 * on to every effect.
 */
using UnityEngine;
using System.Collections.Generic;
using CidLib.Define;
using MathUtil;

namespace Briletro {
	public class AvatarEffectController {
		
		private class AvatarEffectUpdateInfo {
			public IEffect effect;
			public Transform parent;
			public Vector3 basePosition;
			public Vector3 position;
			public Quaternion rotation;
			public Vector3 scale;
		}
		
		private bool delayedPlay;
		
		private List<AvatarEffectUpdateInfo> avatarEffectList = new List<AvatarEffectUpdateInfo>();
		
		private bool enabled = true;
		
		private bool visible = true;
		
		public AvatarEffectController() {
		}
		
		public void AddAvatarEffect(IResource effectRes, Transform parent, Vector3 position, Quaternion rotation, Vector3 scale) {
			IEffect effect = EffectManager.CreateEffect(effectRes.GetResource());
			// Kept across scene loads. Destroy releases each one through EffectManager and empties
			// the list.
			MonoBehaviour.DontDestroyOnLoad(effect);
			
			var info = new AvatarEffectUpdateInfo();
			info.effect = effect;
			info.parent = parent;
			info.basePosition = position;
			info.position = position;
			info.rotation = rotation;
			info.scale = scale;
			avatarEffectList.Add(info);

			info.effect.Clear();
			info.effect.Pause(true);
			info.effect.SetActive(false);
			if (visible) {
				delayedPlay = true;
			}
		}
		
		public void Destroy() {
			for (int i = avatarEffectList.Count - 1; i >= 0; --i) {
				EffectManager.DestroyEffect(avatarEffectList[i].effect);
			}
			avatarEffectList.Clear();
		}
		
		public void Update() {
			for (int i = avatarEffectList.Count - 1; i >= 0; --i) {
				var info = avatarEffectList[i];
				SkillScriptUtil.FollowEffect(info.effect.selfTransform, info.parent, info.position, info.rotation);
			}
			
			// Effects are moved before the deferred play activates them, so a newly played effect
			// first appears at its followed position.
			if (delayedPlay) {
				delayedPlay = false;
			
				for (int i = avatarEffectList.Count - 1; i >= 0; --i) {
					IEffect effect = avatarEffectList[i].effect;
					effect.Pause(false);
					effect.SetActive(true);
				}
			}
		}
		
		public void SetEnabled(bool b) {
			enabled = b;
		}
		
		public bool IsEnabled() {
			return enabled;
		}
		
		public void SetVisible(bool b) {
			visible = b;
			SetActive(b);
		}
		
		public bool IsVisible() {
			return visible;
		}
		
		/// <summary>
		/// A true request turns into play only while visible. Either way, every effect is reset
		/// now, so false leaves them stopped and true restarts them from the beginning on the next
		/// Update.
		/// </summary>
		public void SetActive(bool b) {
			if (b) {
				b = IsVisible();
			}
			delayedPlay = b;
			
			for (int i = avatarEffectList.Count - 1; i >= 0; --i) {
				IEffect effect = avatarEffectList[i].effect;
				effect.Clear();
				effect.Pause(true);
				effect.SetActive(false);
			}
		}
		
		/// <summary>
		/// For each effect, the offset is basePosition scaled per axis and rotated by the conjugate
		/// of the effect's rotation. Example: s = (2,1,1) and basePosition (0.5,0,0) with identity
		/// rotation give offset (1,0,0). The scale comes from the scale matrix times the rotation
		/// matrix, is negated on each axis where s is negative, and is then multiplied by the
		/// effect's own scale.
		/// </summary>
		public void SetScale(Vector3 s) {
			Matrix4x4 sm = Matrix4x4.identity;
			sm.m00 = s.x;
			sm.m11 = s.y;
			sm.m22 = s.z;
			
			Matrix4x4 rotMat;
			Matrix4x4 trMat;
			Vector3 scale;
			for (int i = avatarEffectList.Count - 1; i >= 0; --i) {
				var info = avatarEffectList[i];
				Matrix4x4Extension.CreateFromQuaternion(ref info.rotation, out rotMat);
				
				Vector3 position = info.basePosition;
				position.x *= s.x;
				position.y *= s.y;
				position.z *= s.z;
				info.position = info.rotation.Conjugate() * position;

				Matrix4x4Extension.Multiply(ref sm, ref rotMat, out trMat);
				Matrix4x4Extension.GetScale(ref trMat, out scale);
				
				if (s.x < 0.0f) {
					scale.x = -scale.x;
				}
				if (s.y < 0.0f) {
					scale.y = -scale.y;
				}
				if (s.z < 0.0f) {
					scale.z = -scale.z;
				}
				
				scale.x *= info.scale.x;
				scale.y *= info.scale.y;
				scale.z *= info.scale.z;
				
				info.effect.SetScale(scale);
			}
		}
		
		public void SetLayer(int layer) {
			// Only layer 5 passes through unchanged; any other value is replaced by 12.
			if (layer != 5) {
				layer = 12;
			}
			for (int i = avatarEffectList.Count - 1; i >= 0; --i) {
				avatarEffectList[i].effect.SetLayer(layer);
			}
		}
		
		public void SetOrderInLayer(int order) {
			for (int i = avatarEffectList.Count - 1; i >= 0; --i) {
				avatarEffectList[i].effect.SetOrderInLayer(order);
			}
		}
		
		public void SetAlphaEnabled(bool b) {
			for (int i = avatarEffectList.Count - 1; i >= 0; --i) {
				avatarEffectList[i].effect.SetAlphaEnabled(b);
			}
		}
		
		public void SetCameraFacingTarget(Transform target, BillboardType type) {
			for (int i = avatarEffectList.Count - 1; i >= 0; --i) {
				avatarEffectList[i].effect.SetCameraFacingTarget(target, type);
			}
		}
	}
}
