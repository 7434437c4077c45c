/*
 * Filter choices for item lists, numbered without gaps from All = 0 to Max = 59, with None = -1
 * below that range. These numbers differ from ItemCategory's: Sword is 15 here but 101 there, so
 * the two enums can't be cast into each other directly.
 */
namespace Briletro
{
	public enum ItemFilterType
	{
		None = -1,
		All = 0,
		RareRankNormal = 1,
		RareRankRare = 2,
		RareRankSuperRare = 3,
		RareRankUltraRare = 4,
		RareRankLegend = 5,
		UseItem = 6,
		Weapon = 7,
		Armor = 8,
		Alchemy = 9,
		NoneElemental = 10,
		FireElemental = 11,
		WaterElemental = 12,
		EarthElemental = 13,
		WindElemental = 14,
		Sword = 15,
		TwoHandSword = 16,
		Dagger = 17,
		Axe = 18,
		TwoHandAxe = 19,
		Mallet = 20,
		TwoHandMallet = 21,
		Spear = 22,
		TwoHandSpear = 23,
		Rod = 24,
		Bow = 25,
		BareHands = 26,
		Blade = 27,
		Top = 28,
		Bottom = 29,
		HalfHelm = 30,
		FullFace = 31,
		Helm = 32,
		Body = 33,
		Set = 34,
		FullSet = 35,
		Suits = 36,
		Shield = 37,
		HeadAccessory = 38,
		Accessory = 39,
		AlchemyBone = 40,
		AlchemyScale = 41,
		AlchemyFluid = 42,
		AlchemyCloth = 43,
		AlchemySkin = 44,
		AlchemyWood = 45,
		AlchemyPlant = 46,
		AlchemyStone = 47,
		AlchemyGem = 48,
		AlchemyAlchemy = 49,
		AlchemyOther = 50,
		BuildupMaterial = 51,
		Housing = 52,
		BuildingMaterial = 53,
		Furniture = 54,
		EquipSlotCore = 55,
		EquipSlotExpandTool = 56,
		RideItem = 57,
		TreasureHuntMap = 58,
		/// <summary>
		/// Max equals the count of real filters, 0 to 58.
		/// </summary>
		Max = 59
	}
}
