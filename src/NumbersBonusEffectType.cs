namespace Briletro
{
	/// <summary>
	/// ナンバーズの交換ボーナスの効果種別.
	/// </summary>
	public enum NumbersBonusEffectType : byte
	{
		None = 0,
	}
}
