namespace Briletro
{
	/// <summary>
	/// A character's move speeds (units per second): walking, dashing, and on a mount (set by
	/// the ride controller from the mount's speed and the move blend).
	/// </summary>
	public class CharacterSetting
	{
		public float walkSpeed = Character.WalkSpeed;
		public float dashSpeed = Character.RunSpeed;
		public float rideSpeed = Character.RunSpeed;
	}
}
