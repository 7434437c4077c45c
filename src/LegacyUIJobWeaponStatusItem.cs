/*
 * Displays one status row: a title plate with a name on the left and a value plate with a number
 * beside it. CreateObjects builds the four children from the shared texture, and Duplicate rewires
 * a clone of such a row by child index. SetData writes the name and value into the two labels.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Briletro
{
	public class LegacyUIJobWeaponStatusItem : LegacyUITableViewItemBase
	{
		public const int Width = 240;
		public const int Height = 30;

		public UIJobWeaponStatusData data;
		
		private LegacyUIRawImage _baseImage;

		private LegacyUIRawImage _baseTitleImage;

		private CustomText _titleText;

		private CustomText _baseValueText;

		/// <summary>
		/// Used for clones, which get their objects and parent from Duplicate.
		/// </summary>
		public LegacyUIJobWeaponStatusItem()
		{
		}

		public LegacyUIJobWeaponStatusItem(RectTransform parent) : base(parent)
		{
			//左上寄せ
			rectTransform.SetAnchor(RectTransformAnchor.TopLeft);
		}
		
		public void CreateObjects(LegacyUICreator uiCreator)
		{
			UnityEngine.Object commonTexture = UIResource.getResource(UIPreset.GetCommonTexture());
			
			//=============================================================
			//まずは背景
			//=============================================================
			_baseImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect, uiCreator);
			_baseImage.SetParent(rectTransform);
			_baseImage.SetAnchor(RectTransformAnchor.Center);
			//
			_baseImage.SetImage(commonTexture);
			_baseImage.SetUVPixel(832, 328, 16, 24);
			_baseImage.SetNinePatchBorder(0f, 0f, 8f, 0f);
			//
			_baseImage.SetSize(200f, 40f);
			// The value plate spans x -80 to 120 around the row center; the title plate added next
			// spans -107 to -17 and, being a later sibling, draws over its left end.
			_baseImage.SetPosition(20f, 0f);
			
			//=============================================================
			//まずは背景
			//=============================================================
			_baseTitleImage = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect, uiCreator);
			_baseTitleImage.SetParent(rectTransform);
			_baseTitleImage.SetAnchor(RectTransformAnchor.Center);
			//
			_baseTitleImage.SetImage(commonTexture);
			_baseTitleImage.SetUVPixel(800, 328, 24, 24);
			_baseTitleImage.SetNinePatchBorder(8f, 0f, 8f, 0f);
			//
			_baseTitleImage.SetSize(90f, 40f);
			_baseTitleImage.SetPosition(-62f, 0f);
			
			//=============================================================
			//テキスト
			//=============================================================
			_titleText = uiCreator.CreateClipRectText();
			_titleText.rectTransform.SetAnchor(RectTransformAnchor.Center);
			_titleText.alignment = TextAnchor.MiddleCenter;
			_titleText.transform.SetParent(rectTransform, false);
			_titleText.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			_titleText.SetFontSize(22);

			var nameSize = new Vector2(66f, 22f);
			_titleText.rectTransform.sizeDelta = nameSize;
			// Centered on the title plate at x -62.
			_titleText.rectTransform.anchoredPosition = new Vector2(-62f, 0f);
		
			_baseValueText = uiCreator.CreateClipRectText();
			_baseValueText.rectTransform.SetAnchor(RectTransformAnchor.Center);
			_baseValueText.alignment = TextAnchor.MiddleCenter;
			_baseValueText.transform.SetParent(rectTransform, false);
			_baseValueText.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			_baseValueText.SetFontSize(22);

			var memoSize = new Vector2(66f, 22f);
			_baseValueText.rectTransform.sizeDelta = memoSize;
			// The value label sits at x 12, inside the value plate.
			_baseValueText.rectTransform.anchoredPosition = new Vector2(12f, 0f);

			// This class doesn't override SetSize, so the 240 x 30 row size leaves the 200 x 40
			// and 90 x 40 plates as set above.
			SetSize(Width, Height);
		}

		//コピーコンストラクタ
		public void Duplicate(RectTransform parent, GameObject res)
		{
			// res must be a clone of a row built by CreateObjects, because the fields are read
			// from children 0 to 3 in the order they were created there.
			_parent = parent;

			gameObject = res;
			rectTransform = res.GetComponent<RectTransform>();
			rectTransform.SetParent(parent, false);

			int index = 0;
			var resTransform = res.transform;
			//=============================================================
			//まずは背景
			//=============================================================
			_baseImage = new LegacyUIRawImage(resTransform.GetChild(index++).GetComponent<RawImage>());
			_baseTitleImage = new LegacyUIRawImage(resTransform.GetChild(index++).GetComponent<RawImage>());
			//=============================================================
			//テキスト
			//=============================================================
			_titleText = resTransform.GetChild(index++).GetComponent<CustomText>();
			_baseValueText = resTransform.GetChild(index++).GetComponent<CustomText>();
		}
		
		public void SetData(UIJobWeaponStatusData inData)
		{
			data = inData;

			_titleText.text = data.name;
			// The value is shown as plain decimal text, for example 120 as "120".
			_baseValueText.text = data.baseValue.ToString();
		}
	}
}
