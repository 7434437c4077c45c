using System;

namespace Briletro
{
	/// <summary>鎧で区分したフィルタ。アイテム絞込みの e_filter_coloItem の。</summary>
	[Flags]
	public enum FilterProtectorsType : ushort
	{
		/// <summary>防具すべて</summary>
		All = 1 << 15, // 0x8000
			
		/// <summary>　トップス</summary>
		Top = 1 << 14, // 0x4000
		/// <summary>　ボトムス</summary>
		Bottom    = 1 << 13, // 0x2000
		/// <summary>　ハーフヘルム</summary>
		HalfHelm  = 1 << 12, // 0x1000
		/// <summary>　フルフェイス</summary>
		FullFace  = 1 << 11, // 0x0800
		/// <summary>　ヘルム</summary>
		Helm	  = 1 << 10, // 0x0400
		/// <summary>　ボディ</summary>
		Body	  = 1 << 9, // 0x0200
		/// <summary>　一式</summary>
		Set       = 1 << 8,	// 0x0100
		/// <summary>　フルセット</summary>
		FullSet   = 1 << 7, // 0x0080
		/// <summary>　ヘルパースーツ</summary>
		Suits	  = 1 << 6, // 0x0040
		/// <summary>　小手</summary>
		Hands	  = 1 << 5, // 0x0020
		/// <summary>　頭飾り</summary>
		HeadAccessory	  = 1 << 4, // 0x0010
		/// <summary>　盾</summary>
		Shield	  = 1 << 3, // 0x0008
		/// <summary>　アクセサリ</summary>
		Accessory = 1 << 2, // 0x0004
	} // enum FilterProtectorsType
} // namespace Briletro
