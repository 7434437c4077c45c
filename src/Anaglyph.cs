namespace Briletro {
	using UnityEngine;

	/// <summary>
	/// Blends the left and right eye textures into one red/cyan image for stereo display; both eye
	/// textures are assigned from outside.
	/// </summary>
	[ExecuteInEditMode]
	public class Anaglyph : IPostEffect {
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

			_material.SetTexture("_LeftTex", leftEyeTexture);
			_material.SetTexture("_RightTex", rightEyeTexture);

			// The result comes from the eye textures; the source frame only drives the blit.
			Graphics.Blit(source, destination, _material, 0);
		}

		bool CheckResources() {
			if (!IsSupport()) {
				NotSupport();
				return false;
			}

			if (_shader == null) {
				_shader = ShaderManager.Find("Briletro/PostEffect/Anaglyph");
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
