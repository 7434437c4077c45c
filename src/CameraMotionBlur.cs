/*
 * Blends each frame into a persistent half-resolution render texture through the CameraMotionBlur
 * shader, then copies that texture to the screen so earlier frames linger. The texture is kept
 * across frames and rebuilt only when the source size changes. OnDisable destroys both the texture
 * and the material.
 */
namespace Briletro {
	using UnityEngine;

	[ExecuteInEditMode]
	public class CameraMotionBlur : IPostEffect {
		private Shader _shader;
		private Material _material;
		private RenderTexture _accumTexture;
		/// <summary>
		/// Sent to the shader as _AccumAmount on every rendered frame, so the setter takes effect
		/// on the next frame.
		/// </summary>
		[SerializeField]
		private float _accumAmount = 0.2f;

		public void SetAccumAmount(float accumAmount) {
			_accumAmount = accumAmount;
		}

		public float GetAccumAmount() {
			return _accumAmount;
		}

		// Use this for initialization
		void Start() {
			CheckSupport(false);
		}

		void OnDisable() {
			if (_material != null) {
				Object.DestroyImmediate(_material);
				_material = null;
			}

			if (_accumTexture != null) {
				Object.DestroyImmediate(_accumTexture);
				_accumTexture = null;
			}
		}

		void OnRenderImage(RenderTexture source, RenderTexture destination) {
			if (!CheckResources()) {
				Graphics.Blit(source, destination);
				return;
			}

			// Integer halving truncates, so a 1281x721 source gives a 640x360 accumulation
			// texture.
			int width = source.width/2;
			int height = source.height/2;

			if (_accumTexture == null || _accumTexture.width != width || _accumTexture.height != height) {
				if (_accumTexture != null) {
					Object.DestroyImmediate(_accumTexture);
					_accumTexture = null;
				}

				_accumTexture = new RenderTexture(width, height, 0);
				_accumTexture.hideFlags = HideFlags.HideAndDontSave;

				// A new texture is seeded with the current frame so the first blend does not mix
				// in undefined contents.
				Graphics.Blit(source, _accumTexture);
			}

			_material.SetTexture("_MainTex", _accumTexture);
			_material.SetFloat("_AccumAmount", _accumAmount);

			// Declares that reusing this texture's existing contents is expected, because the
			// accumulation must carry over from the previous frame.
			_accumTexture.MarkRestoreExpected();
			Graphics.Blit(source, _accumTexture, _material);
			Graphics.Blit(_accumTexture, destination);
		}

		bool CheckResources() {
			if (!IsSupport()) {
				NotSupport();
				return false;
			}

			if (_shader == null) {
				_shader = ShaderManager.Find("Briletro/PostEffect/CameraMotionBlur");
				// A missing shader only returns false, so the lookup is retried on the next frame.
				// An unsupported shader disables the component through NotSupport.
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
