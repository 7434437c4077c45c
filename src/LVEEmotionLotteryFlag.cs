/*
 * Bit flags: ShyEnabled is 1 and PaleEnabled is 2, so both together are 3.
 */
using System;

namespace Briletro
{
	[Flags]
	public enum LVEEmotionLotteryFlag
	{
		None = 0,
		ShyEnabled = 1,
		PaleEnabled = 2
	}
}
