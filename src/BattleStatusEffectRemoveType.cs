namespace Briletro
{
	/// <summary>
	/// How a status effect runs out: its time passes (Time) or its count is used up (Count).
	/// </summary>
	public enum BattleStatusEffectRemoveType
	{
		Time,
		Count,
	}
}
