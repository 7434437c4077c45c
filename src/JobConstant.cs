/*
 * Job ID constant; JOB_NOVICE is 1, the same value as JobFamilyType.Novice.
 */
namespace Briletro
{
	public static class JobConstant
	{
		public const int JOB_NOVICE = 1;
	}
}
