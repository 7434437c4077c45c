namespace Briletro
{
	/// <summary>
	/// The system menu mode of the field: hosted by the system menu's side panel (UIFieldSidePanel),
	/// which leaves the mode when the menu closes or an item leads on to another mode.
	/// </summary>
	public partial class FieldMain
	{
		partial void OpenSystemMenu(ref bool opened)
		{
			fieldContext.uiField.uiSidePanel.Open();
			opened = true;
		}
	}
}
