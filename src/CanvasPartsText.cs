using UnityEngine;
using UnityEngine.UI;

namespace Briletro {
	/// <summary>
	/// Wraps a CustomText on a UICanvas, placed like the other canvas parts (top-left origin, y
	/// down). The anchor chooses both the pivot and the text alignment.
	/// </summary>
	public class CanvasPartsText : CanvasPartsBase {
		CustomText text;

		public CanvasPartsText(UICanvas _canvas, GameObject obj, CustomText text)
		: base(_canvas, obj, text.rectTransform) {
			this.text = text;
		}

		public override void update() {
		}

		public CustomText getText() {
			return text;
		}

		public override void setColor(Color _color) {
			text.color = _color;
		}

		public override void setAlphaColor(float alpha) {
			Color c = text.color;
			c.a = alpha;
			text.color = c;
		}

		public override void setAnchor(UIAnchor.POSX posX, UIAnchor.POSY posY) {
			base.setAnchor(posX, posY);
			int column = posX == UIAnchor.POSX.LEFT ? 0 : (posX == UIAnchor.POSX.CENTER ? 1 : 2);
			int row = posY == UIAnchor.POSY.TOP ? 0 : (posY == UIAnchor.POSY.CENTER ? 1 : 2);
			// TextAnchor runs UpperLeft, UpperCenter, UpperRight, MiddleLeft ... LowerRight.
			text.alignment = (TextAnchor)(row * 3 + column);
		}
	}
}
