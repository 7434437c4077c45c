/*
 * Combines two externally assigned eye textures into one image with pass 0 of the Checkerboard
 * shader. When the shader is missing or unsupported, it falls back to a plain copy of the camera
 * image.
 */
namespace Briletro {
	using UnityEngine;

	[ExecuteInEditMode]
	public class Checkerboard : IPostEffect {
		public RenderTexture leftEyeTexture;
		public RenderTexture rightEyeTexture;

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

			// Both textures are set on every frame, so reassigning the public eye fields takes
			// effect on the next render.
			_material.SetTexture("_LeftTex", leftEyeTexture);
			_material.SetTexture("_RightTex", rightEyeTexture);

			Graphics.Blit(source, destination, _material, 0);
		}

		bool CheckResources() {
			if (!IsSupport()) {
				NotSupport();
				return false;
			}

			if (_shader == null) {
				_shader = ShaderManager.Find("Briletro/PostEffect/Checkerboard");
				if (_shader == null) {
					return false;
				}
			}

			if (!_shader.isSupported) {
				NotSupport();
				return false;
			}

			// Created once and hidden from saving; OnDisable destroys it and the next render
			// recreates it.
			if (_material == null) {
				_material = new Material(_shader);
				_material.hideFlags = HideFlags.HideAndDontSave;
			}

			return true;
		}
	}
}
