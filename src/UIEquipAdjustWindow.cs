using UnityEngine;

namespace Briletro
{
	/// <summary>
	/// 装飾品の位置調整: the standard positions an accessory in the selected part can be worn at
	///; the chosen one is kept on the item and saved to the server.
	/// </summary>
	public class UIEquipAdjustWindow : StatusMenuPanel
	{
		private StatusMenuContext _menuContext;
		private EquipsIndex _equipIndex;

		public UIEquipAdjustWindow(Transform parent, StatusMenuContext menuContext, LegacyUICreator uiCreator)
			: base(parent, "EquipAdjustWindow", menuContext.message.statusMenuMessage.GetMessage(14), 540f, 540f, uiCreator)
		{
			_menuContext = menuContext;
		}

		public void Open(EquipsIndex equipIndex)
		{
			_equipIndex = equipIndex;
			Clear();
			for (int i = 0; i < System.Enum.GetValues(typeof(AccessoryStandardPositionType)).Length; i++)
			{
				AddButton("AdjustPosition" + i, ((AccessoryStandardPositionType)i).ToString());
			}
			StartOpenAnimation();
		}

		public void Update()
		{
			int pushed = GetPushedButtonIndex();
			if (pushed < 0)
			{
				return;
			}
			UniqueItemData item = _menuContext.currentCharacterStatus.equipData.GetItemUniqueData(_equipIndex, _menuContext.userData.inventory.bag);
			if (item != null)
			{
				item.accessoryStandardPosition = (AccessoryStandardPositionType)pushed;
				item.SetCustomize();
				_menuContext.fieldContext.sendBuffer.SendCustomize(item);
			}
			StartCloseAnimation();
		}
	}
}
