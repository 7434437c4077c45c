/*
 * Shows the upgrade requirements of one job weapon in a scrolling list and records whether the
 * level and Zell requirements are met. The constructor builds the scroll area, a divider and a
 * title, then creates three pooled rows. UpdateList rebuilds the data from master data and user
 * data and sets _isEnableBuild. InitList redraws the list. The scroll area calls UpdateItem to
 * pour data entries into pooled rows as they are shown. GetIsEnableBuild reflects the most recent
 * UpdateList.
 */
using UnityEngine;
using UnityEngine.EventSystems;

namespace Briletro
{
	/// <summary>
	/// Jobウエポン必要素材リスト。
	/// </summary>
	public class LegacyUIJobWeaponMaterialList : LegacyUITableViewListener
	{
		public const int Width = 432;
		public const int Height = 108;
		private const int ScrollAreaWidth = 432;
		/// <summary>
		/// The viewport is 108 high, one and a half 72-pixel rows.
		/// </summary>
		private const int ScrollAreaHeight = 108;
		/// <summary>
		/// Number of pooled row objects; data entries beyond this are shown by reusing rows.
		/// </summary>
		private const int ItemNum = 3;

		private JobWeaponMenuContext _context;
		private LegacyUICreator _uiCreator;
		private LegacyUIListBase<UIJobWeaponMaterialData, LegacyUIJobWeaponMaterialItem> _scrollArea;
		private LegacyUIRawImage _uiMaterialListLine;
		private CustomText _textMaterialList;
		/// <summary>
		/// False after every UpdateList unless the weapon's level is not 5 and both the buildup
		/// check and the Zell check pass.
		/// </summary>
		private bool _isEnableBuild;

		/// <summary>
		/// コンストラクタ。
		/// </summary>
		public LegacyUIJobWeaponMaterialList(RectTransform parent, JobWeaponMenuContext context, LegacyUICreator uiCreator)
		{
			_context = context;
			_uiCreator = uiCreator;

			// ScrollArea初期化
			_scrollArea = new LegacyUIListBase<UIJobWeaponMaterialData, LegacyUIJobWeaponMaterialItem>(parent, "MaterialList");
			// Item size 432×72 and a 432×108 area; this object is passed as the listener for
			// pointer callbacks.
			_scrollArea.CreateScrollAreaObject(
				ScrollAreaWidth, LegacyUIJobWeaponMaterialItem.Height, ScrollAreaWidth, ScrollAreaHeight,
				this, _uiCreator
			);
			// Rows receive their data only through this callback, so it is set before any
			// InitList.
			_scrollArea.updateItemCallBack = UpdateItem;
			_scrollArea.SetReuse(true);
			_scrollArea.SetPosition(0f, -107f);
			// The divider and the title are parented to the scroll area, so they move with it.
			RectTransform trans = _scrollArea.GetTransform();

			// T6-1JobWeapon画面を作成 3.ベースのUIを作成
			Object resTex = UIResource.getResource(UIPreset.GetCommonTexture());
			_uiMaterialListLine = new LegacyUIRawImage(LegacyUIRawImage.ImageType.NinePatch, _uiCreator);
			_uiMaterialListLine.SetParent(trans); // 親を設定(ローカル座標指定を有効にするため)
			_uiMaterialListLine.SetImage(resTex);
			_uiMaterialListLine.SetUVPixel(512, 496, 24, 8); // 使用するテクスチャと表示座標を設定。
			_uiMaterialListLine.SetNinePatchBorder(8f, 0f, 8f, 0f);
			_uiMaterialListLine.SetSize(448f, 8f);
			_uiMaterialListLine.SetAnchor(RectTransformAnchor.Center);
			// The area's half height is 54, so a line centered at 65 sits just above the viewport,
			// with the title at 85 above it.
			_uiMaterialListLine.SetPosition(0f, 65f);

			//タイトル文字
			_textMaterialList = _uiCreator.CreateText();
			_textMaterialList.transform.SetParent(trans, false);
			_textMaterialList.rectTransform.SetAnchor(RectTransformAnchor.Center);
			_textMaterialList.alignment = TextAnchor.MiddleCenter;
			_textMaterialList.color = UIGlobal.NORMAL_TEXT_COLOR_WHITE;
			_textMaterialList.SetFontSize(22);
			_textMaterialList.text = "TODO:進化条件";
			_textMaterialList.SetPosition(0.0f, 85.0f);

			// Rows are created after the scroll area because their parent is its content
			// transform.
			CreateMenuItems(ItemNum);
		}

