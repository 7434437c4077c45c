namespace Briletro
{
	/// <summary>
	/// 3D音の距離減衰の方式 (stored as a byte in the map ambient master).
	/// </summary>
	public enum Sound3dRolloffMode : byte
	{
		/// <summary>距離の逆数の二乗で減衰</summary>
		Default,
		/// <summary>距離の逆数で減衰</summary>
		Linear,
	}
}
