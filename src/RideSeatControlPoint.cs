namespace Briletro
{
	/// <summary>
	/// What a seat's offset is measured from on the rider: its root (raised by the model's and
	/// the avatar's height offsets), its hips (raised by the model's height offset only), or the
	/// offset as it is.
	/// </summary>
	public enum RideSeatControlPoint
	{
		None,
		Root,
		Hips,
	}
}
