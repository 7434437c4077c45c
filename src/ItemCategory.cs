/*
 * Item categories numbered in sparse bands: 10 and 21–31 for the specialty and Alchemy entries,
 * 101–114 for weapons, 200–250 for worn gear and the shield, 300–302, 401–403 for the
 * housing-named entries, 501–502 for equip-slot items and 601 for ride items. Casting an unlisted
 * int gives a value with no name.
 */
namespace Briletro
{
	public enum ItemCategory
	{
		None = 0,
		Specialty = 10,
		Alchemy01Bone = 21,
		Alchemy02Scale = 22,
		Alchemy03Fluid = 23,
		Alchemy04Cloth = 24,
		Alchemy05Skin = 25,
		Alchemy06Wood = 26,
		Alchemy07Plant = 27,
		Alchemy08Stone = 28,
		Alchemy09Gem = 29,
		Alchemy10Alchemy = 30,
		Alchemy11Other = 31,
		Sword = 101,
		TwoHandSword = 102,
		Dagger = 103,
		Axe = 104,
		TwoHandAxe = 105,
		Mallet = 106,
		TwoHandMallet = 107,
		Spear = 108,
		TwoHandSpear = 109,
		Rod = 110,
		Bow = 111,
		BareHands = 112,
		Blade = 113,
		DualWeapon = 114,
		Top = 200,
		Bottom = 201,
		HalfHelm = 202,
		FullFace = 203,
		Helm = 204,
		Body = 205,
		Set = 206,
		FullSet = 207,
		Suits = 208,
		Hands = 209,
		HeadAccessory = 210,
		Shield = 220,
		Accessory = 250,
		Cosume = 300,
		Recipe = 301,
		Buildup = 302,
		BuildingMaterial = 401,
		Furniture = 402,
		RoomBlueprint = 403,
		EquipSlotCore = 501,
		EquipSlotExpandTool = 502,
		RideItem = 601
	}
}
