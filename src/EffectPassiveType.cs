namespace Briletro
{
	/// <summary>
	/// パッシブの効き方 (SkillData.IsHaveEffectPassiveType): Have, the skill's passive works while
	/// the character has learned it.
	/// </summary>
	public enum EffectPassiveType
	{
		Have,
	}
}
