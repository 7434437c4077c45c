using System;

namespace Briletro
{
	/// <summary>
	/// 顔アバターのフラグ (stored as a byte in the avatar face master).
	/// </summary>
	[Flags]
	public enum AvatarFaceFlag : byte
	{
		None = 0,
		//! まばたきしない
		EyeBlinkDisabled = 1 << 0,
	}
}
