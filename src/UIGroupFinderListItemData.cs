namespace Briletro
{
	/// <summary>
	/// One line of a group finder content list (GroupFinderContext): the content it offers.
	/// </summary>
	public class UIGroupFinderListItemData
	{
		public GroupFinderData groupFinderData;
	}
}
