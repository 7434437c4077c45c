namespace Briletro
{
	/// <summary>
	/// ボックスガチャ1箱の景品一覧
	/// </summary>
	public class BoxGachaLineupData : IdData
	{
		public BoxGachaItemData[] items;

		/// <summary>
		/// 景品を固有IDで探す; null when there is none.
		/// </summary>
		public BoxGachaItemData GetByUniqueId(int uniqueId)
		{
			for (int i = 0; i < this.items.Length; i++)
			{
				if (this.items[i].uniqueId == uniqueId)
				{
					return this.items[i];
				}
			}
			return null;
		}
	}
}
