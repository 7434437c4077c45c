/*
 * Builds and drives one row of a scrolling reward list: a background panel, a divider line, a use
 * button with its label, a set of rare-rank images, an icon and three text fields. A row is either
 * built from scratch by CreateObjects or bound onto an instantiated copy of such a row by
 * Duplicate, which finds each part by child index, so the two must keep the same order. The list
 * fills the row through the setters and asks GetPushedButtonFlag whether a pointer release hit the
 * use button, which only counts while SetEnabled(true) is in effect.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Briletro
{
	public class LegacyUIPresentBoxButton : LegacyUITableViewItemBase
	{
		/// <summary>
		/// Bounds the clamp in SetRareRank and sizes _rareRankImages, so it is also the number of
		/// rank images that CreateObjects builds and Duplicate looks up.
		/// </summary>
		private const int RareRankMax = 4;
		
		private FieldMessageResource _message;

		public enum ButtonType
		{
			Use = 0
		}
		
		/// <summary>
		/// Used for cloned rows; Duplicate then supplies the game object, transform and every part.
		/// </summary>
		public LegacyUIPresentBoxButton (FieldMessageResource message)
		{
			_message = message;
		}
		
		/// <summary>
		/// Used for the first row, which CreateObjects then populates under the given parent.
		/// </summary>
		public LegacyUIPresentBoxButton (RectTransform parent, FieldMessageResource message) : base (parent)
		{
			_message = message;
			rectTransform.SetAnchor(RectTransformAnchor.Left);
		}
		public void CreateObjects ()
		{			
			UnityEngine.Object logoResTex = UIResource.getResource(UIResource.NUM.LOGO_RES_START);
			UnityEngine.Object logoBishamonTex = UIResource.getResource(UIResource.NUM.LOGO_BISHAMON);
			
			// ベース
			_baseImage = new LegacyUIRawImage (LegacyUIRawImage.ImageType.NinePatchClipRect);
			_baseImage.SetParent (rectTransform);
			_baseImage.SetAnchor (RectTransformAnchor.Center);
			_baseImage.SetImage (logoResTex);
			_baseImage.SetUVPixel (512, 88, 56, 56);
			_baseImage.SetNinePatchBorder (24, 24, 24, 24);
			// It is sized 4 taller here, but the SetSize call at the end of this method resizes it
			// to 448 by 136.
			_baseImage.SetSize (LegacyUIPresentBoxButton.Width, LegacyUIPresentBoxButton.Height + 4);
			
			// ライン
			_lineImage = new LegacyUIRawImage (LegacyUIRawImage.ImageType.NinePatchClipRect);
			_lineImage.SetParent (rectTransform);
			_lineImage.SetAnchor (RectTransformAnchor.Center);
			_lineImage.SetImage (logoResTex);
			_lineImage.SetUVPixel (536, 496, 24, 8);
			_lineImage.SetNinePatchBorder (8, 0, 8, 0);
			_lineImage.SetSize (328, 8);
			_lineImage.SetPosition (48, 17);
			
			// 受け取るボタン
			_useButton = new LegacyUIRawImage (LegacyUIRawImage.ImageType.NinePatchClipRect);
			_useButton.SetParent (rectTransform);
			_useButton.SetAnchor (RectTransformAnchor.Bottom);
			_useButton.SetImage (logoResTex);
			_useButton.SetSize (104, 48);
			_useButton.SetPosition (-76, 56);
			
			// レアランク
			for (int i = 0; i < _rareRankImages.Length; i++) {
				var rareRankImage = new LegacyUIRawImage (LegacyUIRawImage.ImageType.ClipRect);
				_rareRankImages [i] = rareRankImage;
				rareRankImage.SetParent (rectTransform);
				rareRankImage.SetAnchor (RectTransformAnchor.Left);
				rareRankImage.SetImage (logoResTex);
				rareRankImage.SetUVPixel (927, Height, 24, 24);
				rareRankImage.SetSize (24, 24);
				// Rank images step 16 pixels apart from x 120, so the four land at 120, 136, 152
				// and 168 and overlap, since each one is 24 wide.
				rareRankImage.SetPosition (120 + (i * 16), -16);
			}
			
			// プレゼント用エンペラン
			_iconImage = new LegacyUIRawImage (LegacyUIRawImage.ImageType.ClipRect);
			_iconImage.SetParent (rectTransform);
			_iconImage.SetAnchor (RectTransformAnchor.Left);
			_iconImage.SetImage (logoBishamonTex);
			_iconImage.SetUVPixel (928, 0, 96, 96);
			_iconImage.SetSize (48, 48);
			_iconImage.SetPosition (60, -27);
			
			// アイテム名
			_itemName = GlobalData.CreateClipRectText ();
			_itemName.rectTransform.SetAnchor (RectTransformAnchor.Left);
			_itemName.alignment = TextAnchor.UpperLeft;
			_itemName.transform.SetParent (rectTransform, false);
			_itemName.color = UIGlobal.NORMAL_TEXT_COLOR_BLACK;
			_itemName.SetFontSize (22);
			Vector2 _itemNameSize = new Vector2(264, 22);
			_itemName.rectTransform.sizeDelta = _itemNameSize;
			// The offset adds half the size, e.g. x = 108 + 264 × 0.5 = 240 and y = -(25 + 22 ×
			// 0.5) = -36. With a centred pivot this puts the box's top-left corner 108 right of
			// and 25 below the anchor.
			_itemName.rectTransform.anchoredPosition = new Vector2 (108 + (_itemNameSize.x * 0.5f), -(25 + (_itemNameSize.y * 0.5f)));
			
			// 所持数
			_itemStack = GlobalData.CreateClipRectText ();
			_itemStack.rectTransform.SetAnchor (RectTransformAnchor.Right);
			_itemStack.alignment = TextAnchor.UpperRight;
			_itemStack.transform.SetParent (rectTransform, false);
			_itemStack.color = UIGlobal.NORMAL_TEXT_COLOR_BLACK;
			_itemStack.SetFontSize (22);
			Vector2 _itemStackSize = new Vector2(44, 22);
			_itemStack.rectTransform.sizeDelta = _itemStackSize;
			// Same half-size trick measured from the right anchor: x = -(28 + 22) = -50 and y =
			// -41, so with a centred pivot the right edge sits 28 in from the anchor.
			_itemStack.rectTransform.anchoredPosition = new Vector2 (- (28 + _itemStackSize.x * 0.5f), -(30 + (_itemStackSize.y * 0.5f)));
			
			// 説明文
			_itemExplanation = GlobalData.CreateClipRectText ();
			_itemExplanation.rectTransform.SetAnchor (RectTransformAnchor.Left);
			_itemExplanation.alignment = TextAnchor.UpperLeft;
			_itemExplanation.transform.SetParent (rectTransform, false);
			_itemExplanation.color = UIGlobal.NORMAL_TEXT_COLOR_BLACK;
			_itemExplanation.SetFontSize (22);
			Vector2 _itemExplanationSize = new Vector2(286, 66);
			_itemExplanation.rectTransform.sizeDelta = _itemExplanationSize;
			_itemExplanation.rectTransform.anchoredPosition = new Vector2 (19 + (_itemExplanationSize.x * 0.5f), - (55 + (_itemExplanationSize.y * 0.5f)));
			
			// 使う文言
			_useButtonText = GlobalData.CreateClipRectText ();
			_useButtonText.transform.SetParent (rectTransform, false);
			_useButtonText.rectTransform.SetAnchor (RectTransformAnchor.Bottom);
			_useButtonText.alignment = TextAnchor.MiddleCenter;
			_useButtonText.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			_useButtonText.SetOutlineEnabled(true);
			_useButtonText.SetFontSize (22);
			Vector2 _useButtonTextSize = new Vector2(66, 22);
			_useButtonText.rectTransform.sizeDelta = _useButtonTextSize;
			_useButtonText.rectTransform.anchoredPosition = new Vector2 (- (44 + _useButtonTextSize.x * 0.5f), 47 + _useButtonTextSize.y * 0.5f);
			
			// Runs the override below, which also gives the base image the final row size.
			SetSize (LegacyUIPresentBoxButton.Width, LegacyUIPresentBoxButton.Height);
		}
		
		/// <summary>
		/// Binds this wrapper to an instantiated copy of a row made by CreateObjects and reparents
		/// it without keeping world position. rCnt walks the children in creation order, so adding,
		/// removing or reordering parts in CreateObjects must be mirrored here, or the wrong
		/// components are picked up.
		/// </summary>
		public void Duplicate (RectTransform parent, GameObject res)
		{
      _parent = parent;
			gameObject = (GameObject)res;
			rectTransform = res.GetComponent<RectTransform>();
			rectTransform.SetParent (parent, false);
			int rCnt = 0;
			Transform window = res.transform;
			
			_baseImage = new LegacyUIRawImage (window.GetChild (rCnt++).GetComponent<RawImage> ());
			_lineImage = new LegacyUIRawImage (window.GetChild (rCnt++).GetComponent<RawImage> ());
			_useButton = new LegacyUIRawImage (window.GetChild (rCnt++).GetComponent<RawImage> ());
			for (var i = 0; i < _rareRankImages.Length; i++) {
				_rareRankImages [i] = new LegacyUIRawImage (window.GetChild (rCnt++).GetComponent<RawImage> ());
			}
			_iconImage = new LegacyUIRawImage (window.GetChild (rCnt++).GetComponent<RawImage> ());
			_itemName = window.GetChild (rCnt++).GetComponent<CustomText> ();
			_itemStack = window.GetChild (rCnt++).GetComponent<CustomText> ();
			_itemExplanation = window.GetChild (rCnt++).GetComponent<CustomText> ();
			_useButtonText = window.GetChild (rCnt++).GetComponent<CustomText> ();
		}
		
		public RectTransform GetTransform ()
		{
			return rectTransform;
		}

        /// <summary>
        /// Dereferences _baseImage, so CreateObjects or Duplicate must have run first.
        /// </summary>
        public override void  SetSize(float _width, float _height)
        {
            base.SetSize(_width, _height);
            
            _baseImage.SetSize(_width, _height);
        }

        public void SetItemName (string text)
		{
			_itemName.text = text;
		}
		
		public void SetItemStack (string text)
		{
			_itemStack.text = text;
		}

		public void SetItemExplanation (string text)
		{
			_itemExplanation.text = text;
		}

        /// <summary>
        /// This setter and the next two restyle only the background image, not the button or the
        /// other parts.
        /// </summary>
        public void SetImage(Texture prefabObj)
        {
            _baseImage.SetImage(prefabObj);
        }

        public void SetUVPixel(int _x, int _y, int _width, int _height)
        {
            _baseImage.SetUVPixel(_x, _y, _width, _height);
        }

        public void SetNinePatchBorder(float l, float t, float r, float b)
        {
            _baseImage.SetNinePatchBorder(l, t, r, b);
        }

		/// <summary>
		/// Stores the flag that GetPushedButtonFlag checks, and shows or hides the use button
		/// together with its label.
		/// </summary>
		public void SetEnabled (bool b)
		{
			_enabled = b;
            if (_enabled == true)
            {
                _useButton.SetActive(true);
                _useButtonText.gameObject.SetActive (true);
            }
            else
            {
                _useButton.SetActive (false);
                _useButtonText.gameObject.SetActive (false);
            }
		}


		/// <summary>
		/// True only when the row is enabled and the press position falls inside the use button's
		/// rectangle as seen by the press camera. A disabled row never reports a button hit, even
		/// when the pointer is over the hidden button.
		/// </summary>
		public bool GetPushedButtonFlag (PointerEventData e)
		{
            bool result = false;
			if (_enabled &&
					RectTransformExtension.RectangleContainsScreenPoint(_useButton.GetRectTransform(), e.position, e.pressEventCamera)) {
                result = true;
			}
            
			return result;
		}
		
		/// <summary>
		/// Hit-tests the whole row and ignores _enabled.
		/// </summary>
		public bool GetPushedFlag (PointerEventData e)
		{
			bool result = false;
			if (RectTransformExtension.RectangleContainsScreenPoint (rectTransform, e.position, e.pressEventCamera)) {
				result = true;
			}
			
			return result;
		}
		
		/// <summary>
		/// Shows the first rareRank images and hides the rest. Rank 2 shows indices 0 and 1, 7 is
		/// clamped to 4 and shows all four, and any negative value shows none.
		/// </summary>
		public void SetRareRank (int rareRank)
		{
			rareRank = Mathf.Clamp (rareRank, 0, RareRankMax);
			for (int i = 0; i < _rareRankImages.Length; i++) {
				if (rareRank > i) {
					_rareRankImages [i].SetActive (true);
				} else {
					_rareRankImages [i].SetActive (false);
				}
			}
		}
		
		/// <summary>
		/// Only Use has a style. Any other value keeps the current look but is still stored.
		/// </summary>
		public void SetButtonType (ButtonType type)
		{
			switch (type) {
			case ButtonType.Use:
				_useButton.SetUVPixel (584, 400, 56, 48);
				_useButton.SetNinePatchBorder (24, 0, 24, 0);
                _useButtonText.SetOutlineColor (new Color32 (0xB4, 0x44, 0x01, 0xff));
				_useButtonText.text = _message.presentBoxMenuMessage.GetMessage(1301);
				break;
			}
			_buttonType = type;
		}
		
		public ButtonType GetButtonType ()
		{
			return _buttonType;
		}

        private LegacyUIRawImage _baseImage;
		private LegacyUIRawImage _lineImage;

		private CustomText _itemName;
		private CustomText _itemStack;
		private CustomText _itemExplanation;
		private CustomText _useButtonText;
		private LegacyUIRawImage _useButton;
		private LegacyUIRawImage _iconImage;
		private LegacyUIRawImage[] _rareRankImages = new LegacyUIRawImage[RareRankMax];
		
		private ButtonType _buttonType;
		/// <summary>
		/// Set by the list when the row is bound to data, and handed back through the list's
		/// pointer-up callback.
		/// </summary>
		public UIPresentBoxListData itemData;
		/// <summary>
		/// False until SetEnabled(true) is called, so a fresh row ignores button hits.
		/// </summary>
		private bool _enabled;

		public const int Width = 448;
		public const int Height = 136;
	}
}
