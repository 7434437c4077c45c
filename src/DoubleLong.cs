using System;
using System.Runtime.InteropServices;

namespace Briletro
{
	/// <summary>union-like struct DOUBLELONG (the 64-bit twin of FloatInt)</summary>
	[StructLayout( LayoutKind.Explicit )]
	public struct DoubleLong
	{
		/// <summary>
		/// Both fields share offset 0, so writing d and reading l yields the raw IEEE 754 bits of
		/// the double.
		/// </summary>
		[FieldOffset( 0 )] public double d;
		[FieldOffset( 0 )] public Int64 l;
	} // struct DoubleLong
} // namespace Briletro
