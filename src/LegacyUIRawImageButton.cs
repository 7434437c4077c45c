/*
 * Builds a button from a GameObject carrying a UGUI Button, with three children made in this
 * order: a LegacyUIRawImage background, a CustomText label and a GameObject holding a
 * LegacyUICollider. The collider does the hit testing and keeps the pushed, pushing and dragging
 * flags that the getters read, and a click on the Button is forwarded to it too. The visual size
 * and the hit size are set separately (SetSize and SetColliderSize). The two enable flags are
 * combined and sent to the collider each time either one changes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Briletro
{
	/// <summary>
	/// 画像と文字のボタン. GameObjectの子は順に [0]下地の画像 [1]文字 [2]当たり(LegacyUICollider).
	/// 押せるのは, 画面が決める有効(SetEnableControlReserve)と, 操作できる状態(SetEnableControl)がどちらも真の時.
	/// </summary>
	public class LegacyUIRawImageButton
	{
		public GameObject gameObject;
		public LegacyUIRawImage baseImage;
		private RectTransform rectTransform;
		private CustomText text;
		private LegacyUICollider collider;
		private Vector2 textOffset;

		/// <summary>
		/// Both flags start true, so a new button can be pushed until one of them is cleared.
		/// </summary>
		private bool enableControl = true;
		private bool enableControlReserve = true;

		/// <summary>
		/// The parameterless constructors give the button a nine-patch background.
		/// </summary>
		public LegacyUIRawImageButton() : this(LegacyUIRawImage.ImageType.NinePatch, null)
		{
		}

		public LegacyUIRawImageButton(LegacyUICreator creator) : this(LegacyUIRawImage.ImageType.NinePatch, creator)
		{
		}

		public LegacyUIRawImageButton(LegacyUIRawImage.ImageType type, LegacyUICreator creator)
		{
			if (creator == null) {
				creator = new LegacyUICreator();
			}
			gameObject = new GameObject("Button");
			rectTransform = gameObject.AddComponent<RectTransform>();
			Button button = gameObject.AddComponent<Button>();

			baseImage = new LegacyUIRawImage(type, creator);
			baseImage.SetParent(rectTransform);

			text = creator.CreateText();
			text.gameObject.name = "Text";
			// The label is centered in its own rect by MiddleCenter alignment, and SetSize sizes
			// that rect along with the button.
			text.transform.SetParent(rectTransform, false);
			text.alignment = TextAnchor.MiddleCenter;
			text.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;

			GameObject colliderObject = new GameObject("Collider");
			// The collider gets its own RectTransform so its size, offset and depth can change
			// independently of the visuals.
			colliderObject.AddComponent<RectTransform>().SetParent(rectTransform, false);
			collider = colliderObject.AddComponent<LegacyUICollider>();
			// ボタンそのものがクリックされた時も当たりに知らせる
			button.onClick.AddListener(collider.click);
		}

		public RectTransform GetTransform()
		{
			return rectTransform;
		}

		public RectTransform GetTextTransform()
		{
			return text.rectTransform;
		}

		public void SetParent(Transform parent)
		{
			rectTransform.SetParent(parent, false);
		}

		public void SetAnchor(RectTransformAnchor anchor)
		{
			rectTransform.SetAnchor(anchor);
		}

		public void SetPosition(float x, float y)
		{
			rectTransform.anchoredPosition = new Vector2(x, y);
		}

		//! 見た目の大きさ. 当たりの大きさは変えない.
		public void SetSize(float width, float height)
		{
			// The root, the background and the label rect all take the same size; the collider
			// keeps whatever SetColliderSize last gave it.
			rectTransform.sizeDelta = new Vector2(width, height);
			baseImage.SetSize(width, height);
			text.rectTransform.sizeDelta = new Vector2(width, height);
		}

		public Vector2 GetSize()
		{
			return rectTransform.sizeDelta;
		}

		public void SetColliderSize(float width, float height)
		{
			collider.SetSize(width, height);
		}

		public void SetSizeAndColliderSize(float width, float height)
		{
			SetSize(width, height);
			SetColliderSize(width, height);
		}

		public void SetColliderOffSet(Vector2 offset)
		{
			((RectTransform)collider.transform).anchoredPosition = offset;
		}

		//! 当たりの手前・奥(z).
		public void SetPriority(float priority)
		{
			// Only the z of the collider's anchored position changes; the x and y set by
			// SetColliderOffSet are read back and kept.
			RectTransform colliderTransform = (RectTransform)collider.transform;
			Vector2 position = colliderTransform.anchoredPosition;
			colliderTransform.anchoredPosition3D = new Vector3(position.x, position.y, priority);
		}

		public void SetActive(bool active)
		{
			gameObject.SetActive(active);
		}

		public bool IsActive()
		{
			return gameObject.activeSelf;
		}

		public void Destroy()
		{
			// Destroying the root also destroys the background, label and collider beneath it, and
			// the nulled reference makes a repeat call do nothing.
			if (gameObject != null) {
				Object.Destroy(gameObject);
				gameObject = null;
			}
		}

		public void SetText(string str)
		{
			text.text = str;
		}

		public void SetTextColor(Color color)
		{
			text.color = color;
		}

		public void SetFontSize(int size)
		{
			text.SetFontSize(size);
		}

		public void SetTextAlignment(TextAnchor alignment)
		{
			text.alignment = alignment;
		}

		public void SetTextPosition(Vector2 position)
		{
			text.rectTransform.anchoredPosition = position;
		}

		//! 文字を中央からずらす.
		public void SetTextOffset(Vector2 offset)
		{
			// The offset is stored as well as applied; it is the label's anchored position, so a
			// later SetTextPosition replaces it.
			textOffset = offset;
			text.rectTransform.anchoredPosition = textOffset;
		}

		public void SetTextOutlineEnabled(bool enable)
		{
			text.SetOutlineEnabled(enable);
		}

		public void SetTextOutlineColor(Color color)
		{
			text.SetOutlineColor(color);
		}

		public void SetTextShadowEnabled(bool enable)
		{
			text.SetShadowEnabled(enable);
		}

		public void SetTextShadowColor(Color color)
		{
			text.SetShadowColor(color);
		}

		public void SetTextShadowOffset(Vector2 offset)
		{
			text.SetShadowOffset(offset);
		}

		public void SetBaseColor(Color color)
		{
			baseImage.SetColor(color);
		}

		public void SetAlphaColor(float alpha)
		{
			// Fades the background and the label together while leaving the other channels of each
			// color as they are.
			baseImage.SetAlphaColor(alpha);
			Color color = text.color;
			color.a = alpha;
			text.color = color;
		}

		//! 操作できる状態(画面全体の状態から来るもの).
		public void SetEnableControl(bool enable)
		{
			enableControl = enable;
			// The collider receives the combined value, so disabling from either side stops
			// pushes; for example, enableControl true with reserve false gives false.
			collider.setEnablePush(GetEnableControl());
		}

		//! 画面がこのボタンに決める有効・無効.
		public void SetEnableControlReserve(bool enable)
		{
			enableControlReserve = enable;
			collider.setEnablePush(GetEnableControl());
		}

		public bool GetEnableControl()
		{
			return enableControl && enableControlReserve;
		}

		//! 有効なら指定の色, 無効なら暗くした色にする.
		public void SetEnableControlColor(bool enable, Color color)
		{
			// Only the color changes here; whether the button can be pushed is left to
			// SetEnableControl. The disabled color is the given color multiplied channel by
			// channel by UIGlobal.DISABLED_COLOR.
			baseImage.SetColor(enable ? color : color * UIGlobal.DISABLED_COLOR);
		}

		public void SetEnableControlColor(bool enable)
		{
			SetEnableControlColor(enable, UIGlobal.IMAGE_COLOR_WHITE);
		}

		public void SetEnableControlAndColor(bool enable)
		{
			// Sets the pushable state and the white or dimmed white background in one call.
			SetEnableControl(enable);
			SetEnableControlColor(enable, UIGlobal.IMAGE_COLOR_WHITE);
		}

		public void SetEnableDrag(bool enable)
		{
			collider.setEnableDrag(enable);
		}

		public bool GetPushedFlag()
		{
			return collider.getPushedFlag();
		}

		public bool GetPushingFlag()
		{
			return collider.getPushingFlag();
		}

		public bool GetDraggingFlag()
		{
			return collider.getDraggingFlag();
		}

		public int GetDragY()
		{
			return collider.getDragY();
		}

		public void ClearPushedStatus()
		{
			collider.clearPushedStatus();
		}
	}
}
