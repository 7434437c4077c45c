namespace Briletro
{
	/// <summary>3D音の距離減衰の方法</summary>
	public enum Sound3dRolloffMode
	{
		/// <summary>距離の逆数の二乗で減衰</summary>
		Default,
		/// <summary>距離の逆数で減衰</summary>
		Linear,
	} // enum Sound3dRolloffMode
} // namespace Briletro
