/*
 * Wraps one CanvasPartsText made by the canvas so that UIBase's show, suspend/destroy, position
 * and size calls reach it. Both constructors create the part hidden, and showObjects turns it on
 * and off. Position and size go to the base first, then the part gets the values the base stored.
 * Destruction releases the part and leaves the field null, so every setter here must run before
 * that.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// UIManagerに載せる文字(キャンバスの部品CanvasPartsTextを包む).
	/// </summary>
	public class UIWrapText : UIBase
	{
		private CanvasPartsText parts;
		private LegacyUIText.NpcPcNameCallback npcPcNameCallback;

		public UIWrapText(UICanvas _uiCanvas) : this(_uiCanvas, UICanvas.PARTS_TYPE.NORMAL)
		{
		}

		public UIWrapText(UICanvas _uiCanvas, UICanvas.PARTS_TYPE type) : base(_uiCanvas)
		{
			parts = _uiCanvas.createText(type);
			// Starts hidden; it appears only when UIBase calls showObjects(true).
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
			// Only destruction (suspend false) releases the part; a suspend keeps it for a later
			// resume. Because the field is nulled, a second destroy call does nothing.
			if (suspend == false && parts != null) {
				parts.Finalization();
				parts = null;
			}
		}

		public override void setPosition(int _x, int _y)
		{
			base.setPosition(_x, _y);
			// Passes the base's stored x and y rather than the raw arguments, so the part always
			// matches what the base holds.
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

		//! NPC・PCの名前の所は, 名前を埋める関数があれば埋める.
		public void setText(string text)
		{
			// When a callback is set, it receives the raw text and its return value is shown. Text
			// set before the callback is not redone.
			parts.getText().text = npcPcNameCallback != null ? npcPcNameCallback(text) : text;
		}

		public void setNpcPcNameCallback(LegacyUIText.NpcPcNameCallback callback)
		{
			npcPcNameCallback = callback;
		}

		public void setAnchor(UIAnchor.POSX posX, UIAnchor.POSY posY)
		{
			parts.setAnchor(posX, posY);
		}

		public void setColor(Color color)
		{
			parts.setColor(color);
		}

		public void setFontSize(int size)
		{
			parts.getText().SetFontSize(size);
		}

		//! 文字を一行に並べた時の幅.
		public int getTextWidth()
		{
			// The cast drops the fraction, so 120.7 becomes 120.
			return (int)parts.getText().preferredWidth;
		}

		public void setOutLine(bool enable)
		{
			parts.getText().SetOutlineEnabled(enable);
		}

		public void setOutLineColor(Color color)
		{
			parts.getText().SetOutlineColor(color);
		}

		public void setShadow(bool enable)
		{
			parts.getText().SetShadowEnabled(enable);
		}

		public void setShadowColor(Color color)
		{
			parts.getText().SetShadowColor(color);
		}

		public void setShadowOffset(Vector2 offset)
		{
			parts.getText().SetShadowOffset(offset);
		}
	}
}
