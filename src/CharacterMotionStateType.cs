namespace Briletro
{
	/// <summary>
	/// The motion a field character is in. None asks for no change.
	/// </summary>
	public enum CharacterMotionStateType
	{
		None,
		Idle,
		Walk,
		Run,
		Ride,
		WalkRide,
	}
}
