using System;

namespace Briletro
{
	/// <summary>
	/// 防具アバターのフラグ (stored as a byte in the avatar armor masters).
	/// </summary>
	[Flags]
	public enum AvatarArmorFlag : byte
	{
		None = 0,
		//! 髪型をヘルムに合わせる
		HairHelmFit = 1 << 0,
	}
}