		/// <summary>
		/// 破棄。
		/// </summary>
		public void Destroy()
		{
			// Every part is null-checked and then nulled, so calling Destroy twice is harmless.
			if (_uiMaterialListLine != null)
			{
				_uiMaterialListLine.Destroy();
				_uiMaterialListLine = null;
			}

			if (_textMaterialList != null)
			{
				Object.DestroyImmediate(_textMaterialList.gameObject);
				_textMaterialList = null;
			}

			if (_scrollArea != null)
			{
				_scrollArea.Destroy();
				_scrollArea = null;
			}
		}

		/// <summary>
		/// 更新。
		/// </summary>
		public void Update()
		{
			// This method and the other forwarding methods use _scrollArea without a check, so
			// none of them may be called after Destroy.
			_scrollArea.Update();
		}

		/// <summary>
		/// ループアニメーション。
		/// </summary>
		public void UpdateLoopAnimation(float t)
		{
			_scrollArea.UpdateLoopAnimation(t);
		}

		/// <summary>
		/// 表示・非表示。
		/// </summary>
		public void SetActive(bool b)
		{
			_scrollArea.SetActive(b);
		}

		/// <summary>
		/// 操作の有効・無効を設定。
		/// </summary>
		public void SetEnableControl(bool b)
		{
			_scrollArea.SetEnableControl(b);
		}

		public bool GetIsEnableBuild()
		{
			return _isEnableBuild;
		}

		/// <summary>
		/// テーブルビューで要素にあるメニューを作成。
		/// </summary>
		private void CreateMenuItems(int num)
		{
			// The scroll area registers its row slots before rows are added to them.
			_scrollArea.CreateMenuItems(num);

			// 表示する要素を作成
			RectTransform contentRectTransform = _scrollArea.GetContentRectTransform();
			LegacyUIJobWeaponMaterialItem tmp = null;
			for (int i = 0; i < num; ++i)
			{
				LegacyUIJobWeaponMaterialItem item;
				// Only the first row is built from textures; the later rows are cloned from its
				// GameObject and rewired by Duplicate. With num 0 no rows are made.
				if (i == 0) // 最初は通常に作成
				{
					item = tmp = new LegacyUIJobWeaponMaterialItem(contentRectTransform);
					item.CreateObjects(_uiCreator);
				}
				else // 2回目以降は複製
				{
					GameObject newObj = Object.Instantiate(tmp.gameObject) as GameObject;
					item = new LegacyUIJobWeaponMaterialItem();
					item.Duplicate(contentRectTransform, newObj);
				}
				_scrollArea.AddScrollItem(item);
			}
		}

