namespace Briletro
{
	/// <summary>
	/// The room editor's menu: in Walk mode the walk-through buttons, in Edit mode the editing
	/// ones; its buttons, the block list, the button showing the chosen piece, and the popup it
	/// has open (null when none).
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

		public void SetMenuType(HousingMode mode)
		{
			menuType = mode;
		}
	}
}
