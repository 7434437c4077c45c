namespace Briletro
{
	/// <summary>
	/// The name the newer packets use for a position record; it is Vector3Packet (codes 158, 159
	/// and 160 for x, y and z).
	/// </summary>
	public class Vector3Parameter : Vector3Packet
	{
		public Vector3Parameter() { }

		public Vector3Parameter(float x, float y, float z) : base(x, y, z) { }
	}
}
