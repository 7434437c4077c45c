namespace Briletro {
	using UnityEngine;

	/// <summary>
	/// Builders of 4x4 colour matrices that act on (r, g, b, 1): the 3x3 part mixes the channels and
	/// the last column adds an offset. Each one gives the identity at its neutral value (hue 0,
	/// saturation 1, brightness 0, contrast 0). Luminance weights are those of Rec. 709.
	/// </summary>
	public static class ColorMatrix4x4 {
		private const float LumR = 0.213f;
		private const float LumG = 0.715f;
		private const float LumB = 0.072f;

		/// <summary>
		/// Rotates the colour around the grey axis by the angle in radians, keeping luminance.
		/// </summary>
		public static void CreateHue(float radian, out Matrix4x4 matrix) {
			float c = Mathf.Cos(radian);
			float s = Mathf.Sin(radian);
			matrix = Matrix4x4.identity;
			matrix.m00 = LumR + c * (1f - LumR) - s * LumR;
			matrix.m01 = LumG - c * LumG - s * LumG;
			matrix.m02 = LumB - c * LumB + s * (1f - LumB);
			matrix.m10 = LumR - c * LumR + s * 0.143f;
			matrix.m11 = LumG + c * (1f - LumG) + s * 0.140f;
			matrix.m12 = LumB - c * LumB - s * 0.283f;
			matrix.m20 = LumR - c * LumR - s * (1f - LumR);
			matrix.m21 = LumG - c * LumG + s * LumG;
			matrix.m22 = LumB + c * (1f - LumB) + s * LumB;
		}

		/// <summary>
		/// Mixes each channel with the luminance: 0 gives grey, 1 leaves the colour, above 1 strengthens it.
		/// </summary>
		public static void CreateSaturation(float saturation, out Matrix4x4 matrix) {
			float t = 1f - saturation;
			matrix = Matrix4x4.identity;
			matrix.m00 = LumR * t + saturation;
			matrix.m01 = LumG * t;
			matrix.m02 = LumB * t;
			matrix.m10 = LumR * t;
			matrix.m11 = LumG * t + saturation;
			matrix.m12 = LumB * t;
			matrix.m20 = LumR * t;
			matrix.m21 = LumG * t;
			matrix.m22 = LumB * t + saturation;
		}

		/// <summary>
		/// Adds the brightness to each channel.
		/// </summary>
		public static void CreateBrightness(float brightness, out Matrix4x4 matrix) {
			matrix = Matrix4x4.identity;
			matrix.m03 = brightness;
			matrix.m13 = brightness;
			matrix.m23 = brightness;
		}

		/// <summary>
		/// Scales each channel by (1 + contrast) around the middle grey 0.5.
		/// </summary>
		public static void CreateContrast(float contrast, out Matrix4x4 matrix) {
			float scale = 1f + contrast;
			float offset = (1f - scale) * 0.5f;
			matrix = Matrix4x4.identity;
			matrix.m00 = scale;
			matrix.m11 = scale;
			matrix.m22 = scale;
			matrix.m03 = offset;
			matrix.m13 = offset;
			matrix.m23 = offset;
		}
	}
}
