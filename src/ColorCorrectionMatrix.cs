/*
 * Adjusts hue, saturation, brightness and contrast in one pass by combining four colour matrices
 * into a single _ColorMatrix for the ColorCorrectionMatrix shader. The matrix is rebuilt on every
 * frame from the serialized fields, so inspector changes show immediately.
 */
namespace Briletro {
	using UnityEngine;

	[ExecuteInEditMode]
	public class ColorCorrectionMatrix : IPostEffect {
		/// <summary>
		/// Stored in degrees and converted to radians before the hue matrix is built; for example,
		/// 90 becomes about 1.571.
		/// </summary>
		[SerializeField]
		private float _hue = 0.0f;
		[SerializeField]
		private float _saturation = 1.0f;
		[SerializeField]
		private float _brightness = 0.0f;
		[SerializeField]
		private float _contrast = 0.0f;

		private Shader _shader;
		private Material _material;

		// Use this for initialization
		void Start() {
			CheckSupport(false);
		}

		void OnDisable () {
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

			Matrix4x4 matrixHue;
			ColorMatrix4x4.CreateHue(_hue * Mathf.Deg2Rad, out matrixHue);

			Matrix4x4 matrixSaturation;
			ColorMatrix4x4.CreateSaturation(_saturation, out matrixSaturation);

			Matrix4x4 matrixBrightness;
			ColorMatrix4x4.CreateBrightness(_brightness, out matrixBrightness);

			Matrix4x4 matrixContrast;
			ColorMatrix4x4.CreateContrast(_contrast, out matrixContrast);

			// The order of the factors matters because matrix products do not commute, so swapping
			// them changes the result for the same settings.
			Matrix4x4 matrix = matrixHue * matrixSaturation * matrixBrightness * matrixContrast;
			_material.SetMatrix("_ColorMatrix", matrix);

			Graphics.Blit(source, destination, _material, 0);
		}

		bool CheckResources() {
			if (!IsSupport()) {
				NotSupport();
				return false;
			}

			if (_shader == null) {
				_shader = ShaderManager.Find("Briletro/PostEffect/ColorCorrectionMatrix");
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
