/*
 * Job families numbered 1–17 with None at 0. JobFilterType lists the same jobs in the same order,
 * each at its value here plus 3.
 */
namespace Briletro
{
	public enum JobFamilyType
	{
		None = 0,
		Novice = 1,
		Yome = 2,
		Warrior = 3,
		MagicFencer = 4,
		FlameMage = 5,
		Healer = 6,
		Magician = 7,
		Conjurer = 8,
		Knight = 9,
		DanceFighter = 10,
		Fighter = 11,
		Crafter = 12,
		Duelist = 13,
		Lancer = 14,
		Archer = 15,
		Bard = 16,
		Swordman = 17
	}
}
