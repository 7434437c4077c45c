namespace Briletro
{
	/// <summary>
	/// The bone of a character that a skill or emotion effect is put on (the script's bone
	/// number). None is the character's own place; the others are the model's bones of that name.
	/// </summary>
	public enum SkillBoneId
	{
		None,
		Head,
		Neck,
		Spine,
		Spine1,
		Hips,
		LeftHand,
		RightHand,
		LeftWeapon,
		RightWeapon,
		LeftFoot,
		RightFoot,
	}
}
