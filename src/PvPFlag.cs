namespace Briletro
{
	/// <summary>
	/// PvP state bits kept by PvPManager and saved in the first byte of PvPWarpInfo.
	/// </summary>
	[System.Flags]
	public enum PvPFlag : byte
	{
		None	= 0,
		Active	= 1 << 0,	// 決闘がアクティブ
		Battle	= 1 << 1,	// 決闘のバトル中
	}
}
