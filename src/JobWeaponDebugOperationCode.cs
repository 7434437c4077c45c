/*
 * Debug operation codes; only DiscardWeapon, at 1, is defined.
 */
namespace Briletro
{
	public enum JobWeaponDebugOperationCode
	{
		DiscardWeapon = 1
	}
}
