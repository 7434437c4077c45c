namespace Briletro
{
	/// <summary>
	/// Maps a progress of 0..1 to an eased progress (DurationCommand.Ease, EaseHelper).
	/// </summary>
	public delegate float EasingFunction(float t);
}
