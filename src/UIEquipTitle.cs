/*
 * Builds a title block on a canvas: a base panel holding the equipment name, a divider line that
 * starts hidden, and four rarity icons in a row. SetUniqueItemData resolves the master item to
 * fill in the name and rarity. SetPosition moves the panel and line together, and SetDestroy
 * destroys the images.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Briletro
{
	public class UIEquipTitle
	{
		private const int RareRankMax = 4;

		private const int MaxLimitBreak = 4;

		private RectTransform _rectTransform;

		private LegacyUIRawImage _uiBase;

		private LegacyUIRawImage _lineImage;

		private CustomText _uiEquipName;

		private LegacyUIRawImage[] _rareRankImages = new LegacyUIRawImage[4];

		public UIEquipTitle(UICanvas uiCanvas)
		{
			UnityEngine.Object resource = UIResource.getResource(UIResource.NUM.LOGO_RES_START);
			_rectTransform = uiCanvas.canvasTransform;
			_uiBase = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect);
			_uiBase.SetParent(_rectTransform);
			_uiBase.SetAnchor(RectTransformAnchor.CenterRight);
			_uiBase.SetSize(480f, 70f);
			_lineImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect);
			_lineImage.SetParent(_rectTransform);
			_lineImage.SetAnchor(RectTransformAnchor.CenterRight);
			_lineImage.SetImage(resource);
			_lineImage.SetUVPixel(512, 496, 24, 8);
			_lineImage.SetNinePatchBorder(8f, 0f, 8f, 0f);
			_lineImage.SetSize(448f, 8f);
			_lineImage.SetActive(false);
			_uiEquipName = GlobalData.CreateClipRectText();
			_uiEquipName.alignment = TextAnchor.UpperLeft;
			_uiEquipName.transform.SetParent(_uiBase.GetRectTransform(), false);
			_uiEquipName.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			_uiEquipName.SetFontSize(22);
			Vector2 sizeDelta = new Vector2(286f, 66f);
			_uiEquipName.rectTransform.sizeDelta = sizeDelta;
			_uiEquipName.rectTransform.anchoredPosition = new Vector2(-22f, -22f);
			UnityEngine.Object resource2 = UIResource.getResource(UIResource.NUM.LOGO_RES_START);
			// The icons step 16 pixels from the right-centre anchor, at x = -520, -504, -488 and
			// -472 with y = -150; they do not follow SetPosition.
			for (int i = 0; i < _rareRankImages.Length; i++)
			{
				LegacyUIRawImage legacyUIRawImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.ClipRect);
				_rareRankImages[i] = legacyUIRawImage;
				legacyUIRawImage.SetParent(_rectTransform);
				legacyUIRawImage.SetAnchor(RectTransformAnchor.CenterRight);
				legacyUIRawImage.SetImage(resource2);
				legacyUIRawImage.SetUVPixel(927, 136, 24, 24);
				legacyUIRawImage.SetSize(24f, 24f);
				legacyUIRawImage.SetPosition(-520 + i * 16, -150f);
			}
			// Starts with every rarity icon hidden.
			SetRarity(0);
		}

		public void SetPosition(int x, int y)
		{
			_uiBase.SetPosition(x, y);
			// The line sits 20 pixels below the panel; the name moves with the panel because it is
			// parented to it.
			_lineImage.SetPosition(x, y - 20);
		}

		public void SetName(string text)
		{
			_uiEquipName.text = text;
		}

		public void SetUniqueItemData(UniqueItemData uItemData)
		{
			ItemData itemData = uItemData.GetItemData(GlobalData.masterDatas);
			SetName(itemData.name);
			SetRarity(itemData.rareRank);
		}

		/// <summary>
		/// Shows the first icons up to the rarity, e.g. 2 shows icons 0 and 1; 0 or less hides all
		/// of them, and 4 or more shows all of them.
		/// </summary>
		public void SetRarity(int rarity)
		{
			for (int i = 0; i < _rareRankImages.Length; i++)
			{
				if (i < rarity)
				{
					_rareRankImages[i].SetActive(true);
				}
				else
				{
					_rareRankImages[i].SetActive(false);
				}
			}
		}

		/// <summary>
		/// Every call also sets the panel's alpha to zero, whatever the value of isActive.
		/// </summary>
		public void SetActive(bool isActive)
		{
			_uiBase.SetActive(isActive);
			_uiBase.SetAlphaColor(0f);
			_lineImage.SetActive(isActive);
		}

		/// <summary>
		/// The null checks let a repeated call skip whatever was already destroyed.
		/// </summary>
		public void SetDestroy()
		{
			if (_uiBase != null)
			{
				_uiBase.Destroy();
				_uiBase = null;
			}
			if (_lineImage != null)
			{
				_lineImage.Destroy();
				_lineImage = null;
			}
			if (_rareRankImages == null)
			{
				return;
			}
			for (int i = 0; i < _rareRankImages.Length; i++)
			{
				if (_rareRankImages[i] != null)
				{
					_rareRankImages[i].Destroy();
				}
				_rareRankImages[i] = null;
			}
		}
	}
}
