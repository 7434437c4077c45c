/*
 * Renders stereoscopic output by sending the main camera into a left-eye texture and the sub
 * camera into a right-eye texture. Those textures are held by one of three components added to the
 * stereo camera in Init. Update looks at the current stereo type and, if that type's component is
 * enabled, recreates both textures whenever they are missing or no longer match the screen size.
 * Destroy releases each mode's textures, detaches the camera targets, removes the components and
 * drops the camera references, so Init must run before Update or Destroy.
 */
using System;
using UnityEngine;

namespace Briletro {
	public class StereoCamera {
		private Stereo3DType _stereo3dType;
		
		private Camera _mainCamera;
		private Camera _subCamera;
		private Camera _stereoCamera;
		
		private Anaglyph _anaglyph;
		private Interlaced _interlaced;
		private Checkerboard _checkerboard;
		
		public StereoCamera() {
		}

		/// <summary>
		/// Each component starts disabled, so Update creates no textures until one is enabled.
		/// </summary>
		public void Init(Camera mainCamera, Camera subCamera, Camera stereoCamera) {
			_mainCamera = mainCamera;
			_subCamera = subCamera;
			_stereoCamera = stereoCamera;

			_anaglyph = _stereoCamera.gameObject.AddComponent<Anaglyph>();
			_anaglyph.enabled = false;
			_interlaced = _stereoCamera.gameObject.AddComponent<Interlaced>();
			_interlaced.enabled = false;
			_checkerboard = _stereoCamera.gameObject.AddComponent<Checkerboard>();
			_checkerboard.enabled = false;
		}

		/// <summary>
		/// Each mode's render targets are released before its component is destroyed and nulled,
		/// because the release methods reach the textures through the component fields.
		/// </summary>
		public void Destroy() {
			DestroyCheckerboardRenderTarget();
			if (_checkerboard != null) {
				UnityEngine.Object.Destroy(_checkerboard);
				_checkerboard = null;
			}

			DestroyInterlacedRenderTarget();
			if (_interlaced != null) {
				UnityEngine.Object.Destroy(_interlaced);
				_interlaced = null;
			}
			
			DestroyAnaglyphRenderTarget();
			if (_anaglyph != null) {
				UnityEngine.Object.Destroy(_anaglyph);
				_anaglyph = null;
			}

			_stereoCamera = null;
			_subCamera = null;
			_mainCamera = null;
		}

		public void Update() {
			switch (_stereo3dType) {
			case Stereo3DType.Anaglyph:
				UpdateAnaglyphRenderTarget();
				break;
			case Stereo3DType.Interlaced:
				UpdateInterlacedRenderTarget();
				break;
			case Stereo3DType.Checkerboard:
				UpdateCheckerboardRenderTarget();
				break;
			}
		}

		public Stereo3DType GetStereo3DType() {
			return _stereo3dType;
		}

		/// <summary>
		/// Any type other than None counts as stereoscopic.
		/// </summary>
		public bool IsRenderingStereoscopic() {
			return (_stereo3dType != Stereo3DType.None);
		}

		/// <summary>
		/// Both cameras are detached from their targets before the textures are freed.
		/// DestroyImmediate frees the textures at once instead of at the end of the frame. This
		/// runs whatever the active mode is.
		/// </summary>
		private void DestroyAnaglyphRenderTarget() {
			if (_mainCamera != null) {
				_mainCamera.targetTexture = null;
			}
			if (_subCamera != null) {
				_subCamera.targetTexture = null;
			}

			if (_anaglyph.leftEyeTexture != null) {
				UnityEngine.Object.DestroyImmediate(_anaglyph.leftEyeTexture);
				_anaglyph.leftEyeTexture = null;
			}
			if (_anaglyph.rightEyeTexture != null) {
				UnityEngine.Object.DestroyImmediate(_anaglyph.rightEyeTexture);
				_anaglyph.rightEyeTexture = null;
			}
		}
		
