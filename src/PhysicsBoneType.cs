namespace Briletro
{
	/// <summary>
	/// The physics bone groups of a model, one per swappable body part; BodyPartsMax is the slot
	/// of a whole model's own physics (an accessory, a weapon, a monster).
	/// </summary>
	public enum PhysicsBoneType
	{
		Top,
		Bottom,
		Head,
		Hair,
		Hand,
		FrontHair,
		BackHair,
		AddHair,
		BodyPartsMax,
	}
}
