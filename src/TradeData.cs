namespace Briletro
{
	public class TradeData
	{

		/// <summary>
		/// 所持アイテム情報
		/// </summary>
		public UniqueItemData[] items;

		/// <summary>
		/// 所持ゴールド
		/// </summary>
		public int gold;

		/// <summary>
		/// 仮ゴールド
		/// </summary>
		public int kariGold;

		/// <summary>
		/// 所持ジェム
		/// </summary>
		public int gem;

		/// <summary>
		/// カジノメダル
		/// </summary>
		public int casinoMedal;

		/// <summary>
		/// 基礎経験値
		/// </summary>
		public int baseExp;

		/// <summary>
		/// 出品上限数
		/// </summary>
		public int marketExhibitQuota;

		/// <summary>
		/// 所持上限
		/// </summary>
		public int bagQuota;

		/// <summary>
		/// 合成上限数
		/// </summary>
		public int composeQuota;

		/// <summary>
		/// 絆上限数
		/// </summary>
		public int bondQuota;

		/// <summary>
		/// 合成レシピ
		/// </summary>
		public int[] recipeIds;

		/// <summary>
		/// スキルIDのリスト
		/// </summary>
		public int[] skillIds;

		public int likePoint;

		/// <summary>
		/// アイテム倉庫上限
		/// </summary>
		public int itemStorageQuota;

		public TradeData()
		{
		}

		/// <summary>
		/// パケットデータから変換
		/// </summary>
		/// <param name="packet">パケットデータ</param>
		public void FromPacket(
			TradePacketParameter packet
		)
		{
			ItemDataPacketParameter[] array = packet.itemDatas;
			// Items are rebuilt from scratch on every packet, so earlier UniqueItemData objects,
			// with their cached master data, are dropped.
			this.items = new UniqueItemData[array.Length];
			for (int num = 0; num < array.Length; num++)
			{
				UniqueItemData uniqueItemData = new UniqueItemData();
				uniqueItemData.FromPacket(array[num]);
				this.items[num] = uniqueItemData;
			}
			gold = packet.gold;
			kariGold = packet.kariGold;
			gem = packet.gem;
			casinoMedal = packet.casinoMedal;
			baseExp = packet.baseExp;
			// The packet's bazarQuota fills marketExhibitQuota; the names differ on each side.
			marketExhibitQuota = packet.bazarQuota;
			bagQuota = packet.bagQuota;
			composeQuota = packet.composeQuota;
			bondQuota = packet.bondQuota;
			// recipeIds and skillIds keep the packet's arrays rather than copies.
			recipeIds = packet.recipeIds;
			skillIds = packet.skillIds;
			likePoint = packet.likePoint;
			itemStorageQuota = packet.itemStorageQuota;
		}
	}
}
