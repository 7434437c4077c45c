namespace Briletro
{
	/// <summary>
	/// One row of the ride materials list (UIRideMaterialList / UIRideMaterialItem).
	/// </summary>
	public class UIRideMaterialData{
		public bool isZell;///< ゼル表示
		public ItemData itemData;
		public int needNum;///< 必要個数
		public int haveNum;///< 所持個数
		public ItemIconType itemIconType = ItemIconType.None;///< アイテムアイコンの種別
	}
}
