using System.Collections.Generic;
using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// The room editor's menu: in Walk mode the walk-through buttons (to editing, leaving the
	/// house), in Edit mode the editing ones (to walking, the piece to place, saving) and the
	/// room's floor, which takes the cell the player taps; its buttons, the block list, the button
	/// showing the chosen piece, and the popup it has open (null when none). Without
	/// CreateObjects it has no view, and its buttons are pushed by code only.
	/// </summary>
	public class LegacyUIHousingMenu
	{
		public enum HousingMode
		{
			Walk,
			Edit,
		}

		public HousingMode menuType = HousingMode.Edit;
		public LegacyUIHousingMenuButtons buttons = new LegacyUIHousingMenuButtons();
		public LegacyUIHousingBlockListMenu blockListMenu = new LegacyUIHousingBlockListMenu();
		public LegacyUIHousingCurrentBlockButton currentBlockButton = new LegacyUIHousingCurrentBlockButton();
		public UIPopupWindow popupWindow;

		LegacyUIObjectBase _root;
		CustomText _roomName;
		LegacyUIRawImageButton[] _menuButtons;
		HousingEditFloorPanel _floor;
		LegacyUIObjectBase _listRoot;
		List<LegacyUIRawImageButton> _listItems = new List<LegacyUIRawImageButton>();
		LegacyUIRawImageButton _listCancel;
		LegacyUICreator _uiCreator;
		bool _listShown;

		public void SetMenuType(HousingMode mode)
		{
			menuType = mode;
		}

		/// <summary>
		/// Builds the menu's view on canvas: the room's name at the top, the buttons at the bottom
		/// right, the floor in the middle.
		/// </summary>
		public void CreateObjects(UICanvas canvas, LegacyUICreator uiCreator)
		{
			_uiCreator = uiCreator;
			_root = new LegacyUIObjectBase(canvas.canvasTransform, "HousingMenu");
			_root.SetAnchor(RectTransformAnchor.Center);
			Transform root = _root.gameObject.transform;

			_roomName = uiCreator.CreateText();
			_roomName.gameObject.name = "RoomName";
			_roomName.transform.SetParent(root, false);
			_roomName.rectTransform.anchoredPosition = new Vector2(0f, 300f);
			_roomName.rectTransform.sizeDelta = new Vector2(600f, 40f);

			GameObject floor = new GameObject("Floor");
			RectTransform floorTransform = floor.AddComponent<RectTransform>();
			floorTransform.SetParent(root, false);
			floorTransform.sizeDelta = new Vector2(480f, 480f);
			floor.AddComponent<UnityEngine.UI.RawImage>();
			_floor = floor.AddComponent<HousingEditFloorPanel>();

			_menuButtons = new LegacyUIRawImageButton[(int)LegacyUIHousingMenuButtons.MenuButton.Max];
			for (int i = 0; i < _menuButtons.Length; i++)
			{
				LegacyUIRawImageButton button = new LegacyUIRawImageButton(uiCreator);
				button.gameObject.name = ((LegacyUIHousingMenuButtons.MenuButton)i).ToString() + "Button";
				button.SetParent(root);
				button.SetSizeAndColliderSize(160f, 64f);
				button.SetPosition(360f, -120f - 80f * i);
				_menuButtons[i] = button;
			}

			_listRoot = new LegacyUIObjectBase(root, "BlockList");
			_listRoot.SetActive(false);
			_listCancel = new LegacyUIRawImageButton(uiCreator);
			_listCancel.gameObject.name = "BlockListCancel";
			_listCancel.SetParent(_listRoot.gameObject.transform);
			_listCancel.SetSizeAndColliderSize(160f, 64f);
			_listCancel.SetPosition(0f, -240f);
			_listCancel.SetText("キャンセル");
		}

		public void SetRoomName(string name)
		{
			if (_roomName != null)
			{
				_roomName.text = name;
			}
		}

		/// <summary>
		/// The floor cell the player tapped since the last call, in a room of roomGridPos cells
		/// (on the floor: y 0); false if none.
		/// </summary>
		public bool TakeTappedGrid(HousingGridPosition roomGridPos, out HousingGridPosition pos)
		{
			pos = null;
			Vector2 rate;
			if (_floor == null || menuType != HousingMode.Edit || !_floor.TakeTap(out rate))
			{
				return false;
			}
			pos = HousingEditFloorPanel.RateToGrid(rate, roomGridPos);
			return true;
		}

		/// <summary>
		/// Reads the presses of the view's buttons into buttons and the block list, and shows what
		/// the mode and the list have.
		/// </summary>
		public void Update()
		{
			if (_root == null)
			{
				return;
			}
			bool edit = menuType == HousingMode.Edit;
			for (int i = 0; i < _menuButtons.Length; i++)
			{
				LegacyUIRawImageButton button = _menuButtons[i];
				if (button.IsActive() && button.GetPushedFlag())
				{
					buttons.Push((LegacyUIHousingMenuButtons.MenuButton)i);
				}
			}
			_menuButtons[(int)LegacyUIHousingMenuButtons.MenuButton.ChangeMode].SetText(edit ? "ウォーク" : "エディット");
			_menuButtons[(int)LegacyUIHousingMenuButtons.MenuButton.Exit].SetText(edit ? "保存" : "退室");
			_menuButtons[(int)LegacyUIHousingMenuButtons.MenuButton.SelectBlock].SetActive(edit && !blockListMenu.isOpen);
			HousingBlockListData current = currentBlockButton.blockData;
			_menuButtons[(int)LegacyUIHousingMenuButtons.MenuButton.SelectBlock].SetText(current != null ? BlockName(current) + " x" + current.blockItemData.stack : BlockName(null));
			_floor.gameObject.SetActive(edit && !blockListMenu.isOpen);

			UpdateBlockList();
		}

		void UpdateBlockList()
		{
			if (blockListMenu.isOpen != _listShown)
			{
				_listShown = blockListMenu.isOpen;
				_listRoot.SetActive(_listShown);
				foreach (LegacyUIRawImageButton item in _listItems)
				{
					item.Destroy();
				}
				_listItems.Clear();
				if (_listShown)
				{
					List<HousingBlockListData> list = blockListMenu.GetTabList();
					for (int i = 0; i < list.Count; i++)
					{
						LegacyUIRawImageButton item = new LegacyUIRawImageButton(_uiCreator);
						item.gameObject.name = "BlockListItem" + i;
						item.SetParent(_listRoot.gameObject.transform);
						item.SetSizeAndColliderSize(320f, 64f);
						item.SetPosition(0f, 200f - 72f * i);
						item.SetText(BlockName(list[i]) + " x" + list[i].blockItemData.stack);
						_listItems.Add(item);
					}
				}
			}
			if (!_listShown)
			{
				return;
			}
			List<HousingBlockListData> shown = blockListMenu.GetTabList();
			for (int i = 0; i < _listItems.Count && i < shown.Count; i++)
			{
				if (_listItems[i].GetPushedFlag())
				{
					blockListMenu.Select(shown[i]);
					blockListMenu.Decide();
				}
			}
			if (_listCancel.GetPushedFlag())
			{
				blockListMenu.Cancel();
			}
		}

		static string BlockName(HousingBlockListData data)
		{
			return data != null ? "ブロック " + data.blockItemData.itemId : "ブロック";
		}

		public void Destroy()
		{
			if (popupWindow != null)
			{
				popupWindow.setDestroyImmediately();
				popupWindow = null;
			}
			if (_root != null)
			{
				_root.Destroy();
				_root = null;
			}
		}
	}
}
