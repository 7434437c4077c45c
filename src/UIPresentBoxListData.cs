/*
 * Holds one reward row: the ids, kind, amounts, title and message copied from a catalog entry,
 * plus a rank and a shown count that the list fills in or overwrites after construction.
 */
namespace Briletro
{
	public class UIPresentBoxListData
	{
		public long boxId;

		public LoginBonusType bonusType;

		public int itemId;
		
		public int itemStack;

        public int gold;

        public int gem;
		
		public int kariGold;
		
		public string title;
		
		public string message;
		
		public int rareRank;

		public int displayStack;

		public UIPresentBoxListData (long boxId, LoginBonusType type, LoginBonusCatalogParameter data)
		{
		    this.boxId = boxId;
		    this.bonusType = type;
			itemId = data.ItemMstId;
			itemStack = data.ItemStack;
            gold = data.Gold;
            gem = data.Gem;
			kariGold = data.KariGold;
			title = data.Title;
			message = data.Message;
		}
	}
}