		/// <summary>
		/// データ更新。
		/// </summary>
		public void UpdateList(UIJobWeaponItemData inData)
		{
			// Clearing first keeps entries and a true flag from a previous weapon from carrying
			// over.
			_scrollArea.ClearData();
			_isEnableBuild = false;

			JobWeaponItemData jobWeaponMasterData = _context.masterDatas.masterJobWeaponItemData.GetById(inData.masterData.id);
			// 進化不可能でないか。
			if (jobWeaponMasterData.level != 5)
			{
				_isEnableBuild = true;

				UIJobWeaponMaterialData levelData = new UIJobWeaponMaterialData();
				levelData.isLevel = true;
				levelData.isZell = false;
				levelData.itemIconType = LegacyUIUtil.GetItemIcon(inData.masterData, _context.masterDatas);
				// Example: buildup 80 against needBuildup 100 adds the row but sets the flag to
				// false.
				levelData.haveNum = inData.uniqueData.buildup;
				levelData.needNum = jobWeaponMasterData.needBuildup;

				// 必要な貢献度が足りているか
				if (levelData.haveNum < levelData.needNum)
				{
					_isEnableBuild = false;
				}
				_scrollArea.AddData(levelData);

				// 進化に必要なZellがあるならZellを表示
				if (0 < jobWeaponMasterData.costZell)
				{
					UIJobWeaponMaterialData data = new UIJobWeaponMaterialData();
					data.isLevel = false;
					data.isZell = true;
					data.itemIconType = LegacyUIUtil.GetItemIcon(inData.masterData, _context.masterDatas);
					data.haveNum = _context.userData.inventory.gold.money;
					data.needNum = jobWeaponMasterData.costZell;

					// Zellが足りているか
					if (data.haveNum < data.needNum)
					{
						_isEnableBuild = false;
					}
					_scrollArea.AddData(data);
				}

				// 必要素材１を追加
				if (jobWeaponMasterData.costItemId1 != 0)
				{
					UIJobWeaponMaterialData data = new UIJobWeaponMaterialData();
					data.isLevel = false;
					data.isZell = false;
					data.itemData = _context.masterDatas.masterItemData.GetById(jobWeaponMasterData.costItemId1);
					data.itemIconType = LegacyUIUtil.GetItemIcon(data.itemData, _context.masterDatas);
					data.haveNum = _context.userData.inventory.bag.CheckExistCountByMstId(jobWeaponMasterData.costItemId1);
					data.needNum = jobWeaponMasterData.costItemNum1;
					_scrollArea.AddData(data);
				}

				// 必要素材２を追加
				if (jobWeaponMasterData.costItemId2 != 0)
				{
					UIJobWeaponMaterialData data = new UIJobWeaponMaterialData();
					data.isLevel = false;
					data.isZell = false;
					data.itemData = _context.masterDatas.masterItemData.GetById(jobWeaponMasterData.costItemId2);
					data.itemIconType = LegacyUIUtil.GetItemIcon(data.itemData, _context.masterDatas);
					data.haveNum = _context.userData.inventory.bag.CheckExistCountByMstId(jobWeaponMasterData.costItemId2);
					data.needNum = jobWeaponMasterData.costItemNum2;
					_scrollArea.AddData(data);
				}

				// 必要素材３を追加
				if (jobWeaponMasterData.costItemId3 != 0)
				{
					UIJobWeaponMaterialData data = new UIJobWeaponMaterialData();
					data.isLevel = false;
					data.isZell = false;
					data.itemData = _context.masterDatas.masterItemData.GetById(jobWeaponMasterData.costItemId3);
					data.itemIconType = LegacyUIUtil.GetItemIcon(data.itemData, _context.masterDatas);
					data.haveNum = _context.userData.inventory.bag.CheckExistCountByMstId(jobWeaponMasterData.costItemId3);
					data.needNum = jobWeaponMasterData.costItemNum3;
					_scrollArea.AddData(data);
				}

			}

			// Runs in both branches, so the list is redrawn even when nothing was added.
			InitList();
		}

		/// <summary>
		/// リストの初期化。
		/// </summary>
		private void InitList()
		{
			_scrollArea.InitList();

			// 無し表示
			_scrollArea.ShowEmptyText("TODO:進化条件無し", _uiCreator);
		}

		/// <summary>
		/// アイテム更新コールバック。
		/// </summary>
		public void UpdateItem(int showIndex, int allIndex)
		{
			// showIndex selects the pooled row and allIndex selects the data entry.
			LegacyUIJobWeaponMaterialItem item = _scrollArea.GetItem(showIndex);
			UIJobWeaponMaterialData data = _scrollArea.GetData(allIndex);
			item.SetData(data, _context.messageResource);
		}

		/// <summary>
		/// 押した事をコール。
		/// </summary>
		public void OnPointerDown(PointerEventData e, int viewIndex)
		{
		}

		/// <summary>
		/// クリック情報をコール。
		/// </summary>
		public void OnPointerUp(PointerEventData e, int viewIndex)
		{
		}
	}
}
