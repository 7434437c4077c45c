namespace Briletro
{
	public class UIJobWeaponMaterialData{
		/// <summary>
		/// When isLevel is false, a zell amount is shown.
		/// </summary>
		public bool isLevel;///< 表示タイプ (true:レベル, false:ゼル)
		public bool isZell;///< ゼル表示
		public ItemData itemData;
		public int needNum;///< 必要個数
		public int haveNum;///< 所持個数
		public ItemIconType itemIconType = ItemIconType.None;///< アイテムアイコンの種別
	}
}
