/*
 * Integer message numbers 1 to 11 for the fishing screen, chat announcements, catch results and
 * the bait shortage alert; each constant only identifies a text and holds none itself.
 */
using System;

namespace Briletro
{
	public static class FishingMsgNo
	{
		public const Int32 FISHING_TITLE      = 1;
		public const Int32 FISHING_BAIT       = 2;
		public const Int32 FISHING_CHAT_GOLD  = 3;
		public const Int32 FISHING_CHAT_SILVER = 4;
		public const Int32 FISHED_CHARACTER   = 5;
		public const Int32 FISH_CHARACTER     = 6;
		public const Int32 FISH_MISS          = 7;
		public const Int32 FISH_ALERT_LACK_BAIT = 8;
		public const Int32 FISHING_RESULT     = 9;
		public const Int32 FISHING_RARITY     = 10;
		public const Int32 FISHING_SIZE     = 11;
	} // class FishingMsgNo
} // namespace Briletro
