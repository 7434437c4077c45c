using System;

namespace Briletro
{
	/// <summary>アイテム絞込み e_filter_coloItem の料理素材種類、未使用だが、将来的に個別で絞り込みが必要になる可能性も考えて残しておく。</summary>
	[Flags]
	public enum FilterAlchemyMaterialType : ushort
	{
		/// <summary>料理すべて</summary>
		All			= 1 << 15, // 0x8000

		/// <summary>骨</summary>
		AlchemyBone = 1 << 14, // 0x4000
		/// <summary>鱗</summary>
		AlchemyScale = 1 << 13, // 0x2000
		/// <summary>液</summary>
		AlchemyFluid = 1 << 12, // 0x1000
		/// <summary>布</summary>
		AlchemyCloth = 1 << 11, // 0x0800
		/// <summary>皮</summary>
		AlchemySkin	 = 1 << 10, // 0x0400
		/// <summary>木材</summary>
		AlchemyWood = 1 << 9, // 0x0200
		/// <summary>植物</summary>
		AlchemyPlant = 1 << 8,		// 0x0100
		/// <summary>石材</summary>
		AlchemyStone = 1 << 7, // 0x0080
		/// <summary>宝石</summary>
		AlchemyGem = 1 << 6, // 0x0040
		/// <summary>錬金アイテム</summary>
		AlchemyAlchemy = 1 << 5, // 0x0020
		/// <summary>その他</summary>
		AlchemyOther = 1 << 4, // 0x0010
	} // enum FilterAlchemyMaterialType
} // namespace Briletro
