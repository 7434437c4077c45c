/*
 * Plain record of one prize, which BoxGachaLineupData.GetByUniqueId finds by uniqueId.
 */
namespace Briletro
{
	/// <summary>
	/// ボックスガチャの景品1件
	/// </summary>
	public class BoxGachaItemData
	{
		public int uniqueId;
		public int itemId;
		public int itemLevel;
		public int itemNum;
		public int zell;
	}
}
