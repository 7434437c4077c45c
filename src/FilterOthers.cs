using System;

namespace Briletro
{
	/// <summary>アイテム絞込み e_filter_coloItem の所持品用、未使用だが、将来的に個別で絞り込みが必要になる可能性も考えて残しておく。</summary>
	[Flags]
	public enum FilterOthers : ushort
	{
		/// <summary>所持品すべて</summary>
		All = 1 << 15, // 0x8000

		/// <summary>消費</summary>
		Consume = 1 << 14, // 0x4000
		/// <summary>育成</summary>
		Buildup = 1 << 13, // 0x2000
		/// <summary>その他</summary>
		Other	 = 1 << 12, // 0x1000
		/// <summary>　建築素材</summary>
		BuildingMaterial = 1 << 11, // 0x0800
		/// <summary>　家具</summary>
		Furniture = 1 << 10, // 0x0400
		/// <summary>　コア</summary>
		EquipSlotCore = 1 << 9, // 0x0200
		/// <summary>　エクステンド</summary>
		EquipSlotExpandTool = 1 << 8,	// 0x0100
		/// <summary>　部屋設計図</summary>
		RoomBlueprint = 1 << 7, // 0x0080
		/// <summary>　騎獣</summary>
		RideItem = 1 << 6, // 0x0040

		/// <summary>(受取で使われている)洋館アイテム</summary>
		Housing = BuildingMaterial | Furniture | RoomBlueprint,
	} // enum FilterOthers
} // namespace Briletro
