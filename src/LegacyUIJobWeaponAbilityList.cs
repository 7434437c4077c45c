/*
 * Shows the abilities already granted to a weapon as a small recycled list of one-line rows
 * holding a rank, a name and a group letter. It can highlight the row whose ability id matches a
 * chosen value. The list controller builds the scroll area, a divider line and a heading above it,
 * and four row objects, the first built and the rest cloned from it. UpdateList copies each
 * entry's name from the master passive data before loading the list. The scroll area then calls
 * UpdateItem for each shown row, which sets the row's data and reapplies the highlight stored by
 * SetHightlight, and unhighlighted rows alternate two background colours by their index in the
 * full list.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

namespace Briletro
{
	// 武器ステータス引継ぎ武器付与スキル用のアビリティアイテム
	public class LegacyUIJobWeaponEnchantedAbilityItem : LegacyUITableViewItemBase
	{
		/// <summary>
		/// Height is also the item pitch given to the scroll area.
		/// </summary>
		public const int Width = 464;
		public const int Height = 32;

		// 本今アビリティデータ
		public UIJobWeaponAbilityData data;

		// UIパーツ
		LegacyUIRawImage _uiBase;
		/// <summary>
		/// Nine-patch plate at the row's right edge behind the group letter.
		/// </summary>
		LegacyUIRawImage _uiAbilityGroupBase;
		CustomText _textRank;
		CustomText _textAbilityName;
		CustomText _textAbilityGroup;

		/// <summary>
		/// Current highlight state of this row; cleared by SetData when the row is refilled
		/// with other data.
		/// </summary>
		bool _isHightlight;

		/// <summary>
		/// Stripe colours for unhighlighted rows; the gray is also the text outline colour while
		/// highlighted.
		/// </summary>
		readonly Color BASE_COLOR_GLAY = new Color32(30, 30, 30, 255);
		readonly Color BASE_COLOR_BLACK = Color.black;
		readonly Color HIGHTLIGHT_COLOR = new Color32(208, 193, 64, 255);

		// コンストラクタ
		public LegacyUIJobWeaponEnchantedAbilityItem(RectTransform parent)
			: base(parent)
		{
			rectTransform.SetAnchor(RectTransformAnchor.TopLeft);
		}

		/// <summary>
		/// Creates no objects; used with Duplicate for rows cloned from the first one.
		/// </summary>
		public LegacyUIJobWeaponEnchantedAbilityItem()
		{
		}

		// 表示物生成
		public void CreateObjects(LegacyUICreator uiCreator)
		{
			// The group plate samples a 40x40 region of this texture as a nine-patch with 16-pixel
			// side borders, stretched to 100x32.
			Object res = UIResource.getResource(UIResource.NUM.LOGO_RES_START);	// image_ab01

			// 背景
			_uiBase = new LegacyUIRawImage(LegacyUIRawImage.ImageType.ClipRect, uiCreator);
			_uiBase.SetParent(rectTransform);
			// No image is set on the background; SetHighlight gives it a flat colour.
			_uiBase.SetSize(Width, Height);

			// アビリティグループ背景
			_uiAbilityGroupBase = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatchClipRect, uiCreator);
			_uiAbilityGroupBase.SetAnchor(RectTransformAnchor.Right);
			_uiAbilityGroupBase.SetParent(rectTransform);
			_uiAbilityGroupBase.SetImage(res);
			_uiAbilityGroupBase.SetUVPixel(128 + 16, 384-56, 40, 40);
			_uiAbilityGroupBase.SetNinePatchBorder(16, 0, 16, 0);
			_uiAbilityGroupBase.SetSize(100, Height);
			// Shifted left by half its 100 width from the right anchor, so with a centered pivot
			// it covers the rightmost 100 pixels of the row.
			_uiAbilityGroupBase.SetPosition(-(50), 0);

			// 数値
			_textRank = uiCreator.CreateClipRectText();
			_textRank.transform.SetParent(rectTransform, false);
			_textRank.rectTransform.SetAnchor(RectTransformAnchor.Left);
			_textRank.alignment = TextAnchor.MiddleLeft;
			_textRank.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			_textRank.SetFontSize(22);
			_textRank.rectTransform.sizeDelta = new Vector2(80 + 8, 22);
			// x = 88 * 0.5 = 44 puts the 88-wide box's left edge on the left anchor.
			_textRank.rectTransform.anchoredPosition = new Vector2(_textRank.rectTransform.sizeDelta.x * 0.5f, 0);		// 横ベースなのでサイズ入れて問題無し

			// 名前
			_textAbilityName = uiCreator.CreateClipRectText();
			_textAbilityName.transform.SetParent(rectTransform, false);
			_textAbilityName.rectTransform.SetAnchor(RectTransformAnchor.Left);
			_textAbilityName.alignment = TextAnchor.MiddleLeft;
			_textAbilityName.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			_textAbilityName.SetFontSize(22);
			_textAbilityName.rectTransform.sizeDelta = new Vector2(330, 22);
			// x = 120 + 165 = 285, so the 330-wide name starts 120 in from the left.
			_textAbilityName.rectTransform.anchoredPosition = new Vector2(120 + _textAbilityName.rectTransform.sizeDelta.x * 0.5f, 0);		// 横ベースなのでサイズ入れて問題無し

			// アビリティグループ
			_textAbilityGroup = uiCreator.CreateClipRectText();
			_textAbilityGroup.transform.SetParent(rectTransform, false);
			_textAbilityGroup.rectTransform.SetAnchor(RectTransformAnchor.Right);
			_textAbilityGroup.alignment = TextAnchor.MiddleCenter;
			_textAbilityGroup.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			_textAbilityGroup.SetFontSize(22);
			_textAbilityGroup.rectTransform.sizeDelta = new Vector2(330, 22);
			// Centred at -50, the middle of the 100-wide plate, so a short letter lands in the
			// plate's centre.
			_textAbilityGroup.rectTransform.anchoredPosition = new Vector2(-(50), 0);		// 横ベースなのでサイズ入れて問題無し

			// サイズ変更
			SetSize(Width, Height);
		}

		// 複製
		public void Duplicate(RectTransform parent, GameObject res)
		{
			_parent = parent;
			gameObject = res;
			rectTransform = gameObject.GetComponent<RectTransform>();
			rectTransform.SetParent(parent, false);
			int index = 0;
			Transform children = res.transform;

			// The child order read here (background, group plate, rank, name, group text) must
			// match the creation order in CreateObjects.
			_uiBase = new LegacyUIRawImage(children.GetChild(index++).GetComponent<RawImage>());
			_uiAbilityGroupBase = new LegacyUIRawImage(children.GetChild(index++).GetComponent<RawImage>());
			_textRank = children.GetChild(index++).GetComponent<CustomText>();
			_textAbilityName = children.GetChild(index++).GetComponent<CustomText>();
			_textAbilityGroup = children.GetChild(index++).GetComponent<CustomText>();
		}

		// データセット
		public void SetData(UIJobWeaponAbilityData inData, MasterDatas masterDatas, FieldMessageResource message)
		{
			// A group other than A, B or C leaves the group text from the previous data.
			data = inData;
			_textRank.text = TextUtil.Replace("TODO:★<x0>", data.learningLevel.ToString());
			_textAbilityName.text = inData.name;
			// Cleared here because the row may now hold another ability, and the stripe colour
			// depends on data.allIndex, which changes when the row is reused.
			SetHighlight(false);

			switch (data.group)
			{
				case JobWeaponAbilityGroup.A:
					_textAbilityGroup.text = "TODO:A"; break;
				case JobWeaponAbilityGroup.B:
					_textAbilityGroup.text = "TODO:B"; break;
				case JobWeaponAbilityGroup.C:
					_textAbilityGroup.text = "TODO:C"; break;
			}
		}

		public void SetHighlight(bool b)
		{
			_isHightlight = b;
			if (_isHightlight)
			{
				Color color = HIGHTLIGHT_COLOR;
				_uiBase.SetColor(color);

				_textRank.SetOutlineEnabled(true);
				_textRank.SetOutlineColor(BASE_COLOR_GLAY);
				_textAbilityName.SetOutlineEnabled(true);
				_textAbilityName.SetOutlineColor(BASE_COLOR_GLAY);
			}
			else
			{
				// Striped by position in the full data list, not by visible slot: allIndex 4 is
				// gray, 5 is black. This reads data, so SetData must have run first.
				Color color = (data.allIndex % 2 == 0) ? BASE_COLOR_GLAY : BASE_COLOR_BLACK;
				_uiBase.SetColor(color);

				_textRank.SetOutlineEnabled(false);
				_textAbilityName.SetOutlineEnabled(false);
			}
		}
	}

	public class LegacyUIJobWeaponAbilityList : LegacyUITableViewListener
	{
		public const int Width = 464;
		public const int Height = 96;

		/// <summary>
		/// A 96-high viewport over 32-high rows shows three rows; CreateMenuItem(4) builds four row
		/// objects.
		/// </summary>
		const int ScrollAreaWidth = 464;
		const int ScrollAreaHeight = 96;

		JobWeaponMenuContext _context;
		LegacyUICreator _uiCreator;

		// 付与済アビリティ
		LegacyUIListBase<UIJobWeaponAbilityData, LegacyUIJobWeaponEnchantedAbilityItem> _scrollArea;
		LegacyUIRawImage _uiAbilityListLine;
		CustomText _textAbilityList;

		// ハイライト中のアビリティID
		int? _highlightId;

		// コンストラクタ
		public LegacyUIJobWeaponAbilityList(RectTransform parent, JobWeaponMenuContext inContext, LegacyUICreator uiCreator)
		{
			_context = inContext;
			_uiCreator = uiCreator;

			// スクロールエリア
			_scrollArea = new LegacyUIListBase<UIJobWeaponAbilityData,LegacyUIJobWeaponEnchantedAbilityItem>(parent, "AbilityList");
			_scrollArea.CreateScrollAreaObject(ScrollAreaWidth, LegacyUIJobWeaponEnchantedAbilityItem.Height, ScrollAreaWidth, ScrollAreaHeight, this, uiCreator);
			_scrollArea.updateItemCallBack = UpdateItem;
			_scrollArea.SetReuse(true);
			_scrollArea.SetAnchor(RectTransformAnchor.Center);
			_scrollArea.SetPosition(0, -107);

			// The line and heading are parented to the scroll area's transform and placed above
			// the rows at y 59 and 79.
			RectTransform tempParent = _scrollArea.GetTransform();
			// ライン
			Object res = UIResource.getResource(UIPreset.GetCommonTexture());	// badge8
			_uiAbilityListLine = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatch, uiCreator);
			_uiAbilityListLine.SetParent(tempParent);
			_uiAbilityListLine.SetImage(res);
			_uiAbilityListLine.SetUVPixel(512, 512 - 16, 24, 8);
			_uiAbilityListLine.SetNinePatchBorder(8, 0, 8, 0);
			_uiAbilityListLine.SetSize(Width - 16, 8);
			_uiAbilityListLine.SetAnchor(RectTransformAnchor.Center);
			_uiAbilityListLine.SetPosition(0, 59);

			// 付与済アビリティ
			_textAbilityList = uiCreator.CreateText();
			_textAbilityList.transform.SetParent(tempParent, false);
			_textAbilityList.rectTransform.SetAnchor(RectTransformAnchor.Center);
			_textAbilityList.alignment = TextAnchor.MiddleCenter;
			_textAbilityList.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			_textAbilityList.SetFontSize(22);
			_textAbilityList.text = "TODO:付与済アビリティ";
			_textAbilityList.SetPosition(0, 79);

			// メニューアイテム生成
			CreateMenuItem(4);
		}

		// 破棄
		public void Destroy()
		{
			// The line and heading are removed before the scroll area they are parented to; each
			// field is nulled so a repeated call skips it.
			if (_uiAbilityListLine != null)
			{
				_uiAbilityListLine.Destroy();
				_uiAbilityListLine = null;
			}
			if (_textAbilityList != null)
			{
				Object.DestroyImmediate(_textAbilityList.gameObject);
				_textAbilityList = null;
			}
			if (_scrollArea != null)
			{
				_scrollArea.Destroy();
				_scrollArea = null;
			}
		}

		// 更新
		public void Update()
		{
			_scrollArea.Update();
		}

		// キラキラUI再生
		public void UpdateLoopAnimation(float t)
		{
			_scrollArea.UpdateLoopAnimation(t);
		}

		// 有効無効設定
		public void SetActive(bool b)
		{
			_scrollArea.SetActive(b);
		}

		// コントロール有効フラグ
		public void SetEnableControl(bool b)
		{
			_scrollArea.SetEnableControl(b);
		}

		// ハイライト設置
		public void SetHightlight(int categoryId)
		{
			// Only rows holding data are touched, and each is switched on or off, so the previous
			// highlight is cleared; rows refreshed later pick it up through _highlightId in
			// UpdateItem.
			_highlightId = categoryId;
			int num = _scrollArea.GetItemCount();
			for (int i = 0; i < num; ++i)
			{
				LegacyUIJobWeaponEnchantedAbilityItem item = _scrollArea.GetItem(i);
				if (item.data != null)
				{
					if (item.data.id == categoryId)
					{
						item.SetHighlight(true);
					}
					else
					{
						item.SetHighlight(false);
					}
				}
			}
		}

		// メニューアイテム生成
		void CreateMenuItem(int num)
		{
			_scrollArea.CreateMenuItems(num);
			RectTransform itemParent = _scrollArea.GetContentRectTransform();
			LegacyUIJobWeaponEnchantedAbilityItem original = null;
			for (int i = 0; i < num; ++i)
			{
				LegacyUIJobWeaponEnchantedAbilityItem item;
				// The first row is kept in original so later rows clone its GameObject; Duplicate
				// binds each clone's children.
				if (i == 0)
				{
					item = original = new LegacyUIJobWeaponEnchantedAbilityItem(itemParent);
					item.CreateObjects(_uiCreator);
				}
				else
				{
					GameObject obj = Object.Instantiate(original.gameObject);
					item = new LegacyUIJobWeaponEnchantedAbilityItem();
					item.Duplicate(itemParent, obj);
				}
				_scrollArea.AddScrollItem(item);
			}
		}

		// データ一覧更新
		public void UpdateList(List<UIJobWeaponAbilityData> data)
		{
			// ClearData runs first, so a null or empty list leaves no data and InitList runs on
			// the cleared list.
			_scrollArea.ClearData();

			if (data != null && data.Count != 0)
			{
				for (int i = 0, num = data.Count; i < num; i++)
				{
					UIJobWeaponAbilityData d = data[i];
					// Writes the master name into each entry, changing the caller's objects in
					// place before they are passed to SetData.
					JobWeaponPassiveData pData = _context.masterDatas.masterJobWeaponPassiveData.GetById(d.id);
					d.name = pData.name;
				}
				_scrollArea.SetData(data);
			}

			InitList();
		}

		// 一覧初期化
		void InitList()
		{
			_scrollArea.InitList();
			_scrollArea.ShowEmptyText("TODO:付与済アビリティがありません", _uiCreator);
		}

		public void OnPointerDown(PointerEventData e, int viewIndex) {}
		public void OnPointerUp(PointerEventData e, int viewIndex){}

		// 表示物更新
		public void UpdateItem(int showIndex, int allIndex)
		{
			LegacyUIJobWeaponEnchantedAbilityItem item = _scrollArea.GetItem(showIndex);
			UIJobWeaponAbilityData data = _scrollArea.GetData(allIndex);
			item.SetData(data, _context.masterDatas, _context.messageResource);
			// SetData always clears the highlight, so it is reapplied here when the row's id
			// equals the stored id.
			if (_highlightId.HasValue && data.id == _highlightId.Value)
			{
				item.SetHighlight(true);
			}
		}
	}
}
