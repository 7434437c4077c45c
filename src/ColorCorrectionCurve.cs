/*
 * Applies per-channel tone curves plus saturation, brightness and contrast through the
 * ColorCorrectionCurve shader. The three curves are baked into a small lookup texture, which is
 * refilled only when a dirty flag is set by enabling, by inspector edits or by the channel
 * setters. The other settings go to the material on every frame. CheckResources makes sure the
 * texture exists before OnRenderImage refills it, and OnDisable destroys both the texture and the
 * material.
 */
namespace Briletro {
	using UnityEngine;

	[ExecuteInEditMode]
	public class ColorCorrectionCurve : IPostEffect {
		/// <summary>
		/// The default curves have keys (0,0) and (1,1) with unit tangents, so each input level
		/// maps to itself.
		/// </summary>
		[SerializeField]
		private AnimationCurve _redChannel = new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1));
		[SerializeField]
		private AnimationCurve _greenChannel = new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1));
		[SerializeField]
		private AnimationCurve _blueChannel = new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1));
		[SerializeField]
		private float _saturation = 1.0f;
		[SerializeField]
		private float _brightness = 0.0f;
		[SerializeField]
		private float _contrast = 0.0f;
		
		private Shader _shader;
		private Material _material;
		private Texture2D _rgbTexture;
		/// <summary>
		/// Set on enable, on inspector edits and when a channel curve is set, so the lookup texture
		/// is rebuilt on the next rendered frame instead of every frame.
		/// </summary>
		private bool _updateRgbTexture;

		// Use this for initialization
		void Start() {
			CheckSupport(false);
		}

		void OnEnable() {
			_updateRgbTexture = true;
		}

		void OnDisable() {
			if (_material != null) {
				Object.DestroyImmediate(_material);
				_material = null;
			}

			if (_rgbTexture != null) {
				Object.DestroyImmediate(_rgbTexture);
				_rgbTexture = null;
			}
		}

		void OnRenderImage(RenderTexture source, RenderTexture destination) {
			if (!CheckResources()) {
				Graphics.Blit(source, destination);
				return;
			}

			// CheckResources has already allocated the texture, so this refill always has a
			// target, including after OnDisable destroyed it and OnEnable set the flag.
			if (_updateRgbTexture) {
				UpdateRgbTexture();
				_updateRgbTexture = false;
			}

			_material.SetTexture("_RgbTex", _rgbTexture);
			_material.SetFloat("_Saturation", _saturation);
			_material.SetFloat("_Brightness", _brightness);
			_material.SetFloat("_Contrast", _contrast);

			Graphics.Blit(source, destination, _material, 0);
		}

		bool CheckResources() {
			if (!IsSupport()) {
				NotSupport();
				return false;
			}

			if (_shader == null) {
				_shader = ShaderManager.Find("Briletro/PostEffect/ColorCorrectionCurve");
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

			// Allocates only when the texture is missing, although it runs on every successful
			// check.
			CreateRgbTexture();
			return true;
		}
		
		void OnValidate() {
			_updateRgbTexture = true;
		}

		private void CreateRgbTexture() {
			if (_rgbTexture == null) {
				// 256 columns, one per 8-bit input level; rows 0 to 2 hold the red, green and blue
				// curves. The texture is linear, with no sRGB conversion and no mipmaps.
				_rgbTexture = new Texture2D(256, 4, TextureFormat.ARGB32, false, true);
				_rgbTexture.hideFlags = HideFlags.DontSave;
				// Clamp keeps lookups at the 0 and 1 ends from wrapping around to the opposite
				// edge.
				_rgbTexture.wrapMode = TextureWrapMode.Clamp;
			}
		}

		private void UpdateRgbTexture() {
			for (int i = 0; i< 256; ++i) {
				// Column i samples the curve at i/255; for example, i=128 gives t≈0.502, and the
				// default curve stores that value unchanged. Results are clamped to 0..1 and
				// written as grey, so every colour channel of the texel reads the same value.
				float t = i / 255.0f;

				float rc = Mathf.Clamp(_redChannel.Evaluate(t),   0.0f, 1.0f);
				float gc = Mathf.Clamp(_greenChannel.Evaluate(t), 0.0f, 1.0f);
				float bc = Mathf.Clamp(_blueChannel.Evaluate(t),  0.0f, 1.0f);

				_rgbTexture.SetPixel(i, 0, new Color(rc, rc, rc));
				_rgbTexture.SetPixel(i, 1, new Color(gc, gc, gc));
				_rgbTexture.SetPixel(i, 2, new Color(bc, bc, bc));
			}

			// Uploads the SetPixel changes to the GPU; without this call the shader keeps sampling
			// the old curves.
			_rgbTexture.Apply();
		}

		/// <summary>
		/// The curves changed here set _updateRgbTexture, so the lookup texture is rebuilt on the
		/// next rendered frame.
		/// </summary>
		public void SetDefaultColorChannel() {
			SetRedChannel(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1));
			SetGreenChannel(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1));
			SetBlueChannel(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1));
		}

		public void SetRedChannel(params Keyframe[] _frames) {
			SetColorChannel(_redChannel, _frames);
		}

		public void SetGreenChannel(params Keyframe[] _frames) {
			SetColorChannel(_greenChannel, _frames);
		}

		public void SetBlueChannel(params Keyframe[] _frames) {
			SetColorChannel(_blueChannel, _frames);
		}

		/// <summary>
		/// Reuses existing keys by index with MoveKey, appends extra frames with AddKey, then
		/// removes surplus keys from the end backwards so each index stays valid. For example, a
		/// 4-key curve given 2 frames moves keys 0 and 1, then removes keys 3 and 2.
		/// </summary>
		private void SetColorChannel(AnimationCurve _animCurve, params Keyframe[] _frames) {
			for (int i = 0; i < _frames.Length; i++) {
				if (i < _animCurve.keys.Length) {
					_animCurve.MoveKey(i, _frames[i]);
				} else {
					_animCurve.AddKey(_frames[i]);
				}
			}

			for (int i = _animCurve.keys.Length - 1; i >= _frames.Length; i--) {
				_animCurve.RemoveKey(i);
			}

			_updateRgbTexture = true;
		}

		public void SetSaturation(float _value) {
			_saturation = _value;
		}

		public float GetSaturation() {
			return _saturation;
		}
	}
}