		/// <summary>
		/// Only the left texture's size is checked, since both textures are created together.
		/// Example: after a resize from 1920x1080 to 1280x720 the width check fails, so both
		/// textures are freed, recreated at 1280x720 with a 24-bit depth buffer, and assigned back
		/// to the cameras.
		/// </summary>
		private void UpdateAnaglyphRenderTarget() {
			if (_anaglyph.enabled) {
				if (_anaglyph.leftEyeTexture == null ||
				    _anaglyph.leftEyeTexture.width != Screen.width ||
				    _anaglyph.leftEyeTexture.height != Screen.height) {
					DestroyAnaglyphRenderTarget();

					_anaglyph.leftEyeTexture = new RenderTexture(Screen.width, Screen.height, 24);
					// HideAndDontSave keeps the textures out of the hierarchy and away from
					// unused-asset unloading, so they are freed only by the release method.
					_anaglyph.leftEyeTexture.hideFlags = HideFlags.HideAndDontSave;
					_anaglyph.rightEyeTexture = new RenderTexture(Screen.width, Screen.height, 24);
					_anaglyph.rightEyeTexture.hideFlags = HideFlags.HideAndDontSave;

					_mainCamera.targetTexture = _anaglyph.leftEyeTexture;
					_subCamera.targetTexture = _anaglyph.rightEyeTexture;
				}
			}
		}

		private void DestroyInterlacedRenderTarget() {
			if (_mainCamera != null) {
				_mainCamera.targetTexture = null;
			}
			if (_subCamera != null) {
				_subCamera.targetTexture = null;
			}

			if (_interlaced.leftEyeTexture != null) {
				UnityEngine.Object.DestroyImmediate(_interlaced.leftEyeTexture);
				_interlaced.leftEyeTexture = null;
			}
			if (_interlaced.rightEyeTexture != null) {
				UnityEngine.Object.DestroyImmediate(_interlaced.rightEyeTexture);
				_interlaced.rightEyeTexture = null;
			}
		}

		/// <summary>
		/// Same recreation rule as the anaglyph path, applied to the interlaced component's
		/// textures.
		/// </summary>
		private void UpdateInterlacedRenderTarget() {
			if (_interlaced.enabled) {
				if (_interlaced.leftEyeTexture == null ||
				    _interlaced.leftEyeTexture.width != Screen.width ||
				    _interlaced.leftEyeTexture.height != Screen.height) {
					DestroyInterlacedRenderTarget();

					_interlaced.leftEyeTexture = new RenderTexture(Screen.width, Screen.height, 24);
					_interlaced.leftEyeTexture.hideFlags = HideFlags.HideAndDontSave;
					_interlaced.rightEyeTexture = new RenderTexture(Screen.width, Screen.height, 24);
					_interlaced.rightEyeTexture.hideFlags = HideFlags.HideAndDontSave;

					_mainCamera.targetTexture = _interlaced.leftEyeTexture;
					_subCamera.targetTexture = _interlaced.rightEyeTexture;
				}
			}
		}

		private void DestroyCheckerboardRenderTarget() {
			if (_mainCamera != null) {
				_mainCamera.targetTexture = null;
			}
			if (_subCamera != null) {
				_subCamera.targetTexture = null;
			}

			if (_checkerboard.leftEyeTexture != null) {
				UnityEngine.Object.DestroyImmediate(_checkerboard.leftEyeTexture);
				_checkerboard.leftEyeTexture = null;
			}
			if (_checkerboard.rightEyeTexture != null) {
				UnityEngine.Object.DestroyImmediate(_checkerboard.rightEyeTexture);
				_checkerboard.rightEyeTexture = null;
			}
		}

		/// <summary>
		/// Same recreation rule as the anaglyph path, applied to the checkerboard component's
		/// textures.
		/// </summary>
		private void UpdateCheckerboardRenderTarget() {
			if (_checkerboard.enabled) {
				if (_checkerboard.leftEyeTexture == null ||
				    _checkerboard.leftEyeTexture.width != Screen.width ||
				    _checkerboard.leftEyeTexture.height != Screen.height) {
					DestroyCheckerboardRenderTarget();

					_checkerboard.leftEyeTexture = new RenderTexture(Screen.width, Screen.height, 24);
					_checkerboard.leftEyeTexture.hideFlags = HideFlags.HideAndDontSave;
					_checkerboard.rightEyeTexture = new RenderTexture(Screen.width, Screen.height, 24);
					_checkerboard.rightEyeTexture.hideFlags = HideFlags.HideAndDontSave;

					_mainCamera.targetTexture = _checkerboard.leftEyeTexture;
					_subCamera.targetTexture = _checkerboard.rightEyeTexture;
				}
			}
		}
	}
}
