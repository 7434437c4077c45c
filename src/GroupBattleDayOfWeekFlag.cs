using System;

namespace Briletro
{
	/// <summary>
	/// 曜日フラグ
	/// </summary>
	/// <remarks>Briletro</remarks>
	[Flags]
	public enum GroupBattleDayOfWeekFlag
	{
		/// <summary>なし</summary>
		None = 0,
		/// <summary>日曜日</summary>
		Sunday = 1,
		/// <summary>月曜日</summary>
		Monday = 2,
		/// <summary>火曜日</summary>
		Tuesday = 4,
		/// <summary>水曜日</summary>
		Wednesday = 8,
		/// <summary>木曜日</summary>
		Thursday = 16,
		/// <summary>金曜日</summary>
		Friday = 32,
		/// <summary>土曜日</summary>
		Saturday = 64
	}
} // namespace Briletro
