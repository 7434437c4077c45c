namespace Briletro
{
	/// <summary>
	/// The item menu's message table (FieldMessageResource.itemMenuMessage, Resources/message/item_menu.txt):
	/// its named message ids.
	/// </summary>
	public class ItemMenuMessageResource
	{
		public enum strIndex
		{
			//! 一覧が空のときの文言.
			NONE = 1,
		}
	}
}
