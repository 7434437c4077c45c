/*
 * Item-menu message numbers as const ints, grouped into numeric bands by the part of the menu
 * their names refer to. Because they are const, each value is copied into calling code at compile
 * time, so changing one means rebuilding every caller.
 */
namespace Briletro
{
	public static class ItemMenuMsgNo
	{
		/// <summary>
		/// Band 1–9 holds the root title and side-menu entries; the _2 variants take 8 and 9, after
		/// the housing entry at 7.
		/// </summary>
		public const int ITEM_MENU_MSG_ROOT_TITLE = 1;

		public const int ITEM_MENU_MSG_SIDE_MENU_USE_ITEM = 2;

		public const int ITEM_MENU_MSG_SIDE_MENU_VALUABLE_ITEM = 3;

		public const int ITEM_MENU_MSG_SIDE_MENU_EQUIP = 4;

		public const int ITEM_MENU_MSG_SIDE_MENU_MAX_HEAL = 5;

		public const int ITEM_MENU_MSG_SIDE_MENU_STATUS_MENU = 6;

		public const int ITEM_MENU_MSG_SIDE_MENU_HOUSING_ITEM = 7;

		public const int ITEM_MENU_MSG_SIDE_MENU_USE_ITEM_2 = 8;

		public const int ITEM_MENU_MSG_SIDE_MENU_VALUABLE_ITEM_2 = 9;

		/// <summary>
		/// Band 104–117 holds popup titles and messages, with titles and messages mixed together
		/// rather than kept apart.
		/// </summary>
		public const int ITEM_MENU_MSG_POPUP_TITLE_ITEM_USE = 104;

		public const int ITEM_MENU_MSG_POPUP_MSG_BAG_EXPAND = 105;

		public const int ITEM_MENU_MSG_POPUP_TITLE_PRE_ITEM_USE = 106;

		public const int ITEM_MENU_MSG_POPUP_MSG_PRE_ITEM_USE = 107;

		public const int ITEM_MENU_MSG_POPUP_MSG_ITEM_BOX_SUCCESS = 108;

		public const int ITEM_MENU_MSG_POPUP_MSG_PRE_RENAME_ITEM_USE = 109;

		public const int ITEM_MENU_MSG_POPUP_MSG_UNUSEABLE = 110;

		public const int ITEM_MENU_MSG_POPUP_TITLE_WAREHOUSE_DEPOSIT = 111;

		public const int ITEM_MENU_MSG_POPUP_MSG_WAREHOUSE_DEPOSIT = 112;

		public const int ITEM_MENU_MSG_POPUP_MSG_UNLOCKED = 113;

		public const int ITEM_MENU_MSG_POPUP_MSG_PRE_ITEM_NO_USE = 114;

		public const int ITEM_MENU_MSG_POPUP_TITLE_PRE_ITEM_NO_USE = 115;

		public const int ITEM_MENU_MSG_POPUP_TITLE_WAREHOUSE_DEPOSIT_BUNDLE = 116;

		public const int ITEM_MENU_MSG_POPUP_MSG_WAREHOUSE_DEPOSIT_BUNDLE = 117;

		/// <summary>
		/// Band 1001–1009 holds menu titles, and its _2 variants sit at 1008 and 1009 as in the
		/// side-menu band.
		/// </summary>
		public const int ITEM_MENU_MSG_MENU_TITLE_USE_ITEM = 1001;

		public const int ITEM_MENU_MSG_MENU_VALUABLE_ITEM = 1002;

		public const int ITEM_MENU_MSG_MENU_EQUIP_ITEM = 1003;

		public const int ITEM_MENU_MSG_MENU_DYEING_ITEM = 1004;

		public const int ITEM_MENU_MSG_MENU_TRADEIN = 1005;

		public const int ITEM_MENU_MSG_MENU_EXHIBIT = 1006;

		public const int ITEM_MENU_MSG_MENU_HOUSING_ITEM = 1007;

		public const int ITEM_MENU_MSG_MENU_TITLE_USE_ITEM_2 = 1008;

		public const int ITEM_MENU_MSG_MENU_VALUABLE_ITEM_2 = 1009;

		/// <summary>
		/// Band 1101–1107 holds counts, the close label, the empty-list text and the bundle deposit
		/// entry.
		/// </summary>
		public const int ITEM_MENU_MSG_MENU_BAG_COUNT = 1101;

		public const int ITEM_MENU_MSG_MENU_CLOSE = 1102;

		public const int ITEM_MENU_MSG_MENU_EMPTY_LIST = 1103;

		public const int ITEM_MENU_MSG_MENU_TICKET_COUNT = 1104;

		public const int ITEM_MENU_MSG_MENU_WAREHOUSE_COUNT = 1105;

		public const int ITEM_MENU_MSG_MENU_WAREHOUSE_COUNT_2 = 1106;

		public const int ITEM_MENU_MSG_MENU_WAREHOUSE_DEPOSIT_BUNDLE = 1107;

		/// <summary>
		/// Button labels: a single stack entry at 2001, then the action buttons at 2101–2110.
		/// </summary>
		public const int ITEM_MENU_MSG_BUTTON_ITEM_STACK = 2001;

		public const int ITEM_MENU_MSG_BUTTON_USE = 2101;

		public const int ITEM_MENU_MSG_BUTTON_SELECT = 2102;

		public const int ITEM_MENU_MSG_BUTTON_REMOVE = 2103;

		public const int ITEM_MENU_MSG_BUTTON_EQUIP_ATTACH = 2104;

		public const int ITEM_MENU_MSG_BUTTON_EQUIP_DETACH = 2105;

		public const int ITEM_MENU_MSG_BUTTON_TRADEIN = 2106;

		public const int ITEM_MENU_MSG_BUTTON_DETAIL = 2107;

		public const int ITEM_MENU_MSG_BUTTON_CHANGE = 2108;

		public const int ITEM_MENU_MSG_BUTTON_TO_WAREHOUSE = 2109;

		public const int ITEM_MENU_MSG_BUTTON_LOCKED = 2110;

		/// <summary>
		/// The only entry in the 3000 band.
		/// </summary>
		public const int ITEM_MENU_MSG_TOPMOST_INFO_EXPLORING = 3001;
	}
}
