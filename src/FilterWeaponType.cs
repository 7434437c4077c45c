using System;

namespace Briletro
{
	/// <summary>武器で区分したフィルタ。アイテム絞込みの e_filter_coloItem の。</summary>
	[Flags]
	public enum FilterWeaponType : ushort
	{
		/// <summary>武器すべて</summary>
		All = 1 << 15, // 0x8000

		/// <summary>　片手剣</summary>
		Sword = 1 << 14, // 0x4000
		/// <summary>　両手剣</summary>
		TwoHandSword = 1 << 13, // 0x2000
		/// <summary>　短剣</summary>
		Dagger		 = 1 << 12, // 0x1000
		/// <summary>　片手斧</summary>
		Axe = 1 << 11, // 0x0800
		/// <summary>　両手斧</summary>
		TwoHandAxe = 1 << 10, // 0x0400
		/// <summary>　メイス</summary>
		Mallet = 1 << 9, // 0x0200
		/// <summary>　両手メイス</summary>
		TwoHandMallet = 1 << 8, // 0x0100
		/// <summary>　槍</summary>
		Spear = 1 << 7, // 0x0080
		/// <summary>　両手槍</summary>
		TwoHandSpear = 1 << 6, // 0x0040
		/// <summary>　法杖</summary>
		Rod	= 1 << 5, // 0x0020
		/// <summary>　弓</summary>
		Bow = 1 << 4, // 0x0010
		/// <summary>　素手</summary>
		BareHands   = 1 << 3, // 0x0008
		/// <summary>　刃物</summary>
		Blade = 1 << 2, // 0x0004
	} // enum FilterWeaponType
} // namespace Briletro
