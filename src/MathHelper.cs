using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// Small arithmetic helpers of the game: interpolation, rounding, integer percentages.
	/// </summary>
	public static class MathHelper
	{
		public static float Abs(float value)
		{
			return value < 0f ? -value : value;
		}

		public static int Abs(int value)
		{
			return value < 0 ? -value : value;
		}

		/// <summary>The fractional part: value minus its floor, so 3.25 gives 0.25.</summary>
		public static float Frac(float value)
		{
			return value - Mathf.Floor(value);
		}

		/// <summary>Integer division rounded up: Ceil(5, 2) = 3 (rows of 2 for 5 items).</summary>
		public static int Ceil(int value, int divisor)
		{
			return (value + divisor - 1) / divisor;
		}

		public static int RoundToInt(float value)
		{
			return Mathf.RoundToInt(value);
		}

		/// <summary>
		/// Not clamped, so an easing that overshoots (EaseHelper.BackEaseOut) carries past b.
		/// </summary>
		public static float Lerp(float a, float b, float t)
		{
			return a + (b - a) * t;
		}

		public static Vector2 Lerp(Vector2 a, Vector2 b, float t)
		{
			return a + (b - a) * t;
		}

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			return a + (b - a) * t;
		}

		/// <summary>value as a whole percentage of max, rounded down: Percent(30, 120) = 25.</summary>
		public static int Percent(int value, int max)
		{
			return (int)((long)value * 100 / max);
		}

		/// <summary>
		/// percentage / denominator of value, rounded down; the denominator carries the decimal places
		/// of the percentage (e.g. 1250 / 10000 is 12.5 %).
		/// </summary>
		public static int Percentage2(int percentage, int value, int denominator)
		{
			return (int)((long)value * percentage / denominator);
		}
	}
}
