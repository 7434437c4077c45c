namespace Briletro
{
	/// <summary>
	/// 人体モデルのパーツ: the slot of a human model's body parts, in the order that
	/// HumanCustom's mesh table and HumanAvatarData's bodyParts list use.
	/// </summary>
	public enum BodyPartsType
	{
		Face = 0,
		Hair,
		FrontHair,
		BackHair,
		AddHair,
		Top,
		Bottom,
		Head,
		RightHand,
		LeftHand,
		Max,
	}
}
