/*
 * Renders the camera image through pass 0 of the Monochrome shader, or copies it unchanged while
 * the shader is missing or unsupported, or the platform lacks image effects.
 */
namespace Briletro {
	using UnityEngine;

	[ExecuteInEditMode]
	public class Monochrome : IPostEffect {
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
				_shader = ShaderManager.Find("Briletro/PostEffect/Monochrome");
				if (_shader == null) {
					return false;
				}
			}

			if (!_shader.isSupported) {
				NotSupport();
				return false;
			}

			// Hidden and not saved with the scene; OnDisable destroys it and the next render
			// recreates it.
			if (_material == null) {
				_material = new Material(_shader);
				_material.hideFlags = HideFlags.HideAndDontSave;
			}

			return true;
		}
	}
}
