/*
 * Pairs an ItemMenuMain menu result with a UniqueItemData field named noUseItem.
 */
namespace Briletro
{
	public struct ItemMenuResult
	{
		public ItemMenuMain.MenuResult menuResult;
		public UniqueItemData noUseItem;
	}
}
