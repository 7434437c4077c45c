using UnityEngine;
using UnityEngine.UI;

namespace Briletro
{
	/// <summary>
	/// A full-screen colour on the RawImage beside it that fades from one colour to another over a
	/// time; used as the camera flash.
	/// </summary>
	public class LegacyUIFade : MonoBehaviour
	{
		private Color _currentColor;
		private Color _fromColor;
		private Color _toColor;
		private float _duration;
		private float _elapsed;
		private bool _playing;

		public void SetCurrentColor(Color color)
		{
			_currentColor = color;
			ApplyColor();
		}

		public Color GetCurrentColor()
		{
			return _currentColor;
		}

		/// <summary>
		/// Starts a fade from the first colour to the second over time seconds.
		/// </summary>
		public void FadeIn(float time, Color from, Color to)
		{
			_fromColor = from;
			_toColor = to;
			_duration = time;
			_elapsed = 0f;
			_playing = true;
			SetCurrentColor(from);
		}

		public bool IsPlayAnimation()
		{
			return _playing;
		}

		/// <summary>
		/// Covers the whole canvas after a turn of the device.
		/// </summary>
		public void Resize(LegacyUICanvasAutorotation sender)
		{
			RectTransform rectTransform = GetComponent<RectTransform>();
			if (rectTransform != null)
			{
				rectTransform.sizeDelta = sender.GetCanvasSize();
			}
		}

		void Update()
		{
			if (!_playing)
			{
				return;
			}
			_elapsed += Time.deltaTime;
			float t = (_duration <= 0f) ? 1f : Mathf.Clamp01(_elapsed / _duration);
			SetCurrentColor(Color.Lerp(_fromColor, _toColor, t));
			if (t >= 1f)
			{
				_playing = false;
			}
		}

		private void ApplyColor()
		{
			RawImage image = GetComponent<RawImage>();
			if (image != null)
			{
				image.color = _currentColor;
			}
		}
	}
}
