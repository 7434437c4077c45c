/*
 * Builds and drives one row of an equipment build list. CreateObjects lays out a background, a
 * divider line, rarity and limit-break widgets, item and elemental icons, an equip marker, a
 * selection overlay, name, description and level texts, and a select/deselect button, and the
 * other setters assume those objects exist. The owning list fills the row through the Set methods,
 * and SetSelected keeps the overlay and the button face in step. _enabled, set by SetEnabled,
 * gates the pointer checks. Release destroys the rarity, limit-break and button objects and nulls
 * their fields.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Briletro
{
	public class LegacyUIBuildItemButton : LegacyUITableViewItemBase
	{
		/// <summary>
		/// Chooses the button face: None hides it, while Select and Deselect show it with different
		/// UV rects, outline colours and messages 10 and 11.
		/// </summary>
		public enum ItemSelectButton
		{
			None,
			Select,
			Deselect
		}

		/// <summary>
		/// Row size applied at the end of CreateObjects through SetSize; the background is first
		/// sized 140 high and then reset to this height.
		/// </summary>
		public const int Width = 508;

		public const int Height = 136;

		private const int RareRankMax = 4;

		/// <summary>
		/// Row data; SetIcon reads its masterData, so it must be assigned before SetIcon is called.
		/// </summary>
		public UIEquipBuildListData itemData;

		private LegacyUIRawImage _baseImage;

		private LegacyUIRawImage _lineImage;

		private CustomText _itemName;

		private CustomText _itemExplanation;

		private CustomText _level;

		private UILevel _uiLevel;

		/// <summary>
		/// Overlay shown only by SetSelected(true); PlayPushedSound reads its active state as the
		/// selected flag.
		/// </summary>
		private LegacyUIRawImage _selectedImage;

		private LegacyUIRawImage _iconImage;

		private LegacyUIRawImage _elementalIconImage;

		private LegacyUIRawImage _equipImage;

		private UIRarity _uiRareRank;

		private UILimitBreak _uiLimitBreak;

		private LegacyUIRawImage _uiButtonImage;

		private CustomText _uiButtonText;

		/// <summary>
		/// Starts false, so GetPushedFlag and GetPushedButtonFlag return false until
		/// SetEnabled(true) is called.
		/// </summary>
		private bool _enabled;

		/// <summary>
		/// Message source for the button captions and the level widget; both constructors set it,
		/// and CreateObjects dereferences it.
		/// </summary>
		private FieldMessageResource _message;

		/// <summary>
		/// Uses the base class's parameterless constructor and sets no anchor, unlike the overload
		/// that takes a parent.
		/// </summary>
		public LegacyUIBuildItemButton(FieldMessageResource message)
		{
			_message = message;
		}

		public LegacyUIBuildItemButton(RectTransform parent, FieldMessageResource message)
			: base(parent)
		{
			_message = message;
			base.rectTransform.SetAnchor(RectTransformAnchor.CenterLeft);
		}

		/// <summary>
		/// Must run once before any setter, because the setters dereference the objects created
		/// here. Both textures are loaded first and reused, and every child is parented to this
		/// row's rectTransform.
		/// </summary>
		public void CreateObjects()
		{
			UnityEngine.Object resource = UIResource.getResource(UIResource.NUM.LOGO_RES_START);
			UnityEngine.Object resource2 = UIResource.getResource(UIResource.NUM.LOGO_BISHAMON);
			_baseImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect);
			_baseImage.SetParent(base.rectTransform);
			_baseImage.SetAnchor(RectTransformAnchor.Center);
			_baseImage.SetImage(resource);
			_baseImage.SetUVPixel(512, 88, 56, 56);
			_baseImage.SetNinePatchBorder(24f, 24f, 24f, 24f);
			_baseImage.SetSize(508f, 140f);
			_lineImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect);
			_lineImage.SetParent(base.rectTransform);
			_lineImage.SetAnchor(RectTransformAnchor.Center);
			_lineImage.SetImage(resource);
			_lineImage.SetUVPixel(536, 496, 24, 8);
			_lineImage.SetNinePatchBorder(8f, 0f, 8f, 0f);
			_lineImage.SetSize(388f, 8f);
			_lineImage.SetPosition(48f, 17f);
			_uiRareRank = new UIRarity();
			_uiRareRank.CreateObject(base.rectTransform);
			_uiLimitBreak = new UILimitBreak(base.rectTransform);
			_uiLimitBreak.SetLimitBreak(0, 0);
			_uiLimitBreak.SetPosition(380, -10);
			_iconImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.ClipRect);
			_iconImage.SetParent(base.rectTransform);
			_iconImage.SetAnchor(RectTransformAnchor.CenterLeft);
			_iconImage.SetImage(resource2);
			_iconImage.SetSize(48f, 48f);
			_iconImage.SetPosition(72f, -27f);
			_equipImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.ClipRect);
			_equipImage.SetParent(base.rectTransform);
			_equipImage.SetAnchor(RectTransformAnchor.CenterLeft);
			_equipImage.SetImage(resource2);
			_equipImage.SetSize(56f, 56f);
			_equipImage.SetPosition(28f, -25f);
			// The equip marker stays hidden until SetEquipType picks My or Other.
			_equipImage.SetActive(false);
			_elementalIconImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.ClipRect);
			_elementalIconImage.SetParent(base.rectTransform);
			_elementalIconImage.SetAnchor(RectTransformAnchor.CenterLeft);
			_elementalIconImage.SetImage(resource);
			_elementalIconImage.SetSize(24f, 24f);
			_elementalIconImage.SetPosition(90f, -39f);
			_selectedImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect);
			_selectedImage.SetParent(base.rectTransform);
			_selectedImage.SetAnchor(RectTransformAnchor.Center);
			_selectedImage.SetImage(resource);
			_selectedImage.SetUVPixel(736, 88, 56, 56);
			_selectedImage.SetNinePatchBorder(24f, 24f, 24f, 24f);
			_selectedImage.SetSize(508f, 140f);
			_selectedImage.SetActive(false);
			_itemName = GlobalData.CreateClipRectText();
			_itemName.rectTransform.SetAnchor(RectTransformAnchor.CenterLeft);
			_itemName.alignment = TextAnchor.UpperLeft;
			_itemName.transform.SetParent(rectTransform, false);
			_itemName.color = UIGlobal.NORMAL_TEXT_COLOR_BLACK;
			_itemName.SetFontSize(22);
			Vector2 sizeDelta = new Vector2(264f, 22f);
			_itemName.rectTransform.sizeDelta = sizeDelta;
			// Adding half the size means that, with a centred pivot, the text's top-left corner
			// lands at (108, -25) from the left-centre anchor; here the result is (240, -36).
			_itemName.rectTransform.anchoredPosition = new Vector2(108f + sizeDelta.x * 0.5f, (0f - (25f + sizeDelta.y * 0.5f)));
			_itemExplanation = GlobalData.CreateClipRectText();
			_itemExplanation.rectTransform.SetAnchor(RectTransformAnchor.CenterLeft);
			_itemExplanation.alignment = TextAnchor.UpperLeft;
			_itemExplanation.transform.SetParent(rectTransform, false);
			_itemExplanation.color = UIGlobal.NORMAL_TEXT_COLOR_BLACK;
			_itemExplanation.SetFontSize(22);
			Vector2 sizeDelta2 = new Vector2(286f, 66f);
			_itemExplanation.rectTransform.sizeDelta = sizeDelta2;
			// Same placement rule: the top-left corner goes to (19, -55), which gives (162, -88).
			_itemExplanation.rectTransform.anchoredPosition = new Vector2(19f + sizeDelta2.x * 0.5f, (0f - (55f + sizeDelta2.y * 0.5f)));
			_level = GlobalData.CreateClipRectText();
			_level.rectTransform.SetAnchor(RectTransformAnchor.CenterRight);
			_level.alignment = TextAnchor.UpperLeft;
			_level.transform.SetParent(rectTransform, false);
			_level.color = UIGlobal.NORMAL_TEXT_COLOR_BLACK;
			_level.SetFontSize(22);
			Vector2 sizeDelta3 = new Vector2(220f, 66f);
			_level.rectTransform.sizeDelta = sizeDelta3;
			// Only the y offset adds half the height, giving (-17, -118) from the right-centre
			// anchor; x is used as given.
			_level.rectTransform.anchoredPosition = new Vector2(-17f, (0f - (85f + sizeDelta3.y * 0.5f)));
			_uiLevel = new UILevel();
			_uiLevel.Init(base.rectTransform, _message);
			_uiLevel.LocateObjects(0, -60);
			_uiButtonImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect);
			_uiButtonImage.SetParent(base.rectTransform);
			_uiButtonImage.SetAnchor(RectTransformAnchor.CenterRight);
			_uiButtonImage.SetImage(resource);
			_uiButtonImage.SetUVPixel(584, 400, 56, 48);
			_uiButtonImage.SetNinePatchBorder(24f, 0f, 24f, 0f);
			_uiButtonImage.SetSize(104f, 48f);
			_uiButtonImage.SetPosition(-65f, -82f);
			_uiButtonText = GlobalData.CreateClipRectText();
			_uiButtonText.rectTransform.SetAnchor(RectTransformAnchor.CenterRight);
			_uiButtonText.alignment = TextAnchor.UpperLeft;
			_uiButtonText.transform.SetParent(rectTransform, false);
			_uiButtonText.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			_uiButtonText.SetFontSize(24);
			Vector2 sizeDelta4 = new Vector2(286f, 66f);
			_uiButtonText.rectTransform.sizeDelta = sizeDelta4;
			_uiButtonText.rectTransform.anchoredPosition = new Vector2(68f, -105f);
			// Caption and outline are set here and then again by SetButton(Select) below, which
			// leaves the row in the unselected state.
			_uiButtonText.text = _message.blacksmithMessage.GetMessage(10);
			_uiButtonText.SetOutlineEnabled(true);
			_uiButtonText.SetOutlineColor(new Color(0.7176471f, 0.30588236f, 13f / 255f));
			SetButton(ItemSelectButton.Select);
			// Goes through the override, so the 140-high background is reset to 136.
			SetSize(508f, 136f);
		}

		public RectTransform GetTransform()
		{
			return rectTransform;
		}

		/// <summary>
		/// Resizes the row and stretches the background to match; the other children keep their
		/// fixed sizes.
		/// </summary>
		public override void SetSize(float _width, float _height)
		{
			base.SetSize(_width, _height);
			_baseImage.SetSize(_width, _height);
		}

		public void SetItemName(string text)
		{
			_itemName.text = text;
		}

		public void SetItemExplanation(string text)
		{
			_itemExplanation.text = text;
		}

		public void SetLevelText(string text)
		{
			_level.text = text;
		}

		public void SetLevel(int nowLevel, int maxLevel)
		{
			SetLevel(nowLevel, maxLevel, false);
		}

		/// <summary>
		/// SetLvImage gets the extra true argument only when the current level equals the maximum,
		/// e.g. 10 of 10; 9 of 10 takes the one-argument form. The maximum is drawn either way,
		/// with maxLimit passed through.
		/// </summary>
		public void SetLevel(int nowLevel, int maxLevel, bool maxLimit)
		{
			if (nowLevel == maxLevel)
			{
				_uiLevel.SetLvImage(nowLevel, true);
			}
			else
			{
				_uiLevel.SetLvImage(nowLevel);
			}
			_uiLevel.SetMaxLvImage(maxLevel, maxLimit);
		}

		/// <summary>
		/// These three forward only to the background image, so changing the background's look
		/// leaves the selection overlay as it was created.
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
		/// Disabling tints the background half grey and hides the button. A later SetButton with
		/// Select or Deselect, including through SetSelected, shows the button again, so
		/// SetEnabled(false) has to come after those calls to keep it hidden.
		/// </summary>
		public void SetEnabled(bool b)
		{
			_enabled = b;
			if (_enabled)
			{
				_baseImage.SetColor(new Color(1f, 1f, 1f, 1f));
				_uiButtonImage.SetActive(true);
				_uiButtonText.gameObject.SetActive(true);
			}
			else
			{
				_baseImage.SetColor(new Color(0.5f, 0.5f, 0.5f, 1f));
				_uiButtonImage.SetActive(false);
				_uiButtonText.gameObject.SetActive(false);
			}
		}

		public void SetButton(ItemSelectButton type)
		{
			switch (type)
			{
			case ItemSelectButton.None:
				_uiButtonImage.SetActive(false);
				_uiButtonText.gameObject.SetActive(false);
				break;
			case ItemSelectButton.Select:
				_uiButtonImage.SetActive(true);
				_uiButtonText.gameObject.SetActive(true);
				_uiButtonImage.SetUVPixel(584, 400, 56, 48);
				_uiButtonText.SetOutlineColor(new Color(0.7176471f, 0.30588236f, 13f / 255f));
				_uiButtonText.text = _message.blacksmithMessage.GetMessage(10);
				break;
			case ItemSelectButton.Deselect:
				_uiButtonImage.SetActive(true);
				_uiButtonText.gameObject.SetActive(true);
				_uiButtonImage.SetUVPixel(640, 400, 56, 48);
				_uiButtonText.SetOutlineColor(new Color(18f / 255f, 0f, 0.43137255f));
				_uiButtonText.text = _message.blacksmithMessage.GetMessage(11);
				break;
			}
		}

		/// <summary>
		/// The result depends only on _enabled; unlike GetPushedFlag, this method does not read the
		/// pointer event.
		/// </summary>
		public bool GetPushedButtonFlag(PointerEventData e)
		{
			bool result = false;
			if (_enabled)
			{
				result = true;
			}
			return result;
		}

		public bool GetPushedFlag(PointerEventData e)
		{
			bool result = false;
			if (!_enabled)
			{
				return result;
			}
			// Tests the event position in screen space through the camera that handled the press.
			if (rectTransform.RectangleContainsScreenPoint(e.position, e.pressEventCamera))
			{
				result = true;
			}
			return result;
		}

		/// <summary>
		/// Plays a sound only when the pointer is inside the row, whether or not the row is
		/// enabled. A selected row, with its overlay shown, plays the cancel sound; an unselected
		/// row plays the generic button sound.
		/// </summary>
		public void PlayPushedSound(PointerEventData e)
		{
			if (rectTransform.RectangleContainsScreenPoint(e.position, e.pressEventCamera))
			{
				if (_selectedImage.IsActive())
				{
					SoundManager.PlaySE(SoundManager.SESortNumber.UI_CANCELBUTTON);
				}
				else
				{
					SoundManager.PlaySE(SoundManager.SESortNumber.UI_GENERICBUTTON);
				}
			}
		}

		/// <summary>
		/// Keeps the overlay and the button face paired: a selected row shows the overlay with the
		/// Deselect face, and an unselected row hides it and shows the Select face.
		/// </summary>
		public void SetSelected(bool b)
		{
			_selectedImage.SetActive(b);
			if (b)
			{
				SetButton(ItemSelectButton.Deselect);
			}
			else
			{
				SetButton(ItemSelectButton.Select);
			}
		}

		public void SetRareRank(int rareRank)
		{
			// Keeps the rank within 0 to 4 before it reaches the widget, e.g. 7 becomes 4 and -1
			// becomes 0.
			rareRank = Mathf.Clamp(rareRank, 0, 4);
			_uiRareRank.SetRareRank(rareRank);
		}

		public void SetLimitBreak(int numLimitBreak, int maxLimitBreak)
		{
			_uiLimitBreak.SetLimitBreak(numLimitBreak, maxLimitBreak);
		}

		/// <summary>
		/// My and Other show the marker with two different UV rects, and None hides it; any other
		/// value leaves the marker as it was.
		/// </summary>
		public void SetEquipType(UIItemListData.EquipType equipType)
		{
			switch (equipType)
			{
			case UIItemListData.EquipType.None:
				_equipImage.SetActive(false);
				break;
			case UIItemListData.EquipType.My:
				_equipImage.SetActive(true);
				_equipImage.SetUVPixel(352, 88, 56, 56);
				break;
			case UIItemListData.EquipType.Other:
				_equipImage.SetActive(true);
				_equipImage.SetUVPixel(352, 144, 56, 56);
				break;
			}
		}

		public void SetIcon()
		{
			// The icon is visible only when LegacyUIUtil reports that it set one for this item.
			bool active = LegacyUIUtil.SetItemIcon(itemData.masterData, _iconImage);
			_iconImage.SetActive(active);
		}

		public void SetElementalIcon(ElementalType elementalType)
		{
			bool active = LegacyUIUtil.SetElementalIcon(elementalType, _elementalIconImage);
			_elementalIconImage.SetActive(active);
		}

		/// <summary>
		/// Each field is nulled after it is destroyed, so a second call skips those objects.
		/// </summary>
		public void Release()
		{
			if (_uiRareRank != null)
			{
				_uiRareRank.Release();
				_uiRareRank = null;
			}
			if (_uiLimitBreak != null)
			{
				_uiLimitBreak.Release();
				_uiLimitBreak = null;
			}
			if (_uiButtonImage != null)
			{
				_uiButtonImage.Destroy();
				_uiButtonImage = null;
			}
			if (_uiButtonText != null)
			{
				UnityEngine.Object.Destroy(_uiButtonText.gameObject);
				_uiButtonText = null;
			}
		}

		// shop: the pool slot the cost item list last filled this button in (UpdateItem).
		public int startIndex;
	}
}
