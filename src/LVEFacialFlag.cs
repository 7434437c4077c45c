/*
 * Bit flags with a single option, EyeBlinkEnabled at 1.
 */
using System;

namespace Briletro
{
	[Flags]
	public enum LVEFacialFlag
	{
		None = 0,
		EyeBlinkEnabled = 1
	}
}
