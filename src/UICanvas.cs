/*
 * Wraps one Unity Canvas GameObject under the given parent, sized to the shared UI coordinate
 * system, and builds image, button and text parts as its children. The constructor adds a
 * RectTransform, a Canvas and a GraphicRaycaster, sets the draw order from the id, then sizes the
 * canvas. The size is copied into sizeDelta rather than bound, so resize must run again after the
 * coordinate system changes. Each create method makes a child object through createPartsObject and
 * wraps its components in a CanvasParts object that keeps a reference back to this canvas.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Briletro
{
	/// <summary>
	/// 一枚のキャンバス(GameObjectとCanvas). 番号が描く順番になる. 大きさは画面の座標系(UIGlobal.uiScreen.coords)に合わせる.
	/// UIWrap系の部品(CanvasParts)はここで作る.
	/// </summary>
	public class UICanvas
	{
		public enum PARTS_TYPE
		{
			NORMAL,
			NINE_PATCH,
			RUBY_TEXT,
		}

		public RectTransform canvasTransform;
		private GameObject gameObject;
		private Canvas canvas;
		private int id;

		public UICanvas(int _id, Transform parent)
		{
			id = _id;
			gameObject = new GameObject("UICanvas" + _id);
			canvasTransform = gameObject.AddComponent<RectTransform>();
			// Passing false keeps the local layout values instead of converting them from world
			// space.
			canvasTransform.SetParent(parent, false);
			canvas = gameObject.AddComponent<Canvas>();
			// The sorting order equals the id, so a canvas with a larger id is drawn in front; for
			// example canvas 26 covers canvas 19.
			canvas.sortingOrder = _id;
			gameObject.AddComponent<GraphicRaycaster>();
			resize();
		}

		//! 画面の大きさに合わせる.
		public void resize()
		{
			canvasTransform.sizeDelta = new Vector2(getWidth(), getHeight());
		}

		public UICoordinateSystem getCoords()
		{
			return UIGlobal.uiScreen.coords;
		}

		public int getWidth()
		{
			return getCoords().getWidth();
		}

		public int getHeight()
		{
			return getCoords().getHeight();
		}

		public Camera getWorldCamera()
		{
			return canvas.worldCamera;
		}

		public int getOrderInLayer()
		{
			return canvas.sortingOrder;
		}

		public void destroy()
		{
			Object.Destroy(gameObject);
		}

		//! 部品のGameObjectをキャンバスの子として作る.
		private GameObject createPartsObject(string name)
		{
			GameObject obj = new GameObject(name);
			RectTransform rect = obj.AddComponent<RectTransform>();
			rect.SetParent(canvasTransform, false);
			return obj;
		}

		//! 画像の部品.
		public CanvasPartsImage createImage(PARTS_TYPE type)
		{
			GameObject obj = createPartsObject(type == PARTS_TYPE.NINE_PATCH ? "NinePatchImage" : "Image");
			// A NinePatchRawImage is stored where a RawImage is expected, so it is a RawImage
			// subtype; NORMAL and RUBY_TEXT both get a plain RawImage.
			RawImage rawImage = type == PARTS_TYPE.NINE_PATCH ? obj.AddComponent<NinePatchRawImage>() : obj.AddComponent<RawImage>();
			return new CanvasPartsImage(this, obj, rawImage);
		}

		//! ボタンの部品(当たり判定とポインタのイベントを受けるもの).
		public CanvasPartsButton createButton(bool enableDrag)
		{
			GameObject obj = createPartsObject("Button");
			obj.AddComponent<BoxCollider2D>();
			// Raycastに当たるように透明な画像を置く
			RawImage hit = obj.AddComponent<RawImage>();
			hit.color = new Color(1f, 1f, 1f, 0f);
			obj.AddComponent<Button>();
			// The draggable component is chosen here and enableDrag is also passed on, so the
			// wrapper knows which kind of component it holds.
			CanvasPartsButtonComponent component = enableDrag ? obj.AddComponent<CanvasPartsButtonDraggableComponent>() : obj.AddComponent<CanvasPartsButtonComponent>();
			return new CanvasPartsButton(this, obj, component, enableDrag);
		}

		//! 文字の部品.
		public CanvasPartsText createText(PARTS_TYPE type)
		{
			// RUBY_TEXT changes only the object's name; both kinds get the same centred, white
			// CustomText.
			GameObject obj = createPartsObject(type == PARTS_TYPE.RUBY_TEXT ? "RubyText" : "Text");
			CustomText text = obj.AddComponent<CustomText>();
			text.alignment = TextAnchor.MiddleCenter;
			text.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			return new CanvasPartsText(this, obj, text);
		}
	}
}
