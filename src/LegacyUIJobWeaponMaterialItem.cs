/*
 * Builds and fills one 432×72 row of the job weapon material list: a background, a divider line,
 * an icon and three texts for the name, the needed count and the owned count. A row gets its
 * children in one of two ways. CreateObjects builds them from textures. Duplicate wraps a copy of
 * an already built row, finding the children by their order. SetData then writes one
 * UIJobWeaponMaterialData into those children, and it can be called again to reuse the same row
 * for other data.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Briletro
{
	/// <summary>
	/// Jobウエポン必要素材リスト。
	/// </summary>
	public class LegacyUIJobWeaponMaterialItem : LegacyUITableViewItemBase
	{
		/// <summary>
		/// Row size in pixels; Height is also the UV size of the background sample in
		/// CreateObjects.
		/// </summary>
		public const int Width = 432;
		public const int Height = 72;

		/// <summary>
		/// Holds the last data given to SetData.
		/// </summary>
		public UIJobWeaponMaterialData data; // 表示データ。
		private LegacyUIRawImage _uiBase;
		private LegacyUIRawImage _uiLine;
		private LegacyUIRawImage _uiIcon;
		private CustomText _textName;
		private CustomText _textNeedCount;
		private CustomText _textHaveCount;

		/// <summary>
		/// Rows built from scratch are anchored top-left inside the list content.
		/// </summary>
		public LegacyUIJobWeaponMaterialItem(RectTransform parent) : base(parent)
		{
			rectTransform.SetAnchor(RectTransformAnchor.TopLeft);
		}

		/// <summary>
		/// Used with Duplicate, which sets gameObject and rectTransform itself.
		/// </summary>
		public LegacyUIJobWeaponMaterialItem()
		{}

		/// <summary>
		/// GameObjectの作成。
		/// </summary>
		public void CreateObjects(LegacyUICreator uiCreator)
		{
			// The background and the divider both sample this common texture.
			Object resTex = UIResource.getResource(UIPreset.GetCommonTexture());
			// T6-1JobWeapon画面を作成 3.ベースのUIを作成
			_uiBase = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect, uiCreator);
			_uiBase.SetParent(rectTransform); // 親を設定(ローカル座標指定を有効にするため)
			_uiBase.SetImage(resTex);
			// Height is used as both UV width and height, so a 72×72 square is sampled and then
			// stretched to 432 wide.
			_uiBase.SetUVPixel(600, 512, Height, Height); // 使用するテクスチャと表示座標を設定。
			// Left and right borders of 40 keep the row ends from stretching when 72 becomes 432;
			// top and bottom are 0 because the height is not stretched.
			_uiBase.SetNinePatchBorder(40f, 0f, 40f, 0f);
			_uiBase.SetSize(432f, 72f);

			// T6-1JobWeapon画面を作成 3.ベースのUIを作成 - ラインUIを設定
			_uiLine = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect, uiCreator);
			_uiLine.SetParent(rectTransform); // 親を設定(ローカル座標指定を有効にするため)
			_uiLine.SetImage(resTex);
			_uiLine.SetUVPixel(512, 496, 24, 8); // 使用するテクスチャと表示座標を設定。
			_uiLine.SetNinePatchBorder(8f, 0f, 8f, 0f);
			_uiLine.SetSize(336f, 8f);
			_uiLine.SetPosition(32f, 0f);

			// アイコン
			_uiIcon = new LegacyUIRawImage(LegacyUIRawImage.ImageType.ClipRect, uiCreator);
			_uiIcon.SetParent(rectTransform); // 親を設定(ローカル座標指定を有効にするため)
			_uiIcon.SetAnchor(RectTransformAnchor.Center);
			_uiIcon.SetSize(56f, 56f);
			// With a center anchor, -172 puts the icon 172 left of the row center; the row's half
			// width is 216 and the icon's is 28, so the icon's left edge is 16 px inside the row.
			_uiIcon.SetPosition(-172f, 0f);

			// テキスト作成
			_textName = uiCreator.CreateClipRectText();
			_textName.transform.SetParent(rectTransform, false);
			_textName.rectTransform.SetAnchor(RectTransformAnchor.Center);
			_textName.alignment = TextAnchor.MiddleLeft;
			_textName.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			_textName.SetFontSize(22);
			Vector2 nameTextSize = new Vector2(330, 22);
			_textName.rectTransform.sizeDelta = nameTextSize;
			// anchoredPosition is the rect center, so adding half the size makes -136 the left
			// edge and 5 the bottom edge: the center is (29, 16) and the text spans 5 to 27 above
			// the middle.
			_textName.rectTransform.anchoredPosition = new Vector2(-136 + nameTextSize.x * 0.5f, 5 + nameTextSize.y * 0.5f);

			// テキスト作成
			_textNeedCount = uiCreator.CreateClipRectText();
			_textNeedCount.transform.SetParent(rectTransform, false);
			_textNeedCount.rectTransform.SetAnchor(RectTransformAnchor.Center);
			_textNeedCount.alignment = TextAnchor.MiddleRight;
			_textNeedCount.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			_textNeedCount.SetFontSize(22);
			Vector2 needCountTextSize = new Vector2(330, 22);
			_textNeedCount.rectTransform.sizeDelta = needCountTextSize;
			// Same rect as the name, but right-aligned, so the needed count sits at the right end
			// of the upper line.
			_textNeedCount.rectTransform.anchoredPosition = new Vector2(-136 + needCountTextSize.x * 0.5f, 5 + needCountTextSize.y * 0.5f);

			// テキスト作成
			_textHaveCount = uiCreator.CreateClipRectText();
			_textHaveCount.transform.SetParent(rectTransform, false);
			_textHaveCount.rectTransform.SetAnchor(RectTransformAnchor.Center);
			_textHaveCount.alignment = TextAnchor.MiddleRight;
			_textHaveCount.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			_textHaveCount.SetFontSize(22);
			Vector2 haveCountTextSize = new Vector2(330, 22);
			_textHaveCount.rectTransform.sizeDelta = haveCountTextSize;
			// The negated y gives a center of (29, -16), so the owned count occupies the lower
			// line, from -27 to -5.
			_textHaveCount.rectTransform.anchoredPosition = new Vector2(-136 + haveCountTextSize.x * 0.5f, -(5 + haveCountTextSize.y * 0.5f));

			// サイズ
			SetSize(Width, Height);
		}

		/// <summary>
		/// ゲームオブジェクト複製(高速化用)。
		/// </summary>
		public void Duplicate(RectTransform parent, GameObject res)
		{
			_parent = parent;

			// ゲームオブジェクト
			gameObject = res;
			rectTransform = res.GetComponent<RectTransform>();
			rectTransform.SetParent(parent, false);

			// Children are read strictly in creation order (base, line, icon, name, need, have);
			// any change to the order in CreateObjects must be mirrored here.
			int idx = 0;
			Transform trans = res.transform;

			_uiBase = new LegacyUIRawImage(trans.GetChild(idx++).GetComponent<RawImage>());
			_uiLine = new LegacyUIRawImage(trans.GetChild(idx++).GetComponent<RawImage>());
			// The icon keeps the ClipRect type given in CreateObjects; the base and the line are
			// wrapped with the single-argument constructor.
			_uiIcon = new LegacyUIRawImage(LegacyUIRawImage.ImageType.ClipRect, trans.GetChild(idx++).GetComponent<RawImage>());
			_textName = trans.GetChild(idx++).GetComponent<CustomText>();
			_textNeedCount = trans.GetChild(idx++).GetComponent<CustomText>();
			_textHaveCount = trans.GetChild(idx++).GetComponent<CustomText>();
		}

		/// <summary>
		/// データ設定。
		/// </summary>
		public void SetData(UIJobWeaponMaterialData inData, FieldMessageResource message)
		{
			// isLevel is checked before isZell, so the level branch wins if both are set; in every
			// branch the needed count is colored last, and equal counts pass: need 3 with 3 owned
			// stays white, while need 3 with 2 owned turns red.
			data = inData;
			bool iconSet = false;
			if (data.isLevel)
			{
				string name = "TODO:Level";
				string text = "TODO:<x0> Level";
				_textName.text = name;
				// The count is substituted into the same template for both texts, so only the
				// numbers differ.
				_textNeedCount.text = TextUtil.Replace(text, data.needNum.ToString());
				_textHaveCount.text = TextUtil.Replace(text, data.haveNum.ToString());

				Object resTex = UIResource.getResource(UIPreset.GetLocalizeTexture());
				_uiIcon.SetImage(resTex);
				iconSet = LegacyUIUtil.SetItemIcon(data.itemIconType, _uiIcon);
				iconSet = true;
			}
			else if (data.isZell)
			{
				string name = "TODO:Zell";
				string text = "TODO:<x0> Zell";
				_textName.text = name;
				_textNeedCount.text = TextUtil.Replace(text, data.needNum.ToString());
				_textHaveCount.text = TextUtil.Replace(text, data.haveNum.ToString());

				Object resTex = UIResource.getResource(UIPreset.GetCommonTexture());
				_uiIcon.SetImage(resTex);
				// A fixed 56×56 region of the common texture, matching the icon's 56×56 size.
				_uiIcon.SetUVPixel(968, 592, 56, 56);
				iconSet = true;
			}
			else
			{
				string text = "TODO:<x0> 個";
				_textName.text = data.itemData.name;
				_textNeedCount.text =TextUtil.Replace(text, data.needNum.ToString());
				_textHaveCount.text = TextUtil.Replace(text, data.haveNum.ToString());

				// 改造素材の場合は専用アイコンを表示
				if (data.itemData.materialCategory != MaterialCategory.None)
				{
					Object resTex = UIResource.getResource(UIPreset.GetCommonTexture());
					_uiIcon.SetImage(resTex);
					// アイコン
					iconSet = LegacyUIUtil.SetItemIconByMaterialCategory(data.itemData.materialCategory, _uiIcon);
				}
				else
				{
					Object resTex = UIResource.getResource(UIPreset.GetLocalizeTexture());
					_uiIcon.SetImage(resTex);
					iconSet = LegacyUIUtil.SetItemIcon(data.itemIconType, _uiIcon);
				}
			}
			// The icon is hidden whenever the chosen icon setter reports that no icon was found.
			_uiIcon.SetActive(iconSet);

			// 必要数が満たされていないなら必要数の表示を赤くする
			_textNeedCount.color = (data.needNum <= data.haveNum) ?
				UIGlobal.NORMAL_TEXT_COLOR_WHITE : (Color)new Color32((byte)255, (byte)58, (byte)58, byte.MaxValue);
		}
	}
}
