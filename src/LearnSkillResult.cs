/*
 * Skill-learning results; Failed is 0, so a default value reads as Failed.
 */
namespace Briletro
{
	public enum LearnSkillResult
	{
		Failed = 0,
		Success = 1,
		CompletedSkill = 2
	}
}
