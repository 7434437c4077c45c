/*
 * Each creator method makes a new GameObject with a RectTransform and one UI component and returns
 * that component; text starts white. CreateGestureView is the exception: it parents the object
 * itself, puts it first among its siblings, adds a BoxCollider2D and a fully transparent RawImage,
 * then attaches a LegacyUIView and binds it to the gesture. The scroll-area methods hand off to
 * LegacyUITableView.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Briletro
{
	/// <summary>
	/// Legacy系のウィジェットの部品(文字, 画像, スクロール領域, ジェスチャーの当たり)を作る.
	/// 作ったGameObjectは親を持たない. 呼び出し側が親に付ける.
	/// </summary>
	public class LegacyUICreator
	{
		public CustomText CreateText()
		{
			return createText("Text");
		}

		//! 親のRectMask2Dで切り取られる文字.
		public CustomText CreateClipRectText()
		{
			// This differs from CreateText only in the object's name.
			return createText("ClipRectText");
		}

		private CustomText createText(string name)
		{
			GameObject obj = new GameObject(name);
			obj.AddComponent<RectTransform>();
			CustomText text = obj.AddComponent<CustomText>();
			text.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			return text;
		}

		public RawImage CreateRawImage()
		{
			GameObject obj = new GameObject("RawImage");
			obj.AddComponent<RectTransform>();
			return obj.AddComponent<RawImage>();
		}

		//! 四隅を伸ばさない画像.
		public NinePatchRawImage CreateNinePatchRawImage()
		{
			GameObject obj = new GameObject("NinePatchRawImage");
			obj.AddComponent<RectTransform>();
			return obj.AddComponent<NinePatchRawImage>();
		}

		//! 数字の画像. 親のRectMask2Dで切り取られる.
		public NumberRawImage CreateNumberClipRectRawImage()
		{
			GameObject obj = new GameObject("NumberRawImage");
			obj.AddComponent<RectTransform>();
			return obj.AddComponent<NumberRawImage>();
		}

		//! スクロール領域(LegacyUITableViewを持つGameObject).
		public GameObject CreateTableView()
		{
			return LegacyUITableView.Create().gameObject;
		}

		public LegacyUIRawImage[] CreateScrollArrows(Transform parent, bool vertical)
		{
			return LegacyUITableView.CreateScrollArrows(parent, vertical);
		}

		//! 引っ張りなどを受ける見えない当たりを作って, ジェスチャーに渡す.
		public LegacyUIView CreateGestureView(Transform parent, LegacyUIGestureRecognizer gesture)
		{
			GameObject obj = new GameObject("GestureView");
			// Passing false keeps the local layout values instead of the world position.
			obj.AddComponent<RectTransform>().SetParent(parent, false);
			obj.transform.SetAsFirstSibling();	// under the canvas's panels: it takes only the presses they leave
			obj.AddComponent<BoxCollider2D>();
			RawImage hit = obj.AddComponent<RawImage>();
			// Alpha 0 hides the image, but it is still a graphic that presses can hit.
			hit.color = new Color(1f, 1f, 1f, 0f);
			LegacyUIView view = obj.AddComponent<LegacyUIView>();
			// Binding the view here lets the gesture receive input from this object.
			gesture.SetView(view);
			return view;
		}
	}
}
