/*
 * Wraps a Unity RectTransform so UI parts can be placed with integer coordinates whose origin is
 * the top-left and whose y grows downward. setPosition turns those coordinates into an
 * anchoredPosition measured from the canvas centre. After SetParent has been called, it instead
 * uses an offset from the parent part's stored position. The stored x, y and z stay absolute, so a
 * child's offset is always computed against whatever the parent last stored. Subclasses supply
 * update() and may override the color, size, scale and anchor hooks.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Briletro {
	public abstract class CanvasPartsBase {
		protected UICanvas canvas;
		protected GameObject gameObject;		// obj.gameObject
		public RectTransform rectTransform;
		/// <summary>
		/// Null until SetParent is called; while null, positions are converted against the whole
		/// canvas.
		/// </summary>
		protected CanvasPartsBase parentParts;

		/// <summary>
		/// Absolute coordinates in the top-left, y-down system, not the values written to the
		/// RectTransform.
		/// </summary>
		protected int x;
		protected int y;
		protected int z;
		

		public CanvasPartsBase(UICanvas _canvas, GameObject obj, RectTransform rectTransform) {
			gameObject = obj;
			canvas = _canvas;
			this.rectTransform = rectTransform;
		}

		public abstract void update();

		public void Finalization() {
			// The wrapper keeps its references after this, so no other member should be called
			// once the object is destroyed.
			Object.DestroyImmediate(gameObject);
		}
		

		public Vector3 GetScale() {
			return rectTransform.localScale;
		}

        public int getX() {
			return x;
		}
		public int getY() {
			return y;
		}
		public int getZ() {
			return z;
		}

		public Vector2 getSize() {
			return rectTransform.sizeDelta;
		}

		public int getWidth() {
			// The cast truncates toward zero, so a width of 99.7 reports 99; use getWidthF when
			// the fraction matters.
			return (int)(rectTransform.sizeDelta.x);
		}
		public int getHeight() {
			return (int)(rectTransform.sizeDelta.y);
		}
		public float getWidthF() {
			return rectTransform.sizeDelta.x;
		}
		public float getHeightF() {
			return rectTransform.sizeDelta.y;
		}

		public virtual void setColor(Color _color) {

		}

		public virtual void setAlphaColor(float alpha) {

		}

		public virtual void SetActive(bool f) {
			gameObject.SetActive(f);
		}


		public void SetRotation(Quaternion q) {
			rectTransform.localRotation = q;
		}

		public void setPosition(int _x, int _y) {
			x = _x;
			y = _y;

			// A child's position is written relative to its parent. For example, a parent at
			// (200,100) and a child set to (230,140) gives an offset of (30,40).
			if (null != parentParts) {
				int offsetX = x - parentParts.getX();
				int offsetY = y - parentParts.getY();

				setPositionChild(offsetX, offsetY);
			} else {
				// Moves the origin from the top-left to the canvas centre and flips y. With coords
				// 640x480 and (100,50), the result is (100-320, 480-50-240) = (-220,190).
				rectTransform.anchoredPosition = new Vector2(x - canvas.getCoords().getWidth() / 2, canvas.getCoords().getHeight() - y - canvas.getCoords().getHeight() / 2);                
			}
			
		}

		/**
			Zオーダーだけ変更する
		*/
		public void setPositionZ(int _z) {
			z = _z;

			// Z for a child is also relative, so a child at z 5 under a parent at z 2 gets local z
			// 3; x and y are kept as they are.
			if (null != parentParts) {
				int offsetZ = _z - parentParts.getZ();
				rectTransform.anchoredPosition3D = new Vector3(rectTransform.anchoredPosition.x, rectTransform.anchoredPosition.y, offsetZ);
			} else {
				rectTransform.anchoredPosition3D = new Vector3(rectTransform.anchoredPosition.x, rectTransform.anchoredPosition.y, _z);
			}
		}

		public void setPositionChild(int offsetX, int offsetY) {
			// Y is negated because Unity's y axis points up while these offsets grow downward.
			rectTransform.anchoredPosition = new Vector2(offsetX, -offsetY);
		}

		public virtual void setSize(int _width, int _height) {
			rectTransform.sizeDelta = new Vector2(_width, _height);
		}


		public virtual void setScale(float _scaleX, float _scaleY) {
			rectTransform.localScale = new Vector3(_scaleX, _scaleY, 1);
		}

		public virtual void setScale(Vector3 s) {
			rectTransform.localScale = s;
		}

		/**
			アンカー設定（このアンカーを左端、上端とします）
		*/
		public virtual void setAnchor(UIAnchor.POSX posX, UIAnchor.POSY posY) {
			// Only the pivot is changed, not anchorMin or anchorMax. Any enum value not listed
			// leaves 0.5 (centre).
			float x = 0.5f;
			switch(posX){
				case UIAnchor.POSX.LEFT	: x = 0.0f; break;
				case UIAnchor.POSX.CENTER	: x = 0.5f; break;
				case UIAnchor.POSX.RIGHT	: x = 1.0f; break;
			}
			
			float y = 0.5f;
			switch(posY){
				case UIAnchor.POSY.TOP	: y = 1.0f; break;
				case UIAnchor.POSY.CENTER	: y = 0.5f; break;
				case UIAnchor.POSY.BOTTOM	: y = 0.0f; break;
			}

			rectTransform.pivot = new Vector2(x, y);
		}


		public void SetParent(CanvasPartsBase _parentObj) {
			parentParts = _parentObj;
			// Passing false keeps the local anchored values, so offsets written with
			// setPositionChild keep their meaning under the new parent.
			rectTransform.SetParent(_parentObj.rectTransform, false);
		}


	}


}
