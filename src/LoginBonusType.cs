namespace Briletro
{
	/// <summary>
	/// Kind of bonus in the present box (LoginBonusParameter.BonusType).
	/// </summary>
	public enum LoginBonusType : byte
	{
		Dayly,
		Event,
		Monthly,
		SpecificDays,
		Continuation,
		VIP,
		Distribution,
	}
}
