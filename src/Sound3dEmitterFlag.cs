using System;

namespace Briletro
{
	/// <summary>
	/// 3D音の放出に対する各フラグ (stored as a byte in the map ambient master).
	/// </summary>
	[Flags]
	public enum Sound3dEmitterFlag : byte
	{
		None = 0,
		//! 定位(パン)を無視する
		IgnorePanning = 1 << 0,
	}
}
