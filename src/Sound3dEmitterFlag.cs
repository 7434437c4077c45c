namespace Briletro
{
	/// <summary>3D音の放出に対するフラグ</summary>
	[System.Flags]
	public enum Sound3dEmitterFlag
	{
		None = 0,
		/// <summary>パンを計算しない</summary>
		IgnorePanning = 1 << 0,
	} // enum Sound3dEmitterFlag
} // namespace Briletro
