namespace Briletro
{
	/// <summary>
	/// Whether the player plays alone (SoloModeEvent).
	/// </summary>
	public enum SoloMode : byte
	{
		Solo,
	}
}
