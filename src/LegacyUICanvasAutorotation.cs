using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// Watches the screen for a turn of the device (a change of the screen size) and tells the
	/// screens that lay themselves out on the canvas through didChangeNotification.
	/// </summary>
	public class LegacyUICanvasAutorotation : MonoBehaviour
	{
		public delegate void ChangeNotification(LegacyUICanvasAutorotation sender);

		public event ChangeNotification didChangeNotification;

		private int _screenWidth;
		private int _screenHeight;

		void Start()
		{
			_screenWidth = Screen.width;
			_screenHeight = Screen.height;
		}

		void Update()
		{
			if (_screenWidth == Screen.width && _screenHeight == Screen.height)
			{
				return;
			}
			_screenWidth = Screen.width;
			_screenHeight = Screen.height;
			if (didChangeNotification != null)
			{
				didChangeNotification(this);
			}
		}

		/// <summary>
		/// The size of the UI canvas in its own units.
		/// </summary>
		public Vector2 GetCanvasSize()
		{
			UICoordinateSystem coords = UIGlobal.uiScreen.coords;
			return new Vector2(coords.getWidth(), coords.getHeight());
		}
	}
}
