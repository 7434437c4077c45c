namespace Briletro
{
	/// <summary>
	/// The shape of a trigger volume: a sphere of radius.x, or a box of half-extents radius turned by
	/// the volume's rotation.
	/// </summary>
	public enum TriggerVolumeType
	{
		Sphere,
		Cube,
	}
}
