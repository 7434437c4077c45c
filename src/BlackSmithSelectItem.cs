namespace Briletro
{
	/// <summary>
	/// 鍛冶屋で素材に選んだアイテム: the item and how many of its stack are chosen.
	/// </summary>
	public class BlackSmithSelectItem
	{
		public UniqueItemData itemData;
		public int stack;
	}
}
