namespace Briletro
{
	/// <summary>
	/// The system menu's side panel of the field UI (with the system menu, which needs the housing
	/// manager to build).
	/// </summary>
	public partial class UIField
	{
		public UIFieldSidePanel uiSidePanel;

		partial void CreateSidePanel()
		{
			uiSidePanel = new UIFieldSidePanel(UICanvasManager.getInstance().getCanvas(UICanvasManager.CanvasType.SYSTEM_MENU), _message, _field, _uiCreator);
			addOptionalUIAndInstantiate(uiSidePanel);
		}
	}
}
