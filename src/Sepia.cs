/*
 * Tints the camera image with pass 0 of the Sepia shader, and copies it through untouched whenever
 * CheckResources fails.
 */
namespace Briletro {
	using UnityEngine;

	[ExecuteInEditMode]
	public class Sepia : IPostEffect {
		private Shader _shader;
		private Material _material;

		// Use this for initialization
		void Start() {
			CheckSupport(false);
		}

		void OnDisable() {
			if (_material != null) {
				Object.DestroyImmediate(_material);
				_material = null;
			}
		}

		void OnRenderImage(RenderTexture source, RenderTexture destination) {
			if (!CheckResources()) {
				Graphics.Blit(source, destination);
				return;
			}

			Graphics.Blit(source, destination, _material, 0);
		}

		bool CheckResources() {
			if (!IsSupport()) {
				NotSupport();
				return false;
			}

			if (_shader == null) {
				_shader = ShaderManager.Find("Briletro/PostEffect/Sepia");
				// A null lookup leaves the component enabled, so the shader is searched for again
				// on the next frame.
				if (_shader == null) {
					return false;
				}
			}

			if (!_shader.isSupported) {
				NotSupport();
				return false;
			}

			if (_material == null) {
				_material = new Material(_shader);
				_material.hideFlags = HideFlags.HideAndDontSave;
			}

			return true;
		}
	}
}
