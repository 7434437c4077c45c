using System;

namespace Briletro
{
	/// <summary>
	/// 昼夜サイクルのどの時間帯で有効か (stored as a byte in the map ambient master; all bits set
	/// means every time of day).
	/// </summary>
	[Flags]
	public enum MapDayNightCycleFlag
	{
	}
}
