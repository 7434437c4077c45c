namespace Briletro
{
	/// <summary>
	/// How ScreenshotMain was started: Default takes one picture and ends, CameraMan stays open and
	/// takes a picture each time it is asked.
	/// </summary>
	public enum ScreenshotType
	{
		Default,
		CameraMan,
	}
}
