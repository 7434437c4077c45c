/*
 * Equip kinds numbered 0–2: Equip, Avatar and SubEquip.
 */
namespace Briletro
{
	public enum ItemEquipType
	{
		Equip = 0,
		Avatar = 1,
		SubEquip = 2
	}
}
