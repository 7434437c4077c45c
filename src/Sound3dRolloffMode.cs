namespace Briletro
{
	/// <summary>
	/// 3D音の距離減衰の方式 (stored as a byte in the map ambient master).
	/// </summary>
	public enum Sound3dRolloffMode : byte
	{
		Default,
	}
}
