/*
 * Byte results for job weapon operations: Success 0, Failure 1, and named reasons at 2–8.
 */
namespace Briletro
{
	public enum JobWeaponResult : byte
	{
		Success = 0,
		Failure = 1,
		NotFoundAbilityEffectId = 2,
		NotHaveTargetItem = 3,
		NotHaveCost = 4,
		NotFoundBuild = 5,
		NotEnoughLevel = 6,
		DifferentJob = 7,
		NotCleardQuest = 8
	}
}
