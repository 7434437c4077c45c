/*
 * Fixed item IDs as const ints, which are copied into every caller at compile time.
 */
namespace Briletro
{
	public static class ItemConstant
	{
		public const int ITEM_QUEST_TICKET = 1012;

		public const int ITEM_HOUSING_COIN = 7520;

		public const int ITEM_CASINO_MEDAL = 7558;

		public const int ITEM_BARE_HANDS = 21001;
	}
}
