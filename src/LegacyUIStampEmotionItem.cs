using UnityEngine;
using UnityEngine.EventSystems;

namespace Briletro
{
	/// <summary>
	/// One square slot of the stamp/emotion strip: the icon of the stamp or emotion it shows, loaded
	/// through the strip's resource manager. The table view reuses slots, so SetData replaces the icon.
	/// </summary>
	public class LegacyUIStampEmotionItem : LegacyUITableViewItemBase
	{
		//! Side of the slot (the strip is as tall as one slot).
		public const int Size = 140;
		//! Side of the icon inside the slot.
		private const int IconSize = 100;

		public int id;
		public UILogWindowController.ChangingChatStatus status;

		private LegacyUIRawImage _iconImage;
		private IResource _loadingResource;

		public LegacyUIStampEmotionItem(UICanvas uiCanvas, RectTransform parent) : base(parent)
		{
			rectTransform.SetAnchor(RectTransformAnchor.LeftCenter);
			SetSize(Size, Size);

			_iconImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.ClipRect);
			_iconImage.SetParent(rectTransform);
			_iconImage.SetAnchor(RectTransformAnchor.Center);
			_iconImage.SetSize(IconSize, IconSize);
		}

		//! Shows the stamp or emotion of this id; its icon file loads under ui/.
		public void SetData(int id, UILogWindowController.ChangingChatStatus status, string fileName, UIResourceManager uiResourceManager)
		{
			this.id = id;
			this.status = status;
			_iconImage.SetImage((Texture)null);
			_loadingResource = uiResourceManager.startLoading("ui/" + fileName);
			SetIconImage();
		}

		//! Polls the pending icon load.
		public void Update()
		{
			if (_loadingResource != null)
			{
				SetIconImage();
			}
		}

		private void SetIconImage()
		{
			if (_loadingResource.IsReady())
			{
				_iconImage.SetImage(_loadingResource.GetResource());
				_loadingResource = null;
			}
		}

		//! Hit test against the icon, with the camera of the original press.
		public bool GetPushedButtonFlag(PointerEventData e)
		{
			return RectTransformUtility.RectangleContainsScreenPoint(_iconImage.GetRectTransform(), e.position, e.pressEventCamera);
		}

		public void ExpandIcon(float scaleX, float scaleY)
		{
			_iconImage.SetScale(scaleX, scaleY);
		}

		//! Darkens the icon while it is pressed.
		public void IsPressingIconColor(bool pressing)
		{
			_iconImage.SetColor(pressing ? UIGlobal.GRAYOUT_COLOR : Color.white);
		}
	}
}
