using System;
using System.Runtime.InteropServices;

namespace Briletro
{
	/// <summary>union-like struct FLOATINT</summary>
	[StructLayout( LayoutKind.Explicit )]
	public struct FloatInt
	{
		/// <summary>
		/// Both fields share offset 0, so writing f and reading i yields the raw IEEE 754 bits of
		/// the float; for example, 1.0f reads back as 0x3F800000.
		/// </summary>
		[FieldOffset( 0 )] public float f;
		[FieldOffset( 0 )] public Int32 i;
	} // struct FloatInt
} // namespace Briletro
