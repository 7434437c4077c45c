using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// Legacy系の画面が共通に使う部品の作り方と動き.
	/// </summary>
	public static class LegacyUIUtil
	{
		//! 点滅の明るさ(t: 0から1で一回り. 1から0へ下がって1へ戻る).
		public static float BlinkAnim(float t)
		{
			return (Mathf.Cos(t * Mathf.PI * 2f) + 1f) * 0.5f;
		}

		//! 窓の下地(半透明の黒, 四隅を伸ばさない).
		public static LegacyUIRawImage CreateBaseImage(LegacyUIRawImage.ImageType type, Object image, LegacyUICreator uiCreator)
		{
			LegacyUIRawImage baseImage = new LegacyUIRawImage(type, uiCreator);
			baseImage.SetImage(image);
			baseImage.SetUVPixel(0, 0, 56, 56);
			baseImage.SetNinePatchBorder(27f, 27f, 27f, 27f);
			baseImage.SetColor(UIGlobal.IMAGE_COLOR_BLACK);
			baseImage.SetAlphaColor(0.75f);
			return baseImage;
		}

		//! 普通のボタン(暗い下地に白い文字).
		public static LegacyUIRawImageButton CreateGeneralButton(Object image, LegacyUICreator uiCreator)
		{
			LegacyUIRawImageButton button = new LegacyUIRawImageButton(LegacyUIRawImage.ImageType.NinePatch, uiCreator);
			button.baseImage.SetImage(image);
			button.baseImage.SetUVPixel(0, 0, 56, 56);
			button.baseImage.SetNinePatchBorder(27f, 27f, 27f, 27f);
			button.baseImage.SetColor(UIPreset.GetButtonNormalColor());
			button.SetTextColor(UIPreset.GetNormalTextColor());
			return button;
		}

		//! 影の付いた白い文字.
		public static CustomText CreateImproveText(LegacyUICreator uiCreator)
		{
			return CreateImproveText(uiCreator, false);
		}

		public static CustomText CreateImproveText(LegacyUICreator uiCreator, bool clipRect)
		{
			CustomText text = clipRect ? uiCreator.CreateClipRectText() : uiCreator.CreateText();
			text.color = UIPreset.GetNormalTextColor();
			text.SetShadowColor(UIGlobal.SHADOW_COLOR);
			text.SetShadowOffset(UIGlobal.SHADOW_OFFSET);
			return text;
		}

		//! アイテムのアイコンの種別. The icon types known are only ItemIconType.None, so every
		//! item has no icon of its own.
		public static ItemIconType GetItemIcon(ItemData itemData, MasterDatas masterDatas)
		{
			return ItemIconType.None;
		}

		//! 種別のアイコンを画像に出す. false = 出せる絵が無い (呼び出し側は画像を隠す); no type has an atlas place yet.
		public static bool SetItemIcon(ItemIconType iconType, LegacyUIRawImage image)
		{
			return false;
		}

		//! 素材の分類のアイコンを画像に出す. false = 出せる絵が無い.
		public static bool SetItemIconByMaterialCategory(MaterialCategory category, LegacyUIRawImage image)
		{
			return false;
		}

		// shop: the build item button's icon calls.
		//! アイテムのアイコンを画像に出す (by its icon type). false = 出せる絵が無い.
		public static bool SetItemIcon(ItemData itemData, LegacyUIRawImage image)
		{
			return SetItemIcon(GetItemIcon(itemData, GlobalData.masterDatas), image);
		}

		//! 属性のアイコンを画像に出す. false = 出せる絵が無い (無属性, or no element has an atlas place yet).
		public static bool SetElementalIcon(ElementalType elementalType, LegacyUIRawImage image)
		{
			return false;
		}
	}
}
