namespace Briletro
{
	/// <summary>
	/// Screen orientation asked of iOS10BugScreenOrientationUpdater. No caller names a value yet.
	/// </summary>
	public enum ScreenOrientationType
	{
	}
}
