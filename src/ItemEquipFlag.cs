/*
 * Equip-slot bit flags that combine with |; for example, Top | Bottom gives 6.
 */
using System;

namespace Briletro
{
	[Flags]
	public enum ItemEquipFlag
	{
		None = 0,
		Accessory = 1,
		Bottom = 2,
		Top = 4,
		Head = 8,
		LeftArm = 0x10,
		RightArm = 0x20,
		Armor = 0x40,
		Weapon = 0x80
	}
}
