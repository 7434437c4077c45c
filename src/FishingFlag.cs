using System;

namespace Briletro
{
	/// <summary>FishingContentsInfo で使われる管理フラグ</summary>
	[Flags]
	public enum FishingFlag
	{
		/// <summary>アイコンを表示しない</summary>
		None		= 0,
		/// <summary>アイコンを表示する</summary>
		IconVisible	= 1 << 0,
	} // enum FishingFlag
} // namespace Briletro
