/*
 * Ability groups at 10, 20 and 30, with JobOnly right after C at 31.
 */
namespace Briletro
{
	public enum JobWeaponAbilityGroup
	{
		None = 0,
		A = 10,
		B = 20,
		C = 30,
		JobOnly = 31
	}
}
