using UnityEngine;
using UnityEngine.EventSystems;

namespace Briletro
{
	/// <summary>
	/// システムメニュー形式の1行 of a list: the row's title, marked when selected (if the list
	/// selects), greyed when its data does not take presses.
	/// </summary>
	public class UISystemMenuItem : LegacyUITableViewItemBase
	{
		public const int Width = 480;
		public const int Height = 64;

		public UISystemMenuItemData itemData;

		private LegacyUIRawImage _baseImage;
		private CustomText _titleText;
		private bool _selectable;
		private bool _selected;

		public UISystemMenuItem()
		{
		}

		public UISystemMenuItem(RectTransform parent) : base(parent)
		{
			rectTransform.SetAnchor(RectTransformAnchor.TOP_LEFT);
		}

		public void CreateObjects(LegacyUICreator uiCreator)
		{
			_baseImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect, uiCreator);
			_baseImage.SetParent(rectTransform);
			_baseImage.SetAnchor(RectTransformAnchor.Center);
			_baseImage.SetSize(Width, Height);
			_titleText = uiCreator.CreateClipRectText();
			_titleText.transform.SetParent(rectTransform, false);
			_titleText.alignment = TextAnchor.MiddleLeft;
			_titleText.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			_titleText.SetFontSize(22);
			_titleText.rectTransform.sizeDelta = new Vector2(Width - 40, Height);
			SetSize(Width, Height);
		}

		//! 作った行の複製に結び直す (children: base image, title).
		public void Duplicate(RectTransform parent, GameObject res)
		{
			gameObject = res;
			rectTransform = res.GetComponent<RectTransform>();
			rectTransform.SetParent(parent, false);
			_baseImage = new LegacyUIRawImage(res.transform.GetChild(0).GetComponent<UnityEngine.UI.RawImage>());
			_titleText = res.transform.GetChild(1).GetComponent<CustomText>();
		}

		public void SetSelectable(bool selectable)
		{
			_selectable = selectable;
		}

		public void SetData(UISystemMenuItemData data)
		{
			itemData = data;
			_baseImage.SetColor(data.enable ? Color.white : UIGlobal.GRAYOUT_COLOR);
			UpdateTitle();
		}

		public void SetSelected(bool selected)
		{
			_selected = _selectable && selected;
			UpdateTitle();
		}

		private void UpdateTitle()
		{
			_titleText.text = (_selected ? "> " : "") + (itemData != null ? itemData.title : string.Empty);
		}

		//! 押されたか: the press lands on the row and its data takes presses.
		public bool GetPushedFlag(PointerEventData e)
		{
			if (itemData == null || !itemData.enable || !IsActive())
			{
				return false;
			}
			return rectTransform.RectangleContainsScreenPoint(e.position, e.pressEventCamera);
		}

		//! 押されたか, whether its data takes presses or not (the list that ignores item enable).
		public bool GetPushedFlagIgnoreEnable(PointerEventData e)
		{
			if (itemData == null || !IsActive())
			{
				return false;
			}
			return rectTransform.RectangleContainsScreenPoint(e.position, e.pressEventCamera);
		}

		public RectTransform GetTransform()
		{
			return rectTransform;
		}
	}
}
