/*
 * Byte operation codes in steps of ten; the two ReSelection entries share the 40s.
 */
namespace Briletro
{
	public enum JobWeaponOperationCode : byte
	{
		Build = 10,
		Receive = 20,
		Discard = 30,
		ReSelectionStart = 40,
		ReSelectionAbilityConfirm = 41,
		SendAbilityInfo = 50,
		JobWeaponQuest = 60
	}
}
