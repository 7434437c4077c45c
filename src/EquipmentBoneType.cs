namespace Briletro
{
	/// <summary>
	/// 装備の取り付け先ボーン (stored as a byte in the avatar equip masters).
	/// </summary>
	public enum EquipmentBoneType : byte
	{
		Root,
		MainWeapon,
		SubWeapon,
		Head,
		Neck,
		Spine,
		Spine1,
		Hips,
		LeftShoulder,
		LeftArm,
		LeftForeArm,
		LeftHand,
		LeftFingerBase,
		LeftHandThumb1,
		LeftHandMiddle1,
		RightShoulder,
		RightArm,
		RightForeArm,
		RightHand,
		RightFingerBase,
		RightHandThumb1,
		RightHandMiddle1,
		LeftUpLeg,
		LeftLeg,
		LeftFoot,
		LeftToeBase,
		RightUpLeg,
		RightLeg,
		RightFoot,
		RightToeBase,
	}
}
