using System.Collections.Generic;
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 所持アイテム一覧 for a menu's pick (the status menu's dyeing items): one button per item of
	/// the list type (ItemListItem0...), a close button (ItemListClose). With selection on, a first
	/// tap selects a row (pointerUpSelectedCallBack), a tap on the selected row uses it
	/// (pointerUpCallBack), and a tap on another row moves the selection
	/// (pointerUpDeselectionCallBack on the old one).
	/// </summary>
	public class LegacyUIItemList : StatusMenuPanel
	{
		public enum ListType
		{
			DyeingItem,
		}

		public delegate void OnPointerUpCallBack(UIItemListData itemData, LegacyUIItemButton.PushedButtonType pushedButtonType);
		public delegate void OnPointerUpSelectedCallBack(UIItemListData itemData);
		public delegate void OnPointerUpDeselectionCallBack(UIItemListData itemData, bool selected);

		public OnPointerUpCallBack pointerUpCallBack;
		public OnPointerUpSelectedCallBack pointerUpSelectedCallBack;
		public OnPointerUpDeselectionCallBack pointerUpDeselectionCallBack;

		private FieldMessageResource _message;
		private MasterDatas _masterDatas;
		private Inventory _inventory;
		private bool _selectable;
		private bool _backButtonActive;
		private bool _pushedClose;
		private List<UIItemListData> _items = new List<UIItemListData>();
		private UIItemListData _selected;

		public LegacyUIItemList(UICanvas uiCanvas, FieldMessageResource message, MasterDatas masterDatas, SaveData saveData, Inventory inventory, MapManager mapManager, LegacyUICreator uiCreator)
			: base(uiCanvas.canvasTransform, "ItemList", message.itemMenuMessage.GetMessage(1), 540f, 540f, uiCreator)
		{
			_message = message;
			_masterDatas = masterDatas;
			_inventory = inventory;
		}

		public void SetAnchor(RectTransformAnchor anchor)
		{
			_animObject.SetAnchor(anchor);
		}

		public void SetAnimationType(LegacyUIAnimationObjectNew.AnimationType type)
		{
			_animObject.SetAnimationType(type);
		}

		public void SetSelectable(bool selectable)
		{
			_selectable = selectable;
		}

		public void SetBackButtonActive(bool active)
		{
			_backButtonActive = active;
		}

		public bool GetPushedFlagCloseButton()
		{
			return _pushedClose;
		}

		/// <summary>
		/// 一覧の作り直し: the bag's items of the list type.
		/// </summary>
		public void UpdateItemList(ListType type, GameConfigData gameConfigData)
		{
			_items = CreateItemList(type, _inventory.bag, _masterDatas);
			_selected = null;
			Rebuild();
		}

		/// <summary>
		/// 染色アイテム: the consumables whose first effect names a colour palette.
		/// </summary>
		public static List<UIItemListData> CreateItemList(ListType type, ItemBag bag, MasterDatas masterDatas)
		{
			List<UIItemListData> result = new List<UIItemListData>();
			for (int i = 0; i < bag.itemNum; i++)
			{
				UniqueItemData uniqueData = bag.GetItemDataByIndex(i);
				ItemData itemData = uniqueData.GetItemData(masterDatas);
				if (itemData == null || itemData.itemCategory != ItemCategory.Cosume || itemData.itemEffects.Length == 0)
				{
					continue;
				}
				if (masterDatas.masterColorPaletteData.GetById(itemData.itemEffects[0].value1) == null)
				{
					continue;
				}
				result.Add(new UIItemListData(i, uniqueData, itemData));
			}
			return result;
		}

		private void Rebuild()
		{
			Clear();
			if (_backButtonActive)
			{
				AddButton("ItemListClose", _message.statusMenuMessage.GetMessage(11));
			}
			for (int i = 0; i < _items.Count; i++)
			{
				UIItemListData item = _items[i];
				AddButton("ItemListItem" + i, (item == _selected ? "> " : "") + item.masterData.name + " x" + item.itemStack);
			}
			if (_items.Count == 0)
			{
				AddLine(_message.statusMenuMessage.GetMessage(12));
			}
		}

		public void Update()
		{
			_pushedClose = false;
			int pushed = GetPushedButtonIndex();
			if (pushed < 0)
			{
				return;
			}
			if (_backButtonActive)
			{
				if (pushed == 0)
				{
					_pushedClose = true;
					return;
				}
				pushed--;
			}
			UIItemListData item = _items[pushed];
			if (!_selectable || item == _selected)
			{
				if (pointerUpCallBack != null)
				{
					pointerUpCallBack(item, LegacyUIItemButton.PushedButtonType.Button);
				}
				return;
			}
			if (_selected != null && pointerUpDeselectionCallBack != null)
			{
				pointerUpDeselectionCallBack(_selected, false);
			}
			_selected = item;
			Rebuild();
			if (pointerUpSelectedCallBack != null)
			{
				pointerUpSelectedCallBack(item);
			}
		}

		// ---- shop: the quest reward shop's list (ShopMain) ----

		public delegate void OnPointerUpIndexCallBack(int index);

		//! 押された交換の quest_reward.
		public OnPointerUpIndexCallBack pointerUpIndexCallBack;
		//! 一覧に並ぶ交換 (masterShop の, そのショップの行).
		public List<ShopData> shopDataList = new List<ShopData>();
		private bool _filterButtonActive = true;
		private bool _sortButtonActive = true;
		private ItemSortType _sortType;
		private int[] _filterList = new int[0];

		public void SetFilterButtonActive(bool active)
		{
			_filterButtonActive = active;
		}

		public void SetSortButtonActive(bool active)
		{
			_sortButtonActive = active;
		}

		public void SetSortType(ItemSortType sortType)
		{
			_sortType = sortType;
		}

		public void SetFilterList(int[] filterList)
		{
			_filterList = filterList;
		}

		/// <summary>
		/// ショップの一覧の作り直し: one button per exchange of the shop that is not done (ShopItem0...),
		/// the required item beside its name; the done ones are listed below, without a button. A
		/// button's press hands its quest_reward to pointerUpIndexCallBack. The list opens when first made.
		/// </summary>
		public void UpdateShop(int shopId, List<int> doneRewardList)
		{
			shopDataList.Clear();
			foreach (ShopData data in _masterDatas.masterShop.records)
			{
				if (data.shopId == shopId)
				{
					shopDataList.Add(data);
				}
			}
			Clear();
			_items.Clear();
			_selected = null;
			pointerUpCallBack = OnPointerUpShopItem;
			for (int i = 0; i < shopDataList.Count; i++)
			{
				ShopData data = shopDataList[i];
				if (doneRewardList.Contains(data.quest_reward))
				{
					continue;
				}
				string text = data.name;
				ItemData required = data.required_item_id != 0 ? _masterDatas.masterItemData.GetById(data.required_item_id) : null;
				if (required != null)
				{
					text += "  (" + required.name + " x" + data.required_item_count + ")";
				}
				AddButton("ShopItem" + _items.Count, text);
				_items.Add(new UIItemListData(i, new UniqueItemData { itemId = data.required_item_id, stack = data.required_item_count }, required));
			}
			for (int i = 0; i < shopDataList.Count; i++)
			{
				if (doneRewardList.Contains(shopDataList[i].quest_reward))
				{
					AddLine(shopDataList[i].name + "  -");
				}
			}
			// The list shows once it is first made.
			if (!IsActive())
			{
				StartOpenAnimation();
			}
		}

		private void OnPointerUpShopItem(UIItemListData itemData, LegacyUIItemButton.PushedButtonType pushedButtonType)
		{
			if (pointerUpIndexCallBack != null)
			{
				pointerUpIndexCallBack(shopDataList[itemData.allIndex].quest_reward);
			}
		}
	}
}
