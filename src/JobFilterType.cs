/*
 * Filters for the three ranks, 1–3, then job filters at 4–20, each job being its JobFamilyType
 * value plus 3: JobWarrior 6 equals Warrior 3 plus 3. All is 0, None is -1 and Max is 21.
 */
namespace Briletro
{
	public enum JobFilterType
	{
		None = -1,
		All = 0,
		Rank1 = 1,
		Rank2 = 2,
		Rank3 = 3,
		JobNovice = 4,
		JobYome = 5,
		JobWarrior = 6,
		JobMagicFencer = 7,
		JobFlameMage = 8,
		JobHealer = 9,
		JobMagician = 10,
		JobConjurer = 11,
		JobKnight = 12,
		JobDanceFighter = 13,
		JobFighter = 14,
		JobCrafter = 15,
		JobDuelist = 16,
		JobLancer = 17,
		JobArcher = 18,
		JobBard = 19,
		JobSwordman = 20,
		Max = 21
	}
}
