namespace Briletro
{
	/// <summary>
	/// 防具の種類: which body parts an armor model covers (stored as a byte in the avatar armor
	/// masters).
	/// </summary>
	public enum ArmorType : byte
	{
		Top,
		Body,
		Set,
		FullSet,
		Helm,
		HalfHelm,
		RightHand,
	}
}
