/*
 * Forwards image, colour, UV, nine-patch, position and size calls straight to a canvas image part.
 * The part is made inactive in the constructor, so everything can be set before the image is
 * shown. Destroying finalizes the part and drops it.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// UIManagerに載せる画像(キャンバスの部品CanvasPartsImageを包む). 作った時から部品はあり, 表示はInstantiateから.
	/// </summary>
	public class UIWrapImage : UIBase
	{
		private CanvasPartsImage parts;

		public UIWrapImage(UICanvas _uiCanvas) : this(_uiCanvas, UICanvas.PARTS_TYPE.NORMAL)
		{
		}

		public UIWrapImage(UICanvas _uiCanvas, UICanvas.PARTS_TYPE type) : base(_uiCanvas)
		{
			parts = _uiCanvas.createImage(type);
			parts.SetActive(false);
		}

		//! 部品のGameObjectを, キャンバスいっぱいに広げた別の親の下に移す(位置の意味は変わらない).
		public void setParentTransform(Transform parent)
		{
			parts.rectTransform.SetParent(parent, false);
		}

		protected override void showObjects(bool visible)
		{
			parts.SetActive(visible);
		}

		protected override void afterCalledSetSuspendOrSetDestroy(bool suspend)
		{
			base.afterCalledSetSuspendOrSetDestroy(suspend);
			// A suspend keeps the part, so a resume can show it again.
			if (suspend == false && parts != null) {
				parts.Finalization();
				parts = null;
			}
		}

		public override void setPosition(int _x, int _y)
		{
			base.setPosition(_x, _y);
			parts.setPosition(x, y);
		}

		public override void setSize(int _width, int _height)
		{
			base.setSize(_width, _height);
			parts.setSize(width, height);
		}

		public override void setAlphaColor(float alpha)
		{
			parts.setAlphaColor(alpha);
		}

		public void setColor(Color color)
		{
			parts.setColor(color);
		}

		public void setImage(Object image)
		{
			parts.setImage(image);
		}

		//! 画像の左上を原点としたピクセルで表示する範囲を決める.
		public void setUVPixel(int _x, int _y, int _width, int _height)
		{
			parts.setUVPixel(_x, _y, _width, _height);
		}

		public void setNinePatchBorder(float l, float t, float r, float b)
		{
			parts.setNinePatchBorder(l, t, r, b);
		}

		//! 画像全体を, その大きさで表示する.
		public void setImageFromImageData(UIImageData imageData)
		{
			parts.setImage(imageData.getTexture());
			parts.setUVPixel(0, 0, imageData.getWidth(), imageData.getHeight());
			// Calls setSize rather than parts.setSize, so the wrapper's stored width and height
			// match the part's. A 128 by 64 image shows its whole 128 by 64 pixels at that size.
			setSize(imageData.getWidth(), imageData.getHeight());
		}
	}
}
