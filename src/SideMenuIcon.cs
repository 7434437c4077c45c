namespace Briletro
{
	/// <summary>
	/// The icon of a side panel button (SidePanelData.PushButtonData).
	/// </summary>
	public enum SideMenuIcon
	{
		General,
		Character,
		Skill,
		Item,
		Shop,
		Friend,
		System,
	}
}
