namespace Briletro
{
	/// <summary>
	/// アイテムメニュー. So far only its result kinds, which ItemMenuResult carries back to the
	/// caller: nothing done, an item used, or an item that could not be used (noUseItem).
	/// </summary>
	public class ItemMenuMain
	{
		public enum MenuResult
		{
			None,
			UseItem,
			NoUseItem,
		}
	}
}
