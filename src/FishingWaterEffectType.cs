namespace Briletro
{
	/// <summary>投込んだ浮きに見せるエフェクトの種類</summary>
	public enum FishingWaterEffectType
	{
		/// <summary>無し</summary>
		None,
		/// <summary>水面</summary>
		Water,
	} // enum FishingWaterEffectType
} // namespace Briletro
