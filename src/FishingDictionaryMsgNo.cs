/*
 * Integer message numbers for the fishing dictionary screens; each trailing comment shows the text
 * and its {n} placeholders, which take values by index.
 */
using System;

namespace Briletro
{
	public static class FishingDictionaryMsgNo
	{
		public const Int32 FISH_DICT_ROOT_TITLE      = 1; // メッセージ：釣り図鑑
		public const Int32 FISH_DICT_TITLE           = 2; // メッセージ：No{0} : {1}
		/// <summary>
		/// Needs eleven values, indices 0 to 10, in the order the placeholders are numbered.
		/// </summary>
		public const Int32 FISH_DICT_DETAIL          = 3; // メッセージ：{0}({1}) {2} 【最小サイズ】{3}cm～{4}m 【最大サイズ】{5}cm～{6}m 【購入価格】{7}ギル／{8} 【売却価格】{9}ギル／{10})
		public const Int32 FISH_DICT_TITLE_DEFAULT   = 4; // メッセージ：No??? : ???
		public const Int32 FISH_DICT_DESC_DEFAULT    = 5; // メッセージ：???
		public const Int32 FISH_DICT_NUM             = 6; // メッセージ：No{0}
		public const Int32 FISH_DICT_SIZE            = 7; // メッセージ：最小サイズ：{0}cm～{1}m 最大サイズ：{2}cm～{3}m
		public const Int32 FISH_DICT_SIZE_MIN        = 8; // メッセージ：最小サイズ：{0}cm
		public const Int32 FISH_DICT_SIZE_MAX        = 9; // メッセージ：最大サイズ：{0}cm
		public const Int32 SIZE_PERIOD               = 10; // メッセージ：{0}～{1}
		public const Int32 SIZE_MM                   = 11; // メッセージ：{0}mm
		public const Int32 SIZE_CM                   = 12; // メッセージ：{0}cm
		public const Int32 SIZE_M                    = 13; // メッセージ：{0}m
		/// <summary>
		/// {0:F2} prints two decimal places, so 1.5 shows as "1.50cm".
		/// </summary>
		public const Int32 SIZE_CM_DECIMAL           = 14; // メッセージ：{0:F2}cm
		public const Int32 SIZE_M_DECIMAL            = 15; // メッセージ：{0:F2}m
	}
} // namespace Briletro
