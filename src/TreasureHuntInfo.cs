namespace Briletro
{
	/// <summary>
	/// The treasure hunt under way on the field: the treasure map being followed, until its
	/// treasure is taken (Clear).
	/// </summary>
	public class TreasureHuntInfo
	{
		public TreasureHuntMapData mapData;

		/// <summary>
		/// The map item of the hunt if it is still in the bag, else null.
		/// </summary>
		public UniqueItemData FindTreasureHuntMapItem(UserData userData)
		{
			if (mapData == null)
			{
				return null;
			}
			return userData.inventory.bag.GetItemData(mapData.itemUniqueId);
		}

		public void Clear()
		{
			mapData = null;
		}
	}
}
