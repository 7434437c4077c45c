/*
 * Base class for the camera image effects. Each subclass's Start calls CheckSupport, and every
 * render check reads its result through IsSupport. NotSupport clears that flag and also disables
 * the component, so Unity stops calling its render hooks. The class also caches the camera on the
 * same GameObject and toggles its depth texture modes.
 */
namespace Briletro {
	using UnityEngine;
	
	[ExecuteInEditMode]
	public class IPostEffect : MonoBehaviour {
		private bool _support = false;
		private bool _supportHDRTexture = false;
		private bool _supportDX11 = false;
		private Camera _camera;

		public bool IsSupport() {
			return _support;
		}

		public bool IsSupportHDRTexture() {
			return _supportHDRTexture;
		}

		public bool IsSupportDX11() {
			return _supportDX11;
		}

		protected bool CheckSupport(bool needDepth) {
			_support = true;
			_supportHDRTexture = SystemInfo.SupportsRenderTextureFormat(RenderTextureFormat.ARGBHalf);
			// Requires shader model 5.0 or higher plus compute shader support.
			_supportDX11 = SystemInfo.graphicsShaderLevel >= 50 && SystemInfo.supportsComputeShaders;

			if (!SystemInfo.supportsImageEffects || !SystemInfo.supportsRenderTextures ||
					needDepth && !SystemInfo.SupportsRenderTextureFormat(RenderTextureFormat.Depth)) {
				NotSupport();
			}

			return _support;
		}

		protected void NotSupport() {
			_support = false;
			enabled = false;
		}

		protected Camera GetCamera() {
			if (_camera == null) {
				_camera = GetComponent<Camera>();
			}

			return _camera;
		}

		protected void UseDepthTexture(bool b) {
			if (b) {
				// The bitwise set and clear touch only this flag, leaving any other depth texture
				// modes the camera already has.
				GetCamera().depthTextureMode |= DepthTextureMode.Depth;
			} else {
				GetCamera().depthTextureMode &= ~DepthTextureMode.Depth;
			}
		}

		protected void UseDepthTextureNormal(bool b) {
			if (b) {
				GetCamera().depthTextureMode |= DepthTextureMode.DepthNormals;
			} else {
				GetCamera().depthTextureMode &= ~DepthTextureMode.DepthNormals;
			}
		}
	}
}
