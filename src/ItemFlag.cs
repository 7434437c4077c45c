/*
 * Item permission bit flags that combine with | and are tested with &; for example, UseEnabled |
 * StackEnabled is 9.
 */
using System;

namespace Briletro
{
	[Flags]
	public enum ItemFlag
	{
		None = 0,
		UseEnabled = 1,
		DropEnabled = 2,
		TradeEnabled = 4,
		StackEnabled = 8,
		BattleUseEnabled = 0x10,
		Unlimited = 0x20,
		BazarEnabled = 0x40,
		AvatarEnabled = 0x80,
		SubEquipEnabled = 0x100,
		Valuables = 0x200,
		WarehouseEnabled = 0x400,
		DresserEnabled = 0x800
	}
}
