namespace Briletro
{
	/// <summary>
	/// Easing curves over a progress t of 0..1; each returns 0 at t = 0 and 1 at t = 1.
	/// </summary>
	public static class EaseHelper
	{
		/// <summary>No easing: returns t.</summary>
		public static float Linear(float t)
		{
			return t;
		}

		/// <summary>Starts slow and speeds up: t squared.</summary>
		public static float QuadEaseIn(float t)
		{
			return t * t;
		}

		/// <summary>Starts fast and slows down: the mirror of QuadEaseIn.</summary>
		public static float QuadEaseOut(float t)
		{
			return -t * (t - 2f);
		}

		/// <summary>Cubic ease in for the first half and ease out for the second half.</summary>
		public static float CubicEaseInOut(float t)
		{
			if (t < 0.5f)
			{
				return 4f * t * t * t;
			}
			float f = 2f * t - 2f;
			return 0.5f * f * f * f + 1f;
		}

		/// <summary>Overshoots past 1 before settling back at the end.</summary>
		public static float BackEaseOut(float t)
		{
			const float s = 1.70158f;
			float f = t - 1f;
			return f * f * ((s + 1f) * f + s) + 1f;
		}
	}
}
