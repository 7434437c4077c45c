namespace Briletro
{
	/// <summary>
	/// Bones of the character skeleton that an accessory can be placed on
	/// (AccessoryStandardPositionTypeAttribute); None is no bone.
	/// </summary>
	public enum BoneName
	{
		None,
		Head,
		Neck,
		Spine1,
		LeftShoulder,
		LeftArm,
		LeftForeArm,
		LeftHand,
		LeftFingerBase,
		LeftHandThumb1,
		LeftHandMiddle1,
		LeftWeapon,
		RightShoulder,
		RightArm,
		RightForeArm,
		RightHand,
		RightFingerBase,
		RightHandThumb1,
		RightHandMiddle1,
		RightWeapon,
		Spine,
		Hips,
		LeftUpLeg,
		LeftLeg,
		LeftFoot,
		LeftToeBase,
		RightUpLeg,
		RightLeg,
		RightFoot,
		RightToeBase,
		Root,
	}
}
