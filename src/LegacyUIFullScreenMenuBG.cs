/*
 * Places a black plate at 60% alpha over the canvas centre, sized from the canvas coordinates.
 * LocateObjects must be called again when the canvas size changes.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 全画面メニューの背景: a dark plate over the whole canvas behind a menu's panels.
	/// </summary>
	public class LegacyUIFullScreenMenuBG
	{
		public UICanvas uiCanvas;

		private LegacyUIRawImage _image;

		public LegacyUIFullScreenMenuBG(UICanvas canvas, LegacyUICreator uiCreator)
		{
			uiCanvas = canvas;
			_image = new LegacyUIRawImage(LegacyUIRawImage.ImageType.Normal, uiCreator);
			_image.GetRectTransform().gameObject.name = "FullScreenMenuBG";
			_image.SetParent(canvas.canvasTransform);
			_image.SetAnchor(RectTransformAnchor.Center);
			_image.SetColor(UIGlobal.IMAGE_COLOR_BLACK);
			_image.SetAlphaColor(0.6f);
			LocateObjects();
		}

		//! 画面いっぱいに広げる.
		public void LocateObjects()
		{
			_image.SetSize(uiCanvas.getCoords().getWidth(), uiCanvas.getCoords().getHeight());
			_image.SetPosition(0f, 0f);
		}

		public void Destroy()
		{
			// After the first call _image is null, so a second call does nothing.
			if (_image != null)
			{
				_image.Destroy();
				_image = null;
			}
		}
	}
}
