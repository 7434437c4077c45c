namespace Briletro
{
	/// <summary>
	/// 装備部位: the slot index of EquipData.itemUniqueIds; None for an item that is not equipped.
	/// </summary>
	public enum EquipsIndex
	{
		None = -1,
		MainWeapon = 0,
		SubWeapon,
		Head,
		Top,
		Bottom,
		Accessory1,
		Accessory2,
		Accessory3,
	}
}
