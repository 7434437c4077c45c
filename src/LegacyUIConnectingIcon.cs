/*
 * Builds a hidden 64-unit icon cut from the common texture and anchored to the parent's
 * bottom-right corner. Show and Hide only switch it on and off.
 */
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 通信中の印. ShowからHideまで表示する.
	/// </summary>
	public class LegacyUIConnectingIcon
	{
		private LegacyUIRawImage iconImage;

		public LegacyUIConnectingIcon(Transform parent)
		{
			iconImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.Normal);
			iconImage.GetRectTransform().gameObject.name = "ConnectingIcon";
			iconImage.SetParent(parent);
			iconImage.SetAnchor(RectTransformAnchor.BottomRight);
			iconImage.SetImage(UIResource.getResource(UIPreset.GetCommonTexture()));
			iconImage.SetUVPixel(440, 904, 64, 64);
			iconImage.SetSize(64f, 64f);
			// This moves the icon left and up from the bottom-right anchor.
			iconImage.SetPosition(-64f, 64f);
			iconImage.SetActive(false);
		}

		public void Show()
		{
			iconImage.SetActive(true);
		}

		public void Hide()
		{
			iconImage.SetActive(false);
		}
	}
}
