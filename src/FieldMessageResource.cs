/*
 * Builds one Message per table name as soon as an instance is created, so each instance makes its
 * own 28 tables, and callers read them straight from the public fields.
 */
namespace Briletro
{
	/// <summary>
	/// フィールドの画面が使う文言の表をまとめて持つ. 表はそれぞれ Resources/message/ の同じ名前のファイル.
	/// </summary>
	public class FieldMessageResource
	{
		/// <summary>
		/// These initializers run in the order written each time the class is constructed. The
		/// string passed in is all that tells one table from another. The fields are not readonly,
		/// so a caller may replace any table after construction.
		/// </summary>
		public Message commonMessage = new Message("common");
		public Message fieldMessage = new Message("field");
		public Message statusMenuMessage = new Message("status_menu");
		public Message shopMessage = new Message("shop");
		public Message rideMessage = new Message("ride");
		public Message blacksmithMessage = new Message("blacksmith");
		public Message systemMenuMessage = new Message("system_menu");
		public Message boxGachaMenuMessage = new Message("box_gacha_menu");
		public Message skillMenuMessage = new Message("skill_menu");
		public Message bondInviteMenuMessage = new Message("bond_invite_menu");
		public Message housingNpcuiMessage = new Message("housing_npcui");
		public Message friendListMenuMessage = new Message("friend_list_menu");
		public Message lotteryShopMenuMessage = new Message("lottery_shop_menu");
		public Message treasureHuntMessage = new Message("treasure_hunt");
		public Message noticeBoardMessage = new Message("notice_board");
		public Message vrMenuMessage = new Message("vr_menu");
		public Message warehouseMenuMessage = new Message("warehouse_menu");
		public Message presentBoxMenuMessage = new Message("present_box_menu");
		public Message questMenuMessage = new Message("quest_menu");
		public Message itemMenuMessage = new Message("item_menu");
		public Message equipSlotMenuMessage = new Message("equip_slot_menu");
		public Message itemSynthesisMenuMessage = new Message("item_synthesis_menu");
		public Message dresserMenuMessage = new Message("dresser_menu");
		public Message placeNameMessage = new Message("place_name");
		public Message marketMenuMessage = new Message("market_menu");
		public Message jobChangeMenuMessage = new Message("job_change_menu");
		public Message fishingDictionaryMessage = new Message("fishing_dictionary");
		public Message displayNameMessage = new Message("display_name");
	}
}
